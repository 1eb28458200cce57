<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Master_TA_UI_MasterTransportationMappingMain" Title="Transportation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lbl_HeaderTransportation" runat="server" /></h3>
  <ul>
    <li><asp:Label ID="lbl_VehicleMaster" runat="server" /></li>
    <li><asp:Label ID="lbl_RouteMaster" runat="server" /></li>
  </ul>
</asp:Content>
