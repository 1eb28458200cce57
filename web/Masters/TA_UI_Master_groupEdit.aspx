<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_groupEdit" Title="User Groups" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lbl_HeaderAddGroups" runat="server" /></h3>
  <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
  <div>
    <asp:Label ID="lbl_GroupName" runat="server" AssociatedControlID="txt_groupName" /> *
    <asp:TextBox ID="txt_groupName" runat="server" MaxLength="50" />
    <asp:RequiredFieldValidator ID="Req_LeaveType" runat="server" ControlToValidate="txt_groupName" Display="Dynamic" />
  </div>
  <div>
    <asp:Label ID="lblIndividualUser" runat="server" />
    <asp:RadioButtonList ID="rbtnIndUsers" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbtnIndUsers_OnSelectedIndexChanged">
      <asp:ListItem Value="Yes" />
      <asp:ListItem Value="No" />
    </asp:RadioButtonList>
  </div>
  <div>
    <asp:Label ID="lblSpecialRights" runat="server" />
    <asp:CheckBox ID="cbSpecialRights" runat="server" />
  </div>
  <div>
    <asp:RadioButtonList ID="rblReportsBasedOn" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="Level" />
      <asp:ListItem Value="ReportingTo" />
    </asp:RadioButtonList>
  </div>
  <div id="divAllowLeavePastEntry" runat="server">
    <asp:CheckBox ID="cbAllowLeaveApprovalPastEntry" runat="server" />
  </div>
  <p><asp:Label ID="lblImportNote" runat="server" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" CausesValidation="false" OnClick="btn_cancel_Click" />
</asp:Content>
