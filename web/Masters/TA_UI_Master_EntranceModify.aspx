<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_EntranceModify" Title="Entrance" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_EntranceMaster" runat="server" /></h3>
  <p><asp:Label ID="lbl_EntranceName1" runat="server" />: <asp:Label ID="lbl_EntranceName" runat="server" /></p>
  <asp:Table ID="Table1" runat="server" />
  <asp:Table ID="Table2" runat="server" />
  <p><asp:Button ID="btn_save" runat="server" OnClick="btn_save_Click" />
    <asp:Button ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" /></p>
</asp:Content>
