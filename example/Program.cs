/*
 * Runs the ICore pager and IChecking helpers from a console by first building a fake ASP.NET
 * request context for one URL. It then prints the page number, the pager HTML, the page count and
 * a few check results.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using ICore;

namespace ICore.Example
{
    /// <summary>
    /// 示例：像页面一样使用 ICore（宿主的部分只做请求上下文）
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            Uri url = new Uri(args.Length > 0 ? args[0] : "http://localhost/list.aspx?kw=abc&pn=3");
            // HttpRequest takes the path and the query separately, so the query loses its leading
            // question mark.
            HttpRequest request = new HttpRequest("", url.GetLeftPart(UriPartial.Path), url.Query.TrimStart('?'));
            request.ContentEncoding = Encoding.UTF8; // ASP.NET 的默认请求编码
            HttpContext.Current = new HttpContext(request, new HttpResponse(new StringWriter()));

            IPage page = new IPage();
            Console.WriteLine("第 " + page.PageNumber + " 页：");
            Console.WriteLine(page.GetJumper(10, 95));
            Console.WriteLine("共 " + page.PageCount + " 页");

            Console.WriteLine("IsMobile(\"13912345678\") = " + IChecking.IsMobile("13912345678"));
            // 12a is not wholly numeric, so the fallback 5 is printed.
            Console.WriteLine("IntParse(\"12a\", 5) = " + IChecking.IntParse("12a", 5));
            Console.WriteLine("StrToMd5(\"admin\") = " + IChecking.StrToMd5("admin"));
        }
    }
}
