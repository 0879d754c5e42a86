<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.nav" %>
<p><a href="?">Home</a> | <a href="?articlelist">Articles</a> | <a href="?reviewlist">Reviews</a></p>
