<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_Excel_Export" %>
<%-- Downloads Session["Export_ExcelData"] (put there by a report page) as an Excel file; with nothing to export the empty page shows. --%>
<html><body><form id="form1" runat="server"><div style="display:none">
<asp:Label ID="HRSOT" runat="server" Text="Week day OT" />
<asp:Label ID="OFFOT" runat="server" Text="Weekly Off OT" />
<asp:Label ID="HOLOT" runat="server" Text="Holiday OT" />
<asp:Label ID="ACTHRSOT" runat="server" Text="ACTHRSOT" />
<asp:Label ID="ACTOFFOT" runat="server" Text="ACTOFFOT" />
<asp:Label ID="ACTHOLOT" runat="server" Text="ACTHOLOT" />
<asp:Label ID="SPEC_NormOT1" runat="server" Text="SPEC_NormOT1" />
<asp:Label ID="Modified_Spec_NormOTHrs1" runat="server" Text="Modified_Spec_NormOTHrs1" />
<asp:Label ID="SPEC_NormOT2" runat="server" Text="SPEC_NormOT2" />
<asp:Label ID="Modified_Spec_NormOTHrs2" runat="server" Text="Modified_Spec_NormOTHrs2" />
<asp:Label ID="SPEC_OffOT1" runat="server" Text="SPEC_OffOT1" />
<asp:Label ID="Modified_Spec_OffOTHrs1" runat="server" Text="Modified_Spec_OffOTHrs1" />
<asp:Label ID="SPEC_OffOT2" runat="server" Text="SPEC_OffOT2" />
<asp:Label ID="Modified_Spec_OffOTHrs2" runat="server" Text="Modified_Spec_OffOTHrs2" />
<asp:Label ID="SPEC_HOLOT1" runat="server" Text="SPEC_HOLOT1" />
<asp:Label ID="Modified_Spec_HolOTHrs1" runat="server" Text="Modified_Spec_HolOTHrs1" />
<asp:Label ID="SPEC_HOLOT2" runat="server" Text="SPEC_HOLOT2" />
<asp:Label ID="Modified_Spec_HolOTHrs2" runat="server" Text="Modified_Spec_HolOTHrs2" />
<asp:Label ID="lblshift" runat="server" Text="lblshift" />
<asp:Label ID="lblshiftModified" runat="server" Text="lblshiftModified" />
<asp:Label ID="lblfood" runat="server" Text="lblfood" />
<asp:Label ID="lblfoodModified" runat="server" Text="lblfoodModified" />
<asp:Label ID="lblmeal" runat="server" Text="lblmeal" />
<asp:Label ID="lblmealModified" runat="server" Text="lblmealModified" />
<asp:Label ID="lblSH" runat="server" Text="lblSH" />
<asp:Label ID="lblSHmodified" runat="server" Text="lblSHmodified" />
<asp:Label ID="lblmonthlyCount" runat="server" Text="lblmonthlyCount" />
<asp:Label ID="IsSubTot_Rqurd" runat="server" Text="IsSubTot_Rqurd" />
</div><p>There is no data to export.</p></form></body></html>
