namespace DevPager.Common
{
    /// <summary>
    /// 提示消息框
    /// </summary>
    internal class MsgBox
    {
        /// <summary>
        /// 抛出错误消息！
        /// </summary>
        /// <param name="msg">传出错误字串</param>
        internal static void Show_Msg(string msg)
        {

           // history.back() returns the browser to the previous page once the alert closes.
           System.Web.HttpContext.Current.Response.Write("<script>" + "alert(\"" + msg + "\");history.back();</script>");
        }
    }
}
