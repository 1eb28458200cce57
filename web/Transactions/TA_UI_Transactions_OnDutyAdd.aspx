<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OnDutyAdd" Title="On Duty Entry" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3>On Duty Entry</h3>
  <table>
    <tr><td>Employee</td><td><asp:DropDownList ID="ddl_Employee" runat="server" /></td></tr>
    <tr><td>Single day</td><td>
      <asp:RadioButton ID="rbSingleDayYes" runat="server" GroupName="SingleDay" Text="Yes" onclick="ShowOnDutyDates(true)" />
      <asp:RadioButton ID="rbSingleDayNo" runat="server" GroupName="SingleDay" Text="No" onclick="ShowOnDutyDates(false)" /></td></tr>
    <tr id="trShiftDate"><td>Date (<%= gstrDateFormat %>)</td><td><asp:TextBox ID="txt_ShiftDate" runat="server" /></td></tr>
    <tr id="trInDate"><td>In date (<%= gstrDateFormat %>)</td><td><asp:TextBox ID="txt_InDate" runat="server" /></td></tr>
    <tr><td>In time (HH:mm)</td><td><asp:TextBox ID="txt_InTime" runat="server" /></td></tr>
    <tr id="trOutDate"><td>Out date (<%= gstrDateFormat %>)</td><td><asp:TextBox ID="txt_OutDate" runat="server" /></td></tr>
    <tr><td>Out time (HH:mm)</td><td><asp:TextBox ID="txt_OutTime" runat="server" /></td></tr>
    <tr><td>Reason</td><td><asp:TextBox ID="txt_Reason" runat="server" MaxLength="200" /></td></tr>
  </table>
  <asp:Button ID="btn_Save" runat="server" Text="Save" OnClick="btn_Save_Click" />
  <script type="text/javascript">
    function ShowOnDutyDates(single) {
      document.getElementById('trShiftDate').style.display = single ? '' : 'none';
      document.getElementById('trInDate').style.display = single ? 'none' : '';
      document.getElementById('trOutDate').style.display = single ? 'none' : '';
    }
    ShowOnDutyDates(document.getElementById('<%= rbSingleDayYes.ClientID %>').checked);
  </script>
</asp:Content>
