/*
 * Pins down the static IChecking helpers with xUnit facts: field validation, parsing fallbacks,
 * cleaning and stripping, MD5 shortening, URL coding, display trimming, highlighted search
 * excerpts and link conversion.
 */
using ICore;
using Xunit;

namespace ICore.Tests
{
    public class ICheckingTests
    {
        [Fact]
        public void FormFieldChecks()
        {
            Assert.True(IChecking.IsMobile("13912345678"));
            Assert.False(IChecking.IsMobile("12912345678"));
            Assert.True(IChecking.IsTel("010-12345678"));
            Assert.False(IChecking.IsTel("12-34"));
            Assert.True(IChecking.IsZip("100000"));
            Assert.False(IChecking.IsZip("10000a"));
            // Dates are checked against the calendar: 2024 is a leap year, so February 29 passes,
            // while February 30 of 2023 fails.
            Assert.True(IChecking.IsDate("2024-02-29"));
            Assert.False(IChecking.IsDate("2023-02-30"));
            // IsUserStr is an instance method, unlike the other checks. Letters, digits,
            // underscore and hyphen pass, while a space or an empty string fails.
            IChecking checking = new IChecking();
            Assert.True(checking.IsUserStr("user_1-A"));
            Assert.False(checking.IsUserStr("user name"));
            Assert.False(checking.IsUserStr(""));
        }

        [Fact]
        public void NumberParsingFallsBack()
        {
            Assert.Equal(42, IChecking.IntParse("42"));
            // IntParse returns 0 by default for null or non-numeric input. The two-argument form
            // returns its second argument instead for blank or partly numeric text such as 7x.
            Assert.Equal(0, IChecking.IntParse(null));
            Assert.Equal(0, IChecking.IntParse("abc"));
            Assert.Equal(7, IChecking.IntParse("7", 3));
            Assert.Equal(3, IChecking.IntParse(" ", 3));
            Assert.Equal(3, IChecking.IntParse("7x", 3));
            Assert.Equal(1.5f, IChecking.FloatParse("1.5"));
            Assert.Equal(0f, IChecking.FloatParse(null));
            Assert.Equal(0f, IChecking.FloatParse("x"));
        }

        [Fact]
        public void InputCleaning()
        {
            // StrToEmpty trims the text and drops the single quote. With a length it cuts the
            // trimmed text, so abcdef becomes abc.
            Assert.Equal("its", IChecking.StrToEmpty("  it's  "));
            Assert.Equal("abc", IChecking.StrToEmpty(" abcdef ", 3));
            Assert.Equal("", IChecking.StrToEmpty(null));
            Assert.Equal("a&#39b&#34c", IChecking.StrToHtml(" a'b\"c "));
            Assert.Equal("&lt;b&gt;a&amp;b&lt;/b&gt;", IChecking.StrToHtml("<b>a&b</b>"));
            Assert.Equal("ab", IChecking.StrFilterScript("a<SCRIPT>alert(1)</script>b"));
            Assert.Equal("ab", IChecking.StrFilterScript("a<script>\nalert(1)\n</script>b"));
            Assert.Equal("", IChecking.StrFilterScript(null));
        }

        [Fact]
        public void MarkupStripping()
        {
            Assert.Equal("a\nb\ncd", IChecking.StrHtmlToEmpty("a<br>b<BR>c<p>d</p>"));
            string word = "<html><head><title>T</title></head><body><!--[if gte mso 9]>x<![endif]-->"
                + "<p class=MsoNormal style='margin:0'><span lang=EN-US>hi</span></p></body></html>";
            // Of the Word markup only a bare p element survives: the head, the conditional
            // comment, the span and all attributes are removed.
            Assert.Equal("<p>hi</p>", IChecking.StrFilterWord(word));
        }

        [Fact]
        public void Md5IsMiddleSixteenHexDigits()
        {
            // The expected value is the middle 16 of the 32 lower-case hex digits of the MD5
            // digest.
            Assert.Equal("7a57a5a743894a0e", IChecking.StrToMd5("admin"));
        }

