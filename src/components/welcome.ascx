<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.welcome" %>
<asp:Repeater id="rptNews" runat="server">
<ItemTemplate><h3><%# Eval("news_title") %></h3><p><%# Eval("news_content") %></p><p><%# Eval("news_datetime") %></p></ItemTemplate>
</asp:Repeater>
