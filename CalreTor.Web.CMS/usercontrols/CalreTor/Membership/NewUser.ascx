<%@ Control Language="C#" AutoEventWireup="true" Inherits="CalreTor.Web.CMS.usercontrols.CalreTor.Membership.NewUser" %>
<p><asp:Literal ID="ltlWelcomeMsg" runat="server" /></p>
<p>
    <asp:Image ID="profilePicImage" runat="server" AlternateText="" />
    <asp:Literal ID="ltlDisplayName" runat="server" />
    <asp:Image ID="loginProviderImage" runat="server" AlternateText="" />
</p>
<table>
    <tr>
        <td><asp:Label ID="Label1" runat="server" AssociatedControlID="EmailTextBox" Text="E-mail" /></td>
        <td>
            <asp:TextBox ID="EmailTextBox" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="EmailTextBox" ErrorMessage="E-mail is required." Display="None" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="EmailTextBox" ErrorMessage="E-mail is not valid." Display="None"
                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" />
        </td>
    </tr>
    <tr id="ConfirmEmailRow" runat="server">
        <td><asp:Label ID="Label2" runat="server" AssociatedControlID="EmailTextBox2" Text="Confirm e-mail" /></td>
        <td>
            <asp:TextBox ID="EmailTextBox2" runat="server" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="EmailTextBox2" ControlToCompare="EmailTextBox" ErrorMessage="The e-mails differ." Display="None" />
        </td>
    </tr>
</table>
<asp:Button ID="SignupButton" runat="server" Text="Sign up" OnClick="SignupButton_Click" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Literal ID="ErrLiteral" runat="server" Visible="false" />
