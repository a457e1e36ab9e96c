<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="RelatTitulos.aspx.cs" Inherits="WebPedidos.Security.Relat_Titulos" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:SqlDataSource ID="SDS_Titulos" runat="server" ConnectionString="<%$ ConnectionStrings:myConnectionString %>"
        SelectCommand="Select Pagar.DtVenc,Pagar.Cliente,C.Razao_Social,Pagar.NumDoc,Pagar.Parc_N,Pagar.Parc_Vlr,Pagar.Vlr_Pago,Pagar.TotalGeral From Web_Parc_Rec as Pagar Inner Join Web_Cliente as C On C.CodCli_Asix = Pagar.Cliente Where isnull(Pagar.Vlr_Pago,0) &lt; isnull(Pagar.Parc_Vlr,0) Order By Pagar.DtVenc Asc" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" ProcessingMode="Local" Width="100%">
        <LocalReport ReportPath="App_Data\RelatTitulos.rdlc">
            <DataSources>
                <rsweb:ReportDataSource Name="Titulos" DataSourceId="SDS_Titulos" />
            </DataSources>
        </LocalReport>
    </rsweb:ReportViewer>
</asp:Content>
