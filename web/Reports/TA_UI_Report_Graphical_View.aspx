<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_Graphical_View" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Graph</title><style type="text/css">.bar { margin: 4px 0; } .label { display: inline-block; width: 90px; }</style></head>
<body><form id="form1" runat="server"><h3><asp:Label ID="lblTitle" runat="server" /></h3><asp:Literal ID="litBars" runat="server" /></form></body>
</html>
