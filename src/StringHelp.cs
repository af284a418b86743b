/*
 * Splits text on every occurrence of a separator string and returns the pieces in order. The
 * public overload cuts off the first piece. The private overload then repeatedly copies the pieces
 * found so far into an array one slot longer, appends the next piece and recurses on the rest.
 * When no separator is found, the remaining text becomes the last piece. Any exception, such as a
 * null source, gives null.
 */
using System;
using System.Collections.Generic;

namespace DevPager.Common
{
    /// <summary>
    /// 处理字符串
    /// </summary>
    internal class StringHelp
    {
        /// <summary>
        /// 将sting分割成数组
        /// </summary>
        /// <param name="strSource">整个原字符串</param>
        /// <param name="strSplit">要替换的字符串</param>
        internal static string[] StringSplit(string strSource, string strSplit)
        {
            try
            {
                string[] stmp;
                stmp = new string[1];
                //讲字符串替换成数组
                int iSplitIndex = strSource.IndexOf(strSplit, 0);//寻找替换位
                if (iSplitIndex < 0)
                {
                    stmp[0] = strSource;
                    return stmp;
                }//如果无找到则将整个字符串成为第一个数据
                stmp[0] = strSource.Substring(0, iSplitIndex);//得到第一个数据
                // For "a|b|" with "|", the pieces are "a", "b" and a final empty string; text with
                // no separator gives a one-element array.
                return StringSplit(strSource.Substring(iSplitIndex + strSplit.Length), strSplit, stmp);
                //递归 输出余下的数据
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 讲sting分割成数组
        /// </summary>
        /// <param name="strSource">整个原字符串</param>
        /// <param name="strSplit">要替换的字符串</param>
        /// <param name="attachArray">已经替换的字符串</param>
        /// <returns>返回一个字符串的数组</returns>
        private static string[] StringSplit(string strSource, string strSplit, string[] attachArray)
        {
            try
            {
                string[] stmp;
                stmp = new string[attachArray.Length + 1];
                //讲字符串替换成数组
                attachArray.CopyTo(stmp, 0);
                int iSplitIndex = strSource.IndexOf(strSplit, 0);//寻找替换位置
                // The remaining text always ends up in the last slot, so the array holds one more
                // piece than there were separators.
                if (iSplitIndex < 0) { stmp[attachArray.Length] = strSource; return stmp; }
                //如果无找到则将整个字符串返回给最后一个数据
                stmp[attachArray.Length] = strSource.Substring(0, iSplitIndex);//得到数组的下一个数据
                return StringSplit(strSource.Substring(iSplitIndex + strSplit.Length), strSplit, stmp);//递归 输出余下的数据
            }
            catch
            {
                return null;
            }
        }
    }

}
