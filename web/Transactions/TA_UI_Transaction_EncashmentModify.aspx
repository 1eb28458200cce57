<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_EncashmentModify" Title="Leave Encashment" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /> <asp:Label ID="lbl_Error" runat="server" ForeColor="Red" /></p>
  <input type="hidden" id="hdnRemainingNoOfDays" runat="server" />
  <input type="hidden" id="hdnNumberOfDays" runat="server" />
  <div id="divEmployees" runat="server">
    <table>
      <tr><td><asp:Label ID="lbl_Code" runat="server" /></td><td><asp:Label ID="lbl_EmpCode" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_Name" runat="server" /></td><td><asp:Label ID="lbl_EmpName" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_LeaveType" runat="server" /></td><td><asp:Label ID="lblLeaveTypeData" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_Nodays" runat="server" /></td><td><asp:Label ID="lblRemainingNoOfDaysData" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_Numberofdaysapp" runat="server" /> *</td><td><asp:TextBox ID="txt_Numberofdays" runat="server" MaxLength="6" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_Numberofdays" Display="None" />
        <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txt_Numberofdays" Type="Double" MinimumValue="0" MaximumValue="366" Display="None" ErrorMessage="Number of days entered is not valid" /></td></tr>
      <tr><td><asp:Label ID="lbl_Reason" runat="server" /></td><td><asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" MaxLength="200" /></td></tr>
    </table>
  </div>
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:LinkButton ID="btn_Back" runat="server" OnClick="btn_Back_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>
