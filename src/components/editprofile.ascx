<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.editprofile" %>
<p>User name: <asp:TextBox id="txtUserName" runat="server" ReadOnly="true" /></p>
<p>E-mail: <asp:TextBox id="txtEmailAddress" runat="server" /></p>
<p>Home page: <asp:TextBox id="txtHomePage" runat="server" /></p>
<asp:Button id="btnTopInput" runat="server" Text="Save" OnClick="btnTopInput_Click" />
<asp:Label id="lblMessage" runat="server" />
