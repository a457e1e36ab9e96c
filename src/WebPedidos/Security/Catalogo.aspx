<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Catalogo.aspx.cs" Inherits="WebPedidos.Security.Catalogo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Catálogo</h3>
    <p>Família:
        <asp:DropDownList ID="DropDownList_Catalogo" runat="server" AppendDataBoundItems="true" DataTextField="Descricao" DataValueField="Codigo"
            OnSelectedIndexChanged="DropDownList_Catalogo_SelectedIndexChanged">
            <asp:ListItem>Selecione</asp:ListItem>
        </asp:DropDownList>
        Referência: <asp:TextBox ID="TxtReferencia" runat="server" />
        <asp:Button ID="Button_Pesquisa" runat="server" Text="Pesquisar" OnClick="Button_Pesquisa_Click" />
        <asp:Button ID="Button_Voltar" runat="server" Text="Voltar" OnClick="Button_Voltar_Click" />
    </p>
    <asp:Image ID="Image_Modelo" runat="server" AlternateText="Modelo ampliado" />
    <asp:DataList ID="DL" runat="server" RepeatColumns="6" OnItemCommand="DL_ItemCommand" OnSelectedIndexChanged="DL_SelectedIndexChanged">
        <ItemTemplate>
            <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl='<%# RetornaImagemProduto(Convert.ToString(Eval("Codigo_Asix"))) %>'
                AlternateText='<%# Eval("Codigo_Asix") %>' OnClick="ImageButton1_Click" Width="120" />
        </ItemTemplate>
        <FooterTemplate>
            <asp:LinkButton ID="lkbtnAnterior" runat="server" Text="&lt; Anteriores" OnClick="lkbtnAnterior_Click" />
            <asp:LinkButton ID="lkbtnProximo" runat="server" Text="Próximos &gt;" OnClick="lkbtnProximo_Click" />
        </FooterTemplate>
    </asp:DataList>
</asp:Content>
