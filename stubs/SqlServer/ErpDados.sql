-- Stand-in for the ERP ("Asix"): sample rows it would keep in step in the Web_* tables.
-- Dates that pages read as "today" or "this month" are written from GETDATE(), so the data stays current.

INSERT INTO Web_Regional VALUES ('01', 'REGIONAL SUL', 'CARLOS SOUZA');
INSERT INTO Web_Equipe VALUES ('01', 'EQUIPE PORTO ALEGRE', 'ANA LIMA', '01');
INSERT INTO Web_Equipe VALUES ('02', 'EQUIPE CURITIBA', 'PAULO REIS', '01');
INSERT INTO Web_Representante VALUES ('000001', 'JOAO DA SILVA REPRESENTACOES', '01', 1);
INSERT INTO Web_Representante VALUES ('000002', 'MARIA OLIVEIRA REPRESENTACOES', '02', 1);
INSERT INTO Usuarios VALUES ('joao', 'Joao da Silva', 'joao123', 'joao@representante.local', 'R', 1, '000001', '', '', '', '', './');
INSERT INTO Usuarios VALUES ('maria', 'Maria Oliveira', 'maria123', 'maria@representante.local', 'R', 1, '000002', '', '', '', '', './');
INSERT INTO Usuarios VALUES ('pedro', 'Pedro Antigo', 'pedro123', 'pedro@representante.local', 'R', 0, '000001', '', '', '', '', './');

INSERT INTO Web_Municip VALUES ('4314902', 'PORTO ALEGRE', 'RS');
INSERT INTO Web_Municip VALUES ('4106902', 'CURITIBA', 'PR');
INSERT INTO Web_Municip VALUES ('3550308', 'SAO PAULO', 'SP');
INSERT INTO Web_Segmento VALUES ('01', 'JOALHERIA');
INSERT INTO Web_Segmento VALUES ('02', 'OTICA');
INSERT INTO Web_Segmento VALUES ('03', 'PRESENTES');
INSERT INTO Web_CondPag VALUES ('0001', 'A VISTA');
INSERT INTO Web_CondPag VALUES ('0002', '30 DIAS');
INSERT INTO Web_CondPag VALUES ('0003', '30/60/90 DIAS');
INSERT INTO Web_ListaPreco VALUES ('LP01', 'LISTA VAREJO');
INSERT INTO Web_ListaPreco VALUES ('LP02', 'LISTA ATACADO');
INSERT INTO Web_Modelo VALUES ('PV', 'PEDIDO VAREJO', 'LP01');
INSERT INTO Web_Modelo VALUES ('PA', 'PEDIDO ATACADO', 'LP02');
INSERT INTO Web_TipVenda VALUES ('V1', 'VENDA NORMAL', 0);
INSERT INTO Web_TipVenda VALUES ('V2', 'VENDA PROMOCIONAL', 5);
INSERT INTO Web_FamiliaItem VALUES ('AN', 'ANEIS');
INSERT INTO Web_FamiliaItem VALUES ('BR', 'BRINCOS');
INSERT INTO Web_FamiliaItem VALUES ('PI', 'PINGENTES');
INSERT INTO Web_Banhos VALUES ('OU', 'OURO');
INSERT INTO Web_Banhos VALUES ('PR', 'PRATA');
INSERT INTO Web_Acabamentos VALUES ('PO', 'POLIDO');
INSERT INTO Web_Acabamentos VALUES ('FO', 'FOSCO');

