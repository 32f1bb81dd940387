<%@ Control Language="C#" AutoEventWireup="true" Inherits="CalreTor.Web.CMS.usercontrols.CalreTor.Membership.Login" %>
<asp:LoginView ID="LoginView1" runat="server">
    <AnonymousTemplate><p class="Login-anonymous">Sign in with your social account.</p></AnonymousTemplate>
    <LoggedInTemplate><p class="Login-loggedin">Signed in as <asp:LoginName runat="server" />.</p></LoggedInTemplate>
</asp:LoginView>
