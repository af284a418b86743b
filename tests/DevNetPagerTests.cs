/*
 * Tests for DevNetPager, a control that pages three kinds of content: DataTable rows, article text
 * and image files. Each test sets the current HTTP request to a query string with Request, builds
 * a pager and sets its properties. It then reads the paged content and renders the control to
 * HTML. The tests check the output for the expected links, page counts and summary text. The page
 * number always comes from the current request, so each test sets HttpContext.Current before it
 * builds a pager.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using DevPager;
using Xunit;

public class DevNetPagerTests
{
    /// <summary>
    /// Expected links start with this root, not with List.aspx. Link and the DevWebUrl test both
    /// depend on this.
    /// </summary>
    const string Root = "http://localhost:8080/";

    // A request for List.aspx with this query string, as the page that holds the pager sees it.
    static void Request(string query)
    {
        // The pager reads its page from HttpContext.Current. A later call to Request changes the
        // page that an existing pager sees.
        HttpContext.Current = new HttpContext(new HttpRequest("", Root + "List.aspx", query), new HttpResponse(new StringWriter()));
    }

    /// <summary>
    /// The request is set before the control is built, and the default ID is Pager1.
    /// </summary>
    static DevNetPager Pager(string query, string id = "Pager1")
    {
        Request(query);
        return new DevNetPager { ID = id };
    }

    static string Render(DevNetPager pager)
    {
        var writer = new StringWriter();
        pager.RenderControl(new HtmlTextWriter(writer));
        return writer.ToString();
    }

    /// <summary>
    /// Builds the tail of an expected anchor for the default DevPage parameter. Tests that rename
    /// the parameter or use DevWebUrl write their hrefs by hand.
    /// </summary>
    static string Link(int page, string text)
    {
        return "href=\"" + Root + "?DevPage=" + page + "\">" + text + "</a>";
    }

    [Fact]
    public void ListPaging_BindsPageNOfNamedTableAndRendersPagerForRecordCount()
    {
        // The table needs a name: an unnamed table gives null, as the next test shows.
        var table = new DataTable("Rows");
        table.Columns.Add("N", typeof(int));
        for (int n = 1; n <= 95; n++) table.Rows.Add(n);
        var pager = Pager("DevPage=3");
        pager.RecordCount = table.Rows.Count;

        var rows = pager.DevPagedDataSource(table).Cast<DataRowView>().Select(row => (int)row["N"]);

        // Ten rows a page, so page 3 of 95 rows holds 21 to 30. The info line shows 10 pages, the
        // ceiling of 95/10.
        Assert.Equal(Enumerable.Range(21, 10), rows);
        Assert.Contains("3/10   共: 95 条记录", Render(pager));
    }

    [Fact]
    public void ListPaging_UnnamedTableGivesNull()
    {
        Assert.Null(Pager("DevPage=1").DevPagedDataSource(new DataTable()));
    }

    [Fact]
    public void Navigation_MiddlePage_LinksWindowCurrentInfoAndCopyRight()
    {
        // 300 records give 30 pages.
        var pager = Pager("DevPage=15");
        pager.RecordCount = 300;

        string html = Render(pager);

        Assert.Contains(Link(1, "首 页"), html);
        Assert.Contains(Link(14, "上一页"), html);
        Assert.Contains(Link(16, "下一页"), html);
        Assert.Contains(Link(30, "尾 页"), html);
        Assert.Contains(" <strong>15</strong> ", html);
        // Numbered links run from [10] to [20] around current page 15, and [9] and [21] are
        // absent. The current page is a strong tag, not a link.
        Assert.Contains("title=\"第[10]页\">[10]</a>", html);
        Assert.Contains("title=\"第[20]页\">[20]</a>", html);
        Assert.DoesNotContain("[9]", html);
        Assert.DoesNotContain("[21]", html);
        Assert.Contains("15/30   共: 300 条记录", html);
        Assert.EndsWith(pager.CopyRight, html);
    }

    [Fact]
    public void Navigation_FirstAndLastPage_DeadLinksArePlainTextOrHiddenWithoutPageBool()
    {
        var first = Pager("DevPage=1");
        first.RecordCount = 95;
        string html = Render(first);
        // On page 1, first and previous are plain text, not links.
        Assert.Contains(" 首 页 上一页 <strong>1</strong> ", html);
        Assert.Contains(Link(2, "下一页"), html);

        var last = Pager("DevPage=10");
        last.RecordCount = 95;
        // With PageBool false, the dead next and last items on the final page are left out
        // entirely.
        last.PageBool = false;
        html = Render(last);
        Assert.Contains(Link(9, "上一页"), html);
        Assert.Contains(" <strong>10</strong> ", html);
        Assert.DoesNotContain("下一页", html);
        Assert.DoesNotContain("尾 页", html);
    }

    [Fact]
    public void Navigation_PastTheLastPage_ShowsTheLastPageAsCurrent()
    {
        // Page 99 of 10 is treated as page 10, for both the links and the info line.
        var pager = Pager("DevPage=99");
        pager.RecordCount = 95;

        string html = Render(pager);

        Assert.Contains(Link(9, "上一页"), html);
        Assert.Contains(" <strong>10</strong> ", html);
        Assert.Contains("10/10   共: 95 条记录", html);
    }

    [Fact]
    public void Navigation_PartsCanBeHiddenOrRelabelled()
    {
        var pager = Pager("DevPage=2");
        pager.RecordCount = 95;
        pager.PrevPage = "Prev";
        pager.NextPage = "Next";
        // The {0} in PageNavStyle is the page number, and it appears in both the title and the
        // link text.
        pager.PageNavStyle = "<{0}>";
        // PageInfo placeholders: {0} is the current page, {1} the page count, {2} the page size
        // and {3} the total.
        pager.PageInfo = "Page {0} of {1}, {2} a page, {3} in all";
        pager.FirstAndLastPageShow = false;

        string html = Render(pager);

        Assert.Contains(Link(1, "Prev"), html);
        Assert.Contains(Link(3, "Next"), html);
        Assert.Contains("title=\"第<3>页\"><3></a>", html);
        Assert.Contains("Page 2 of 10, 10 a page, 95 in all", html);
        Assert.DoesNotContain("首 页", html);
        Assert.DoesNotContain("尾 页", html);

        pager.PrevAndNextPageShow = pager.PageNavShow = pager.PageInfoShow = pager.TextBoxGoToOrDropDownGoToShow = false;
        Assert.Equal(pager.CopyRight, Render(pager).Trim());
    }

    [Theory]
    [InlineData("")]
    [InlineData("DevPage=two")]
    public void PageFromUrl_MissingOrNotANumberIsPageOne(string query)
    {
        var pager = Pager(query);
        pager.RecordCount = 95;

        Assert.Contains("1/10   共: 95 条记录", Render(pager));
    }

    [Fact]
    public void PageFromUrl_NamedParameterAndDevWebUrlPatterns()
    {
        var pager = Pager("p=4");
        pager.RecordCount = 95;
        // DevPageUrl names the query parameter that is read. DevWebUrl is a pattern in which {0}
        // is the page number, resolved against the root.
        pager.DevPageUrl = "p";
        pager.DevWebUrl = "List.aspx?p={0}";
        string html = Render(pager);
        Assert.Contains("href=\"" + Root + "List.aspx?p=5\">下一页</a>", html);
        Assert.Contains("4/10", html);

        // Any URL shape works: a new pattern takes effect on the next render without a new
        // request.
        pager.DevWebUrl = "list_{0}.html";
        Assert.Contains("href=\"" + Root + "list_3.html\" title=\"第[3]页\">[3]</a>", Render(pager));
    }

    [Fact]
    public void EmptyList_RendersTheEmptyPager()
    {
        // No RecordCount is set, so the pager has 0 records. It renders [0] and 0/0 and no links
        // at all.
        string html = Render(Pager("DevPage=3"));

        Assert.Contains("<strong> [0] </strong>", html);
        Assert.Contains("0/0   共: 0 条记录", html);
        Assert.DoesNotContain("href", html);
    }

    [Fact]
    public void JumpBox_ScriptAndIdsCarryEachPagersUniqueId()
    {
        var top = Pager("DevPage=2", "Top");
        // This pager is built without calling Request, so it shares the context set for Top. Only
        // its ID and button text differ.
        var bottom = new DevNetPager { ID = "Bottom", RecordCount = 95, TextBoxBtnValue = "Go to" };
        top.RecordCount = 95;

        string topHtml = Render(top), bottomHtml = Render(bottom);

        // The script function and the element ids take the control ID as a suffix. Two pagers on
        // one page therefore don't collide, and nothing from Top leaks into Bottom.
        Assert.Contains("function DevPagerGoToTop(Url){var PagerValue=document.getElementById(\"DevPagerValueTop\").value;", topHtml);
        Assert.Contains("id=\"DevPagerValueTop\" type=\"text\" value=\"2\"", topHtml);
        // The onclick passes the URL pattern with {0} still in it, and the default button text is
        // GO.
        Assert.Contains("id=\"DevPagerGoToBtnTop\"  type=\"button\" value=\"GO\" onclick=\"DevPagerGoToTop('" + Root + "?DevPage={0}');\"", topHtml);
        Assert.Contains("id=\"DevPagerGoToBtnBottom\"  type=\"button\" value=\"Go to\" onclick=\"DevPagerGoToBottom(", bottomHtml);
        Assert.DoesNotContain("Top", bottomHtml);
    }

    [Fact]
    public void JumpList_SelectOfEveryPageWithTheCurrentSelected()
    {
        var pager = Pager("DevPage=2");
        // 25 records make 3 pages. Setting TextBoxGoToOrDropDownGoTo to false switches to a select
        // list, whose options navigate on change.
        pager.RecordCount = 25;
        pager.TextBoxGoToOrDropDownGoTo = false;

        string html = Render(pager);

        Assert.Contains("onchange=\"javascript:location.href=this.value;\">"
            + "<option value=\"" + Root + "?DevPage=1\" >第1页</option>"
            + "<option value=\"" + Root + "?DevPage=2\" selected=\"selected\" >第2页</option>"
            + "<option value=\"" + Root + "?DevPage=3\" >第3页</option></select>", html);
        Assert.DoesNotContain("DevPagerValue", html);
    }

    [Fact]
    public void StyledPager_WrapsPartsInClassesThatTheShippedStylesheetStyles()
    {
        var pager = Pager("DevPage=1");
        pager.RecordCount = 95;
        // DefaultPagerBool wraps each part in dev_ classes.
        pager.DefaultPagerBool = true;

        string html = Render(pager);

        Assert.StartsWith("<div class=\"dev_pager1\"><span class=\"dev_firpage\">首 页</span> ", html);
        Assert.Contains("<div class=\"dev_pgnum\"><span class=\"dev_index\">1</span> ", html);
        // DevPager.css is read from the test output folder. Each of the ten distinct classes
        // rendered must appear in it as a selector.
        string css = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevPager.css"));
        var classes = Regex.Matches(html, "class=\"(dev_\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
        Assert.Equal(10, classes.Count);
        Assert.All(classes, name => Assert.Contains("." + name, css));
    }

    [Fact]
    public void ArticleByMarker_ReturnsPartNAndPagesAPart()
    {
        var pager = Pager("DevPage=2");
        // PageBreak splits the content into parts. The part count is reported as the record count.
        pager.PageContent = "<p>one</p>" + pager.PageBreak + "<p>two</p>" + pager.PageBreak + "<p>three</p>";

        Assert.Equal("<p>two</p>", pager.DevPagerArticle);
        Assert.Contains("2/3   共: 3 条记录", Render(pager));
        // Page 7 of 3 parts gives the last part. The same pager rereads the request on each
        // access.
        Request("DevPage=7");
        Assert.Equal("<p>three</p>", pager.DevPagerArticle);
    }

    [Fact]
    public void ArticleByLength_PagesOfTextNotTags_LastLinkedPageEndsWithTheArticleAndPagesPastItShowIt()
    {
        var pager = Pager("DevPage=2");
        // With PagerArticleType false, the article is paged by text length.
        pager.PagerArticleType = false;
        pager.PageContent = "<p>Turn on the <a href=\"lamp.html\">lamp</a> now</p>";

        Assert.Equal("amp</a> now</p>", pager.DevPagerArticle);
        string html = Render(pager);
        // The count of 16 comes from "Turn on the lamp now" (20 characters) minus the 4 inside the
        // link. Link blocks drop out of the count, as the theory below shows.
        Assert.Contains("2/2   共: 16 条记录", html);
        Assert.DoesNotContain("?DevPage=3", html);

        pager = Pager("DevPage=9");
        pager.PagerArticleType = false;
        // 25 characters with page 9 gives the final slice "uvwxy". A page past the end shows the
        // last page.
        pager.PageContent = "abcdefghijklmnopqrstuvwxy";
        Assert.Equal("uvwxy", pager.DevPagerArticle);
    }

    [Theory]
    [InlineData("<iframe src=\"a.html\"></iframe>Two<iframe src=\"b.html\"></iframe>")]
    [InlineData("<frameset><frame src=\"a.html\"></frameset>Two<frameset></frameset>")]
    [InlineData("<script>a();</script>Two<script>b();</script>")]
    [InlineData("<a href=\"a.html\">T</a>wo <a href=\"javascript:b()\"></a>")]
    public void ArticleByLength_PageCountDropsEachBlockButNotTheTextBetween(string content)
    {
        var pager = Pager("DevPage=1");
        pager.PagerArticleType = false;
        pager.PageContent = content;

        // Page 1 returns the whole content, markup included. In each case only the 3 characters
        // outside the blocks are counted.
        Assert.Equal(content, pager.DevPagerArticle);
        Assert.Contains("1/1   共: 3 条记录", Render(pager));
    }

    [Fact]
    public void ArticleByLength_IndexItCannotServeGivesItsMessage()
    {
        // Page 0 cannot be served and gives a fixed message instead of text.
        var pager = Pager("DevPage=0");
        pager.PagerArticleType = false;
        pager.PageContent = "abcdefghijklmnopqrstuvwxy";

        Assert.Equal("非法错误,文章分页失败", pager.DevPagerArticle);
    }

    [Fact]
    public void ImagePaging_ReturnsTheNthMatchingFileOfTheSiteFolderAndPagesAnImage()
    {
        // A unique temp folder acts as the site root, and the finally block deletes it.
        string site = Path.Combine(Path.GetTempPath(), "DevPagerSite" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(site, "Photos"));
        foreach (string name in new[] { "a.png", "b.png", "c.png", "notes.txt" })
            File.WriteAllText(Path.Combine(site, "Photos", name), "");
        // What a host sets for the site it serves: its folder and virtual root.
        AppDomain.CurrentDomain.SetData(".appPath", site + "/");
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        try
        {
            var shown = Enumerable.Range(1, 3).Select(page =>
            {
                // Image paging resolves its folder through the hosting environment set above, so
                // this request uses SimpleWorkerRequest.
                HttpContext.Current = new HttpContext(new SimpleWorkerRequest("List.aspx", "DevPage=" + page, new StringWriter()));
                // The *.png filter leaves out notes.txt, giving 3 images and 3 pages.
                var pager = new DevNetPager { ImagesDirectory = "Photos", ImagesFile = "*.png" };
                string image = pager.DevPageImages;
                Assert.Contains(page + "/3   共: 3 条记录", Render(pager));
                return image;
            }).OrderBy(image => image);

            Assert.Equal(new[] { "Photos/a.png", "Photos/b.png", "Photos/c.png" }, shown);
            // A folder that doesn't exist gives this message instead of a path.
            Assert.Equal("非法错误,或者图片目录不存在!", new DevNetPager { ImagesDirectory = "Missing" }.DevPageImages);
        }
        finally
        {
            Directory.Delete(site, true);
        }
    }
}
