<%@ Control Language="C#" AutoEventWireup="true" Inherits="CalreTor.Web.CMS.usercontrols.CalreTor.Membership.AllLogin" %>
<asp:LoginView ID="LoginView1" runat="server">
    <AnonymousTemplate><p class="AllLogin-anonymous">Sign in with any of these providers.</p></AnonymousTemplate>
    <LoggedInTemplate><p class="AllLogin-loggedin">Signed in as <asp:LoginName runat="server" />.</p></LoggedInTemplate>
</asp:LoginView>
