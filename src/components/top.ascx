<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.top" %>
<asp:Panel id="pnlNotLoggedIn" runat="server"><a href="?login">Log in</a> | <a href="?register">Register</a></asp:Panel>
<asp:Panel id="pnlLoggedIn" runat="server"><asp:Label id="lblUserName" runat="server" /> | <a href="?editprofile">Edit profile</a> | <a href="?logout">Log out</a></asp:Panel>
