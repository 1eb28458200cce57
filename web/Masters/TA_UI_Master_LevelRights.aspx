<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_LevelRights" Title="Level Rights" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lblHeading" runat="server" /></h3>
  <div><asp:Label ID="lbl_UserGroup" runat="server" /> <asp:Label ID="lblGroupName" runat="server" /></div>
  <h4><asp:Label ID="lblLevelRight" runat="server" /></h4>
  <asp:TreeView ID="tvLevel" runat="server" ShowCheckBoxes="All" ShowLines="true" ExpandDepth="-1" />
  <asp:LinkButton ID="btn_save" runat="server" OnClick="but_Click" OnClientClick="return ConfirmSave();" />
  <asp:LinkButton ID="btn_cancel" runat="server" CausesValidation="false" OnClick="btn_cancel_Click" />
</asp:Content>
