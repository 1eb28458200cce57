<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Reports_TA_UI_XGReportMovementsEntry" Title="Movements Entry" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register TagPrefix="uc" TagName="OrganizationLevels" Src="~/UserControls/TA_uc_OrganizationLevels.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    // Date filter presets: fill the from/to boxes (dd/MM/yyyy) for this/previous week or month.
    function SetPeriod(kind) {
      var d = new Date(), f, t, p = function (n) { return (n < 10 ? '0' : '') + n; };
      var s = function (x) { return p(x.getDate()) + '/' + p(x.getMonth() + 1) + '/' + x.getFullYear(); };
      if (kind == 'tw') { f = new Date(d); f.setDate(d.getDate() - (d.getDay() + 6) % 7); t = d; }
      else if (kind == 'pw') { t = new Date(d); t.setDate(d.getDate() - (d.getDay() + 6) % 7 - 1); f = new Date(t); f.setDate(t.getDate() - 6); }
      else if (kind == 'tm') { f = new Date(d.getFullYear(), d.getMonth(), 1); t = d; }
      else if (kind == 'pm') { f = new Date(d.getFullYear(), d.getMonth() - 1, 1); t = new Date(d.getFullYear(), d.getMonth(), 0); }
      else return;
      document.getElementById('<%= txtFromDate.ClientID %>').value = s(f);
      document.getElementById('<%= txtToDate.ClientID %>').value = s(t);
    }
  </script>
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lblEmployeeDetailsReport" runat="server" /></h3>
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HiddenField ID="Hidden2" runat="server" />
  <fieldset><legend><asp:Label ID="lblFilter" runat="server" /></legend>
  <uc:OrganizationLevels ID="ucOrganizationLevel" runat="server" />
  <table>
    <tr><td><asp:Label ID="lblEmpSwipe" runat="server" /></td><td><asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="30" /></td>
        <td><asp:Label ID="lblEmployeeId" runat="server" /></td><td><asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="30" /></td></tr>
    <tr><td><asp:Label ID="lblEmployeeName" runat="server" /></td><td><asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" /></td>
        <td><asp:Label ID="lblDesignation" runat="server" /></td><td><asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>Category</td><td><asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></td>
        <td>Type</td><td><asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td><asp:Label ID="lblGender" runat="server" /></td><td><asp:DropDownList ID="ddlGender" runat="server">
          <asp:ListItem Value="Both">Both</asp:ListItem><asp:ListItem Value="Male">Male</asp:ListItem><asp:ListItem Value="Female">Female</asp:ListItem></asp:DropDownList></td>
        <td>Shift</td><td><asp:DropDownList ID="ddlShift" runat="server" /></td></tr>
  </table>
  </fieldset>
  <fieldset><legend><asp:Label ID="lblTimePeriod" runat="server" /></legend>
    <asp:Label ID="lblDateFilter" runat="server" />
    <asp:RadioButton ID="rbCustom" runat="server" GroupName="DateFilter" Checked="true" />
    <asp:RadioButton ID="rbThisweek" runat="server" GroupName="DateFilter" onclick="SetPeriod('tw')" />
    <asp:RadioButton ID="rbpreviousweek" runat="server" GroupName="DateFilter" onclick="SetPeriod('pw')" />
    <asp:RadioButton ID="rbThisMonth" runat="server" GroupName="DateFilter" onclick="SetPeriod('tm')" />
    <asp:RadioButton ID="rbpreviousMonth" runat="server" GroupName="DateFilter" onclick="SetPeriod('pm')" />
    <table>
      <tr><td><asp:Label ID="lblFrom" runat="server" /></td><td><asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" />
          <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" ErrorMessage="Enter the from date" />
          <asp:CustomValidator ID="cvFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" OnServerValidate="ValidateFromDate" ErrorMessage="Select a valid from date" /></td>
        <td><asp:Label ID="lblTo" runat="server" /></td><td><asp:TextBox ID="txtToDate" runat="server" MaxLength="10" />
          <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" ErrorMessage="Enter the to date" />
          <asp:CustomValidator ID="cvToDate" runat="server" ControlToValidate="txtToDate" Display="None" OnServerValidate="ValidateToDate" ErrorMessage="Select a valid to date" />
          <asp:CustomValidator ID="cvCompare" runat="server" ControlToValidate="txtToDate" Display="None" OnServerValidate="CompareDate" ErrorMessage="The to date is before the from date" /></td></tr>
      <tr><td><asp:Label ID="lblFromTime" runat="server" /></td><td><asp:TextBox ID="txtFromTime" runat="server" MaxLength="8" /></td>
        <td><asp:Label ID="lblToTime" runat="server" /></td><td><asp:TextBox ID="txtToTime" runat="server" MaxLength="8" /></td></tr>
    </table>
  </fieldset>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <p>
    <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
    <asp:LinkButton ID="butBack" runat="server" CausesValidation="false" OnClick="butBack_Click" />
  </p>
  <p>
    <asp:Label ID="lblExportPrinting" runat="server" />
    <asp:RadioButton ID="rbtnPortrait" runat="server" GroupName="Printing" Checked="true" />
    <asp:RadioButton ID="rbtnLandscape" runat="server" GroupName="Printing" />
    <asp:LinkButton ID="btnExportToResponse" runat="server" CausesValidation="false" OnClick="btnExportToResponse_Click" />
    <asp:LinkButton ID="btnExportToExcel" runat="server" CausesValidation="false" OnClick="btnExportToExcel_Click" />
    <asp:LinkButton ID="btnCustWindow" runat="server" CausesValidation="false" OnClientClick="return false;" />
  </p>
  <dx:ASPxGridView ID="movementsentryASPxGridView1" runat="server" OnCustomColumnSort="movementsentryASPxGridView1_CustomColumnSort">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="EmployeeId" Caption="Employee Id" />
      <dx:GridViewDataTextColumn FieldName="EmployeeName" Caption="Employee Name" />
      <dx:GridViewDataTextColumn FieldName="Department" Caption="Department" />
      <dx:GridViewDataTextColumn FieldName="Designation" Caption="Designation" />
      <dx:GridViewDataTextColumn FieldName="SwipeCard" Caption="Card No" />
      <dx:GridViewDataTextColumn FieldName="SwipeDate" Caption="Date" />
      <dx:GridViewDataTextColumn FieldName="SwipeTime" Caption="Time" />
      <dx:GridViewDataTextColumn FieldName="PunchType" Caption="Punch" />
      <dx:GridViewDataTextColumn FieldName="Terminal" Caption="Terminal" />
    </Columns>
  </dx:ASPxGridView>
  <dx:ASPxGridViewExporter ID="ASPxGridViewExporter1" runat="server" GridViewID="movementsentryASPxGridView1" FileName="MovementsEntry" />
</asp:Content>
