<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Clientes.aspx.cs" Inherits="WebPedidos.Clientes" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Clientes</h3>
    <asp:Literal ID="FailureText" runat="server" />
    <asp:Panel ID="PanelPesquisa" runat="server">
        <asp:Button ID="BtnNovoCli" runat="server" Text="Novo Cliente" OnClick="BtnNovoCli_Click" CausesValidation="false" />
        <asp:Button ID="Btn_Voltar" runat="server" Text="Voltar" PostBackUrl="~/Security/Principal.aspx" CausesValidation="false" />
        <h4>Clientes pendentes</h4>
        <asp:GridView ID="GridViewCliente" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnPageIndexChanging="GridViewCliente_PageIndexChanging" OnRowDataBound="GridViewCliente_RowDataBound"
            OnSelectedIndexChanged="GridViewCliente_SelectedIndexChanged" OnRowDeleting="GridViewCliente_RowDeleting"
            EmptyDataText="Nenhum cliente pendente.">
            <Columns>
                <asp:BoundField DataField="CodCli_Web" HeaderText="Código" />
                <asp:BoundField DataField="Razao_Social" HeaderText="Razão Social" />
                <asp:BoundField DataField="Status" HeaderText="Situação" />
                <asp:BoundField DataField="Representante" HeaderText="Representante" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="PanelClientes" runat="server">
        <h4>Clientes do representante</h4>
        <asp:GridView ID="GridView_CliRepr" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnPageIndexChanging="GridView_CliRepr_PageIndexChanging" OnRowDataBound="GridView_CliRepr_RowDataBound"
            OnRowDeleting="GridView_CliRepr_RowDeleting" EmptyDataText="Nenhum cliente.">
            <Columns>
                <asp:BoundField DataField="CodCli_Web" HeaderText="Código" />
                <asp:BoundField DataField="Razao_Social" HeaderText="Razão Social" />
                <asp:BoundField DataField="Status" HeaderText="Situação" />
                <asp:BoundField DataField="Cnpj" HeaderText="CNPJ/CPF" />
                <asp:BoundField DataField="Municipio" HeaderText="Município" />
                <asp:BoundField DataField="Estado" HeaderText="UF" />
                <asp:BoundField DataField="Email" HeaderText="E-mail" />
                <asp:BoundField DataField="Fone_01" HeaderText="Telefone" />
                <asp:BoundField DataField="Liberado" HeaderText="Liberado" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="Panelincluir" runat="server" Visible="false">
        <asp:ValidationSummary ID="ClienteValidationSummary" runat="server" ValidationGroup="Cliente" />
        <asp:ObjectDataSource ID="ODS_Municipio" runat="server" TypeName="WebPedidos.ComandoSQL" SelectMethod="RetornaDataSet">
            <SelectParameters>
                <asp:Parameter Name="StrSqlQuery" DefaultValue="Select Codigo, Descricao From Web_Municip Order By Descricao" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:ObjectDataSource ID="ODS_Segmento" runat="server" TypeName="WebPedidos.ComandoSQL" SelectMethod="RetornaDataSet">
            <SelectParameters>
                <asp:Parameter Name="StrSqlQuery" DefaultValue="Select Codigo, Descricao From Web_Segmento Order By Descricao" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <table>
            <tr><td>Código</td><td><asp:TextBox ID="TextBox_Codigo" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>Pessoa</td><td>
                <asp:RadioButtonList ID="RadioButtonList_Pessoa" runat="server" AutoPostBack="true" RepeatDirection="Horizontal"
                    OnSelectedIndexChanged="RadioButtonList_Pessoa_SelectedIndexChanged">
                    <asp:ListItem Value="F">Física</asp:ListItem>
                    <asp:ListItem Value="J">Jurídica</asp:ListItem>
                </asp:RadioButtonList></td></tr>
            <tr><td>Razão social</td><td><asp:TextBox ID="TextBox_Razao" runat="server" Columns="50" />
                <asp:RequiredFieldValidator ID="RV_Razao" runat="server" ControlToValidate="TextBox_Razao" ValidationGroup="Cliente"
                    ErrorMessage="Informe razão social." Text="*" /></td></tr>
            <tr><td>Nome fantasia</td><td><asp:TextBox ID="TextBox_Fantasia" runat="server" Columns="50" />
                <asp:RequiredFieldValidator ID="RV_Fantasia" runat="server" ControlToValidate="TextBox_Fantasia" ValidationGroup="Cliente"
                    ErrorMessage="Informe nome fantasia." Text="*" /></td></tr>
            <tr><td>CNPJ</td><td><asp:TextBox ID="TextBox_Cnpj" runat="server" />
                <asp:RequiredFieldValidator ID="RV_Cnpj" runat="server" ControlToValidate="TextBox_Cnpj" ValidationGroup="Cliente"
                    ErrorMessage="Informe cnpj." Text="*" /></td></tr>
            <tr><td>Inscrição estadual</td><td><asp:TextBox ID="TextBox_IE" runat="server" />
                <asp:RequiredFieldValidator ID="RV_IE" runat="server" ControlToValidate="TextBox_IE" ValidationGroup="Cliente"
                    ErrorMessage="Informe inscrição estadual." Text="*" /></td></tr>
            <tr><td>CPF</td><td><asp:TextBox ID="TextBox_CPF" runat="server" AutoPostBack="true" OnTextChanged="TextBox_CPF_TextChanged" OnLoad="TextBox_CPF_Load" />
                <asp:RequiredFieldValidator ID="RV_CPF" runat="server" ControlToValidate="TextBox_CPF" ValidationGroup="Cliente"
                    ErrorMessage="Informe cpf." Text="*" /></td></tr>
            <tr><td>RG</td><td><asp:TextBox ID="TextBox_RG" runat="server" />
                <asp:RequiredFieldValidator ID="RV_RG" runat="server" ControlToValidate="TextBox_RG" ValidationGroup="Cliente"
                    ErrorMessage="Informe rg." Text="*" /></td></tr>
            <tr><td>Endereço</td><td><asp:TextBox ID="TextBox_Endereco" runat="server" Columns="50" />
                <asp:RequiredFieldValidator ID="RV_Endereco" runat="server" ControlToValidate="TextBox_Endereco" ValidationGroup="Cliente"
                    ErrorMessage="Informe endereço." Text="*" /></td></tr>
            <tr><td>Número</td><td><asp:TextBox ID="TextBox_Numero" runat="server" Columns="6" />
                <asp:RequiredFieldValidator ID="RV_Numero" runat="server" ControlToValidate="TextBox_Numero" ValidationGroup="Cliente"
                    ErrorMessage="Informe número." Text="*" /></td></tr>
            <tr><td>Bairro</td><td><asp:TextBox ID="TextBox_Bairro" runat="server" />
                <asp:RequiredFieldValidator ID="RV_Bairro" runat="server" ControlToValidate="TextBox_Bairro" ValidationGroup="Cliente"
                    ErrorMessage="Informe bairro." Text="*" /></td></tr>
            <tr><td>Município</td><td><asp:DropDownList ID="DropDownList_Municipio" runat="server" DataSourceID="ODS_Municipio" DataTextField="Descricao" DataValueField="Codigo" /></td></tr>
            <tr><td>Estado</td><td><asp:TextBox ID="TextBox_Estado" runat="server" Columns="2" MaxLength="2" />
                <asp:RequiredFieldValidator ID="RV_Estado" runat="server" ControlToValidate="TextBox_Estado" ValidationGroup="Cliente"
                    ErrorMessage="Informe estado." Text="*" /></td></tr>
            <tr><td>CEP</td><td><asp:TextBox ID="TextBox_Cep" runat="server" Columns="9" />
                <asp:RequiredFieldValidator ID="RV_Cep" runat="server" ControlToValidate="TextBox_Cep" ValidationGroup="Cliente"
                    ErrorMessage="Informe cep." Text="*" /></td></tr>
            <tr><td>Segmento</td><td><asp:DropDownList ID="DropDownList_Segmento" runat="server" DataSourceID="ODS_Segmento" DataTextField="Descricao" DataValueField="Codigo" /></td></tr>
            <tr><td>Comprador</td><td><asp:TextBox ID="TextBox_Comprador" runat="server" /></td></tr>
            <tr><td>Telefone</td><td><asp:TextBox ID="TextBox_Fone1" runat="server" />
                <asp:RequiredFieldValidator ID="RV_Fone1" runat="server" ControlToValidate="TextBox_Fone1" ValidationGroup="Cliente"
                    ErrorMessage="Informe telefone." Text="*" /></td></tr>
            <tr><td>Telefone 2</td><td><asp:TextBox ID="TextBox_Fone2" runat="server" /></td></tr>
            <tr><td>Contato</td><td><asp:TextBox ID="TextBox_Contato" runat="server" />
                <asp:RequiredFieldValidator ID="RV_Contato" runat="server" ControlToValidate="TextBox_Contato" ValidationGroup="Cliente"
                    ErrorMessage="Informe contato." Text="*" /></td></tr>
            <tr><td>Suframa</td><td><asp:TextBox ID="TextBox_Suframa" runat="server" /></td></tr>
            <tr><td>Inscrição municipal</td><td><asp:TextBox ID="TextBox_IMunicip" runat="server" /></td></tr>
            <tr><td>Inscrição de produtor rural</td><td><asp:TextBox ID="TextBox_ProdRural" runat="server" /></td></tr>
            <tr><td>E-mail de compras</td><td><asp:TextBox ID="TextBox_EmailComp" runat="server" Columns="40" /></td></tr>
            <tr><td>E-mail da NF-e</td><td><asp:TextBox ID="TextBox_EmailNFe" runat="server" Columns="40" />
                <asp:RequiredFieldValidator ID="RV_EmailNFe" runat="server" ControlToValidate="TextBox_EmailNFe" ValidationGroup="Cliente"
                    ErrorMessage="Informe e-mail da nf-e." Text="*" /></td></tr>
            <tr><th colspan="2">Cobrança</th></tr>
            <tr><td>Endereço</td><td><asp:TextBox ID="TextBox_CobEndereco" runat="server" Columns="50" /></td></tr>
            <tr><td>Número</td><td><asp:TextBox ID="TextBox_CobNumero" runat="server" Columns="6" /></td></tr>
            <tr><td>Bairro</td><td><asp:TextBox ID="TextBox_CobBairro" runat="server" /></td></tr>
            <tr><td>Município</td><td><asp:DropDownList ID="DropDownList_CobMunicipio" runat="server" DataSourceID="ODS_Municipio" DataTextField="Descricao" DataValueField="Codigo" /></td></tr>
            <tr><td>Estado</td><td><asp:TextBox ID="TextBox_CobEstado" runat="server" Columns="2" MaxLength="2" /></td></tr>
            <tr><td>CEP</td><td><asp:TextBox ID="TextBox_CobCep" runat="server" Columns="9" /></td></tr>
            <tr><td>Telefone</td><td><asp:TextBox ID="TextBox_CobFone1" runat="server" /></td></tr>
            <tr><td>Telefone 2</td><td><asp:TextBox ID="TextBox_CobFone2" runat="server" /></td></tr>
            <tr><td>Contato</td><td><asp:TextBox ID="TextBox_CobContato" runat="server" /></td></tr>
            <tr><th colspan="2">Entrega</th></tr>
            <tr><td>Endereço</td><td><asp:TextBox ID="TextBox_EntEndereco" runat="server" Columns="50" /></td></tr>
            <tr><td>Número</td><td><asp:TextBox ID="TextBox_EntNumero" runat="server" Columns="6" /></td></tr>
            <tr><td>Bairro</td><td><asp:TextBox ID="TextBox_EntBairro" runat="server" /></td></tr>
            <tr><td>Município</td><td><asp:DropDownList ID="DropDownList_EntMunicipio" runat="server" DataSourceID="ODS_Municipio" DataTextField="Descricao" DataValueField="Codigo" /></td></tr>
            <tr><td>Estado</td><td><asp:TextBox ID="TextBox_EntEstado" runat="server" Columns="2" MaxLength="2" /></td></tr>
            <tr><td>CEP</td><td><asp:TextBox ID="TextBox_EntCep" runat="server" Columns="9" /></td></tr>
            <tr><td>Telefone</td><td><asp:TextBox ID="TextBox_EntFone1" runat="server" /></td></tr>
            <tr><td>Telefone 2</td><td><asp:TextBox ID="TextBox_EntFone2" runat="server" /></td></tr>
            <tr><td>Contato</td><td><asp:TextBox ID="TextBox_Entcontato" runat="server" /></td></tr>
        </table>
        <asp:Button ID="Button_Salvar" runat="server" Text="Salvar" OnClick="Button_Salvar_Click" ValidationGroup="Cliente" />
        <asp:Button ID="Button_Cancela" runat="server" Text="Cancelar" OnClick="Button_Cancela_Click" CausesValidation="false" />
    </asp:Panel>
</asp:Content>
