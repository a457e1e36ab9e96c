<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Pedidos.aspx.cs" Inherits="WebPedidos.Pedidos" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Pedido</h3>
    <asp:Panel ID="Panel_Filtro" runat="server" Visible="false">
        Pesquisar cliente: <asp:TextBox ID="TxtConteudo" runat="server" />
        <asp:RadioButton ID="OpcCodigo" runat="server" GroupName="Filtro" Text="Código" />
        <asp:RadioButton ID="OpcCnpj" runat="server" GroupName="Filtro" Text="CNPJ/CPF" />
        <asp:RadioButton ID="OpcRazao" runat="server" GroupName="Filtro" Text="Razão Social" />
        <asp:Button ID="BtnPesqFiltro" runat="server" Text="Pesquisar" OnClick="BtnPesqFiltro_Click" CausesValidation="false" />
        <asp:Button ID="BtnCancFiltro" runat="server" Text="Cancelar" OnClick="BtnCancFiltro_Click" CausesValidation="false" />
        <asp:GridView ID="GridView_Cli" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnSelectedIndexChanged="GridView_Cli_SelectedIndexChanged1" OnPageIndexChanging="GridView_Cli_PageIndexChanging1"
            OnRowCommand="GridView_Cli_RowCommand" OnRowDataBound="GridView_Cli_RowDataBound" EmptyDataText="Nenhum cliente encontrado.">
            <Columns>
                <asp:CommandField ShowSelectButton="true" SelectText="Escolher" />
                <asp:BoundField DataField="CodCli_Asix" HeaderText="Código" />
                <asp:BoundField DataField="Razao_Social" HeaderText="Razão Social" />
                <asp:BoundField DataField="CNpj" HeaderText="CNPJ/CPF" />
                <asp:BoundField DataField="Municipio" HeaderText="Município" />
                <asp:BoundField DataField="Estado" HeaderText="UF" />
            </Columns>
        </asp:GridView>
    </asp:Panel>

    <asp:Panel ID="Panel_Editar" runat="server">
        <asp:ValidationSummary ID="VS_Pedido" runat="server" ValidationGroup="Pedido" />
        <p>Cliente:
            <asp:DropDownList ID="DropDownList_Cli" runat="server" AutoPostBack="true" AppendDataBoundItems="true"
                DataTextField="Razao_Social" DataValueField="CodCli_Asix" OnLoad="DropDownList_Cli_Load">
                <asp:ListItem>Selecione</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="BtnFiltro" runat="server" Text="Pesquisar Cliente" OnClick="BtnFiltro_Click" CausesValidation="false" />
            <asp:ImageButton ID="ImgPare" runat="server" ImageUrl="~/Imagens/Pare.jpg" AlternateText="Cliente com títulos vencidos"
                OnClick="ImgPare_Click" CausesValidation="false" />
        </p>
        <p>Modelo:
            <asp:DropDownList ID="DDL_Modelo" runat="server" AppendDataBoundItems="true" DataTextField="Descricao" DataValueField="Modelo">
                <asp:ListItem>Selecione</asp:ListItem>
            </asp:DropDownList>
            Tipo de venda:
            <asp:DropDownList ID="DDL_TipoVenda" runat="server" AppendDataBoundItems="true" DataTextField="Descricao" DataValueField="Tabela">
                <asp:ListItem>Selecione</asp:ListItem>
            </asp:DropDownList>
            Condição:
            <asp:DropDownList ID="DropDownList_Condicao" runat="server" AppendDataBoundItems="true" DataTextField="Descricao" DataValueField="Codigo">
                <asp:ListItem>Selecione</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>Número: <asp:TextBox ID="TextBox_NumPed_Web" runat="server" ReadOnly="true" />
            Situação: <asp:TextBox ID="TextBox_Status" runat="server" ReadOnly="true" />
            Lançamento: <asp:TextBox ID="TextBox_NumeroLancto" runat="server" ReadOnly="true" />
            Data: <asp:TextBox ID="TextBox_DataCadastro" runat="server" ReadOnly="true" Columns="10" />
        </p>
        <p>Representante: <asp:TextBox ID="TextBox_RepresRazao" runat="server" ReadOnly="true" Columns="40" />
            Pedido do cliente: <asp:TextBox ID="TextBox_SeuPedido" runat="server" />
            <asp:RequiredFieldValidator ID="RV_SeuPedido" runat="server" ControlToValidate="TextBox_SeuPedido" ValidationGroup="Pedido"
                ErrorMessage="Informe o número do pedido do cliente." Text="*" />
        </p>
        <p>
            <asp:RadioButton ID="RB_Encomenda" runat="server" GroupName="Opcao" Text="Encomenda" OnCheckedChanged="RB_Opcao_CheckedChanged" />
            <asp:RadioButton ID="RB_Alterar" runat="server" GroupName="Opcao" Text="Pode alterar" OnCheckedChanged="RB_Opcao_CheckedChanged" />
        </p>
        <p>Observação:<br /><asp:TextBox ID="TextBox_Obs" runat="server" TextMode="MultiLine" Rows="3" Columns="80" /></p>
        <p>Total líquido: <asp:TextBox ID="TextBox_TotalLiq" runat="server" ReadOnly="true" /></p>
        <p>
            <asp:Button ID="Btn_LimparPed" runat="server" Text="Limpar" OnClick="Btn_LimparPed_Click" CausesValidation="false" />
            <asp:Button ID="Button_Edit" runat="server" Text="Salvar" OnClick="Button_Edit_Click" ValidationGroup="Pedido" />
            <asp:Button ID="Button_ExcluirPed" runat="server" Text="Excluir" OnClick="Button_ExcluirPed_Click" CausesValidation="false" />
            <asp:Button ID="Button_Finalizar" runat="server" Text="Finalizar" OnClick="Button_Finalizar_Click" CausesValidation="false" />
            <asp:Button ID="Button_Itens" runat="server" Text="Itens" OnClick="Button_Itens_Click" CausesValidation="false" />
            <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" OnClick="Btn_Voltar_Click" CausesValidation="false" />
            <asp:LinkButton ID="LbtnRepetirPed" runat="server" Text="Repetir Pedido" OnClick="LbtnRepetirPed_Click" CausesValidation="false" />
        </p>
    </asp:Panel>

    <asp:Panel ID="panel1" runat="server" Visible="false">
        Cópia do pedido:
        <asp:RadioButton ID="rbrelat1" runat="server" GroupName="Relat" Text="Com IPI" />
        <asp:RadioButton ID="rbrelat2" runat="server" GroupName="Relat" Text="Sem IPI" Checked="true" />
        <asp:LinkButton ID="lbtngerar" runat="server" Text="Gerar cópia" OnClick="lbtngerar_Click" CausesValidation="false" />
    </asp:Panel>

    <asp:GridView ID="GridView_Itens" runat="server" AutoGenerateColumns="false" EmptyDataText="Pedido sem itens.">
        <Columns>
            <asp:BoundField DataField="ItemPed" HeaderText="Item" />
            <asp:BoundField DataField="CodigoProduto" HeaderText="Produto" />
            <asp:BoundField DataField="Descricao" HeaderText="Descrição" />
            <asp:BoundField DataField="Qtde" HeaderText="Qtde" />
            <asp:BoundField DataField="PrVenda_Unitario" HeaderText="Preço" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="PrVenda_Unitario_Liq" HeaderText="Preço Líquido" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Valor_Item_Liq" HeaderText="Valor" DataFormatString="{0:N2}" />
        </Columns>
    </asp:GridView>
</asp:Content>
