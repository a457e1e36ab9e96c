<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="GeraMensagem.aspx.cs" Inherits="WebPedidos.Security.GeraMensagem" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Nova Mensagem</h3>
    <p>Grupo:
        <asp:DropDownList ID="DropDownList_Grupo" runat="server" AppendDataBoundItems="true" DataTextField="Descricao" DataValueField="CodigoGrupo">
            <asp:ListItem>Selecione</asp:ListItem>
        </asp:DropDownList>
        <asp:LinkButton ID="Lbtn_Grupo" runat="server" Text="Grupos" OnClick="Lbtn_Grupo_Click" />
    </p>
    <p>Usuário: <asp:TextBox ID="TextBox_usuario" runat="server" />
        <asp:TextBox ID="TextBox_Nome" runat="server" ReadOnly="true" Columns="40" />
        <asp:Button ID="Btn_Pesquisar" runat="server" Text="Pesquisar" OnClick="Btn_Pesquisar_Click" />
    </p>
    <asp:GridView ID="GridView_UsuarioSel" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnSelectedIndexChanged="GridView_UsuarioSel_SelectedIndexChanged" OnPageIndexChanging="GridView_UsuarioSel_PageIndexChanging">
        <Columns>
            <asp:CommandField ShowSelectButton="true" SelectText="Escolher" />
            <asp:BoundField DataField="Usuario" HeaderText="Usuário" />
            <asp:BoundField DataField="Nome" HeaderText="Nome" />
        </Columns>
    </asp:GridView>
    <p>Assunto: <asp:TextBox ID="TextBox_Assunto" runat="server" Columns="60" /></p>
    <p>Mensagem:<br /><asp:TextBox ID="TextBox_Mensagem" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></p>
    <p>Anexo: <asp:FileUpload ID="FileUpload1" runat="server" /></p>
    <p>
        <asp:Button ID="Btn_Salvar" runat="server" Text="Enviar" OnClick="Btn_SalvarItem_Click" />
        <asp:Button ID="Btn_Limpar" runat="server" Text="Limpar" OnClick="Btn_Limpar_Click" />
        <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" PostBackUrl="~/Security/CondPagamento.aspx" />
    </p>
</asp:Content>
