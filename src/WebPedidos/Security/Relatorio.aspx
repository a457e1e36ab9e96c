<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Relatorio.aspx.cs" Inherits="WebPedidos.Relatorio" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:ObjectDataSource ID="ODS_Pedido" runat="server" TypeName="PedidosList" SelectMethod="GetPedidos" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" ProcessingMode="Local" Width="100%">
        <LocalReport ReportPath="App_Data\Relatorio.rdlc">
            <DataSources>
                <rsweb:ReportDataSource Name="Pedidos" DataSourceId="ODS_Pedido" />
            </DataSources>
        </LocalReport>
    </rsweb:ReportViewer>
</asp:Content>
