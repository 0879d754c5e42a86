<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.article" %>
<%@ Register TagPrefix="cms" TagName="comments" Src="comments.ascx" %>
<h2><asp:Label id="lblTitle" runat="server" /></h2>
<p><asp:Label id="lblOverview" runat="server" /></p>
<p><asp:Label id="lblContent" runat="server" /></p>
<p>Posted by <asp:Label id="lblPoster" runat="server" /> on <asp:Label id="lblDate" runat="server" /></p>
<cms:comments id="Comments1" runat="server" />
