<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Relatorios.aspx.cs" Inherits="WebPedidos.Security.Relatorios" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
    <h3>Relatórios</h3>
    <p>Período: <asp:TextBox ID="TxtDataIni" runat="server" /> até <asp:TextBox ID="TxtDataFim" runat="server" /></p>
    <ul>
        <li><a href="Relatorio.aspx">Pedidos por representante e dia</a></li>
        <li><a href="RelatComissao.aspx">Comissões</a></li>
        <li><a href="RelatSemVendas.aspx">Representantes sem vendas</a></li>
        <li><a href="RelatMetasRepres.aspx">Metas x vendas</a></li>
        <li><a href="RelatTitulos.aspx">Títulos</a></li>
    </ul>
    <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" PostBackUrl="~/Security/Principal.aspx" />
</asp:Content>
