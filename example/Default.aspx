<%@ Page Language="C#" %>
<%@ Register Assembly="DevPager" Namespace="DevPager" TagPrefix="Dev" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable dt = new DataTable("Rows");
        dt.Columns.Add("Title");
        for (int i = 1; i <= 45; i++)
            dt.Rows.Add("Row " + i);
        Pager.RecordCount = dt.Rows.Count;
        List.DataSource = Pager.DevPagedDataSource(dt);
        List.DataBind();
    }
</script>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>DevPager example</title>
    <link rel="stylesheet" href="DevPager.css" />
</head>
<body>
    <ul>
        <asp:Repeater ID="List" runat="server">
            <ItemTemplate><li><%# Eval("Title") %></li></ItemTemplate>
        </asp:Repeater>
    </ul>
    <Dev:DevNetPager ID="Pager" runat="server" DefaultPagerBool="true" />
</body>
</html>
