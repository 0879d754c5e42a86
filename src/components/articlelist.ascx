<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.articlelist" %>
<asp:Repeater id="rptList" runat="server">
<ItemTemplate><p><a href="?article=<%# Eval("article_id") %>"><%# Eval("article_title") %></a><br><%# Eval("article_overview") %><br><%# Eval("article_owner") %>, <%# Eval("article_datetime") %></p></ItemTemplate>
</asp:Repeater>
