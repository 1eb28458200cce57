<%@ Page Language="C#" AutoEventWireup="true" Inherits="Index" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/UserControls/uc_FooterForgotPwd.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Time and Attendance - Login</title></head>
<body>
  <form id="form1" runat="server">
    <h2>Time and Attendance</h2>
    <p><asp:Label ID="lblUserName" runat="server" AssociatedControlID="txtUserName" Text="User name" /><br />
      <asp:TextBox ID="txtUserName" runat="server" /></p>
    <p><asp:Label ID="lblPassword" runat="server" AssociatedControlID="txtPassword" Text="Password" /><br />
      <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" /></p>
    <p><asp:Label ID="lblMessage" runat="server" ForeColor="Red" /></p>
    <uc:Footer ID="ucFooter" runat="server" />
  </form>
</body>
</html>
