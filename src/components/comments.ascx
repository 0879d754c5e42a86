<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.comments" %>
<asp:Repeater id="rptMain" runat="server" />
