<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.reviewlist" %>
<asp:Repeater id="rptList" runat="server">
<ItemTemplate><p><a href="?review=<%# Eval("review_id") %>"><%# Eval("review_title") %></a><br><%# Eval("review_owner") %>, <%# Eval("review_datetime") %></p></ItemTemplate>
</asp:Repeater>
