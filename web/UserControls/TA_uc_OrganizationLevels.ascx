<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_OrganizationLevels" %>
<asp:TreeView ID="tvLevels" runat="server" ShowLines="true" OnSelectedNodeChanged="tvLevels_SelectedNodeChanged" />
