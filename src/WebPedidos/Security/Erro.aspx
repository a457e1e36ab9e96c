<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Erro.aspx.cs" Inherits="WebPedidos.Erro" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Label ID="Texto" runat="server" Text="Ocorreu um erro:" />
    <br />
    <asp:TextBox ID="Mensagem" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="6" Columns="80" />
    <br />
    <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" PostBackUrl="~/Security/Principal.aspx" />
</asp:Content>
