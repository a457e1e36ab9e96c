-- WebPedidos: schema of the Web_* tables (kept in step with the ERP "Asix") and the rows a fresh installation needs.
-- T-SQL; each statement ends a line with ';'. Positional inserts in the code fix the column order.

CREATE TABLE Perfil (Codigo varchar(2) NOT NULL PRIMARY KEY, Descricao varchar(40), Tipo char(1));
CREATE TABLE Web_Regional (Codigo varchar(6) NOT NULL PRIMARY KEY, Descricao varchar(60), Responsavel varchar(60));
CREATE TABLE Web_Equipe (Codigo varchar(6) NOT NULL PRIMARY KEY, Descricao varchar(60), Responsavel varchar(60), Regional varchar(6));
CREATE TABLE Web_Representante (Codigo varchar(6) NOT NULL PRIMARY KEY, Razao varchar(60), Equipe varchar(6), Ativo bit);
CREATE TABLE Usuarios (Usuario varchar(20) NOT NULL PRIMARY KEY, Nome varchar(60), Senha varchar(20), Email varchar(100), Perfil varchar(2),
    Ativo bit, CodRepr varchar(6), ServSaida varchar(100), PortaSmtp varchar(10), ContaSmtp varchar(100), SenhaSmtp varchar(50), PastaAnexos varchar(100));
CREATE TABLE Web_Email (ServSaida varchar(100), PortaSmtp varchar(10), ContaSmtp varchar(100), SenhaSmtp varchar(50), PastaAnexos varchar(100));
CREATE TABLE Web_Informativo (Mensagem varchar(2000));

CREATE TABLE Web_Municip (Codigo varchar(7) NOT NULL PRIMARY KEY, Descricao varchar(60), Estado char(2));
CREATE TABLE Web_Segmento (Codigo varchar(4) NOT NULL PRIMARY KEY, Descricao varchar(60));
CREATE TABLE Web_CondPag (Codigo varchar(4) NOT NULL PRIMARY KEY, Descricao varchar(60));
CREATE TABLE Web_ListaPreco (Codigo varchar(6) NOT NULL PRIMARY KEY, Descricao varchar(60));
CREATE TABLE Web_Modelo (Modelo varchar(6) NOT NULL PRIMARY KEY, Descricao varchar(60), ListaPreco varchar(6));
CREATE TABLE Web_TipVenda (Tabela varchar(6) NOT NULL PRIMARY KEY, Descricao varchar(60), Percent_ decimal(5,2));
CREATE TABLE Web_FamiliaItem (Codigo varchar(6) NOT NULL PRIMARY KEY, Descricao varchar(60));
CREATE TABLE Web_Banhos (Codigo varchar(4) NOT NULL PRIMARY KEY, Descricao varchar(60));
CREATE TABLE Web_Acabamentos (Codigo varchar(4) NOT NULL PRIMARY KEY, Descricao varchar(60));
CREATE TABLE Web_Produtos (Codigo_Asix varchar(20) NOT NULL PRIMARY KEY, Descricao varchar(80), PrVenda decimal(18,2), Peripi decimal(5,2),
    EnderecoURL varchar(200), Familia varchar(6));
CREATE TABLE Web_ReferenciaProduto (Produto varchar(20) NOT NULL PRIMARY KEY, Referencia varchar(20), Colecao varchar(40), Banho varchar(4),
    Acabamento varchar(4), Tamanho varchar(4), Obsoleto bit);
CREATE TABLE Web_Produto_ListaPreco (CodigoLista varchar(6), Produto varchar(20), ValorMaximo decimal(18,2));

CREATE TABLE Web_Cliente (CodCli_Web varchar(6), CodCli_Asix varchar(6), Razao_Social varchar(60), Nome_Fantasia varchar(60), Contato varchar(40),
    Fone_01 varchar(20), Fone_02 varchar(20), Endereco varchar(80), Bairro varchar(40), CEP varchar(9), Municipio varchar(7), Estado char(2),
    Segmento varchar(4), Tipo_Pessoa char(1), CNPJ varchar(18), CPF varchar(14), IE varchar(20), RG varchar(20), Insc_Municipal varchar(20),
    Insc_ProdRural varchar(20), Suframa varchar(20), Data_Aber_Nasc datetime, Email varchar(100), Email_WorkFlow varchar(100), Status char(1),
    Liberado bit, Usuario varchar(20), Endereco_Cob varchar(80), Contato_Cob varchar(40), Fone_01_Cob varchar(20), Fone_02_Cob varchar(20),
    Bairro_Cob varchar(40), Cep_Cob varchar(9), Municipio_Cob varchar(7), Estado_Cob char(2), Endereco_Ent varchar(80), Contato_Ent varchar(40),
    Fone_01_Ent varchar(20), Fone_02_Ent varchar(20), Bairro_Ent varchar(40), Cep_Ent varchar(9), Municipio_Ent varchar(7), Estado_Ent char(2),
    CondPag varchar(4), ModeloPedVend varchar(6), TipoVenda varchar(6), Repres varchar(6));
