<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_EmployeeInOut" Title="Muster Roll" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagPrefix="uc" TagName="OrganizationLevels" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <div id="conHeader" runat="server"><asp:SiteMapPath ID="site" runat="server" /></div>
  <h3><asp:Label ID="lblReport" runat="server" /></h3>
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HiddenField ID="hdnReportFilters" runat="server" />
  <asp:HiddenField ID="hdnCompanyId1" runat="server" />
  <div id="ctl00_BodyContentPH_Modifylevel"></div>
  <asp:Button ID="IDTest1" runat="server" OnClick="IDTest1_Click" style="display:none" />
  <h4><asp:Label ID="lblFilter" runat="server" /></h4>
  <div id="divEmployeeDetails" runat="server">
    <asp:PlaceHolder ID="PlaceHolderDetailedAttendance" runat="server">
      <uc:OrganizationLevels ID="ucOrganizationLevel" runat="server" />
    </asp:PlaceHolder>
    <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
      <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="500" /></p>
  </div>
  <p><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="30" /></p>
  <p><asp:Label ID="lblEmpCategory" runat="server" />
    <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblEmpType" runat="server" />
    <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList></p>
  <p><asp:Label ID="lblDesignation" runat="server" />
    <asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblGender" runat="server" />
    <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="Both" /><asp:ListItem Value="Male" /><asp:ListItem Value="Female" /></asp:DropDownList></p>
  <p><asp:Label ID="lblReportType" runat="server" />
    <asp:RadioButtonList ID="rbReportType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbReportType_SelectedIndexChanged">
      <asp:ListItem Value="0" Selected="True" /><asp:ListItem Value="1" /></asp:RadioButtonList>
    <asp:Label ID="lblreportby" runat="server" Visible="false" /> <asp:DropDownList ID="ddlReportBy" runat="server" Visible="false" /></p>
  <div id="divdateTime" runat="server">
    <p><asp:Label ID="lblDateFilter" runat="server" />
      <asp:RadioButton ID="rbCustom" runat="server" GroupName="DateFilter" Checked="true" /> <asp:RadioButton ID="rbpreviousweek" runat="server" GroupName="DateFilter" />
      <asp:RadioButton ID="rbThisweek" runat="server" GroupName="DateFilter" /> <asp:RadioButton ID="rbpreviousMonth" runat="server" GroupName="DateFilter" />
      <asp:RadioButton ID="rbThisMonth" runat="server" GroupName="DateFilter" />
      <asp:DropDownList ID="ddlMonth" runat="server"><asp:ListItem Value="1">January</asp:ListItem><asp:ListItem Value="2">February</asp:ListItem><asp:ListItem Value="3">March</asp:ListItem>
        <asp:ListItem Value="4">April</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">June</asp:ListItem><asp:ListItem Value="7">July</asp:ListItem>
        <asp:ListItem Value="8">August</asp:ListItem><asp:ListItem Value="9">September</asp:ListItem><asp:ListItem Value="10">October</asp:ListItem>
        <asp:ListItem Value="11">November</asp:ListItem><asp:ListItem Value="12">December</asp:ListItem></asp:DropDownList>
      <asp:DropDownList ID="ddlYear" runat="server" /></p>
    <p><asp:Label ID="lblTimePeriod" runat="server" />
      <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
      <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" />
      <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" />
      <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
      <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" />
      <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" />
      <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  </div>
  <p id="trView" runat="server">
    <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
    <asp:LinkButton ID="lnkbtnGrid" runat="server" OnClick="lnkbtnGrid_Click" Text="Show grid" />
    <asp:LinkButton ID="btn_Export" runat="server" OnClick="btn_Export_Click" />
  </p>
  <p id="trSave" runat="server" visible="false">
    <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" CausesValidation="false" />
  </p>
  <p>
    <asp:LinkButton ID="lnktbnexcel" runat="server" CommandName="excel" OnClick="btnExport_Click" Visible="false" CausesValidation="false" Text="Export to XLSX" />
    <asp:LinkButton ID="lnkbtnpdf" runat="server" CommandName="pdf" OnClick="btnExport_Click" Visible="false" CausesValidation="false" Text="Export to PDF" />
    <asp:LinkButton ID="btnCustWindow" runat="server" Visible="false" OnClientClick="return false;" Text="Columns" />
    <asp:LinkButton ID="lnbtnClear" runat="server" OnClick="lnbtnClear_Click" Visible="false" CausesValidation="false" Text="Clear" />
  </p>
  <dx:ASPxGridView ID="gvData" runat="server" Visible="false"><Columns><dx:GridViewDataTextColumn FieldName="Employee_Code_Id" Caption="Employee ID" /><dx:GridViewDataTextColumn FieldName="Name" Caption="Employee Name" /><dx:GridViewDataTextColumn FieldName="Day1" /><dx:GridViewDataTextColumn FieldName="Day2" /><dx:GridViewDataTextColumn FieldName="Day3" /><dx:GridViewDataTextColumn FieldName="Day4" /><dx:GridViewDataTextColumn FieldName="Day5" /><dx:GridViewDataTextColumn FieldName="Day6" /><dx:GridViewDataTextColumn FieldName="Day7" /><dx:GridViewDataTextColumn FieldName="Day8" /><dx:GridViewDataTextColumn FieldName="Day9" /><dx:GridViewDataTextColumn FieldName="Day10" /><dx:GridViewDataTextColumn FieldName="Day11" /><dx:GridViewDataTextColumn FieldName="Day12" /><dx:GridViewDataTextColumn FieldName="Day13" /><dx:GridViewDataTextColumn FieldName="Day14" /><dx:GridViewDataTextColumn FieldName="Day15" /><dx:GridViewDataTextColumn FieldName="Day16" /><dx:GridViewDataTextColumn FieldName="Day17" /><dx:GridViewDataTextColumn FieldName="Day18" /><dx:GridViewDataTextColumn FieldName="Day19" /><dx:GridViewDataTextColumn FieldName="Day20" /><dx:GridViewDataTextColumn FieldName="Day21" /><dx:GridViewDataTextColumn FieldName="Day22" /><dx:GridViewDataTextColumn FieldName="Day23" /><dx:GridViewDataTextColumn FieldName="Day24" /><dx:GridViewDataTextColumn FieldName="Day25" /><dx:GridViewDataTextColumn FieldName="Day26" /><dx:GridViewDataTextColumn FieldName="Day27" /><dx:GridViewDataTextColumn FieldName="Day28" /><dx:GridViewDataTextColumn FieldName="Day29" /><dx:GridViewDataTextColumn FieldName="Day30" /><dx:GridViewDataTextColumn FieldName="Day31" /><dx:GridViewDataTextColumn FieldName="Present" /><dx:GridViewDataTextColumn FieldName="Absent" /><dx:GridViewDataTextColumn FieldName="Leave" /><dx:GridViewDataTextColumn FieldName="WeeklyOff" /><dx:GridViewDataTextColumn FieldName="Holiday" /></Columns></dx:ASPxGridView>
  <dx:ASPxGridView ID="gvDataDetailed" runat="server" Visible="false" OnHtmlRowCreated="gvDataDetailed_HtmlRowCreated"><Columns><dx:GridViewDataTextColumn FieldName="Employee_Code_Id" Caption="Employee ID" /><dx:GridViewDataTextColumn FieldName="Name" Caption="Employee Name" /><dx:GridViewDataTextColumn FieldName="Day1" /><dx:GridViewDataTextColumn FieldName="Day2" /><dx:GridViewDataTextColumn FieldName="Day3" /><dx:GridViewDataTextColumn FieldName="Day4" /><dx:GridViewDataTextColumn FieldName="Day5" /><dx:GridViewDataTextColumn FieldName="Day6" /><dx:GridViewDataTextColumn FieldName="Day7" /><dx:GridViewDataTextColumn FieldName="Day8" /><dx:GridViewDataTextColumn FieldName="Day9" /><dx:GridViewDataTextColumn FieldName="Day10" /><dx:GridViewDataTextColumn FieldName="Day11" /><dx:GridViewDataTextColumn FieldName="Day12" /><dx:GridViewDataTextColumn FieldName="Day13" /><dx:GridViewDataTextColumn FieldName="Day14" /><dx:GridViewDataTextColumn FieldName="Day15" /><dx:GridViewDataTextColumn FieldName="Day16" /><dx:GridViewDataTextColumn FieldName="Day17" /><dx:GridViewDataTextColumn FieldName="Day18" /><dx:GridViewDataTextColumn FieldName="Day19" /><dx:GridViewDataTextColumn FieldName="Day20" /><dx:GridViewDataTextColumn FieldName="Day21" /><dx:GridViewDataTextColumn FieldName="Day22" /><dx:GridViewDataTextColumn FieldName="Day23" /><dx:GridViewDataTextColumn FieldName="Day24" /><dx:GridViewDataTextColumn FieldName="Day25" /><dx:GridViewDataTextColumn FieldName="Day26" /><dx:GridViewDataTextColumn FieldName="Day27" /><dx:GridViewDataTextColumn FieldName="Day28" /><dx:GridViewDataTextColumn FieldName="Day29" /><dx:GridViewDataTextColumn FieldName="Day30" /><dx:GridViewDataTextColumn FieldName="Day31" /><dx:GridViewDataTextColumn FieldName="Present" /><dx:GridViewDataTextColumn FieldName="Absent" /><dx:GridViewDataTextColumn FieldName="Leave" /><dx:GridViewDataTextColumn FieldName="WeeklyOff" /><dx:GridViewDataTextColumn FieldName="Holiday" /></Columns></dx:ASPxGridView>
  <dx:ASPxGridViewExporter ID="ASPxGridViewExporter1" runat="server" GridViewID="gvData" />
  <dx:ASPxGridViewExporter ID="ASPxgve2" runat="server" GridViewID="gvDataDetailed" />
</asp:Content>
