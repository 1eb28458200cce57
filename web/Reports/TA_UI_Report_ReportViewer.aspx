<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_ReportViewer" %>

<%@ Register TagPrefix="CR" Namespace="CrystalDecisions.Web" Assembly="CrystalDecisions.Web" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Report Viewer</title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <CR:CrystalReportViewer ID="rptViewer" runat="server" AutoDataBind="true" />
        </div>
    </form>
</body>
</html>
