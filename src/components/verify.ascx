<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.verify" %>
<asp:Panel id="pnl" runat="server">
<p>Verification code: <asp:TextBox id="txtVerify" runat="server" />
<asp:Button id="Button1" runat="server" Text="Verify" OnClick="Button1_Click" /></p>
</asp:Panel>
<asp:Label id="lblMessage" runat="server" />
