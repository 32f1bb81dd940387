<%@ Control Language="C#" AutoEventWireup="true" Inherits="CalreTor.Web.CMS.usercontrols.CalreTor.common.Socalize" %>
<div class="socalize">Share this page with your friends.</div>
