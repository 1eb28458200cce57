<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_PopUp_LevelDetails" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Organization Level Details</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
  <link id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
  <link id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
  <script type="text/javascript" src="<%= ResolveUrl("~/Scripts/Common.js") %>"></script>
</head>
<body>
  <form id="form1" runat="server">
    <h3>Organization Level Details</h3>
    <asp:Repeater ID="rptOrganizationCounts" runat="server">
      <HeaderTemplate><table class="org-counts"><tr><th>Level</th><th>Count</th></tr></HeaderTemplate>
      <ItemTemplate><tr><td><%# Eval("LevelName") %></td><td><%# Eval("LevelCount") %></td></tr></ItemTemplate>
      <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    <asp:TreeView ID="tvLevel" runat="server" ShowLines="true" ExpandDepth="-1" />
    <asp:Button ID="but" runat="server" Text="Export to Excel" OnClick="but_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Back" CausesValidation="false" OnClick="btn_cancel_Click" />
  </form>
</body>
</html>
