<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Titulos.aspx.cs" Inherits="WebPedidos.Titulos" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Títulos em Aberto</h3>
    <p>Representante:
        <asp:DropDownList ID="DDL_Representante" runat="server" AppendDataBoundItems="true" DataTextField="Razao" DataValueField="Codigo"
            OnSelectedIndexChanged="DDL_Representante_SelectedIndexChanged">
            <asp:ListItem>Todos</asp:ListItem>
        </asp:DropDownList>
        Cliente:
        <asp:DropDownList ID="DDL_Cliente" runat="server" AppendDataBoundItems="true" DataTextField="Razao_Social" DataValueField="CodCli_Asix"
            OnSelectedIndexChanged="DDL_Cliente_SelectedIndexChanged">
            <asp:ListItem>Todos</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="Btn_Pesquisar" runat="server" Text="Pesquisar" OnClick="Btn_Pesquisar_Click" />
        <asp:Button ID="Btn_Liberar" runat="server" Text="Liberar Cliente" OnClick="Btn_Liberar_Click" />
        <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" PostBackUrl="~/Security/Principal.aspx" />
    </p>
    <asp:GridView ID="GridView_Titulos" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="GridView_Titulos_PageIndexChanging" OnRowDataBound="GridView_Titulos_RowDataBound"
        OnDataBound="GridView_Titulos_DataBound" OnSelectedIndexChanged="GridView_Titulos_SelectedIndexChanged"
        EmptyDataText="Não Há Títulos Para Listar !">
        <Columns>
            <asp:BoundField DataField="DtVenc" HeaderText="Vencimento" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Cliente" HeaderText="Cliente" />
            <asp:BoundField DataField="Razao_Social" HeaderText="Razão Social" />
            <asp:BoundField DataField="NumDoc" HeaderText="Documento" />
            <asp:BoundField DataField="Parc_N" HeaderText="Parcela" />
            <asp:BoundField DataField="Parc_Vlr" HeaderText="Valor" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Vlr_Pago" HeaderText="Pago" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="TotalGeral" HeaderText="Total" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Repres" HeaderText="Representante" />
        </Columns>
    </asp:GridView>
</asp:Content>
