<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="CondPagamento.aspx.cs" Inherits="WebPedidos.CondPagamento" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Mensagens</h3>
    <a id="tab1" runat="server" href="#" onserverclick="Chamada1_ServerClick">Recebidas</a> |
    <a id="tab2" runat="server" href="#" onserverclick="Chamada2_ServerClick">Enviadas</a>
    <h4><asp:Label ID="Label_Mensagem" runat="server" Text="Mensagens Recebidas" /></h4>
    <p>
        <asp:Button ID="Btn_Nova" runat="server" Text="Nova Mensagem" OnClick="Btn_Nova_Click" />
        <asp:CheckBox ID="CheckBox_NaoLidas" runat="server" Text="Somente não lidas" AutoPostBack="true" OnCheckedChanged="CheckBox_NaoLidas_CheckedChanged" />
        <asp:Label ID="Label_Periodo" runat="server" Text="Período:" />
        <asp:DropDownList ID="DDL_Periodo" runat="server" AutoPostBack="true" OnLoad="DDL_Periodo_Load" OnSelectedIndexChanged="DDL_Periodo_SelectedIndexChanged">
            <asp:ListItem>Hoje</asp:ListItem>
            <asp:ListItem>Semana</asp:ListItem>
            <asp:ListItem>Mês</asp:ListItem>
            <asp:ListItem>Todas</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" PostBackUrl="~/Security/Principal.aspx" />
    </p>
    <asp:GridView ID="GridView_Mensagens" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnSelectedIndexChanged="GridView_Mensagens_SelectedIndexChanged" OnPageIndexChanging="GridView_Mensagens_PageIndexChanging"
        EmptyDataText="Nenhuma mensagem.">
        <Columns>
            <asp:CommandField ShowSelectButton="true" SelectText="Abrir" />
            <asp:BoundField DataField="Usuario" HeaderText="De" />
            <asp:BoundField DataField="Assunto" HeaderText="Assunto" HtmlEncode="false" />
            <asp:BoundField DataField="Data" HeaderText="Data" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
            <asp:BoundField DataField="UsuarioDestino" HeaderText="Para" />
            <asp:BoundField DataField="Lido" HeaderText="Lida" />
            <asp:TemplateField HeaderText="Anexo">
                <ItemTemplate>
                    <asp:Image ID="Img_Anexo" runat="server" ImageUrl='<%# RetornaImagemProduto(Convert.ToString(Eval("NomeAnexo"))) %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <table>
        <tr><td>De</td><td><asp:TextBox ID="TextBox_De" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Para</td><td><asp:TextBox ID="TextBox_Para" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Data</td><td><asp:TextBox ID="TextBox_DT" runat="server" ReadOnly="true" Columns="40" /></td></tr>
        <tr><td>Assunto</td><td><asp:TextBox ID="TextBox_Assunto" runat="server" ReadOnly="true" Columns="60" /></td></tr>
        <tr><td>Mensagem</td><td><asp:TextBox ID="TextBox_Mensagem" runat="server" ReadOnly="true" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
        <tr><td>Anexo</td><td><asp:ImageButton ID="ImbBtn_Anexo" runat="server" ImageUrl="~/Img/Anexo.ico" AlternateText="Baixar anexo"
            Visible="false" OnClick="ImbBtn_Anexo_Click" /></td></tr>
    </table>
</asp:Content>
