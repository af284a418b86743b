/*
 * Static helpers for the pager: the site root URL of the current request, a digits test for query
 * values, and HTML reduced to its countable text. They also map such a count back to a position in
 * the raw HTML and emit the client script behind the jump box. ArticleString takes its page count
 * from ClearStringHtml's length and its cut positions from HtmlIndex.
 */
using System;
using System.Text.RegularExpressions;

namespace DevPager.Common
{
    /// <summary>
    /// 工具类
    /// </summary>
    internal class Utils
    {
        /// <summary>
        /// 得到当前页的完整URL
        /// </summary>
        internal static string GetCurrentFullUrl
        {
            get
            {
                // The scheme is always http, and path and query are dropped, so callers append
                // DevWebUrl to this root.
                return "http://" + GetCurrentFullHost() + "/";
            }
        }

        private static string GetCurrentFullHost()
        {
            System.Web.HttpRequest request = System.Web.HttpContext.Current.Request;
            // The port is included only when it differs from the scheme default, e.g. host:8080.
            if (!request.Url.IsDefaultPort)
            {
                return string.Format("{0}:{1}", request.Url.Host, request.Url.Port.ToString());
            }

            return request.Url.Host;
        }

        /// <summary>
        /// 检查一个字符串是否是数字型
        /// </summary>
        internal static bool isNumber(string s)
        {
            // j counts characters until a non-numeric one sets it to -1. The result is true only
            // for a non-empty string of Char.IsNumber characters: "12" passes, while "-3", "1.5"
            // and "" do not.
            int j = 0;
            if (s == null) s = "";
            if (s != "")
            {
                char[] chars = s.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    if (Char.IsNumber(chars[i]))
                    {
                        j++;
                    }
                    else
                    {
                        j = -1;
                        break;
                    }
                }
                if (j > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 清除HTML标签,返回纯文字
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        internal static string ClearStringHtml(string html)
        {
            // Script, iframe and frameset blocks are removed with their contents before the
            // generic tag pattern runs, and then spaces and &nbsp; are removed. So "<p>a
            // b&nbsp;c</p>" gives "abc", length 3.
            Regex objRegScript = new Regex("<script[\\s\\S]+?</script *>", RegexOptions.IgnoreCase);
            Regex objRegScriptHref = new Regex(" href *= *[^>]*script *:", RegexOptions.IgnoreCase);
            Regex objRegScriptEvent = new Regex(" on\\w+ *=", RegexOptions.IgnoreCase);
            Regex objRegIframe = new Regex("<iframe[\\s\\S]+?</iframe *>", RegexOptions.IgnoreCase);
            Regex objRegframeset = new Regex("<frameset[\\s\\S]+?</frameset *>", RegexOptions.IgnoreCase);
            Regex objRegImg = new Regex(@"\<img[^\>]+\>", RegexOptions.IgnoreCase);
            Regex objRegP2 = new Regex("</p>", RegexOptions.IgnoreCase);
            Regex objRegP1 = new Regex("<p>", RegexOptions.IgnoreCase);
            Regex objRegHtml = new Regex("<[^>]*>", RegexOptions.IgnoreCase);

            html = objRegScript.Replace(html, "");
            html = objRegScriptHref.Replace(html, "");
            html = objRegScriptEvent.Replace(html, " _disibledevent=");
            html = objRegIframe.Replace(html, "");
            html = objRegframeset.Replace(html, "");
            html = objRegImg.Replace(html, "");
            html = objRegP2.Replace(html, "");
            html = objRegP1.Replace(html, "");
            html = objRegHtml.Replace(html, "");
            html = html.Replace(" ", "");
            html = html.Replace("</strong>", "");
            html = html.Replace("<strong>", "");
            html = html.Replace("&nbsp;", "");
            return html;
        }

        /// <summary>
        /// 返回HTML中前textLength个文字之后的位置,同ClearStringHtml不计标签和空格
        /// </summary>
        /// <param name="html"></param>
        /// <param name="textLength"></param>
        /// <returns>textLength为负或多于文字时,返回的位置在HTML之外</returns>
        internal static int HtmlIndex(string html, int textLength)
        {
            // Tags are skipped by jumping to their '>', "&nbsp;" and spaces are passed over, and
            // every other character decrements textLength. The loop's increment then steps past
            // the last counted character. For "<b>ab</b>cd" and 3, the result is 10, just after
            // "c".
            int index = 0;
            for (; textLength > 0 && index < html.Length; index++)
            {
                // A '<' with no later '>' gives -1 here and is counted as text.
                int end = html[index] == '<' ? html.IndexOf('>', index) : -1;
                if (end > 0)
                    index = end;
                else if (string.CompareOrdinal(html, index, "&nbsp;", 0, 6) == 0)
                    index += 5;
                else if (html[index] != ' ')
                    textLength--;
            }
            // When the text runs out first, the leftover count is added past the end: asking for 6
            // in "abcd" gives 4+2 = 6. A negative textLength skips the loop and is returned as is.
            return index + textLength;
        }

        /// <summary>
        /// 返回JS函数
        /// </summary>
        /// <param name="UniqueID"></param>
        /// <returns></returns>
        internal static string WriteLineJs(string UniqueID)
        {
            // Adds String.prototype.format, which fills {n} placeholders on the client, and
            // defines DevPagerGoTo plus UniqueID. That function reads the DevPagerValue text box
            // with the same suffix and opens the URL template with the typed number as {0}.
            return "<script language=\"javascript\" type=\"text/javascript\">"
                  + "String.prototype.format = function(){var args = arguments;return this.replace(/\\{(\\d+)\\}/g,function(m,i){return args[i];});};"
                  + "function DevPagerGoTo" + UniqueID + "(Url){var PagerValue=document.getElementById(\"DevPagerValue" + UniqueID + "\").value;window.location.href=Url.format(PagerValue);}</script>";
        }

    }
}
