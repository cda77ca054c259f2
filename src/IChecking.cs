/*
 * Static helpers for web form input: regex and parse checks for phone numbers, postcodes, dates
 * and user names, parsers that fall back to a default, and string filters that trim, escape, strip
 * markup, hash, URL-encode, shorten and highlight text. Each static method works alone on its
 * arguments; the only call chains are StrToEmpty(s) delegating to StrToEmpty(s, 0) and StrTitle
 * measuring with StrLength. IsUserStr is the one instance method, so it needs an IChecking object.
 * Most methods return an empty string or zero for null or blank input, but several regex-based
 * ones have no such guard.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;

namespace ICore
{
    /// <summary>
    /// 相关验证
    /// </summary>
    public class IChecking
    {
        /// <summary>
        /// Matches exactly eleven digits starting with 13, or with 15 followed by 3, 6, 8 or 9.
        /// </summary>
        public static bool IsMobile(string s)
        {
            return Regex.IsMatch(s, @"^(13\d{9}|15[3689]\d{8})$");
        }

        public static bool IsTel(string s)
        {
            // Optional prefix of a country code ("0" or "+" plus 2–3 digits and a hyphen) and an
            // area code (0 plus 2–3 digits and a hyphen), then a 7–8 digit number and an optional
            // hyphenated extension of 3 or more digits; "010-12345678-123" passes.
            return Regex.IsMatch(s, @"^(([0\+]\d{2,3}-)?(0\d{2,3})-)?(\d{7,8})(-(\d{3,}))?$");
        }

        public static bool IsZip(string s)
        {
            return Regex.IsMatch(s, @"^[0-9]{6}$");
        }

        /// <summary>
        /// 验证 日期格式
        /// </summary>
        /// <param name="s"></param>
        /// <returns>bool</returns>
        public static bool IsDate(string s)
        {
            // DateTime.TryParse uses the current culture, so the same text can pass on one server
            // and fail on another.
            DateTime d = new DateTime();

            if (DateTime.TryParse(s, out d))
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// 是否由字母数字下划线组成
        /// </summary>
        /// <param name="str">待验证字符串</param>
        /// <returns>bool</returns>
        public bool IsUserStr(string str)
        {
            // An empty string is rejected; every other character must appear in the allowed set,
            // which includes the hyphen as well as letters, digits and underscore.
            if (str.Length < 1)
            {
                return false;
            }
            string reg = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ_-0123456789";

            for (int i = 0; i < str.Length; i++)
            {
                if (reg.IndexOf(str.Substring(i, 1)) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 格式化 整形输出 默认值为 0
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int IntParse(string s)
        {
            if (s == null || s.Trim() == string.Empty)
            {
                return 0;
            }
            // TryParse sets i to 0 on failure, so unparsable text such as "12a" also yields 0.
            int i = 0;
            int.TryParse(s, out i);
            return i;
        }

        /// <summary>
        /// 转换成整数，如果无效则返回仅有的默认值
        /// </summary>
        /// <param name="s">原始字符串</param>
        /// <param name="v">默认值</param>
        /// <returns>int</returns>
        public static int IntParse(string s, int v)
        {
            if (s == null || s.Trim() == string.Empty)
            {
                return v;
            }
            int i = 0;
            // Unlike the single-argument overload, a failed parse returns the caller's default
            // rather than 0.
            if (!int.TryParse(s, out i))
            {
                return v;
            }
            return i;
        }

        /// <summary>
        /// 格式化 浮点 输出
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static float FloatParse(string s)
        {
            if (s == null || s.Trim() == string.Empty)
            {
                return 0;
            }
            float r = 0;
            // Parsing follows the current culture's decimal separator; failure leaves r at 0.
            float.TryParse(s, out r);
            return r;
        }

        /// <summary>
        /// 阻止SQL注插 清空 “'”符 和去除首尾空格
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string StrToEmpty(string s)
        {
            return StrToEmpty(s, 0);
        }

        /// <summary>
        /// 阻止SQL注插 清空 “'”符 和去除首尾空格  截取长度
        /// </summary>
        /// <param name="s"></param>
        /// <param name="l">长度</param>
        /// <returns></returns>
        public static string StrToEmpty(string s, int l)
        {
            if (s == null || s.Trim() == string.Empty)
            {
                return string.Empty;
            }

            // Trimming and truncation happen before apostrophes are removed, so the result can be
            // shorter than l: "ab'cd" with l = 3 becomes "ab'" and then "ab".
            s = s.Trim();
            if (l > 0 && s.Length > l)
            {
                s = s.Substring(0, l);
            }
            return s.Replace("'", "");
        }

        /// <summary>
        /// 阻止HTML攻击 转换成 实体字符
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string StrToHtml(string s)
        {
            if (s == null || s.Trim() == string.Empty)
            {
                return string.Empty;
            }

            s = s.Trim();
            // "&" is replaced first so the ampersands introduced by later entity replacements are
            // not escaped again.
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("'", "&#39").Replace("\"", "&#34");
        }


        /// <summary>
        /// 字符串 MD5 加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string StrToMd5(string str)
        {
            // The framework returns the 32-character uppercase hex MD5 digest; characters 8
            // through 23 are kept and lowercased, giving a 16-character string.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").Substring(8, 16).ToLower();
        }

        /// <summary>
        /// 字符串 转换成 URL 格式
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string StrToUrl(string s)
        {
            if (s == null || s.Trim() == string.Empty)
            {
                return string.Empty;
            }
            // Encodes with UTF-8, whereas StrUrlDecode decodes with GB2312, so the two are not
            // inverses for non-ASCII text.
            return HttpUtility.UrlEncode(s, Encoding.UTF8);
        }

        /// <summary>
        /// 编码转换
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string StrUrlDecode(string s)
        {
            if (s == null || s.Trim() == string.Empty)
            {
                return string.Empty;
            }
            return HttpUtility.UrlDecode(s, Encoding.GetEncoding("GB2312"));
        }

        /// <summary>
        /// 计算字符串个数(默认：1个中文 = 2个英文字符)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int StrLength(string s)
        {
            if (s == null || s.Trim() == string.Empty)
            {
                return 0;
            }
            // The count is in bytes of the machine's default code page; under a double-byte
            // Chinese code page each Chinese character counts 2 and each ASCII character 1.
            return Encoding.Default.GetByteCount(s);//用Encoding类的GetByteCount方法进行统计。
        }

        /// <summary>
        /// 去掉字符串中所有HTML源代码
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string StrHtmlToEmpty(string s)
        {
            // "<br +?>" matches "<br" followed by one or more spaces and ">"; these and plain
            // <br>/<BR> become newlines before all other tags are stripped.
            Regex objReg = new Regex("<br +?>|<BR>|<br>");
            s = objReg.Replace(s, "\n");
            // Non-greedy, so each tag from "<" to the nearest ">" is removed and the text between
            // tags is kept.
            objReg = new Regex("<.+?>");
            return objReg.Replace(s, string.Empty);
        }

        /// <summary>
        /// 去掉脚本代码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string StrFilterScript(string str)
        {
            if (str == null || str.Length <= 0)
            {
                return string.Empty;
            }
            // Singleline lets "." cross line breaks and the lazy match stops at the first
            // "/script>", so each script block is removed separately.
            return Regex.Replace(str, @"<script.+?/script>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>
        /// 过滤 MSWord 标记
        /// </summary>
        /// <param name="html">带有 MSWord 标记的HTML代码</param>
        /// <returns>过滤后的 HTML</returns>
        public static string StrFilterWord(string html)
        {
            if (html == null || html.Length <= 0)
            {
                return string.Empty;
            }

            // Patterns run in order, each case-insensitive: comments, title, class attributes,
            // single-quoted styles, a set of Word and formatting tags, runs of openers and closers
            // separated by one space, "v:" attributes, then repeated "\n\r" pairs; removing tags
            // first lets the later patterns see what remains.
            StringCollection Matches = new StringCollection();
            Matches.Add(@"<!--(\w|\W)+?-->");
            Matches.Add(@"<title>(\w|\W)+?</title>");
            Matches.Add(@"\s?class=\w+");
            Matches.Add(@"\s+style='[^']+'");
            Matches.Add(@"<(meta|link|/?o:|/?style|/?font|/?strong|/?st\d|/?head|/?html|body|/?body|/?span|!\[)[^>]*?>");
            Matches.Add(@"(<[^>]+>)+ (</\w+>)+");
            Matches.Add(@"\s+v:\w+=""[^""]+""");
            Matches.Add(@"(\n\r){2,}");

            foreach (string item in Matches)
            {
                html = Regex.Replace(html, item, "", RegexOptions.IgnoreCase);
            }
            return html;
        }

        /// <summary>
        /// 截取字符串左边内容
        /// </summary>
        /// <param name="str"></param>
        /// <param name="l"></param>
        /// <returns></returns>
        public static string StrGetLeft(string str, int l)
        {
            if (str == null || str.Length <= 0)
            {
                return string.Empty;
            }
            // Only text before the first space is kept, then it is cut to l characters when l is
            // positive.
            string txt = str.Split(' ')[0];
            if (l > 0 && txt.Length > l)
            {
                txt = txt.Substring(0, l);
            }
            return txt;
        }

        /// <summary>
        /// IP地址 转换为 带 * 格式
        /// </summary>
        /// <param name="ip">IP 地址</param>
        /// <returns></returns>
        public static string StrToIp(string ip)
        {
            // Rejects text without a dot or starting with one; otherwise the part after the last
            // dot is replaced, so "a.b.c.d" becomes "a.b.c.*".
            if (ip == null || ip.Length <= 0 || ip.IndexOf('.') <= 0)
            {
                return string.Empty;
            }
            return ip.Substring(0, ip.LastIndexOf('.')) + ".*";
        }

        /// <summary>
        /// 显示标题（带 title 跟踪）
        /// </summary>
        /// <param name="str"></param>
        /// <param name="len">截取内容长度</param>
        /// <returns></returns>
        public static string StrTitle(string str, int len)
        {
            if (str == null || str.Length <= 0)
            {
                return string.Empty;
            }

            // len counts double-width characters, so it is doubled to compare with StrLength's
            // byte count.
            len *= 2;
            if (StrLength(str) < len)
            {
                return "<font title=\"" + HttpUtility.HtmlAttributeEncode(str) + "\">" + HttpUtility.HtmlEncode(str) + "</font>";
            }

            string txt = string.Empty;
            // Characters are added until the byte count plus 2 would exceed len; with len 5 (10
            // bytes) and ASCII input, the ninth character gives 9 + 2 > 10 and ends the loop,
            // keeping 9 characters.
            foreach (char ch in str.ToCharArray(0, Math.Min(len, str.Length)))
            {
                txt += ch.ToString();
                if ((StrLength(txt) + 2) > len)
                {
                    break;
                }
            }

            // The full text goes in the title attribute so the shortened text shows it on hover.
            return "<font title=\"" + HttpUtility.HtmlAttributeEncode(str) + "\">" + HttpUtility.HtmlEncode(txt) + "</font>";
        }

        /// <summary>
        /// 转换多空格为单空格
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string StrSingleEmpty(string str)
        {
            // ASCII space runs and full-width space runs are matched separately, so a run mixing
            // both becomes two spaces, not one.
            Regex objReg = new Regex(" +|　+");
            return objReg.Replace(str, " ");
        }

        /// <summary>
        /// 摘取关键字符串分布各处，组成缩小版的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="len"></param>
        /// <param name="keys"></param>
        /// <returns></returns>
        public static string StrToRed(string str, int len, string[] keys)
        {
            // Every occurrence of each key is wrapped in a red font tag before the length check,
            // so the markup counts toward str.Length.
            foreach (string key in keys)
            {
                str = str.Replace(key, "<font color='#FF0000'>" + key + "</font>");
            }
            if (str.Length < len)
            {
                return str;
            }

            string result = string.Empty;
            // Each key gets a window of len / keys.Length / 2 characters on each side; len 100
            // with 2 keys gives 25.
            int sideLength = len / keys.Length / 2;
            int index = 0;
            int start = 0;
            int end = 0;
            int i = 1;
            // At most sideLength - 1 windows are taken; a marker at position 0 ends the loop
            // because index must be positive.
            while (i < sideLength)
            {
                index = str.IndexOf("<font color='#FF0000'>", index + 1);
                if (!(index > 0))
                {
                    break;
                }
                start = index - sideLength;
                if (start < 0)
                {
                    start = 0;
                }
                // A window never starts before the previous one ended, so overlapping windows do
                // not repeat text.
                if (start < end)
                {
                    start = end;
                }
                end = index + sideLength;
                if (end > str.Length)
                {
                    end = str.Length;
                }
                result = result + " ... " + str.Substring(start, end - start);
                i++;
            }
            // When text remains, the result is padded from the last window's end up to len
            // characters, or just marked with " ..." when it is already long enough.
            if (end < str.Length)
            {
                if (result.Length < len)
                {
                    int rest = len - result.Length;
                    if ((rest + end) <= str.Length)
                    {
                        result = result + str.Substring(end, rest) + " ...";
                    }
                    else
                    {
                        result = result + str.Substring(end);
                    }                   
                }
                else
                { result += " ..."; }
            }
            return result;
        }

        /// <summary>
        /// 将字符串里面的非超链接标签换成超链接标签
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string StrToA(string str)
        {
            // A link runs up to the first space, full-width space, quote, parenthesis or pipe.
            Regex objReg = new Regex(@"(?<href>http[^( |　)""]+)", RegexOptions.IgnoreCase);
            Regex objReg2 = new Regex(@"(?<href>www.[^( |　)""]+)", RegexOptions.IgnoreCase);
            string strResult;

            // Only one pattern is applied: if any "http" link exists, "www" links without it are
            // left as plain text.
            if (objReg.IsMatch(str))
            {
                strResult = objReg.Replace(str, "<a href=\"${href}\" target='_blank'>${href}</a>");
            }
            else
            {
                strResult = objReg2.Replace(str, "<a href=\"http://${href}\" target='_blank'>${href}</a>");
            }
            return strResult;
        }

        public static string StrTokey(string str)
        {
            Regex objReg = new Regex(@"(?<href>http[^( |　)]+)", RegexOptions.IgnoreCase);
            Regex objReg2 = new Regex(@"(?<href>www.[^( |　)]+)", RegexOptions.IgnoreCase);
            string strResult;

            if (objReg.IsMatch(str))
            {
                // Each match is replaced by its own captured text, so the result's text equals the
                // input.
                strResult = objReg.Replace(str, "${href}");
            }
            else
            {
                strResult = objReg2.Replace(str, "${href}");
            }
            return strResult;
        }

        public static string Escape(string s)
        {
            if (s == null || s == "") return String.Empty;
            // Non-ASCII characters become %uXXXX sequences.
            return HttpUtility.UrlEncodeUnicode(s);
        }

        public static string GEscape(string s)
        {
            if (s == null || s == "") return String.Empty;
            // Encodes with GB2312 rather than UTF-8.
            return HttpUtility.UrlEncode(s, System.Text.Encoding.GetEncoding("gb2312"));
        }

        public static string UnEscape(string s)
        {
            if (s == null || s == "") return String.Empty;
            // Decodes with the default UTF-8, so GEscape output with non-ASCII characters does not
            // round-trip.
            return HttpUtility.UrlDecode(s);
        }
    }
} //类IChecking结束
