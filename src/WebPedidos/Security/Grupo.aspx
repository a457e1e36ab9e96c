<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Grupo.aspx.cs" Inherits="WebPedidos.Security.Grupo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Grupos de Mensagem</h3>
    <asp:Label ID="Label_Mensagem" runat="server" />
    <p>Novo grupo: código <asp:TextBox ID="TextBox_Codigo" runat="server" Columns="6" MaxLength="6" />
        descrição <asp:TextBox ID="TextBox_Descricao" runat="server" Columns="40" />
        <asp:Button ID="Btn_SalvarGrupo" runat="server" Text="Incluir Grupo" OnClick="Btn_SalvarGrupo_Click" />
    </p>
    <p>Grupo:
        <asp:DropDownList ID="DropDownList_Grupo" runat="server" DataTextField="Descricao" DataValueField="CodigoGrupo" />
        Usuário:
        <asp:DropDownList ID="DropDownList_Usuario" runat="server" DataTextField="Nome" DataValueField="Usuario" />
        <asp:Button ID="Btn_IncluirUsuario" runat="server" Text="Incluir no Grupo" OnClick="Btn_IncluirUsuario_Click" />
    </p>
    <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" OnClick="Btn_Voltar_Click" />
</asp:Content>