INSERT INTO Web_Produtos VALUES ('AN1001', 'ANEL SOLITARIO', 120.00, 10.00, '~/Imagens/AN1001.jpg', 'AN');
INSERT INTO Web_Produtos VALUES ('AN1002', 'ANEL APARADOR', 80.00, 10.00, '~/Imagens/AN1002.jpg', 'AN');
INSERT INTO Web_Produtos VALUES ('BR2001', 'BRINCO ARGOLA', 60.00, 5.00, '~/Imagens/BR2001.jpg', 'BR');
INSERT INTO Web_Produtos VALUES ('BR2002', 'BRINCO GOTA', 45.00, 5.00, '', 'BR');
INSERT INTO Web_Produtos VALUES ('AN1003', 'ANEL FORMATURA', 150.00, 10.00, '', 'AN');
INSERT INTO Web_Produtos VALUES ('AN1004', 'ANEL ALIANCA', 200.00, 10.00, '', 'AN');
INSERT INTO Web_Produtos VALUES ('AN1005', 'ANEL INFANTIL', 40.00, 10.00, '', 'AN');
INSERT INTO Web_Produtos VALUES ('BR2003', 'BRINCO PRESSAO', 30.00, 10.00, '', 'BR');
INSERT INTO Web_Produtos VALUES ('BR2004', 'BRINCO PEROLA', 55.00, 10.00, '', 'BR');
INSERT INTO Web_Produtos VALUES ('BR2005', 'BRINCO CRAVEJADO', 90.00, 10.00, '', 'BR');
INSERT INTO Web_ReferenciaProduto VALUES ('AN1001OUPO14', 'AN1001', 'PRIMAVERA', 'OU', 'PO', '14', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('AN1001OUPO16', 'AN1001', 'PRIMAVERA', 'OU', 'PO', '16', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('AN1001PRFO14', 'AN1001', 'PRIMAVERA', 'PR', 'FO', '14', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('AN1002OUPO16', 'AN1002', 'PRIMAVERA', 'OU', 'PO', '16', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('BR2001OUPO00', 'BR2001', 'VERAO', 'OU', 'PO', '0', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('BR2001PRPO00', 'BR2001', 'VERAO', 'PR', 'PO', '0', 1);
INSERT INTO Web_ReferenciaProduto VALUES ('BR2002OUFO00', 'BR2002', 'VERAO', 'OU', 'FO', '0', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('AN1003OUPO00', 'AN1003', 'INVERNO', 'OU', 'PO', '0', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('AN1004OUPO00', 'AN1004', 'INVERNO', 'OU', 'PO', '0', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('AN1005OUPO00', 'AN1005', 'INVERNO', 'OU', 'PO', '0', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('BR2003OUPO00', 'BR2003', 'INVERNO', 'OU', 'PO', '0', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('BR2004OUPO00', 'BR2004', 'INVERNO', 'OU', 'PO', '0', 0);
INSERT INTO Web_ReferenciaProduto VALUES ('BR2005OUPO00', 'BR2005', 'INVERNO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP01', 'AN1001', 120.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP01', 'AN1002', 80.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP01', 'BR2001', 60.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP01', 'BR2002', 45.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'AN1001', 100.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'AN1002', 70.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'BR2001', 50.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'BR2002', 38.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'AN1003', 150.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'AN1004', 200.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'AN1005', 40.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'BR2003', 30.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'BR2004', 55.00);
INSERT INTO Web_Produto_ListaPreco VALUES ('LP02', 'BR2005', 90.00);

-- the pendants family fills more than one catalogue page (24 pictures a page)
INSERT INTO Web_Produtos VALUES ('PI3001', 'PINGENTE MODELO 1', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3001OU', 'PI3001', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3002', 'PINGENTE MODELO 2', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3002OU', 'PI3002', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3003', 'PINGENTE MODELO 3', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3003OU', 'PI3003', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3004', 'PINGENTE MODELO 4', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3004OU', 'PI3004', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3005', 'PINGENTE MODELO 5', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3005OU', 'PI3005', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3006', 'PINGENTE MODELO 6', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3006OU', 'PI3006', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3007', 'PINGENTE MODELO 7', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3007OU', 'PI3007', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3008', 'PINGENTE MODELO 8', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3008OU', 'PI3008', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3009', 'PINGENTE MODELO 9', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3009OU', 'PI3009', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3010', 'PINGENTE MODELO 10', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3010OU', 'PI3010', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3011', 'PINGENTE MODELO 11', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3011OU', 'PI3011', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3012', 'PINGENTE MODELO 12', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3012OU', 'PI3012', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3013', 'PINGENTE MODELO 13', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3013OU', 'PI3013', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3014', 'PINGENTE MODELO 14', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3014OU', 'PI3014', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3015', 'PINGENTE MODELO 15', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3015OU', 'PI3015', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3016', 'PINGENTE MODELO 16', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3016OU', 'PI3016', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3017', 'PINGENTE MODELO 17', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3017OU', 'PI3017', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3018', 'PINGENTE MODELO 18', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3018OU', 'PI3018', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3019', 'PINGENTE MODELO 19', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3019OU', 'PI3019', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3020', 'PINGENTE MODELO 20', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3020OU', 'PI3020', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3021', 'PINGENTE MODELO 21', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3021OU', 'PI3021', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3022', 'PINGENTE MODELO 22', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3022OU', 'PI3022', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3023', 'PINGENTE MODELO 23', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3023OU', 'PI3023', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3024', 'PINGENTE MODELO 24', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3024OU', 'PI3024', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3025', 'PINGENTE MODELO 25', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3025OU', 'PI3025', 'CATALOGO', 'OU', 'PO', '0', 0);
INSERT INTO Web_Produtos VALUES ('PI3026', 'PINGENTE MODELO 26', 35.00, 10.00, '~/Imagens/Pingente.jpg', 'PI');
INSERT INTO Web_ReferenciaProduto VALUES ('PI3026OU', 'PI3026', 'CATALOGO', 'OU', 'PO', '0', 0);

INSERT INTO Web_Cliente VALUES ('000101', '000101', 'JOALHERIA BRILHO LTDA', 'BRILHO', 'RITA', '(51) 3333-1010', '', 'RUA DOS ANDRADAS, 100', 'CENTRO',
    '90020-000', '4314902', 'RS', '01', 'J', '11222333000181', NULL, '096/1234567', NULL, '', '', '', '2005-03-15 00:00:00', 'compras@brilho.local', '',
    'I', 1, 'joao', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '0002', 'PA', 'V2', '000001');
INSERT INTO Web_Cliente VALUES ('000102', '000102', 'OTICA VISAO CLARA LTDA', 'VISAO CLARA', 'MARCOS', '(51) 3333-2020', '', 'AV. IPIRANGA, 2000', 'AZENHA',
    '90160-090', '4314902', 'RS', '02', 'J', '22333444000105', NULL, '096/7654321', NULL, '', '', '', '2010-08-01 00:00:00', 'compras@visaoclara.local', '',
    'I', 1, 'joao', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '0003', 'PV', 'V1', '000001');
INSERT INTO Web_Cliente VALUES ('000103', '000103', 'ANA PAULA SOUZA', 'ANA PAULA', 'ANA', '(51) 99999-3030', '', 'RUA DA REPUBLICA, 30', 'CIDADE BAIXA',
    '90050-320', '4314902', 'RS', '03', 'F', NULL, '12345678909', NULL, '1234567890', '', '', '', '1985-11-20 00:00:00', 'ana@cliente.local', '',
    'I', 1, 'joao', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '0001', 'PV', 'V1', '000001');
INSERT INTO Web_Cliente VALUES ('000104', '000104', 'BIJUTERIAS AURORA LTDA', 'AURORA', 'PAULO', '(51) 3333-5050', '', 'AV. ASSIS BRASIL, 500', 'PASSO D AREIA',
    '91010-000', '4314902', 'RS', '03', 'J', '55666777000188', NULL, '096/5556667', NULL, '', '', '', '2012-06-01 00:00:00', 'compras@aurora.local', '',
    'I', 1, 'joao', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '0002', 'PV', 'V1', '000001');
INSERT INTO Web_Cliente VALUES ('000009', '000105', 'RELOJOARIA CENTRAL LTDA', 'CENTRAL', 'LUIS', '(51) 3333-6060', '', 'RUA DA PRAIA, 60', 'CENTRO',
    '90010-000', '4314902', 'RS', '03', 'J', '66777888000199', NULL, '096/6667778', NULL, '', '', '', '2018-04-02 00:00:00', 'compras@central.local', '',
    'I', 1, 'joao', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '0002', 'PV', 'V1', '000001');
INSERT INTO Web_Cliente VALUES ('000201', '000201', 'PRESENTES CURITIBA ME', 'PRESENTES CWB', 'JULIA', '(41) 3333-4040', '', 'RUA XV DE NOVEMBRO, 400', 'CENTRO',
    '80020-310', '4106902', 'PR', '03', 'J', '33444555000110', NULL, '101/1112223', NULL, '', '', '', '2015-01-10 00:00:00', 'compras@presentescwb.local', '',
    'I', 1, 'maria', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '0002', 'PV', 'V1', '000002');

INSERT INTO Web_Parc_Rec VALUES ('000101', 'NF001501', '1', DATEADD(d, 20, GETDATE()), 500.00, 0, 500.00);
INSERT INTO Web_Parc_Rec VALUES ('000102', 'NF001502', '1', DATEADD(d, -10, GETDATE()), 300.00, 0, 300.00);
INSERT INTO Web_Parc_Rec VALUES ('000102', 'NF001502', '2', DATEADD(d, 20, GETDATE()), 300.00, 0, 300.00);
INSERT INTO Web_Parc_Rec VALUES ('000104', 'NF001504', '1', DATEADD(d, -5, GETDATE()), 150.00, 0, 150.00);
INSERT INTO Web_Parc_Rec VALUES ('000201', 'NF001503', '1', DATEADD(d, 15, GETDATE()), 250.00, 100.00, 250.00);
INSERT INTO Web_Quota VALUES ('000001', DATEADD(mm, DATEDIFF(mm, 0, GETDATE()), 0), DATEADD(s, -1, DATEADD(mm, DATEDIFF(mm, 0, GETDATE()) + 1, 0)), 10000.00);
INSERT INTO Web_Quota VALUES ('000002', DATEADD(mm, DATEDIFF(mm, 0, GETDATE()), 0), DATEADD(s, -1, DATEADD(mm, DATEDIFF(mm, 0, GETDATE()) + 1, 0)), 8000.00);
INSERT INTO Web_NotasComissao VALUES ('000001', '001501', DATEADD(dd, DATEDIFF(dd, 0, GETDATE()), 0), 'PC-77', '000101', 45.00);
INSERT INTO Web_NotasComissao VALUES ('000002', '001503', DATEADD(dd, DATEDIFF(dd, 0, GETDATE()) - 2, 0), 'PC-80', '000201', 22.50);

INSERT INTO Web_Pedido VALUES ('000000000001', '500001', '900001', 'V1', 'PV', '000101', '000001', 'PC-77', 'F', DATEADD(d, -40, GETDATE()), '0002',
    240.00, 240.00, 'PEDIDO FATURADO PELO ERP', 0, '01', 'RITA', 1, 0, 0, 0);
INSERT INTO Web_ItemPed VALUES ('000000000001', '500001', '900001', '01', 'AN1001', '', 2, 120.00, 120.00, 0, 240.00, 0, 240.00, 'LP01', 0);
INSERT INTO Web_ListaPV VALUES ('000000000001', '500001', '900001', '', '01', 'AN1001OUPO14', 2);

INSERT INTO Web_Mensagem VALUES ('admin', DATEADD(d, -20, GETDATE()), 'maria', 'Campanha de novembro', 'Metas da campanha.', 1, NULL, '', '');
INSERT INTO Web_Mensagem VALUES ('admin', DATEADD(d, -40, GETDATE()), 'maria', 'Boas-vindas', 'Bem-vinda ao WebPedidos.', 1, NULL, '', '');
