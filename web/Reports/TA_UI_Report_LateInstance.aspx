<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="ASP.Reports_TA_UI_Report_LateInstance" Title="Exception Reports" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagPrefix="uc" TagName="OrganizationLevels" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <div id="conHeader" runat="server"><asp:SiteMapPath ID="site" runat="server" /></div>
  <h3><asp:Label ID="lblLateEntryReport" runat="server" /></h3>
  <asp:Label ID="Label1" runat="server" /> <asp:Label ID="lbl_GraphReportName" runat="server" />
  <iframe id="iframePopup" runat="server" style="display:none"></iframe>
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="Hidden2" runat="server" />
  <asp:HiddenField ID="hdnReportFilters" runat="server" /><asp:HiddenField ID="hdnReportType1" runat="server" /><asp:HiddenField ID="hdnCompanyId1" runat="server" />
  <asp:Button ID="IDTest1" runat="server" style="display:none" />
  <h4><asp:Label ID="lblFilter" runat="server" /></h4>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <div id="divEmployeeDetails" runat="server">
    <asp:UpdatePanel ID="upOrgLevel" runat="server"><ContentTemplate>
      <asp:PlaceHolder ID="PlaceHolderLateEntry" runat="server"><uc:OrganizationLevels ID="ucOrganizationLevel" runat="server" /></asp:PlaceHolder>
    </ContentTemplate></asp:UpdatePanel>
    <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
      <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="500" /></p>
    <p><asp:Label ID="lblEmpCategory" runat="server" />
      <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblEmpType" runat="server" />
      <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList></p>
    <p><asp:Label ID="lblDesignation" runat="server" />
      <asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblGender" runat="server" />
      <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="Both" /><asp:ListItem Value="Male" /><asp:ListItem Value="Female" /></asp:DropDownList></p>
  </div>
  <p><asp:Label ID="lblShift" runat="server" /> <asp:DropDownList ID="ddlShift" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlShift" Display="None" />
    <asp:Label ID="lblEmpSwipe" runat="server" Text="Card No" /> <asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="30" /></p>
  <p><asp:Label ID="lblExceptionHrs" runat="server" /> <span id="lblException" runat="server"></span>
    <asp:TextBox ID="txtMinExceptionHours" runat="server" MaxLength="5" /> <span id="txtexception" runat="server">(hh:mm)</span></p>
  <p><asp:Label ID="lblReportType" runat="server" />
    <span id="ReportType" runat="server"><asp:RadioButton ID="rbtAll" runat="server" GroupName="ExceptionType" />
      <asp:RadioButton ID="rbtlatein" runat="server" GroupName="ExceptionType" Checked="true" />
      <asp:RadioButton ID="rbtEarlyExit" runat="server" GroupName="ExceptionType" /></span>
    <span id="ReportType1" runat="server"><asp:RadioButton ID="rbtEarlyEntry" runat="server" GroupName="ExceptionType" />
      <asp:RadioButton ID="rbtLateExit" runat="server" GroupName="ExceptionType" /></span></p>
  <div id="divdateTime" runat="server">
    <p><asp:Label ID="lblDateFilter" runat="server" />
      <asp:RadioButton ID="rbCustom" runat="server" GroupName="DateFilter" Checked="true" /> <asp:RadioButton ID="rbpreviousweek" runat="server" GroupName="DateFilter" />
      <asp:RadioButton ID="rbThisweek" runat="server" GroupName="DateFilter" /> <asp:RadioButton ID="rbpreviousMonth" runat="server" GroupName="DateFilter" />
      <asp:RadioButton ID="rbThisMonth" runat="server" GroupName="DateFilter" /></p>
    <p><asp:Label ID="lblTimePeriod" runat="server" />
      <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
      <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" />
      <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" />
      <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
      <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" />
      <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" />
      <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  </div>
  <div id="divGraphical" runat="server">
    <asp:RadioButton ID="rbtNormalReport" runat="server" GroupName="ViewType" Checked="true" />
    <asp:RadioButton ID="rbtGraphReport" runat="server" GroupName="ViewType" />
  </div>
  <p id="trView" runat="server">
    <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
    <asp:LinkButton ID="btn_Export" runat="server" OnClick="btn_Export_Click" />
  </p>
  <p id="trSave" runat="server" visible="false">
    <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" CausesValidation="false" />
  </p>
</asp:Content>
