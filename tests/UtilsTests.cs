/*
 * Pins down the Utils helpers. CheckNumber accepts only strings made entirely of digits and
 * rejects null, empty input, signs, decimal points and trailing newlines. CheckNumRange includes
 * both bounds and takes either string or numeric input. SplitStr returns the text after the first
 * start marker up to the next end marker, and SplitStrNewLine cuts text into fixed-width pieces.
 */
using Xunit;

namespace TestC2b.Tests
{
    /// <summary>
    ///     Utils 的数字与文本助手
    /// </summary>
    public class UtilsTests
    {
        [Fact]
        public void CheckNumberAcceptsOnlyDigits()
        {
            Assert.True(Utils.CheckNumber("0123"));
            Assert.False(Utils.CheckNumber(null));
            Assert.False(Utils.CheckNumber(""));
            Assert.False(Utils.CheckNumber("12a"));
            Assert.False(Utils.CheckNumber("-1"));
            Assert.False(Utils.CheckNumber("1.5"));
            // A trailing newline counts as a non-digit, so the check fails.
            Assert.False(Utils.CheckNumber("12\n"));
        }

        [Fact]
        public void CheckNumRangeIncludesBothBounds()
        {
            // Arguments are the maximum, then the minimum, then the value; here 5 lies between 1
            // and 10.
            Assert.True(Utils.CheckNumRange(10, 1, "5"));
            Assert.True(Utils.CheckNumRange(10, 1, 1));
            Assert.True(Utils.CheckNumRange(10, 1, 10));
            Assert.False(Utils.CheckNumRange(10, 1, 0));
            Assert.False(Utils.CheckNumRange(10, 1, 11));
            Assert.False(Utils.CheckNumRange(10, 1, "5a"));
        }

        [Fact]
        public void SplitStrGivesTextBetweenFirstStartAndNextEnd()
        {
            // The leading </b> comes before any <b>, so the result is the text from the first <b>
            // up to the </b> after it, giving 标题 and ignoring the later y.
            Assert.Equal("标题", Utils.SplitStr("<b>", "</b>", "</b>x<b>标题</b><b>y</b>"));
            Assert.Equal("", Utils.SplitStr("<i>", "</b>", "<b>标题</b>"));
            Assert.Equal("", Utils.SplitStr("<b>", "</i>", "<b>标题</b>"));
        }

        [Fact]
        public void SplitStrNewLineBreaksAfterEveryPieceButTheLast()
        {
            // abcde cut into widths of 2 gives ab, cd and e, with CRLF only between the pieces.
            Assert.Equal("ab\r\ncd\r\ne", Utils.SplitStrNewLine(2, "abcde"));
            Assert.Equal("ab\r\ncd", Utils.SplitStrNewLine(2, "abcd"));
        }
    }
}
