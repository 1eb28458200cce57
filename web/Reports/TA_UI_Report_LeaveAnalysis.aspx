<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_LeaveAnalysis" Title="Leave Analysis" %>
<%@ Register TagPrefix="uc" TagName="OrganizationLevels" Src="~/UserControls/TA_uc_OrganizationLevels.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lblLeaveAnalysisReport" runat="server" /></h3>
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderLeaveApplication" runat="server">
    <uc:OrganizationLevels ID="ucOrganizationLevel" runat="server" />
  </asp:PlaceHolder>
  <div id="divEmployeeDetails" runat="server">
    <table>
      <tr><td><asp:Label ID="lblEmployeeId" runat="server" /></td><td><asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="30" /></td>
          <td><asp:Label ID="lblEmployeeName" runat="server" /></td><td><asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" /></td></tr>
      <tr><td><asp:Label ID="lblEmpCategory" runat="server" /></td><td><asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></td>
          <td><asp:Label ID="lblEmpType" runat="server" /></td><td><asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></td></tr>
    </table>
  </div>
  <fieldset><legend><asp:Label ID="lblTimePeriod" runat="server" /></legend>
    <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" />
    <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" />
    <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" ErrorMessage="Enter the from date" />
    <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" ErrorMessage="Enter the to date" />
    <asp:CustomValidator ID="cvFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" OnServerValidate="ValidateFromDate" ErrorMessage="Select a valid from date" />
    <asp:CustomValidator ID="cvToDate" runat="server" ControlToValidate="txtToDate" Display="None" OnServerValidate="ValidateToDate" ErrorMessage="Select a valid to date" />
    <asp:CustomValidator ID="cvCompare" runat="server" ControlToValidate="txtToDate" Display="None" OnServerValidate="CompareDate" ErrorMessage="The to date is before the from date" />
  </fieldset>
  <fieldset><legend><asp:Label ID="lblIntimationType" runat="server" /></legend>
    <asp:CheckBox ID="chkPlannedLeave" runat="server" />
    <asp:CheckBox ID="chkUnPlannedLeaveWI" runat="server" />
    <asp:CheckBox ID="chkUnPlannedLeaveWOI" runat="server" />
  </fieldset>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <p><asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /></p>
  <fieldset><legend>Notes</legend>
    <asp:DropDownList ID="ddlMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMonth_SelectedIndexChanged" />
    <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlYear_SelectedIndexChanged" />
    <asp:GridView ID="grdRemarks" runat="server" DataSourceID="ObjectDataSource1" DataKeyNames="NotesId" AutoGenerateColumns="false" EmptyDataText="No notes"
        OnRowCommand="grdRemarks_RowCommand" OnRowDataBound="grdRemarks_RowDataBound">
      <Columns>
        <asp:TemplateField HeaderText="Date">
          <ItemTemplate><asp:Label ID="lblDate" runat="server" Text='<%# Eval("EntryDate") %>' /></ItemTemplate>
          <EditItemTemplate><asp:Label ID="lblDate" runat="server" Text='<%# Eval("EntryDate") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Notes">
          <ItemTemplate><asp:Label ID="lblNotes" runat="server" Text='<%# Eval("Notes") %>' /></ItemTemplate>
          <EditItemTemplate><asp:TextBox ID="txtNotes" runat="server" MaxLength="1000" Text='<%# Bind("Notes") %>' /><asp:Label ID="lblNotes" runat="server" Visible="false" Text='<%# Eval("Notes") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:CommandField ShowEditButton="true" CausesValidation="false" />
        <asp:TemplateField>
          <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("NotesId") %>' CausesValidation="false" Text="Delete" OnClientClick="return confirm('Delete this note?');" /></ItemTemplate>
        </asp:TemplateField>
      </Columns>
    </asp:GridView>
    <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="GetReports" SelectMethod="SelectLeaveAnalysisNotes_Angler"
        UpdateMethod="UpdateLeaveAnalysisNotes_Angler" OnUpdated="ObjectDataSource1_Updated">
      <SelectParameters><asp:SessionParameter Name="Date" SessionField="Date" Type="String" /></SelectParameters>
      <UpdateParameters>
        <asp:Parameter Name="Flag" DefaultValue="U" Type="String" />
        <asp:Parameter Name="NotesId" Type="Int32" />
        <asp:Parameter Name="Notes" Type="String" />
        <asp:SessionParameter Name="ModifiedBy" SessionField="EmpAutoID" Type="String" />
        <asp:Parameter Name="EntryDate" Type="String" />
      </UpdateParameters>
    </asp:ObjectDataSource>
    <table>
      <tr><td>Date</td><td><asp:TextBox ID="txtEntryDate" runat="server" MaxLength="10" /></td></tr>
      <tr><td>Note</td><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" MaxLength="1000" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="Add note" CausesValidation="false" OnClick="btnSave_Click" />
  </fieldset>
</asp:Content>
