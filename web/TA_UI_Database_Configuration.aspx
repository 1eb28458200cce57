<%@ Page Language="C#" AutoEventWireup="true" Inherits="TA_UI_Database_Configuration" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Time and Attendance - Database Configuration</title></head>
<body>
  <form id="form1" runat="server">
    <img id="IMG2" runat="server" alt="" visible="false" />
    <h2>Database Configuration</h2>
    <table>
      <tr><td>Server name</td><td><asp:TextBox ID="txtServerName" runat="server" /></td></tr>
      <tr><td>Database name</td><td><asp:TextBox ID="txtDatabaseName" runat="server" /></td></tr>
      <tr><td>Database user name</td><td><asp:TextBox ID="txtDBUserName" runat="server" /></td></tr>
      <tr><td>Database password</td><td><asp:TextBox ID="txtDBPassword" runat="server" TextMode="Password" /></td></tr>
      <tr><td>Super admin user name</td><td><asp:TextBox ID="txtTCUserName" runat="server" /></td></tr>
      <tr><td>Super admin password</td><td><asp:TextBox ID="txtTCPassword" runat="server" TextMode="Password" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
  </form>
</body>
</html>
