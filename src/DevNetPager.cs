/*
 * Builds an HTML page-navigation bar for list, article and image paging, and also slices article
 * text or picks an image for the requested page. The current page comes from the query-string
 * parameter named by DevPageUrl, which PageIndex reads again on each access. DevWebPager derives
 * SumPage from RecordCount and PageSize, picks a window of page numbers and fills DevWebUrl's {0}
 * with each target page, and Render writes that string. DevPagerArticle and DevPageImages set
 * RecordCount as a side effect, and PageSize too except in character-length mode, so read them
 * before rendering for the bar to match the content. List paging needs the caller to set
 * RecordCount.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using DevPager.Common;
using System.Web;
using System.Data;
using System.IO;


namespace DevPager
{
    /// <summary>
    /// Has no child controls; its whole output is the string DevWebPager returns.
    /// </summary>
    [
    ToolboxData("<{0}:DevNetPager runat=server></{0}:DevNetPager>")
    ]
    /// <summary>
    /// 自定义分页控件
    /// </summary>
    public class DevNetPager : Control
    {
        private int _PageIndex;
        private int _RecordCount;
        private int _SumPage;
        private string _PageContent;
        /// <summary>
        /// Appended to the site root from Utils.GetCurrentFullUrl and used as a format string, so
        /// {0} receives the page number. Its parameter name must equal DevPageUrl for PageIndex to
        /// read the number back, and any path must be part of this value.
        /// </summary>
        private string _DevWebUrl = "?DevPage={0}";
        private string _DevPageUrl = "DevPage";
        /// <summary>
        /// Used only when DefaultPagerBool is true, as a suffix of the outer div class: 1 gives
        /// dev_pager1.
        /// </summary>
        private int _DevPageStyle = 1;
        private int _PageSize = 10;
        /// <summary>
        /// Pages shown on each side of the current one; with 5, a full window lists 11 page
        /// numbers.
        /// </summary>
        private int _PageCount = 5;
        private bool _PageModel = true;
        /// <summary>
        /// Format arguments are {0} the current page clamped to 1..SumPage, {1} SumPage, {2}
        /// PageSize and {3} RecordCount; the default leaves {2} out.
        /// </summary>
        private string _PageInfo = "{0}/{1}   共: {3} 条记录";
        /// <summary>
        /// Spliced into a larger format string before formatting, so {0} becomes the page number in
        /// both the link title and its text, and any literal brace must be doubled.
        /// </summary>
        private string _PageNavStyle = "[{0}]";
        /// <summary>
        /// ArticlePageBreak cuts PageContent at each exact occurrence of this markup.
        /// </summary>
        private string _PageBreak = "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>";
        private string _FirstPage = "首 页";
        private string _PrevPage = "上一页";
        private string _NextPage = "下一页";
        private string _LastPage = "尾 页";
        private string _TextBoxBtnValue = "GO";
        private string _DropDownGoToValue = "第{0}页";
        private bool _PagerArticleType = true;
        private bool _FirstAndLastPageShow = true;
        private bool _PrevAndNextPageShow = true;
        private bool _PageNavShow = true;
        private bool _TextBoxGoToOrDropDownGoTo = true;
        private bool _TextBoxGoToOrDropDownGoToShow = true;
        private bool _PageInfoShow = true;
        /// <summary>
        /// When true, boundary pages still show the First/Previous or Next/Last labels as plain
        /// text; when false, those labels are left out.
        /// </summary>
        private bool _PageBool = true;
        /// <summary>
        /// Adds wrapper divs and spans with dev_ CSS classes around each part of the bar.
        /// </summary>
        private bool _DefaultPagerBool = false;
        private string _ImagesDirectory = "Images";
        /// <summary>
        /// Search pattern passed to Directory.GetFiles; "*" matches every file in ImagesDirectory.
        /// </summary>
        private string _ImagesFile = "*";
        /// <summary>
        /// Appended to every bar DevWebPager builds, except the no-record placeholder and the error
        /// text.
        /// </summary>
        private string _CopyRight = "<span style=\"display:none;\">DevPager V1.0 Beta ！ By 示例工作室技术团队 CopyRight 版权所有 (C) <a href='http://www.pager-studio.example' target='_blank'>www.pager-studio.example</a> 2008</span>";

        /// <summary>
        /// 分页链接的URL格式
        /// </summary>
        [Description("默认?DevPage={0},获参如?DevPage={0}&ID=100，URL重写，按自己需求而定")]
        public string DevWebUrl
        {
            get { return _DevWebUrl; }
            set { _DevWebUrl = value; }
        }

        /// <summary>
        /// 页码的URL参数名
        /// </summary>
        [Description("获URL参默认DevPage一般不需要修改，如果这项设了NetPage,DevWebUrl为?NetPage{0}&ID=100")]
        public string DevPageUrl
        {
            get { return _DevPageUrl; }
            set { _DevPageUrl = value; }
        }

        /// <summary>
        /// 设置分页样式
        /// </summary>
        [Description("默认值为1,为整形,修改分页风格样式!,必须配合DefaultPagerBool属性为true")]
        public int DevPageStyle
        {
            get { return _DevPageStyle; }
            set { _DevPageStyle = value; }
        }

        /// <summary>
        /// 重新设置分页数
        /// </summary>
        [Description("默认10条记录,每页显示的记录数")]
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        [Description("当前页码")]
        [Browsable(false)]
        public int PageIndex
        {
            get
            {
                // Only all-numeric values are parsed; an absent or non-numeric value gives page 1.
                // A minus sign therefore falls back to 1, while 0 is returned and handled by the
                // <1 checks elsewhere. Numeric text that int.Parse rejects, such as a value beyond
                // int range, throws here and ends in the caller's catch.
                if (HttpContext.Current.Request.QueryString[DevPageUrl] != null)
                {
                    if (Utils.isNumber(HttpContext.Current.Request.QueryString[DevPageUrl]))
                    {
                        return int.Parse(HttpContext.Current.Request.QueryString[DevPageUrl]);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                    return 1;
            }
            set { _PageIndex = value; }
        }

        /// <summary>
        /// 计算总记录
        /// </summary>
        [Browsable(false)]
        [Description("总记录数")]
        public int RecordCount
        {
            get { return _RecordCount; }
            set { _RecordCount = value; }
        }

        /// <summary>
        /// 共几页记录
        /// </summary>
        [Description("共几页记录")]
        [Browsable(false)]
        internal int SumPage
        {
            // Stays 0 until DevWebPager or ArticleString computes it; PagerDDL reads it.
            get { return _SumPage; }
            set { _SumPage = value; }
        }

        /// <summary>
        /// 显示两边数
        /// </summary>
        [Description("显示导航两边显示个数")]
        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }

        /// <summary>
        /// 判断分页分法
        /// </summary>
        [Browsable(false)]
        [Description("是否长文章分页,true列表记录,false,长文章记录")]
        public bool PageModel
        {
            get { return _PageModel; }
            set { _PageModel = value; }
        }

        /// <summary>
        /// 读取长文章
        /// </summary>
        [Description("长文章详细内容,这个等于你要显示的长文章内容!")]
        [Browsable(false)]
        public string PageContent
        {
            get { return _PageContent; }
            set { _PageContent = value; }
        }

        /// <summary>
        /// 分页显示格式
        /// </summary>
        [Description("分页显示{0}/{1}/{2}/{3}当前页码PageIndex 共几页记录SumPage 分页记录PageSize 总记录数RecordCount")]
        public string PageInfo
        {
            get { return _PageInfo; }
            set { _PageInfo = value; }
        }

        /// <summary>
        /// 分页导航样式
        /// </summary>
        [Description("导航样式默认[{0}],或<{0}>,【{0}】")]
        public string PageNavStyle
        {
            get { return _PageNavStyle; }
            set { _PageNavStyle = value; }
        }

        /// <summary>
        /// 分页符
        /// </summary>
        [Description("分页符默认Fckeditor 控件,其它编辑器可以另设置")]
        public string PageBreak
        {
            get { return _PageBreak; }
            set { _PageBreak = value; }
        }

        /// <summary>
        /// 首页显示样式
        /// </summary>
        [Description("首页按钮样式,可以用图片代替格式:<img src=首页按钮路径 />,也可以用英文代替如:FirstPage")]
        public string FirstPage
        {
            get { return _FirstPage; }
            set { _FirstPage = value; }
        }

        /// <summary>
        /// 上一页显示
        /// </summary>
        [Description("上一页按钮样式,可以用图片代替格式:<img src=上一页按钮路径 />,也可以用英文代替如:PrevPage")]
        public string PrevPage
        {
            get { return _PrevPage; }
            set { _PrevPage = value; }
        }

        /// <summary>
        /// 下一页显示
        /// </summary>
        [Description("下一页按钮样式,可以用图片代替格式:<img src=下一页按钮路径 />,也可以用英文代替如:NextPage")]
        public string NextPage
        {
            get { return _NextPage; }
            set { _NextPage = value; }
        }

        /// <summary>
        /// 尾页显示
        /// </summary>
        [Description("尾页按钮样式,可以用图片代替格式:<img src=尾页按钮路径 />,也可以用英文代替如:LastPage")]
        public string LastPage
        {
            get { return _LastPage; }
            set { _LastPage = value; }
        }

        /// <summary>
        /// 跳转文字显示
        /// </summary>
        [Description("显示跳转按扭的显示文字,默认为GO")]
        public string TextBoxBtnValue
        {
            get { return _TextBoxBtnValue; }
            set { _TextBoxBtnValue = value; }
        }

        /// <summary>
        /// 下拉菜单按钮显示
        /// </summary>
        [Description("显示DropDown的显示文字,默认为第{0}页")]
        public string DropDownGoToValue
        {
            get { return _DropDownGoToValue; }
            set { _DropDownGoToValue = value; }
        }

        /// <summary>
        /// 文章分页类型
        /// </summary>
        [Description("文章分页类型,默认为true,true为分页符类型,false为字符长度类型")]
        public bool PagerArticleType
        {
            get { return _PagerArticleType; }
            set { _PagerArticleType = value; }
        }

        /// <summary>
        /// 是否显示首页与尾页按钮
        /// </summary>
        [Description("是否显示首页与尾页按钮")]
        public bool FirstAndLastPageShow
        {
            get { return _FirstAndLastPageShow; }
            set { _FirstAndLastPageShow = value; }
        }

        /// <summary>
        /// 是否显示上一页与下一页
        /// </summary>
        [Description("是否显示上一页与下一页按钮")]
        public bool PrevAndNextPageShow
        {
            get { return _PrevAndNextPageShow; }
            set { _PrevAndNextPageShow = value; }
        }

        /// <summary>
        /// 是否显示导航按钮
        /// </summary>
        [Description("是否显示导航按钮")]
        public bool PageNavShow
        {
            get { return _PageNavShow; }
            set { _PageNavShow = value; }
        }

        /// <summary>
        /// 显示文本框与下拉菜单显示哪个
        /// </summary>
        [Description("True为显示TextBoxGoTo 跳转,false为显示DropDownGoTo")]
        public bool TextBoxGoToOrDropDownGoTo
        {
            get { return _TextBoxGoToOrDropDownGoTo; }
            set { _TextBoxGoToOrDropDownGoTo = value; }
        }

        /// <summary>
        /// 是否显示文本框与下拉菜单
        /// </summary>
        [Description("是否显示TextBoxGoToOrDropDownGoToShow跳转,默认为true")]
        public bool TextBoxGoToOrDropDownGoToShow
        {
            get { return _TextBoxGoToOrDropDownGoToShow; }
            set { _TextBoxGoToOrDropDownGoToShow = value; }
        }

        /// <summary>
        /// 是否显示记录信息
        /// </summary>
        [Description("是否显示记录信息,如Page {0} Of {1} Total:{3}")]
        public bool PageInfoShow
        {
            get { return _PageInfoShow; }
            set { _PageInfoShow = value; }
        }




        /// <summary>
        /// 在首页与尾页时是否显示分页按钮
        /// </summary>
        [Description("当首页与尾页记录时,是否显示分页按钮,布尔值")]
        public bool PageBool
        {
            get { return _PageBool; }
            set { _PageBool = value; }
        }

        /// <summary>
        /// 是否用CSS默认分页样式
        /// </summary>
        [Description("默认false是否用样式分页如果选了true,必须加上样式的Css与JS文件,返回布尔值")]
        public bool DefaultPagerBool
        {
            get { return _DefaultPagerBool; }
            set { _DefaultPagerBool = value; }
        }

        /// <summary>
        /// 图片地址
        /// </summary>
        [Description("这项目图片分页才有用,获取图片目录,默认为Images")]
        public string ImagesDirectory
        {
            get { return _ImagesDirectory; }
            set { _ImagesDirectory = value; }
        }

        /// <summary>
        /// 图片文件分页
        /// </summary>
        [Description("这项目图片分页才有用,获取图片目录里面的文件名,*.jpg或*.bmp或*.gif或*.png")]
        public string ImagesFile
        {
            get { return _ImagesFile; }
            set { _ImagesFile = value; }
        }

        /// <summary>
        /// 版权信息
        /// </summary>
        [Description("版权信息设置")]
        public string CopyRight
        {
            get { return _CopyRight; }
            set { _CopyRight = value; }
        }

        /// <summary>
        /// 文章按符分页
        /// </summary>
        [Browsable(false)]
        [Description("分页符文章分页")]
        private string ArticlePageBreak
        {
            get
            {
                try
                {
                    // Each segment between PageBreak markers is one page. PageSize therefore
                    // becomes 1 and RecordCount becomes the segment count, which makes DevWebPager
                    // list one link per segment.
                    string[] ArticleParts = StringHelp.StringSplit(PageContent, PageBreak);
                    PageSize = 1;
                    RecordCount = ArticleParts.Length;
                    // Clamps to the last segment and treats 0 as page 1: with 3 segments,
                    // DevPage=7 returns segment index 2 and DevPage=0 returns index 0.
                    int i = (ArticleParts.Length < PageIndex ? ArticleParts.Length : PageIndex);
                    return ArticleParts[(PageIndex <1 ? 0 : i-1)];
                }
                catch
                {
                    // Reached when StringSplit returns null, for example for a null PageContent,
                    // since reading Length then throws.
                    return "非法错误,文章分页失败";
                }
            }
        }

        /// <summary>
        /// 按长度读取文章分页
        /// </summary>
        [Browsable(false)]
        [Description("读取文章按字符长度分页")]
        private string ArticleString
        {
            get
            {
                //获得文章字符串
                try
                {
                    // RecordCount counts only the characters that survive ClearStringHtml, and
                    // PageSize means characters per page. SumPage is a ceiling division: 25
                    // characters at 10 per page gives (25+9)/10 = 3 pages. A PageSize of 0 throws
                    // into the catch.
                    RecordCount = Utils.ClearStringHtml(PageContent).Length;
                    SumPage = (RecordCount + PageSize - 1) / PageSize;
                    // HtmlIndex turns a visible-character count into a position in the raw HTML,
                    // so cuts fall outside tags. PageIndex above SumPage is clamped, so page 3 or
                    // page 9 of 3 starts after 20 visible characters. Page 0 gives a negative
                    // start, which Substring rejects.
                    int StartIndex = Utils.HtmlIndex(PageContent, ((PageIndex > SumPage ? SumPage : PageIndex) - 1) * PageSize);
                    // Earlier pages end after PageIndex*PageSize visible characters; the last page
                    // takes the rest of the HTML, including trailing tags.
                    if (PageIndex < SumPage)
                    {
                        return PageContent.Substring(StartIndex, Utils.HtmlIndex(PageContent, PageIndex * PageSize) - StartIndex);
                    }
                    else
                    {
                        return PageContent.Substring(StartIndex, PageContent.Length - StartIndex);
                    }
                }
                catch
                {
                    return "非法错误,文章分页失败";
                }
            }
        }

        /// <summary>
        /// 如果为长文章，显示这个属性就行!
        /// </summary>
        [Browsable(false)]
        [Description("文章内容读出来!")]
        public string DevPagerArticle
        {
            get
            {
                // Reading this also sets RecordCount, and PageSize in page-break mode, which
                // DevWebPager then uses.
                return PagerArticleType ? ArticlePageBreak : ArticleString;
            }
        }

        #region //返回数据集,用来绑定
        /// <summary>
        /// 不打包,返回数据集,用来绑定
        /// </summary>
        /// <returns>返回一个DataView的DataSource</returns>
        public PagedDataSource DevPagedDataSource(DataTable dt)
        {
            try
            {
                // CurrentPageIndex is zero-based, so DevPage=1 selects the first PageSize rows.
                // RecordCount is not set here, so the caller must supply it for the bar. Any
                // exception while building gives null, which callers must check before binding.
                PagedDataSource pds = new PagedDataSource();
                pds.AllowPaging = true;
                pds.PageSize = PageSize;
                pds.CurrentPageIndex = PageIndex - 1;
                DataView dv = new DataView();
                dv.Table = dt;
                pds.DataSource = dv;
                return pds;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region //返回分页函数
        /// <summary>
        /// 返回Web分页
        /// </summary>
        /// <returns>返回分页样式</returns>
        public string DevWebPager()
        {
            try
            {
                //当没有记录时返回0
                if (RecordCount == 0)
                {
                    return (FirstAndLastPageShow ? FirstPage : " ") + " " //首页
                       + (PrevAndNextPageShow ? PrevPage : " ") + (PageNavShow ? " <strong> [0] </strong> " : " ")//上 | 记录数
                       + (PrevAndNextPageShow ? NextPage : "") + " " //下一页
                       + (FirstAndLastPageShow ? LastPage : " ") //尾页
                       + (TextBoxGoToOrDropDownGoToShow ? (TextBoxGoToOrDropDownGoTo ? "<input id=\"DevPagerValue\" type=\"text\" style=\"width: 30px\" value=\"0\" /> <input id=\"DevPagerGoToBtn\" type=\"button\" value=\"GO\" />" : " <select id=\"DevPagerDDL\"><option value=\"0\">第 0 页</option></select>") : null)//跳转
                       + (PageInfoShow ? " 0/0   共: 0 条记录 " : null); //共有 万条记录
                }
                // Ceiling division: 45 records at 10 per page gives (45+9)/10 = 5 pages, and a
                // PageSize of 0 throws into the catch. The window starts PageCount pages either
                // side of the current page and is slid only when SumPage exceeds 2*PageCount+1.
                SumPage = (RecordCount + PageSize - 1) / PageSize;
                int StartIndex = PageIndex - PageCount;
                int EndIndex = PageIndex + PageCount;
                //当页码足够
                if (SumPage > PageCount * 2 + 1)
                {
                    //当导航小于开始位时
                    if (!(StartIndex >= 1))
                    {
                        // The window would start before page 1, so it is pinned to 1 and holds
                        // PageCount+1 pages: page 3 of 20 with PageCount 5 lists 1 to 6.
                        StartIndex = 1;
                        EndIndex = StartIndex + PageCount;
                    }
                    else
                    {
                        if (!(EndIndex <= SumPage))
                        {
                            // The window would pass the last page, so it ends at SumPage with
                            // PageCount+1 pages: page 18, or page 50, of 20 with PageCount 5 lists
                            // 15 to 20.
                            StartIndex = SumPage - PageCount;
                            EndIndex = SumPage;
                        }
                    }
                }
                else
                {
                    // Few pages: every page is listed, e.g. 7 pages with PageCount 5 lists 1 to 7.
                    StartIndex = 1;
                    EndIndex = SumPage;
                }

                string PageIndexUrl = "<a href=\"" + Utils.GetCurrentFullUrl + DevWebUrl + "\" title=\"第" + PageNavStyle.Trim() + "页\">" + PageNavStyle + "</a> ";
                StringBuilder StrPager = new StringBuilder();
                StrPager.Append(DefaultPagerBool ? string.Format("<div class=\"dev_pager{0}\">", DevPageStyle) : "");
                // First and Previous become links only above page 1. Previous is clamped to
                // SumPage-1 when the requested page lies past the end.
                if (PageIndex > 1)
                {

                    // Labels are concatenated into the format string, so a literal brace in
                    // FirstPage or the other labels must be doubled.
                    if (FirstAndLastPageShow)
                        StrPager.Append(string.Format("<a " + (DefaultPagerBool ? "class=\"dev_firpage\"" : "") + " href=\"" + Utils.GetCurrentFullUrl + DevWebUrl + "\">" + FirstPage + "</a> ", 1));
                    if (PrevAndNextPageShow)
                        StrPager.Append(string.Format("<a " + (DefaultPagerBool ? "class=\"dev_prepage\"" : "") + " href=\"" + Utils.GetCurrentFullUrl + DevWebUrl + "\">" + PrevPage + "</a> ", PageIndex > SumPage ? SumPage - 1 : PageIndex - 1));
                }
                else
                {
                    if (PageBool)
                    {
                        if (FirstAndLastPageShow)
                            StrPager.Append(string.Format((DefaultPagerBool ? "<span class=\"dev_firpage\">" : " ") + FirstPage + (DefaultPagerBool ? "</span> " : " "), 1));
                        if (PrevAndNextPageShow)
                            StrPager.Append(string.Format((DefaultPagerBool ? "<span class=\"dev_prepage\">" : "") + PrevPage + (DefaultPagerBool ? "</span> " : ""), PageIndex - 1));
                    }
                }
                StrPager.Append(DefaultPagerBool ? "<div class=\"dev_pgnum\">" : "");
                if (PageNavShow)
                    for (int i = StartIndex; i <= EndIndex; i++)
                    {
                        // Before the last page, the entry equal to PageIndex is highlighted and
                        // the others are links. When PageIndex is 0, the first window entry is
                        // highlighted instead, so DevPage=0 shows page 1 as current.
                        if (PageIndex < SumPage)
                        {
                            if (i == PageIndex)
                            {
                                StrPager.Append((DefaultPagerBool ? "<span class=\"dev_index\">" : " <strong>") + PageIndex.ToString() + (DefaultPagerBool ? "</span> " : "</strong> ")); //当前页
                            }
                            else
                            {
                                if (PageIndex < 1)
                                {
                                    if (i == StartIndex)
                                    {
                                        StrPager.Append((DefaultPagerBool ? "<span class=\"dev_index\">" : " <strong>") + StartIndex + (DefaultPagerBool ? "</span> " : "</strong> ")); //当前页
                                    }
                                    else
                                    {
                                        StrPager.Append(string.Format(PageIndexUrl, i));
                                    }
                                }
                                else
                                {
                                    StrPager.Append(string.Format(PageIndexUrl, i));
                                }
                            }
                        }
                        else
                        {
                            // On the last page, or any page past it, SumPage is highlighted, so
                            // DevPage=99 on a 5-page list marks page 5.
                            if (i == SumPage)
                            {
                                StrPager.Append((DefaultPagerBool ? "<span class=\"dev_index\">" : " <strong>") + SumPage + (DefaultPagerBool ? "</span> " : "</strong> ")); //当前页
                            }
                            else
                            {
                                StrPager.Append(string.Format(PageIndexUrl, i));
                            }
                        }
                    }
                else
                    StrPager.Append("  ");
                StrPager.Append(DefaultPagerBool ? "</div>" : "");
                // Next goes to PageIndex+1, or to 2 when PageIndex is 0, because that request is
                // shown as page 1.
                if (PageIndex < SumPage)
                {
                    if (PrevAndNextPageShow)
                        StrPager.Append(string.Format("<a " + (DefaultPagerBool ? "class=\"dev_nexpage\"" : "") + " href=\"" + Utils.GetCurrentFullUrl + DevWebUrl + "\">" + NextPage + "</a> ", PageIndex > SumPage ? SumPage : (PageIndex < 1 ? 2 : PageIndex + 1)));
                    if (FirstAndLastPageShow)
                        StrPager.Append(string.Format("<a " + (DefaultPagerBool ? "class=\"dev_laspage\"" : "") + " href=\"" + Utils.GetCurrentFullUrl + DevWebUrl + "\">" + LastPage + "</a> ", SumPage));
                }
                else
                {
                    // On the last page, Next and Last appear unlinked only when PageBool is true.
                    if (PageBool)
                    {
                        if (PrevAndNextPageShow)
                            StrPager.Append(string.Format((DefaultPagerBool ? "<span class=\"dev_nexpage\">" : "") + NextPage + (DefaultPagerBool ? "</span> " : " "), PageIndex + 1));
                        if (FirstAndLastPageShow)
                            StrPager.Append(string.Format((DefaultPagerBool ? "<span class=\"dev_laspage\">" : "") + LastPage + (DefaultPagerBool ? "</span> " : " "), SumPage));
                    }
                }
                if (TextBoxGoToOrDropDownGoToShow)//是否显示跳转
                {
                    // True renders a text box with a button; false renders a drop-down from
                    // PagerDDL whose option values are full page URLs, opened on change.
                    if (TextBoxGoToOrDropDownGoTo)//跳转类型如果为true
                    {
                        // WriteLineJs emits a jump function, and the inputs use ids suffixed with
                        // UniqueID, so several pagers on one page keep separate handlers. The URL
                        // template is passed as a format argument, so its {0} stays literal and
                        // the script fills it with the typed number. The text box starts at
                        // PageIndex and strips non-digits as it changes.
                        StrPager.Append(Utils.WriteLineJs(UniqueID) + string.Format("<input " + (DefaultPagerBool ? "class=\"dev_vtbx\"" : "style=\"width: 30px\"") + " id=\"DevPagerValue" + UniqueID + "\" type=\"text\" value=\"{0}\" onpropertychange=\"if(/\\D/.test(value))value=value.replace(/\\D/g,'')\" onkeydown='if(event.keyCode==13)document.getElementById(\"DevPagerGoToBtn" + UniqueID + "\").focus()'  /> <input id=\"DevPagerGoToBtn" + UniqueID + "\" " + (DefaultPagerBool ? "class=\"dev_vbtn\"" : "") + " type=\"button\" value=\"{1}\" onclick=\"DevPagerGoTo" + UniqueID + "('{2}');\" /> ", PageIndex, TextBoxBtnValue, Utils.GetCurrentFullUrl + DevWebUrl));//跳转
                    }
                    else
                        StrPager.Append(string.Format("<select id=\"DevPagerDDL\" " + (DefaultPagerBool ? "class=\"dev_pgsel\"" : "") + " onchange=\"javascript:location.href=this.value;\">{0}</select> ", PagerDDL));//跳转
                }
                StrPager.Append(DefaultPagerBool ? "<div class=\"dev_pageinfo\">" : "");
                // The shown page is clamped into 1..SumPage: DevPage=0 shows 1, and DevPage=99 of
                // 5 shows 5.
                if (PageInfoShow)
                    StrPager.Append(string.Format(PageInfo, (PageIndex < 1 ? 1 : (PageIndex > SumPage ? SumPage : PageIndex)), SumPage, PageSize, RecordCount));
                StrPager.Append(DefaultPagerBool ? "</div>" : "");
                StrPager.Append(CopyRight);
                StrPager.Append(DefaultPagerBool ? "</div>" : "");
                return StrPager.ToString();
            }
            catch
            {
                // Any exception while building the bar returns this fixed message instead,
                // including a failed PageIndex parse or a zero PageSize.
                return "非法错误分页失败!By <a href=\"http://www.pager-studio.example/\" target=\"_blank\">www.pager-studio.example</a> 示例工作室";
            }
        }

        /// <summary>
        /// 跳页的下拉菜单选项
        /// </summary>
        /// <returns>返回下拉菜单的选项html</returns>
        private string PagerDDL
        {
            get
            {
                // One option per page from 1 to SumPage. It reads SumPage as DevWebPager has just
                // set it, and gives no options when SumPage is 0.
                StringBuilder StrOption = new StringBuilder();
                for (int i = 1; i <= SumPage; i++)
                {
                    StrOption.Append("<option value=\""
                                        + string.Format(Utils.GetCurrentFullUrl + DevWebUrl, i) + "\" "
                                        + PagerDDLSelected(i) + ">"
                                        + string.Format(DropDownGoToValue, i) + "</option>");
                }
                return StrOption.ToString();
            }
        }
        /// <summary>
        /// 默认被选中
        /// </summary>
        /// <param name="i">传入的下标数</param>
        /// <returns>返回html</returns>
        private string PagerDDLSelected(int i)
        {
            // Returns null when not selected, which string concatenation treats as empty;
            // DevPage=0 or a page past the end selects no option.
            return PageIndex == i ? "selected=\"selected\" " : null;
        }
        #endregion

        /// <summary>
        /// 呈现WEB控件
        /// </summary>
        /// <param name="output">返回HtmlTextWriter</param>
        protected override void Render(HtmlTextWriter output)
        {
            try
            {
                // DevWebPager catches its own errors, so this catch sees only exceptions raised
                // while writing.
                output.Write(DevWebPager());
            }
            catch
            {
                // Writes to the response directly rather than to the control's writer.
                HttpContext.Current.Response.Write("非法错误");
            }
        }

        /// <summary>
        /// 根据图片的路径读取图片地址并返回一个文件
        /// </summary>
        [Browsable(false)]
        [Description("读取图片分页")]
        public string DevPageImages
        {
            get
            {
                try
                {
                    // Each file matched by ImagesFile in the mapped ImagesDirectory is one page,
                    // so RecordCount becomes the file count. The order is whatever
                    // Directory.GetFiles returns, which is not specified.
                    string[] ImageFiles = Directory.GetFiles(HttpContext.Current.Server.MapPath(ImagesDirectory), ImagesFile);
                    RecordCount = ImageFiles.Length;
                    if (RecordCount > 0)
                    {
                        // PageSize 1 makes DevWebPager list one page per image. Page 0 is treated
                        // as page 1, and a page past the file count throws into the catch. The
                        // result is ImagesDirectory joined with the file name.
                        PageSize = 1;
                        return ImagesDirectory + "/" + Path.GetFileName(ImageFiles[PageIndex < 1 ? 0 : PageIndex - 1]);
                    }
                    // With no matching files it returns null and leaves PageSize unchanged.
                    return null;
                }
                catch
                {
                    return "非法错误,或者图片目录不存在!";
                }
            }
        }
    }
}
