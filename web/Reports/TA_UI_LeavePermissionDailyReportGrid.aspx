<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Reports_TA_UI_LeavePermissionDailyReportGrid" Title="Leave / Permission Daily Report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3>Leave / Permission Daily Report <asp:Label ID="lblDate" runat="server" /></h3>
  <h4>Planned leaves</h4>
  <asp:GridView ID="grdPlannedLeaves" runat="server" EmptyDataText="There is no record" />
  <h4>Unplanned leaves</h4>
  <asp:GridView ID="grdUnplannedLeaves" runat="server" EmptyDataText="There is no record" />
  <h4>Planned permissions</h4>
  <asp:GridView ID="grdPlannedPermissions" runat="server" EmptyDataText="There is no record" />
  <h4>Unplanned permissions</h4>
  <asp:GridView ID="grdUnplannedPermissions" runat="server" EmptyDataText="There is no record" />
  <asp:HyperLink ID="lnkBack" runat="server" NavigateUrl="~/Reports/TA_UI_LeavePermissionDailyReport.aspx" Text="Back" />
</asp:Content>
