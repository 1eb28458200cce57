<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_YearClosure" Title="Year Closure" %>
<%@ Register TagPrefix="uc" TagName="OrganizationLevels" Src="~/UserControls/TA_uc_OrganizationLevels.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lblYearClosureReport" runat="server" /></h3>
  <fieldset><legend><asp:Label ID="lblFilter" runat="server" /></legend>
    <asp:PlaceHolder ID="PlaceHolderYearClosure" runat="server">
      <uc:OrganizationLevels ID="ucOrganizationLevel" runat="server" />
    </asp:PlaceHolder>
    <table>
      <tr><td><asp:Label ID="lblYear" runat="server" /> *</td><td><asp:DropDownList ID="ddlYear" runat="server" />
          <asp:RequiredFieldValidator ID="reqYear" runat="server" ControlToValidate="ddlYear" InitialValue="-Select-" Display="None" ErrorMessage="Select a year" /></td>
        <td><asp:Label ID="lblEmpSwipe" runat="server" /></td><td><asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="30" /></td></tr>
    </table>
    <div id="divEmployeeDetails" runat="server">
      <table>
        <tr><td><asp:Label ID="lblEmployeeId" runat="server" /></td><td><asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="30" /></td>
            <td><asp:Label ID="lblEmployeeName" runat="server" /></td><td><asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" /></td></tr>
        <tr><td><asp:Label ID="lblEmpCategory" runat="server" /></td><td><asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td>
            <td><asp:Label ID="lblEmpType" runat="server" /></td><td><asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="lblDesignation" runat="server" /></td><td><asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></td>
            <td><asp:Label ID="lblGender" runat="server" /></td><td><asp:DropDownList ID="ddlGender" runat="server">
              <asp:ListItem Value="Both">Both</asp:ListItem><asp:ListItem Value="Male">Male</asp:ListItem><asp:ListItem Value="Female">Female</asp:ListItem></asp:DropDownList></td></tr>
      </table>
    </div>
  </fieldset>
  <p><asp:Label ID="lbl_Mandatory" runat="server" /></p>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <p><asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /></p>
</asp:Content>
