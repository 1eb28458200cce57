<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Reports_TA_UI_LeavePermissionDailyReport" Title="Leave / Permission Daily Report" %>
<%@ Register TagPrefix="uc" TagName="OrgLevelFilter" Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3 id="conHeader" runat="server"><asp:Label ID="lblShiftReport" runat="server" Text="Leave / Permission Daily Report" /></h3>
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HiddenField ID="hdnReportFilters" runat="server" />
  <asp:HiddenField ID="hdnReportType1" runat="server" />
  <asp:HiddenField ID="hdnCompanyId1" runat="server" />
  <asp:Button ID="IDTest1" runat="server" CausesValidation="false" OnClick="IDTest1_Click" style="display:none" />
  <fieldset><legend><asp:Label ID="lblTimePeriod" runat="server" Text="Date" /></legend>
    <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" />
    <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" ErrorMessage="Enter the date" />
    <asp:CustomValidator ID="cvFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" OnServerValidate="ValidateFromDate" ErrorMessage="Select a date not after today" />
  </fieldset>
  <fieldset><legend><asp:Label ID="lblFilter" runat="server" Text="Filter" /></legend>
    <asp:PlaceHolder ID="PlaceHolderShift" runat="server">
      <uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
    </asp:PlaceHolder>
    <asp:Label ID="lbl_ReportingTo" runat="server" Text="Reporting to" />
    <asp:DropDownList ID="ddl_ReportingToNew" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="-Select-">-Select-</asp:ListItem></asp:DropDownList>
    <asp:Label ID="lbl_LeaveSanctioninguthority" runat="server" Text="Leave sanctioning authority" />
    <asp:DropDownList ID="ddl_LeaveSancAuthorityNew" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="-Select-">-Select-</asp:ListItem></asp:DropDownList>
  </fieldset>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <p>
    <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
    <asp:Button ID="btnSave" runat="server" Text="Save" Visible="false" OnClick="btnSave_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" Visible="false" CausesValidation="false" OnClick="btnBack_Click" />
  </p>
</asp:Content>
