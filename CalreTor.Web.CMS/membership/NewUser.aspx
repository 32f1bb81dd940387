<%@ Page Language="C#" %>
<%@ Register TagPrefix="calretor" TagName="NewUser" Src="~/usercontrols/CalreTor/Membership/NewUser.ascx" %>
<!DOCTYPE html>
<html>
<head><title>New user</title></head>
<body>
    <form id="form1" runat="server">
        <calretor:NewUser ID="NewUser1" runat="server" />
    </form>
</body>
</html>
