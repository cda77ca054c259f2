/*
 * Checks the IPage pager against fake requests: the page number taken from the pn query value,
 * links that keep other query values, clamping to the last page, and no pager for a single page.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using ICore;
using Xunit;

namespace ICore.Tests
{
    public class IPageTests
    {
        /// <summary>
        /// 像宿主一样为请求地址建立 HttpContext.Current
        /// </summary>
        private static void Request(string address)
        {
            Uri url = new Uri(address);
            HttpRequest request = new HttpRequest("", url.GetLeftPart(UriPartial.Path), url.Query.TrimStart('?'));
            request.ContentEncoding = Encoding.UTF8;
            HttpContext.Current = new HttpContext(request, new HttpResponse(new StringWriter()));
        }

        [Fact]
        public void PagerReadsPnAndKeepsOtherQueryValues()
        {
            Request("http://localhost/list.aspx?kw=abc&pn=3");
            IPage page = new IPage();
            Assert.Equal(3, page.PageNumber);
            // 95 items at 10 per page round up to 10 pages. The links to pages 2 and 4 keep kw=abc
            // with & written as &amp;, and page 3 itself has no link.
            string html = page.GetJumper(10, 95);
            Assert.Equal(10, page.PageCount);
            Assert.Contains("?kw=abc&amp;pn=2\"><span class=\"csb ch\" style=\"background-position:0 0;", html);
            Assert.Contains("?kw=abc&amp;pn=4\"><span class=\"csb ch\" style=\"background-position:-76px 0;margin-right", html);
            Assert.DoesNotContain("pn=3", html);
        }

        [Fact]
        public void FirstAndLastPagesLackOneLink()
        {
            Request("http://localhost/list.aspx?kw=abc");
            Assert.Equal(1, new IPage().PageNumber);
            string first = new IPage(1, 10, 95).GetJumper();
            Assert.DoesNotContain("上一页", first);
            Assert.Contains("下一页", first);

            // Page 20 of 10 is clamped to 10, so only the previous link appears.
            IPage beyond = new IPage(20, 10, 95);
            Assert.Equal(10, beyond.PageNumber);
            string last = beyond.GetJumper();
            Assert.Contains("上一页", last);
            Assert.DoesNotContain("下一页", last);
        }

        [Fact]
        public void SinglePageGivesNoPager()
        {
            // pn=x is not a number, and with one page GetJumper returns an empty string.
            Request("http://localhost/list.aspx?pn=x");
            Assert.Equal("", new IPage(10, 5).GetJumper());
        }
    }
}
