<%@ Page Language="C#" Title="B2B marketplace" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>B2B marketplace</title></head>
<body>
    <h1>B2B marketplace</h1>
    <p><a href="/WebAdministrator/Anonymous/Login.aspx">Administrator</a></p>
</body>
</html>