CREATE TABLE Web_Parc_Rec (Cliente varchar(6), NumDoc varchar(20), Parc_N varchar(4), DtVenc datetime, Parc_Vlr decimal(18,2),
    Vlr_Pago decimal(18,2), TotalGeral decimal(18,2));
CREATE TABLE Web_Quota (Repres varchar(6), DtInicial datetime, DtFinal datetime, Valor decimal(18,2));
CREATE TABLE Web_NotasComissao (Repres varchar(6), Nota varchar(10), Data datetime, SeuPedido varchar(20), Cliente varchar(6), VlrComissao decimal(18,2));

CREATE TABLE Web_Pedido (NumPed_Web varchar(12) NOT NULL PRIMARY KEY, NumPed_Asix varchar(12), NumLancto_Asix varchar(12), TipoVenda varchar(6),
    Modelo varchar(6), Codigo_Cliente varchar(6), Codigo_Representante varchar(6), SeuPedido varchar(20), Status char(1), Data_Cadastro datetime,
    CondPag varchar(4), Vlr_Total decimal(18,2), Vlr_Total_Liquido decimal(18,2), Observacao varchar(500), CobrarFrete tinyint,
    Codigo_Empresa varchar(4), Comprador varchar(60), Impresso tinyint, Ped_RY tinyint, PodeAlterar tinyint, Encomenda tinyint);
CREATE TABLE Web_ItemPed (NumPed_Web varchar(12), NumPed_Asix varchar(12), NumLancto_Asix varchar(12), ItemPed varchar(2), CodigoProduto varchar(20),
    Compl1 varchar(200), Qtde int, PrVenda_Unitario decimal(18,2), PrVenda_Unitario_Liq decimal(18,2), Porcent_Desconto decimal(5,2),
    Valor_Item decimal(18,2), Valor_Desconto decimal(18,2), Valor_Item_Liq decimal(18,2), ListaPreco varchar(6), FretenoItem decimal(18,2));
CREATE TABLE Web_ListaPV (NumPed_Web varchar(12), NumPed_Asix varchar(12), NumLancto_Asix varchar(12), ItemKit varchar(2), ItemPed varchar(2),
    CodProd varchar(20), Qtd int);
CREATE TABLE Web_PedidoCancel (NumLancto_Asix varchar(12), NumPed_Asix varchar(12), Sequencia int, Data_C datetime, Motivo varchar(200),
    CancReconsiderado tinyint);

CREATE TABLE Web_Mensagem (Usuario varchar(20), Data datetime, UsuarioDestino varchar(20), Assunto varchar(100), Mensagem varchar(2000), Lido bit,
    Anexo varbinary(max), Mime varchar(10), NomeAnexo varchar(200));
CREATE TABLE Web_GrupoMensagem (CodigoGrupo varchar(6) NOT NULL PRIMARY KEY, Descricao varchar(60));
CREATE TABLE Web_GrupoMensagemUsu (Grupo varchar(6), Usuario varchar(20));

INSERT INTO Perfil VALUES ('A', 'ADMINISTRADOR', 'A');
INSERT INTO Perfil VALUES ('R', 'REPRESENTANTE', 'R');
INSERT INTO Web_Representante VALUES ('000000', 'ADMINISTRACAO', NULL, 1);
INSERT INTO Usuarios VALUES ('admin', 'Administrador', 'admin', 'admin@webpedidos.local', 'A', 1, '000000', '', '', '', '', './');
INSERT INTO Web_Email VALUES ('127.0.0.1', '2525', 'pedidos@webpedidos.local', '', '/Anexos/');
INSERT INTO Web_Informativo VALUES ('Bem-vindo ao WebPedidos.');
