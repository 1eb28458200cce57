<%@ Page Language="C#" AutoEventWireup="true" Inherits="Error_Page_ErrorPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Error</title></head>
<body>
  <form id="form1" runat="server">
    <h2>An error occurred</h2>
    <p>Page: <asp:Label ID="lblPageName" runat="server" /></p>
    <p><asp:Label ID="lblError" runat="server" /></p>
    <p><a href="<%= ResolveUrl("~/Index.aspx") %>">Home</a></p>
  </form>
</body>
</html>
