<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Administrador.aspx.cs" Inherits="WebPedidos.Administrador" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>Administração</h3>
    <a id="tab1" runat="server" href="#" onserverclick="Chamada1_ServerClick">Novo usuário</a> |
    <a id="tab2" runat="server" href="#" onserverclick="Chamada2_ServerClick">Senha</a> |
    <a id="tab3" runat="server" href="#" onserverclick="Chamada3_ServerClick">Mensagem informativa</a> |
    <a id="tab4" runat="server" href="#" onserverclick="Chamada4_ServerClick">Configuração de e-mail</a>
</asp:Content>
