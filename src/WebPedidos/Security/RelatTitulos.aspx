<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="RelatTitulos.aspx.cs" Inherits="WebPedidos.Security.Relat_Titulos" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" ProcessingMode="Local" Width="100%">
        <LocalReport ReportPath="App_Data\RelatTitulos.rdlc" />
    </rsweb:ReportViewer>
</asp:Content>
