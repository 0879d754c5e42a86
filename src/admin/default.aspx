<%@ Page Language="C#" AutoEventWireup="true" Inherits="cms.admin._default" %>
<html>
<head><title>cms admin</title></head>
<body>
<h1>Administration of <asp:Label id="lblSite" runat="server" /></h1>
</body>
</html>
