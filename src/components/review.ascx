<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.review" %>
<h2><asp:Label id="lblTitle" runat="server" /></h2>
<p><asp:Label id="lblContent" runat="server" /></p>
<p>Posted by <asp:Label id="lblPoster" runat="server" /> on <asp:Label id="lblDate" runat="server" /></p>
