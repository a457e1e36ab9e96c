<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="RelatComissao.aspx.cs" Inherits="WebPedidos.Security.RelatComissao" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:ObjectDataSource ID="ODS_COMISSAO" runat="server" TypeName="ComissaoList" SelectMethod="GetComissao" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" ProcessingMode="Local" Width="100%">
        <LocalReport ReportPath="App_Data\RelatComissao.rdlc">
            <DataSources>
                <rsweb:ReportDataSource Name="Comissao" DataSourceId="ODS_COMISSAO" />
            </DataSources>
        </LocalReport>
    </rsweb:ReportViewer>
</asp:Content>
