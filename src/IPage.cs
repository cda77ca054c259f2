/*
 * Builds an HTML table-cell pager for the current request: it works out the page count from record
 * count and page size, keeps the current page in range, and emits previous, numbered and next
 * links that reuse the current query string with a new "pn" value. Constructors read "pn" from
 * HttpContext.Current; the page number, size and count live in public fields that GetJumper
 * updates, so they must be set before the parameterless GetJumper runs.
 */
using System.Text;
using System.Web;

namespace ICore
{
    public class IPage
    {
        /// <summary>
        /// 每页记录数
        /// </summary>
        public int PageSize;
        /// <summary>
        /// 当前的页码
        /// </summary>
        public int PageNumber;

        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordCount;
        /// <summary>
        /// 页码总数
        /// </summary>
        public int PageCount;

        /// <summary>
        /// Only sets PageNumber; PageSize and RecordCount must be assigned before GetJumper() is
        /// called.
        /// </summary>
        public IPage()
        {
            GetPageNumber();
        }

        /// <summary>
        /// The returned markup is discarded; the call is made to fill PageCount and clamp
        /// PageNumber.
        /// </summary>
        public IPage(int pgSize,int rdCount)
        {
            GetPageNumber();
            GetJumper(pgSize,rdCount);
        }

        public IPage(int pgNumber, int pgSize, int rdCount)
        {
            GetJumper(pgNumber,pgSize, rdCount);
        }

        public string GetJumper()
        {

            // Integer division rounded up: 45 records at 10 per page gives 4, and 40 < 45 adds
            // one, so 5.
            PageCount = RecordCount / PageSize;

            if (PageCount * PageSize < RecordCount) PageCount += 1;
            // With one page or fewer, no markup is produced and PageNumber is not clamped.
            if (PageCount <= 1)
            {
                return string.Empty;
            }

            if (PageNumber < 1)
            {
                PageNumber = 1;
            }
            else
            {
                if (PageNumber > PageCount)
                {
                    PageNumber = PageCount;
                }
            }


            Encoding urlEncoding = HttpContext.Current.Request.ContentEncoding;
            // Rebuilds the current query string without "pn" and ends it with "?" or "&", so "pn="
            // can be appended directly.
            string path = HttpContext.Current.Request.FilePath + "?";
            string separator = "";
            foreach (string key in HttpContext.Current.Request.QueryString)
            {
                if (key == "pn")
                {
                    continue;
                }
                path += separator + HttpUtility.UrlEncode(key, urlEncoding) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key], urlEncoding);
                if (separator == "")
                {
                    separator = "&";
                }
            }

            path += separator;
            // The path is HTML-attribute encoded because it goes inside href.
            path = HttpUtility.HtmlAttributeEncode(path);
            StringBuilder sb = new StringBuilder();
            // Shows up to five pages on each side; below page 7 the range is fixed at 1–10. Page 3
            // of 20 shows 1–10; page 12 shows 7–17.
            int firstPage = PageNumber - 5;
            int lastPage = PageNumber + 5;
            if (firstPage < 1)
            {
                firstPage = 1;
            }
            if (PageNumber < 7)
            {
                lastPage = 10;
            }
            if (lastPage > PageCount)
            {
                lastPage = PageCount;
            }

            if (PageNumber > 1)
            {
              
                sb.Append("<td class=\"b\"><a href=\"" + path + "pn=" + (PageNumber - 1).ToString()
                        + "\"><span class=\"csb ch\" style=\"background-position:0 0;margin-left:auto;width:44px\"></span><div style=\"margin-right:8px\"><b>上一页</b></div></a></td>");
            }
            for (int i = firstPage; i <= lastPage; i++)
            {
                // The current page is not a link; an extra cell is added before it on the first
                // page and after it on the last.
                if (i == PageNumber)
                {
                    if (i == 1)
                    {
                        sb.Append("<td class=b><span class=\"csb\" style=\"background-position:-26px 0;width:18px\"></span></td><td class=\"cur\"><span class=\"csb\" style=\"background-position:-44px 0;width:16px\"></span>" + PageNumber.ToString() + "</td>");
                    }
                    else
                    {
                        if (i == PageCount)
                        {
                            sb.Append("<td class=\"cur\"><span class=\"csb\" style=\"background-position:-44px 0;width:16px\"></span>" + PageNumber.ToString() + "</td><td class=\"b\"><span class=\"csb\" style=\"background-position:-76px 0;width:42px\"></span></td>");
                        }
                        else
                        {
                            sb.Append("<td class=\"cur\"><span class=\"csb\" style=\"background-position:-44px 0;width:16px\"></span>" + PageNumber.ToString() + "</td>");
                        }
                    }
                }
                else
                {
                    sb.Append("<td><a href=\"" + path + "pn=" + i.ToString() + "\"><span class=\"csb ch\" style=\"background-position:-60px 0;width:16px\"></span>" + i.ToString() + "</a></td>");
                }
            }
            if (PageNumber < PageCount)
            {
                sb.Append("<td class=\"b\"><a href=\"" + path + "pn=" + (PageNumber + 1).ToString()
               + "\"><span class=\"csb ch\" style=\"background-position:-76px 0;margin-right:34px;width:66px\"></span><b>下一页</b></a></td>");
            }
            return sb.ToString();
        }

        public string GetJumper(int pgNumber, int pgSize, int rdCount)
        {
            PageNumber = pgNumber;
            PageSize = pgSize;
            RecordCount = rdCount;
            return GetJumper();
        }

        public string GetJumper(int pgSize, int rdCount)
        {
            PageSize = pgSize;
            RecordCount = rdCount;
            return GetJumper();
        }
        /// <summary>
        /// 获取前台传递的页码
        /// </summary>
        private void GetPageNumber()
        {
            // Missing, unparsable, zero or negative values all give page 1.
            int pgNumber = 0;
            int.TryParse(HttpContext.Current.Request.QueryString["pn"], out pgNumber);
            if (pgNumber > 0)
            {
                PageNumber = pgNumber;
            }
            else PageNumber = 1;
        }
    }
}
