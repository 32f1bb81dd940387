<%@ Control Language="C#" AutoEventWireup="true" Inherits="CalreTor.Web.CMS.usercontrols.CalreTor.Membership.NoService" %>
<asp:LoginView ID="LoginView1" runat="server">
    <AnonymousTemplate><p class="NoService-anonymous">Sign-in is not available right now.</p></AnonymousTemplate>
    <LoggedInTemplate><p class="NoService-loggedin">Signed in as <asp:LoginName runat="server" />.</p></LoggedInTemplate>
</asp:LoginView>
