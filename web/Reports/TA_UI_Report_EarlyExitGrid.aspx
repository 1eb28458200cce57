<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_EarlyExitGrid" Title="Early Exit" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblEarlyExit" runat="server" /></h3>
  <p>
    <asp:LinkButton ID="lnktbnexcel" runat="server" CommandName="excel" OnClick="btnExport_Click" Text="Export to XLSX" />
    <asp:LinkButton ID="lnkbtnpdf" runat="server" CommandName="pdf" OnClick="btnExport_Click" Text="Export to PDF" />
    <a href="TA_UI_Report_LateInstance.aspx">Back</a>
  </p>
  <dx:ASPxGridView ID="grv_EarlyExit" runat="server">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="EmployeeId" Caption="Employee ID" /><dx:GridViewDataTextColumn FieldName="EmployeeName" Caption="Employee Name" />
      <dx:GridViewDataTextColumn FieldName="Department" Caption="Level" /><dx:GridViewDataTextColumn FieldName="Designation" Caption="Designation" />
      <dx:GridViewDataTextColumn FieldName="PDate" Caption="Date" /><dx:GridViewDataTextColumn FieldName="ShiftEnd" Caption="Shift Out Time" />
      <dx:GridViewDataTextColumn FieldName="OutTime" Caption="Out Time" /><dx:GridViewDataTextColumn FieldName="EarlyOut" Caption="Early By" />
      <dx:GridViewDataTextColumn FieldName="EarlyOutMins" Caption="Early By (min)" />
    </Columns>
  </dx:ASPxGridView>
  <dx:ASPxGridViewExporter ID="ASPxGridViewExporter1" runat="server" GridViewID="grv_EarlyExit" />
</asp:Content>
