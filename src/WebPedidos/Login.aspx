<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="WebPedidos.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>WebPedidos - Login</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>WebPedidos</h2>
        <p>Usuário: <asp:TextBox ID="txtUsuario" runat="server" /></p>
        <p>Senha: <asp:TextBox ID="txtSenha" runat="server" TextMode="Password" /></p>
        <asp:Button ID="btnAutenticar" runat="server" Text="Entrar" OnClick="btnAutenticar_Click" />
    </form>
</body>
</html>
