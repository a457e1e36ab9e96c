<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="CopiaPedidoIpi.aspx.cs" Inherits="WebPedidos.Security.CopiaPedidoIpi" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:ObjectDataSource ID="ODS_Pedido" runat="server" TypeName="CopiaPedidoCab" SelectMethod="GetCopiaPedidoCab" />
    <asp:ObjectDataSource ID="ODS_Itens" runat="server" TypeName="CopiaItens" SelectMethod="GetCopiaItens" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" ProcessingMode="Local" Width="100%">
        <LocalReport ReportPath="App_Data\CopiaPedidoIpi.rdlc">
            <DataSources>
                <rsweb:ReportDataSource Name="Pedido" DataSourceId="ODS_Pedido" />
                <rsweb:ReportDataSource Name="Itens" DataSourceId="ODS_Itens" />
            </DataSources>
        </LocalReport>
    </rsweb:ReportViewer>
</asp:Content>
