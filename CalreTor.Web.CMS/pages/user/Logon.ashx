<%@ WebHandler Language="C#" Class="CalreTor.Web.CMS.pages.user.Logon" %>
