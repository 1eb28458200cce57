<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Base.BasePage" Title="Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server"><h2>Reports</h2></asp:Content>
