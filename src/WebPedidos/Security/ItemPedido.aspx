<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ItemPedido.aspx.cs" Inherits="WebPedidos.ItemPedido" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Itens do Pedido</h3>
    <asp:Panel ID="PanelIncluir" runat="server">
        <p>Pedido: <asp:TextBox ID="TextBox_NumPed" runat="server" ReadOnly="true" />
            <asp:CheckBox ID="CheckBox_DigRapida" runat="server" Text="Digitação rápida" AutoPostBack="true"
                OnLoad="CheckBox_DigRapida_Load" OnCheckedChanged="CheckBox_DigRapida_CheckedChanged" />
        </p>
        <p>Banho:
            <asp:DropDownList ID="DropDownList_Banho" runat="server" AppendDataBoundItems="true" DataTextField="Descricao" DataValueField="Codigo">
                <asp:ListItem>Selecione</asp:ListItem>
            </asp:DropDownList>
            Acabamento:
            <asp:DropDownList ID="DropDownList_Acabamento" runat="server" AppendDataBoundItems="true" DataTextField="Descricao" DataValueField="Codigo">
                <asp:ListItem>Selecione</asp:ListItem>
            </asp:DropDownList>
            Tamanho: <asp:TextBox ID="TextBox_Tamanho" runat="server" Columns="4" />
        </p>
        <p>Produto: <asp:TextBox ID="TextBox_CodProd" runat="server" AutoPostBack="true" OnTextChanged="TextBox_CodProd_TextChanged" />
            Descrição: <asp:TextBox ID="TextBox_Descricao" runat="server" AutoPostBack="true" Columns="40" OnTextChanged="TextBox_Descricao_TextChanged" />
        </p>
        <asp:GridView ID="GridView_Produtos" runat="server" AutoGenerateColumns="false" AllowPaging="true"
            OnSelectedIndexChanged="GridView_Produtos_SelectedIndexChanged" OnRowDeleting="GridView_Produtos_RowDeleting"
            OnPageIndexChanging="GridView_Produtos_PageIndexChanging">
            <Columns>
                <asp:CommandField ShowSelectButton="true" SelectText="Escolher" />
                <asp:BoundField DataField="Codigo_Asix" HeaderText="Produto" />
                <asp:BoundField DataField="Descricao" HeaderText="Descrição" />
                <asp:BoundField DataField="PrVenda" HeaderText="Preço" DataFormatString="{0:N2}" />
                <asp:ButtonField CommandName="Delete" Text="Ver foto" />
            </Columns>
        </asp:GridView>
        <asp:Image ID="ImgProduto" runat="server" Visible="false" AlternateText="Foto do produto" />
        <asp:LinkButton ID="Lbtn_FechaImg" runat="server" Text="Fechar foto" Visible="false" OnClick="Lbtn_FechaImg_Click" CausesValidation="false" />

        <asp:GridView ID="GridView_Grade" runat="server" AutoGenerateColumns="false" AllowPaging="true"
            OnPageIndexChanging="GridView_Grade_PageIndexChanging" OnSelectedIndexChanged="GridView_Grade_SelectedIndexChanged">
            <Columns>
                <asp:BoundField DataField="Produto" HeaderText="Código" />
                <asp:BoundField DataField="Referencia" HeaderText="Referência" />
                <asp:BoundField DataField="Colecao" HeaderText="Coleção" />
                <asp:BoundField DataField="Banho" HeaderText="Banho" />
                <asp:BoundField DataField="Acabamento" HeaderText="Acabamento" />
                <asp:BoundField DataField="Tamanho" HeaderText="Tamanho" />
                <asp:TemplateField HeaderText="Quantidade">
                    <ItemTemplate>
                        <asp:TextBox ID="TextBox_Grade" runat="server" Columns="5" Text='<%# Eval("Qtd") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>

        <p>
            <asp:Label ID="lblObs" runat="server" Text="Observação do item:" />
            <asp:TextBox ID="TextBox_ObsItem" runat="server" Columns="60" />
        </p>
        <p>Quantidade: <asp:TextBox ID="TextBox_Qtde" runat="server" Columns="6" AutoPostBack="true"
                OnLoad="TextBox_Qtde_Load" OnTextChanged="TextBox_Qtde_TextChanged" />
            <asp:RangeValidator ID="RV_Qtde" runat="server" ControlToValidate="TextBox_Qtde" Type="Double" MinimumValue="1"
                MaximumValue="999999" ValidationGroup="Item" ErrorMessage="Quantidade inválida." />
            Preço: <asp:TextBox ID="TextBox_PrUnitario_Liq" runat="server" Columns="10" />
            <asp:RangeValidator ID="RV_PrecoUnit" runat="server" ControlToValidate="TextBox_PrUnitario_Liq" Type="Currency"
                MinimumValue="0,01" MaximumValue="999999" ValidationGroup="Item" ErrorMessage="Preço inválido." />
            Preço com IPI: <asp:TextBox ID="TextBox_PrUnitario_Ipi" runat="server" Columns="10" />
            Total: <asp:TextBox ID="TextBox_VlrTotal_Liq" runat="server" Columns="10" ReadOnly="true" />
        </p>
        <p>
            <asp:CustomValidator ID="CV_Salvar" runat="server" ValidationGroup="Item" ErrorMessage="Não foi possível salvar o item." />
            <asp:Button ID="Btn_SalvarItem" runat="server" Text="Salvar Item" OnClick="Btn_SalvarItem_Click" ValidationGroup="Item" />
            <asp:Button ID="Btn_Limpar" runat="server" Text="Limpar" OnClick="Btn_Limpar_Click" CausesValidation="false" />
            <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" OnClick="Btn_Voltar_Click" CausesValidation="false" />
        </p>
    </asp:Panel>

    <asp:Panel ID="PanelEditar" runat="server">
        <asp:GridView ID="GridView_Item" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="20"
            OnSelectedIndexChanged="GridView_Item_SelectedIndexChanged" OnRowDeleting="GridView_Item_RowDeleting"
            OnRowDataBound="GridView_Item_RowDataBound" OnPageIndexChanging="GridView_Item_PageIndexChanging" EmptyDataText="Pedido sem itens.">
            <Columns>
                <asp:CommandField ShowSelectButton="true" SelectText="Alterar" ShowDeleteButton="true" DeleteText="Excluir" />
                <asp:BoundField DataField="ItemPed" HeaderText="Item" />
                <asp:BoundField DataField="CodigoProduto" HeaderText="Produto" />
                <asp:BoundField DataField="Descricao" HeaderText="Descrição" />
                <asp:BoundField DataField="Compl1" HeaderText="Observação" />
                <asp:BoundField DataField="Qtde" HeaderText="Qtde" />
                <asp:BoundField DataField="PrVenda_Unitario" HeaderText="Preço" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="PrVenda_Unitario_Liq" HeaderText="Preço com IPI" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="Valor_Item_Liq" HeaderText="Valor" DataFormatString="{0:N2}" />
            </Columns>
        </asp:GridView>
        <p>Observação do pedido:<br /><asp:TextBox ID="TextBox_Obs" runat="server" TextMode="MultiLine" Rows="3" Columns="80" ReadOnly="true" /></p>
    </asp:Panel>
</asp:Content>
