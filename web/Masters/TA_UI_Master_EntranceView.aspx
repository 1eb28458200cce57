<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_EntranceView" %>
<!DOCTYPE html>
<html id="htmlEntrance" runat="server">
<head runat="server">
  <title>Entrance</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
  <link id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
  <link id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
  <link id="stylebuild" runat="server" rel="stylesheet" type="text/css" />
  <script type="text/javascript" src="<%= ResolveUrl("~/Scripts/Common.js") %>"></script>
</head>
<body>
  <form id="form1" runat="server">
    <h3><asp:Label ID="lbl_EntranceMaster" runat="server" /></h3>
    <table>
      <tr><td><asp:Label ID="lbl_OrganizationLevel" runat="server" /></td><td><asp:Label ID="lbl_OrgLevel" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_EntranceName1" runat="server" /></td><td><asp:Label ID="lbl_EntranceName" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_EntranceDescription1" runat="server" /></td><td><asp:Label ID="lbl_EntranceDescription" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_NoOfINTerminals1" runat="server" /></td><td><asp:Label ID="lbl_NoOfINTerminals" runat="server" /></td></tr>
    </table>
    <asp:Table ID="Table1" runat="server" CssClass="table" />
    <table>
      <tr><td><asp:Label ID="lbl_NoOfOUTTerminals1" runat="server" /></td><td><asp:Label ID="lbl_NoOfOUTTerminals" runat="server" /></td></tr>
    </table>
    <asp:Table ID="Table2" runat="server" CssClass="table" />
    <asp:LinkButton ID="btn_modify" runat="server" OnClick="btn_modify_Click" />
    <asp:LinkButton ID="btn_delete" runat="server" OnClick="btn_delete_Click" />
    <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
    <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
    <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" />
  </form>
</body>
</html>
