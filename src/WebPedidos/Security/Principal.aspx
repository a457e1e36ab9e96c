<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Principal.aspx.cs" Inherits="WebPedidos.Principal" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Pedidos do Período</h3>
    De <asp:TextBox ID="TxtDataIni" runat="server" Columns="10" />
    até <asp:TextBox ID="TxtDataFim" runat="server" Columns="10" />
    <asp:Button ID="Button_Pesquisar" runat="server" Text="Pesquisar" OnClick="Button_Pesquisar_Click" />
    <asp:Button ID="Button_Novo" runat="server" Text="Novo Pedido" OnClick="Button_Novo_Click" />
    <p>
        Total do período: <asp:Label ID="Label_TotalVendaDia" runat="server" />
        &nbsp; Total do mês: <asp:Label ID="Label_TotalVendaLiquida" runat="server" />
    </p>
    <asp:GridView ID="GridViewPedidos" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="10"
        OnSelectedIndexChanged="GridViewPedidos_SelectedIndexChanged" OnRowCommand="GridViewPedidos_RowCommand"
        OnRowDataBound="GridViewPedidos_RowDataBound" OnDataBound="GridViewPedidos_DataBound"
        OnPageIndexChanging="GridViewPedidos_PageIndexChanging" EmptyDataText="Nenhum pedido no período.">
        <Columns>
            <asp:CommandField ShowSelectButton="true" SelectText="Abrir" />
            <asp:BoundField DataField="NumPed_Web" HeaderText="Pedido Web" />
            <asp:BoundField DataField="NumPed_Asix" HeaderText="Pedido ERP" />
            <asp:BoundField DataField="SeuPedido" HeaderText="Pedido Cliente" />
            <asp:BoundField DataField="Data_Cadastro" HeaderText="Data" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="status" HeaderText="Situação" />
            <asp:BoundField DataField="Razao_Social" HeaderText="Cliente" />
            <asp:BoundField DataField="Vlr_Total_Liquido" HeaderText="Valor" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Razao" HeaderText="Representante" />
        </Columns>
    </asp:GridView>

    <h3>Pedidos Pendentes</h3>
    <asp:GridView ID="GridViewPendentes" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="10"
        OnSelectedIndexChanged="GridViewPendentes_SelectedIndexChanged" OnRowCommand="GridViewPendentes_RowCommand"
        OnRowDeleting="GridViewPendentes_RowDeleting" OnRowDataBound="GridViewPendentes_RowDataBound"
        OnPageIndexChanging="GridViewPendentes_PageIndexChanging" EmptyDataText="Nenhum pedido pendente.">
        <Columns>
            <asp:CommandField ShowSelectButton="true" SelectText="Abrir" ShowDeleteButton="true" DeleteText="Excluir" />
            <asp:BoundField DataField="NumPed_Web" HeaderText="Pedido Web" />
            <asp:BoundField DataField="SeuPedido" HeaderText="Pedido Cliente" />
            <asp:BoundField DataField="Data_Cadastro" HeaderText="Data" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Razao_Social" HeaderText="Cliente" />
            <asp:BoundField DataField="status" HeaderText="Situação" />
            <asp:BoundField DataField="Motivo" HeaderText="Motivo" />
            <asp:BoundField DataField="Pendente" HeaderText="Títulos Vencidos" />
            <asp:BoundField DataField="Razao" HeaderText="Representante" />
        </Columns>
    </asp:GridView>

    <asp:Panel ID="Panel_Graf" runat="server">
        <h3>Vendas x Quota do Mês</h3>
        <asp:Chart ID="Chart_Vendas" runat="server" OnLoad="Chart_Vendas_Load">
            <Series>
                <asp:Series Name="Total" XValueMember="Data" YValueMembers="Total" />
                <asp:Series Name="Quota" XValueMember="Data" YValueMembers="Quota" />
            </Series>
        </asp:Chart>
        <asp:Button ID="BtnDesabilita" runat="server" Text="Ocultar Gráfico" OnClick="BtnDesabilita_Click" />
    </asp:Panel>
</asp:Content>
