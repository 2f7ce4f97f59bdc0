/*
 * Static text helpers check digits and ranges, cut a substring between two markers and break text
 * into fixed-width lines. There is also a private image size reader and a chunked URL reader that
 * matches the one in RemoteFileAPI. Each method works only on its arguments and converts object
 * inputs with Convert.ToString, where null becomes an empty string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace TestC2b
{
    internal class Utils
    {
        /// <summary>
        ///   检测是否纯数字
        /// </summary>
        /// <param name = "number"></param>
        /// <returns></returns>
        public static bool CheckNumber(object number)
        {
            // Needs one or more ASCII digits and nothing else; \z, unlike $, also rejects a
            // trailing newline, so "12" passes while "-1", "1.5" and "" fail.
            return Regex.IsMatch(Convert.ToString(number), @"^[0-9]+\z");
        }

        /// <summary>
        ///   检测数据的范围
        /// </summary>
        /// <param name = "maxnum">数字上限</param>
        /// <param name = "minnum">数字下限</param>
        /// <param name = "num">要检测的数据</param>
        /// <returns></returns>
        public static bool CheckNumRange(int maxnum, int minnum, object num)
        {
            int value;
            // The maximum comes first, both bounds are inclusive, and text that is not an int
            // fails: (10, 1, "10") is true and (10, 1, "abc") is false.
            return int.TryParse(Convert.ToString(num), out value) && value >= minnum && value <= maxnum;
        }

        /// <summary>
        ///   读取一段字符串里面的数组
        /// </summary>
        /// <param name = "s1"></param>
        /// <param name = "s2"></param>
        /// <param name = "data"></param>
        /// <returns></returns>
        public static string SplitStr(object s1, object s2, object data)
        {
            var str = "";
            var text = Convert.ToString(data);
            var begin = Convert.ToString(s1);
            var start = text.IndexOf(begin, StringComparison.Ordinal);
            // The end marker is searched only after the start marker: for data "a[xy]b" with "["
            // and "]", start is 1 and end is 4, giving "xy"; a missing marker yields "".
            var end = start < 0 ? -1 : text.IndexOf(Convert.ToString(s2), start + begin.Length, StringComparison.Ordinal);
            if (end >= 0)
            {
                str = text.Substring(start + begin.Length, end - start - begin.Length);
            }
            return str;
        }

        public static string SplitStrNewLine(int Length, object data)
        {
            var str = new StringBuilder(250);
            var text = Convert.ToString(data);
            // Cuts every Length characters and puts CRLF between pieces: Length 3 on "abcdefg"
            // gives "abc\r\ndef\r\ng", and empty text gives "".
            for (var i = 0; i < text.Length; i += Length)
            {
                if (i > 0)
                {
                    str.Append("\r\n");
                }
                // Math.Min shortens the last piece when the text runs out.
                str.Append(text, i, Math.Min(Length, text.Length - i));
            }
            return str.ToString();
        }

        /// <summary>
        /// 获取指定 URL 图片的大小
        /// </summary>
        /// <param name = "PicUrl"></param>
        /// <param name = "aSize"></param>
        /// <param name = "aLength"></param>
        private void GetPhotoInfo(string PicUrl, ref string aSize, ref string aLength)
        {
            // Both Bitmap and FileInfo open PicUrl as a file path. KB is rounded half to even, so
            // 2560 bytes gives "2KB", and any failure sets both outputs to empty.
            try
            {
                var Current = new Bitmap(PicUrl);
                double ImgLength = new FileInfo(PicUrl).Length;
                aSize = Current.Width + "x" + Current.Height + "px";
                aLength = Math.Round(ImgLength / 1024) + "KB";
            }
            catch (Exception)
            {
                aSize = "";
                aLength = "";
            }
        }

        /// <summary>
        /// 从url中获取内容，转成字符串数组输出
        /// </summary>
        /// <param name="strURL"></param>
        /// <returns></returns>
        public static string[] getUrlFileToStringArray(object strURL)
        {
            // 用于存储HTTP响应内容的数据结构
            var stList = new List<string>();
            // Behaves like the RemoteFileAPI reader: pieces of up to 256 characters, with a
            // failure returning whatever was read before it.
            try
            {
                var w = WebRequest.Create(Convert.ToString(strURL)) as HttpWebRequest;
                // 向目标网页发送Request请求，并通过Response返回请求信息
                var response = w.GetResponse() as HttpWebResponse;
                Stream streamResponse = response.GetResponseStream();
                var streamRead = new StreamReader(streamResponse, Encoding.UTF8);
                // 创建一个Char类型的空间，它的地址通过指针传递给Read函数
                var readBuff = new Char[256];
                // 返回实际读到的字节数，如果请求的字符较多，可能会分块读取
                int count = streamRead.Read(readBuff, 0, 256);
                while (count > 0)
                {
                    // 输出到缓冲区
                    var outputData = new String(readBuff, 0, count);
                    stList.Add(outputData);
                    count = streamRead.Read(readBuff, 0, 256);
                }
                // 关闭资源
                streamResponse.Close();
                streamRead.Close();
                response.Close();
            }
            catch (Exception err)
            {
                (err as WebException)?.Response?.Close();
            }
            // 存储HTTP响应内容的字符串，作为函数的输出
            return stList.ToArray();
        }
    }
}
