<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="RelatSemVendas.aspx.cs" Inherits="WebPedidos.Security.RelatSemVendas" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:ObjectDataSource ID="ODS_SEMVENDA" runat="server" TypeName="SemVendaList" SelectMethod="GetSemVenda" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" ProcessingMode="Local" Width="100%">
        <LocalReport ReportPath="App_Data\RelatSemVendas.rdlc">
            <DataSources>
                <rsweb:ReportDataSource Name="SemVenda" DataSourceId="ODS_SEMVENDA" />
            </DataSources>
        </LocalReport>
    </rsweb:ReportViewer>
</asp:Content>
