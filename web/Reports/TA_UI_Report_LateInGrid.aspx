<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_LateInGrid" Title="Late Entry" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate>
  <h3><asp:Label ID="lblLateEntry" runat="server" /></h3>
  </ContentTemplate></asp:UpdatePanel>
  <asp:HiddenField ID="hdnLink" runat="server" />
  <p>
    <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
    <asp:LinkButton ID="lnktbnexcel" runat="server" CommandName="excel" OnClick="btnExport_Click" Text="Export to XLSX" />
    <asp:LinkButton ID="lnkbtnpdf" runat="server" CommandName="pdf" OnClick="btnExport_Click" Text="Export to PDF" />
    <asp:LinkButton ID="btnCustWindow" runat="server" OnClientClick="return false;" Text="Columns" />
    <asp:LinkButton ID="btnBack" runat="server" OnClientClick="history.back(); return false;" />
  </p>
  <%-- The late entries of the query string's filters (as the exception report page sends them). --%>
  <asp:ObjectDataSource ID="odsLateIn" runat="server" TypeName="GetReports" SelectMethod="SelectLateInstanceReport">
    <SelectParameters>
      <asp:QueryStringParameter Name="empId" QueryStringField="EmpID" Type="String" />
      <asp:Parameter Name="level" Type="String" DefaultValue="" />
      <asp:QueryStringParameter Name="from" QueryStringField="From" Type="String" />
      <asp:QueryStringParameter Name="to" QueryStringField="To" Type="String" />
      <asp:QueryStringParameter Name="name" QueryStringField="EmpName" Type="String" />
      <asp:QueryStringParameter Name="shift" QueryStringField="Shift" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="category" QueryStringField="employeeCategory" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="type" QueryStringField="employeeType" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="group" QueryStringField="userGroupName" Type="String" />
      <asp:QueryStringParameter Name="grade" QueryStringField="gradeLevel" Type="String" />
      <asp:QueryStringParameter Name="card" QueryStringField="SwipeCard" Type="String" />
      <asp:QueryStringParameter Name="parentId" QueryStringField="ParentLevelid" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="designation" QueryStringField="Designation" Type="Int32" DefaultValue="0" />
      <asp:QueryStringParameter Name="gender" QueryStringField="Gender" Type="String" />
      <asp:QueryStringParameter Name="autoId" QueryStringField="EmpAutoID" Type="Int64" DefaultValue="0" />
      <asp:Parameter Name="exportType" Type="Int32" DefaultValue="1" />
      <asp:QueryStringParameter Name="minExceptHours" QueryStringField="MinExceptHours" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <dx:ASPxGridView ID="grv_LateIn" runat="server" DataSourceID="odsLateIn" KeyFieldName="PDate" OnHtmlRowCreated="grv_LateIn_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="EmployeeId" /><dx:GridViewDataTextColumn FieldName="EmployeeName" /><dx:GridViewDataTextColumn FieldName="Department" />
      <dx:GridViewDataTextColumn FieldName="Designation" /><dx:GridViewDataTextColumn FieldName="Gender" /><dx:GridViewDataTextColumn FieldName="PDate" />
      <dx:GridViewDataTextColumn FieldName="InTime" /><dx:GridViewDataTextColumn FieldName="LateIn" /><dx:GridViewDataTextColumn FieldName="Reason" />
    </Columns>
  </dx:ASPxGridView>
  <dx:ASPxGridViewExporter ID="ASPxGridViewExporter1" runat="server" GridViewID="grv_LateIn" />
  <%-- Reason entry of the notified late entry, absence or early exit (Session hdnEmpID/HdnReportName/HdnFrom/HdnTo). --%>
  <asp:GridView ID="Grv_LateIn_Email" runat="server" AutoGenerateColumns="false" OnRowEditing="Grv_LateIn_Email_RowEditing" OnRowUpdating="Grv_LateIn_Email_RowUpdating"
    OnPageIndexChanging="Grv_LateIn_Email_PageIndexChanging" OnRowDeleting="Grv_LateIn_Email_RowDeleting" OnRowDataBound="Grv_LateIn_Email_RowDataBound">
    <Columns>
      <asp:TemplateField HeaderText="Employee ID"><ItemTemplate><asp:Label ID="lblEmailtriggetID" runat="server" Text='<%# Eval("EmailtriggetID") %>' Visible="false" /><%# Eval("Employee_Code_Id") %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Employee Name"><ItemTemplate><asp:Label ID="lblEmployee_Namel" runat="server" Text='<%# Eval("Employee_Name") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="ShiftDate" HeaderText="Shift Date" />
      <asp:TemplateField HeaderText="In Time"><ItemTemplate><asp:Label ID="lblLateEntryl" runat="server" Text='<%# Eval("LateEntry") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Late By"><ItemTemplate><asp:Label ID="lblLateHrsl" runat="server" Text='<%# Eval("LateHrs") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Reason" HeaderText="Reason" />
    </Columns>
  </asp:GridView>
  <asp:GridView ID="GrvAbsents" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:TemplateField HeaderText="Employee ID"><ItemTemplate><asp:Label ID="lblEmailtriggetIDA" runat="server" Text='<%# Eval("EmailtriggetID") %>' Visible="false" /><asp:Label ID="lbl_Employee_Code_Ida" runat="server" Text='<%# Eval("Employee_Code_Id") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Employee_Name" HeaderText="Employee Name" />
      <asp:BoundField DataField="ShiftDate" HeaderText="Shift Date" />
      <asp:TemplateField HeaderText="First Session"><ItemTemplate><asp:Label ID="lblAbsentFNa" runat="server" Text='<%# Eval("AbsentFN") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Second Session"><ItemTemplate><asp:Label ID="lblAbsentANa" runat="server" Text='<%# Eval("AbsentAN") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Reason" HeaderText="Reason" />
    </Columns>
  </asp:GridView>
  <asp:GridView ID="GrvEarlyExitEmail" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:TemplateField HeaderText="Employee ID"><ItemTemplate><asp:Label ID="lblEmailtriggetIDE" runat="server" Text='<%# Eval("EmailtriggetID") %>' Visible="false" /><%# Eval("Employee_Code_Id") %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Employee Name"><ItemTemplate><asp:Label ID="lblEmployee_NameE" runat="server" Text='<%# Eval("Employee_Name") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="ShiftDate" HeaderText="Shift Date" />
      <asp:TemplateField HeaderText="Out Time"><ItemTemplate><asp:Label ID="lblEarlyExit" runat="server" Text='<%# Eval("EarlyExit") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Early By"><ItemTemplate><asp:Label ID="lblEarlyExitHrs" runat="server" Text='<%# Eval("EarlyExitHrs") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Reason" HeaderText="Reason" />
    </Columns>
  </asp:GridView>
  <p>
    <asp:Label ID="lblReason1" runat="server" Text="Late In Reason" /><asp:Label ID="lblReason2" runat="server" Text="Absent Reason" /><asp:Label ID="lblReason3" runat="server" Text="Early Exit Reason" />
    <asp:TextBox ID="TxtReason" runat="server" TextMode="MultiLine" /><asp:TextBox ID="TxtAbsent" runat="server" TextMode="MultiLine" /><asp:TextBox ID="TxtEarlyExit" runat="server" TextMode="MultiLine" />
    <asp:Button ID="Btn_Late_save" runat="server" Text="Save" OnClick="Btn_Late_save_Click1" />
    <asp:Button ID="Btn_Absent_save" runat="server" Text="Save" OnClick="Btn_Absent_save_Click" />
    <asp:Button ID="Btn_Early_Save" runat="server" Text="Save" OnClick="Btn_Early_Save_Click" />
  </p>
</asp:Content>
