<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_OrgLevelFilter_Updated" %>
<%@ Register TagPrefix="uc" TagName="OrganizationLevels" Src="~/UserControls/TA_uc_OrganizationLevels.ascx" %>
<uc:OrganizationLevels ID="ucOrganizationLevel" runat="server" />
