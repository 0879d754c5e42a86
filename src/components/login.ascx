<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.login" %>
<p>User name: <asp:TextBox id="txtUserName" runat="server" /></p>
<p>Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" /></p>
<asp:Button id="btnLogin" runat="server" Text="Log in" OnClick="btnLogin_Click" />
<asp:Label id="lblMessage" runat="server" />
