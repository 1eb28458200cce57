<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Masters_Policy_Config" Title="Policy Configuration" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3>Policy Configuration</h3>
  <asp:HiddenField ID="hdnProcessDate" runat="server" />
  <table class="policy">
    <tr><td><asp:CheckBox ID="chkboxDailyRqrd" runat="server" Text="Daily hours" onclick="EnableDisableControls(1);" /></td>
        <td><asp:TextBox ID="txtDailyHrs" runat="server" MaxLength="5" placeholder="hh:mm" /></td></tr>
    <tr><td><asp:CheckBox ID="chkboxDayDeviation" runat="server" Text="Day deviation" onclick="EnableDisableControls(2);" /></td>
        <td><asp:TextBox ID="txtdayDeviation" runat="server" MaxLength="5" /></td></tr>
    <tr><td><asp:CheckBox ID="chkboxWeeklyDeviation" runat="server" Text="Weekly deviation hours" onclick="EnableDisableControls(3);" /></td>
        <td><asp:TextBox ID="txtWeeklyDeviationHrs" runat="server" MaxLength="5" /></td></tr>
    <tr><td><asp:CheckBox ID="chkboxQuarterlyDeviation" runat="server" Text="Quarterly OT hours" onclick="EnableDisableControls(4);" /></td>
        <td><asp:TextBox ID="txtQuarterDeviationHrs" runat="server" MaxLength="5" /></td></tr>
    <tr><td><asp:CheckBox ID="chkboxContinuousAbsent" runat="server" Text="Continuously absent days" onclick="EnableDisableControls(5);" /></td>
        <td><asp:TextBox ID="txtContinuousAbsentdays" runat="server" MaxLength="5" /></td></tr>
    <tr><td>Approved attendance folder</td><td><asp:TextBox ID="txtApprovedAttendance" runat="server" MaxLength="300" /></td></tr>
    <tr><td>Employee API server 1</td><td><asp:TextBox ID="txtboxEMPServer1" runat="server" MaxLength="300" /></td></tr>
    <tr><td>Employee API server 2</td><td><asp:TextBox ID="txtboxEmpServer2" runat="server" MaxLength="300" /></td></tr>
    <tr><td>Employee API server 3</td><td><asp:TextBox ID="txtboxEmpServer3" runat="server" MaxLength="300" /></td></tr>
    <tr><td>Blocking / unblocking API</td><td><asp:TextBox ID="txtblockingUnblocking" runat="server" MaxLength="300" /></td></tr>
    <tr><td>Log downloading API</td><td><asp:TextBox ID="txtlogDownloading" runat="server" MaxLength="300" /></td></tr>
    <tr><td>User name</td><td><asp:TextBox ID="txtuserName" runat="server" MaxLength="100" /></td></tr>
    <tr><td>Password</td><td><asp:TextBox ID="txtpwd" runat="server" TextMode="Password" MaxLength="100" /></td></tr>
    <tr><td>Data process date</td><td><asp:TextBox ID="txtProcessDate" runat="server" MaxLength="10" /></td></tr>
  </table>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
</asp:Content>
