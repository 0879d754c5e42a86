<%@ Control Language="C#" AutoEventWireup="true" Inherits="cms.components.register" %>
<asp:Panel id="pnlShow" runat="server">
<p>User name: <asp:TextBox id="txtUserName" runat="server" />
<asp:RequiredFieldValidator id="rfvUsername" runat="server" ControlToValidate="txtUserName" ErrorMessage="A user name is required">*</asp:RequiredFieldValidator></p>
<p>Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="rfvPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="A password is required">*</asp:RequiredFieldValidator></p>
<p>Confirm password: <asp:TextBox id="txtConfirmPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="rfvConfirm" runat="server" ControlToValidate="txtConfirmPassword" ErrorMessage="Confirm the password">*</asp:RequiredFieldValidator></p>
<p>E-mail: <asp:TextBox id="txtEmail" runat="server" />
<asp:RegularExpressionValidator id="revEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="The e-mail address is not valid">*</asp:RegularExpressionValidator>
<asp:RequiredFieldValidator id="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="An e-mail address is required">*</asp:RequiredFieldValidator></p>
<input type="submit" id="Submit1" runat="server" value="Register" onserverclick="Submit1_ServerClick" />
<asp:ValidationSummary id="vSummary" runat="server" />
</asp:Panel>
<asp:Label id="lblMessage" runat="server" />
