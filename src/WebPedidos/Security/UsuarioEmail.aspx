<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="UsuarioEmail.aspx.cs" Inherits="WebPedidos.Security.UsuarioEmail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Novo Usuário</h3>
    <table>
        <tr><td>Usuário</td><td><asp:TextBox ID="TxtUsuario" runat="server" /></td></tr>
        <tr><td>Nome</td><td><asp:TextBox ID="TxtNome" runat="server" Columns="40" /></td></tr>
        <tr><td>Senha</td><td><asp:TextBox ID="TxtSenha" runat="server" TextMode="Password" /></td></tr>
        <tr><td>Perfil</td><td>
            <asp:DropDownList ID="DDL_Perfil" runat="server" AppendDataBoundItems="true" DataTextField="Descricao" DataValueField="Codigo"
                OnSelectedIndexChanged="DDL_Perfil_SelectedIndexChanged">
                <asp:ListItem>Selecione</asp:ListItem>
            </asp:DropDownList></td></tr>
        <tr><td>Representante</td><td>
            <asp:DropDownList ID="DDL_Repres" runat="server" AppendDataBoundItems="true" DataTextField="Razao" DataValueField="Codigo"
                OnSelectedIndexChanged="DDL_Repres_SelectedIndexChanged">
                <asp:ListItem>Selecione</asp:ListItem>
            </asp:DropDownList></td></tr>
    </table>
    <asp:Button ID="btnSalvar" runat="server" Text="Salvar" OnClick="btnSalvar_Click" />
    <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" OnClick="btnCancelar_Click" />
</asp:Content>
