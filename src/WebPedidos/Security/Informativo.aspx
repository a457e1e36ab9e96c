<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Informativo.aspx.cs" Inherits="WebPedidos.Security.Informativo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Mensagem Informativa</h3>
    <asp:TextBox ID="TxtMensagem" runat="server" TextMode="MultiLine" Rows="5" Columns="80" />
    <p>
        <asp:Button ID="btnSalvar" runat="server" Text="Salvar" OnClick="btnSalvar_Click" />
        <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" OnClick="btnCancelar_Click" />
    </p>
</asp:Content>
