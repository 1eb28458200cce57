<%@ Control Language="C#" AutoEventWireup="true" Inherits="TA_uc_FooterForgotPwd" %>
<div class="footer"><asp:Label ID="Label1" runat="server" /></div>
