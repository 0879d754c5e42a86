<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.profile" %>
<h2><asp:Label id="lblProfile" runat="server" Text="Profile" /></h2>
<p>E-mail: <asp:Label id="lblEmailAddress" runat="server" /></p>
<p>Home page: <asp:Label id="lblHomePage" runat="server" /></p>
