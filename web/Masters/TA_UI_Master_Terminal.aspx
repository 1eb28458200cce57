<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_Terminal" Title="Terminal" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    var restoreAlerts = [];
    function RestoreAlert(noRecords, sureRestore, notDeleted, selectRestore, noDeleted) { restoreAlerts = [noRecords, sureRestore, notDeleted, selectRestore, noDeleted]; }
    // Puts the ids of the checked rows into hdnSelectRow; restore takes deleted rows only.
    function SelectRows(restore) {
      var ids = [], boxes = document.querySelectorAll('input.rowSelect'), deleted = ',' + document.getElementById('<%= hdnDeletedData.ClientID %>').value + ',';
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      if (restore) {
        if (deleted == ',,') { alert(restoreAlerts[4]); return false; }
        if (ids.length == 0) { alert(restoreAlerts[3]); return false; }
        for (var j = 0; j < ids.length; j++) if (deleted.indexOf(',' + ids[j] + ',') < 0) { alert(restoreAlerts[2]); return false; }
        if (!confirm(restoreAlerts[1])) return false;
      }
      document.getElementById('<%= hdnSelectRow.ClientID %>').value = ids.join(',');
      return true;
    }
    function ShowPopup() { document.getElementById('divDeviceList').style.display = 'block'; }
  </script>
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lbl_TerminalMaster" runat="server" /></h3>
  <p>
    <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
    <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" OnClientClick="return SelectRows(false);" />
    <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" OnClientClick="return SelectRows(true);" />
    <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" OnClientClick="return SelectRows(false);" />
    <asp:LinkButton ID="btnsync" runat="server" Enabled="false" OnClick="btnsync_Click" />
    <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  </p>
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnGetAllid" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <p><asp:Label ID="lblDataView" runat="server" /></p>
  <dx:ASPxGridView ID="gv_Terminal" runat="server" KeyFieldName="Terminal_Id" OnHtmlRowCreated="gv_Terminal_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="IsDeleted" Caption="Deleted">
        <DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataColumn Caption=" ">
        <DataItemTemplate><input type="checkbox" id="chkSelect" class="rowSelect" runat="server" value='<%# Eval("Terminal_Id") %>' /></DataItemTemplate>
      </dx:GridViewDataColumn>
      <dx:GridViewDataTextColumn FieldName="Terminal_ReaderID" />
      <dx:GridViewDataTextColumn FieldName="Terminal_Name" />
      <dx:GridViewDataTextColumn FieldName="Terminal_Desc" />
      <dx:GridViewDataTextColumn FieldName="DataTypeName" />
      <dx:GridViewDataColumn Caption="View">
        <DataItemTemplate><a href='TA_UI_Master_TerminalView.aspx?Terminal_Id=<%# Eval("Terminal_Id") %>'>View</a></DataItemTemplate>
      </dx:GridViewDataColumn>
      <dx:GridViewDataColumn Caption="Edit">
        <DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" Text="Edit" CommandName='<%# Eval("Terminal_Id") %>' OnClick="EditLinkButton_Click" /></DataItemTemplate>
      </dx:GridViewDataColumn>
      <dx:GridViewDataColumn Caption="Delete">
        <DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" Text="Delete" CommandName='<%# Eval("Terminal_Id") %>' OnClick="btn_delete_Click_1" OnClientClick="return confirm('Delete the terminal permanently?');" /></DataItemTemplate>
      </dx:GridViewDataColumn>
    </Columns>
  </dx:ASPxGridView>
  <div id="divDeviceList" style="display:none">
    <h4><asp:Label ID="lblDeviceList" runat="server" /></h4>
    <div id="divNoOfTer" runat="server"><asp:Label ID="lblNoOfTerminal" runat="server" /></div>
    <asp:GridView ID="gvDeviceList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="gvDeviceList_PageIndexChanging">
      <Columns>
        <asp:TemplateField>
          <ItemTemplate>
            <asp:CheckBox ID="chkSelected" runat="server" />
            <asp:Label ID="lblDataType" runat="server" Text='<%# Eval("DataType") %>' Visible="false" />
          </ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lblReaderId" runat="server" Text='<%# Eval("nReaderIdn") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lblName" runat="server" Text='<%# Eval("sName") %>' /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <asp:Button ID="btnSaveDevices" runat="server" Text="Save" OnClick="GetSelectedRecords" />
  </div>
</asp:Content>
