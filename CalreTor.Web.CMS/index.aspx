<%@ Page Language="C#" %>
<%@ Register TagPrefix="calretor" TagName="Login" Src="~/usercontrols/CalreTor/Membership/Login.ascx" %>
<%@ Register TagPrefix="calretor" TagName="AllLogin" Src="~/usercontrols/CalreTor/Membership/AllLogin.ascx" %>
<%@ Register TagPrefix="calretor" TagName="NoService" Src="~/usercontrols/CalreTor/Membership/NoService.ascx" %>
<%@ Register TagPrefix="calretor" TagName="Socalize" Src="~/usercontrols/CalreTor/common/Socalize.ascx" %>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <calretor:Login ID="Login1" runat="server" />
        <calretor:AllLogin ID="AllLogin1" runat="server" />
        <calretor:NoService ID="NoService1" runat="server" />
        <calretor:Socalize ID="Socalize1" runat="server" />
    </form>
</body>
</html>
