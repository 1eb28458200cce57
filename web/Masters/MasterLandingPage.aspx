<%@ Page Language="C#" MasterPageFile="~/Masters/TA_Page_Template.master" AutoEventWireup="true" Inherits="Base.BasePage" Title="Home" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server"><h2>Time and Attendance</h2></asp:Content>
