<%@ Page Language="C#" AutoEventWireup="true" Inherits="cms._default" %>
<%@ Register TagPrefix="cms" TagName="top" Src="components/top.ascx" %>
<%@ Register TagPrefix="cms" TagName="nav" Src="components/nav.ascx" %>
<html>
<head><title>cms</title></head>
<body>
<form runat="server">
<cms:top id="TopControl" runat="server" />
<cms:nav id="Nav1" runat="server" />
<asp:PlaceHolder id="ph" runat="server" />
</form>
</body>
</html>
