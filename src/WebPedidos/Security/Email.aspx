<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Email.aspx.cs" Inherits="WebPedidos.Security.Email" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Configuração de E-mail</h3>
    <table>
        <tr><td>Servidor SMTP</td><td><asp:TextBox ID="TxtServidor" runat="server" Columns="40" /></td></tr>
        <tr><td>Porta</td><td><asp:TextBox ID="TxtPorta" runat="server" Columns="6" /></td></tr>
        <tr><td>Conta</td><td><asp:TextBox ID="TxtConta" runat="server" Columns="40" /></td></tr>
        <tr><td>Senha</td><td><asp:TextBox ID="TxtSenha" runat="server" /></td></tr>
    </table>
    <asp:Button ID="BtnSalvar" runat="server" Text="Salvar" OnClick="BtnSalvar_Click" />
    <asp:Button ID="BtnVoltar" runat="server" Text="Voltar" PostBackUrl="~/Security/Administrador.aspx" />
</asp:Content>
