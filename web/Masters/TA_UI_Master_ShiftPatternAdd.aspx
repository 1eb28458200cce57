<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ShiftPatternAdd" Title="Shift Pattern" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <p><asp:Label ID="lbl_Company" runat="server" AssociatedControlID="ddlCompany" /><br />
    <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" OnDataBound="ddlCompany_DataBound" /></p>
  <p><asp:Label ID="lbl_PatternName" runat="server" AssociatedControlID="txtPatternName" /><br />
    <asp:TextBox ID="txtPatternName" runat="server" MaxLength="50" /></p>
  <p><asp:Label ID="lbl_NoDays" runat="server" AssociatedControlID="ddl_NoDays" /><br />
    <asp:DropDownList ID="ddl_NoDays" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_NoDays_SelectedIndexChanged" /></p>
  <asp:PlaceHolder ID="phDays" runat="server" />
  <p><asp:Button ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
    <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" /></p>
</asp:Content>
