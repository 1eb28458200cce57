<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_GetGraphicalReportData" %>
<%-- AJAX: answers the dashboard graphs' requests with the first cell of the report's graph data (the page body is written only when there is no data). --%>
<html><body><form id="form1" runat="server"></form></body></html>