        [Fact]
        public void UrlCoding()
        {
            // StrToUrl gives lower-case UTF-8 escapes, three per Chinese character, and a plus for
            // the space. StrUrlDecode and GEscape use two bytes per character instead.
            Assert.Equal("%e5%8c%97%e4%ba%ac+a", IChecking.StrToUrl("北京 a"));
            Assert.Equal("北京", IChecking.StrUrlDecode("%b1%b1%be%a9"));
            Assert.Equal("%b1%b1%be%a9", IChecking.GEscape("北京"));
            Assert.Equal("%u5317%u4eac", IChecking.Escape("北京"));
            Assert.Equal("北京", IChecking.UnEscape("%u5317%u4eac"));
            Assert.Equal("", IChecking.StrToUrl(" "));
            Assert.Equal("", IChecking.StrUrlDecode(null));
            Assert.Equal("", IChecking.GEscape(""));
            Assert.Equal("", IChecking.Escape(null));
            Assert.Equal("", IChecking.UnEscape(""));
        }

        [Fact]
        public void DisplayTrimming()
        {
            // StrLength counts each Chinese character as 2 and other characters as 1: 2 + 2 + 1 +
            // 1 = 6.
            Assert.Equal(6, IChecking.StrLength("北京ab"));
            Assert.Equal(0, IChecking.StrLength(null));
            // The asserted cuts fit a cap of twice the limit in StrLength units, here 6. 北京 is 4,
            // so it stays whole; 北京欢 fills 6; and <b>北 is 5, because adding 京 would make 7. The
            // full text goes into the title attribute, where > stays unencoded.
            Assert.Equal("<font title=\"北京\">北京</font>", IChecking.StrTitle("北京", 3));
            Assert.Equal("<font title=\"北京欢迎你们大家\">北京欢</font>", IChecking.StrTitle("北京欢迎你们大家", 3));
            Assert.Equal("<font title=\"&quot;A&amp;B&quot;\">&quot;A&amp;B&quot;</font>", IChecking.StrTitle("\"A&B\"", 3));
            Assert.Equal("<font title=\"&lt;b>北京欢迎你们&lt;/b>\">&lt;b&gt;北</font>", IChecking.StrTitle("<b>北京欢迎你们</b>", 3));
            Assert.Equal("hel", IChecking.StrGetLeft("hello world", 3));
            Assert.Equal("a b c", IChecking.StrSingleEmpty("a   b　　c"));
            Assert.Equal("192.168.1.*", IChecking.StrToIp("192.168.1.20"));
            Assert.Equal("", IChecking.StrToIp("localhost"));
        }

        [Fact]
        public void SearchExcerpt()
        {
            string[] keys = { "fox" };
            Assert.Equal("the <font color='#FF0000'>fox</font>", IChecking.StrToRed("the fox", 100, keys));

            // The 410-character text exceeds the limit of 100, so the result is pieced from
            // stretches around fox and dog. Markers of the form ' ... ' stand at the start,
            // between the pieces and at the end.
            string text = new string('a', 100) + " fox " + new string('b', 200) + " dog " + new string('c', 100);
            string excerpt = IChecking.StrToRed(text, 100, new[] { "fox", "dog" });
            Assert.StartsWith(" ... a", excerpt);
            Assert.Contains(" ... b", excerpt);
            Assert.EndsWith(" ...", excerpt);
            Assert.True(excerpt.Length < text.Length);
        }

        [Fact]
        public void SearchExcerptWithKeysNearTheEnd()
        {
            // Although this 158-character text is under the 200 limit, the result still ends with
            // ' ... ' after both highlighted keys.
            string excerpt = IChecking.StrToRed(new string('a', 150) + " fox fox", 200, new[] { "fox" });
            Assert.EndsWith("<font color='#FF0000'>fox</font> <font color='#FF0000'>fox</font> ... ", excerpt);
        }

        [Fact]
        public void Links()
        {
            Assert.Equal("see <a href=\"http://a.com/x\" target='_blank'>http://a.com/x</a> now", IChecking.StrToA("see http://a.com/x now"));
            Assert.Equal("go <a href=\"http://www.a.com\" target='_blank'>www.a.com</a> now", IChecking.StrToA("go www.a.com now"));
            Assert.Equal("go www.a.com now", IChecking.StrTokey("go www.a.com now"));
            Assert.Equal("say \"<a href=\"http://a.com/x\" target='_blank'>http://a.com/x</a>\" now", IChecking.StrToA("say \"http://a.com/x\" now"));
            Assert.Equal("say \"<a href=\"http://www.a.com\" target='_blank'>www.a.com</a>\" now", IChecking.StrToA("say \"www.a.com\" now"));
        }
    }
}
