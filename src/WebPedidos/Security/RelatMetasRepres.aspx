<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="RelatMetasRepres.aspx.cs" Inherits="WebPedidos.RelatMetasRepres" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:ObjectDataSource ID="ODS_Pedido" runat="server" TypeName="CustomerList" SelectMethod="GetCustomers" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" ProcessingMode="Local" Width="100%">
        <LocalReport ReportPath="App_Data\RelatMetasRepres.rdlc">
            <DataSources>
                <rsweb:ReportDataSource Name="Metas" DataSourceId="ODS_Pedido" />
            </DataSources>
        </LocalReport>
    </rsweb:ReportViewer>
</asp:Content>
