/*
 * Static helpers fetch a URL over HTTP as a status code, UTF-8 text (whole or in chunks), the
 * length from a HEAD request, or raw bytes. No state is shared: every call builds its own request
 * from the URL's string form and closes its response. The status and text methods catch every
 * exception and return a message, an empty string or a partial array. The length and byte methods
 * let request failures reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace TestC2b
{
    internal class RemoteFileAPI
    {
        /// <summary>
        /// Returns the numeric status as text on success and the exception message otherwise, so a
        /// caller can tell them apart only by parsing; timeout is in seconds.
        /// </summary>
        public static string GetWebStatusCode(object url, int timeout)
        {
            var result = "";
            try
            {
                var hr = (HttpWebRequest) WebRequest.Create(Convert.ToString(url));
                hr.Method = WebRequestMethods.File.DownloadFile;
                // Seconds become milliseconds: a timeout of 10 gives 10000.
                hr.Timeout = timeout * 1000;
                var hs = (HttpWebResponse) hr.GetResponse();
                // The enum is cast to its number, so HttpStatusCode.OK becomes "200".
                result = ((int) hs.StatusCode).ToString();
                hs.Close();
            }
            catch (Exception ex)
            {
                // A non-success status throws with its response open; close it to free the
                // connection.
                (ex as WebException)?.Response?.Close();
                result = ex.Message;
            }
            return result;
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
            // A failure midway returns the chunks read so far; a failure before any read returns
            // an empty array.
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
                // Each Read yields at most 256 characters and each becomes its own element, so a
                // 600-character body usually gives pieces of 256, 256 and 88, split without regard
                // to lines.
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

        public static string getUrlFileToString(object strURL)
        {
            // 用于存储HTTP响应内容的字符串，作为函数的输出
            var strResult = "";
            // Any exception leaves strResult empty, so a failed request and an empty body both
            // return the empty string.
            try
            {
                var w = WebRequest.Create(Convert.ToString(strURL)) as HttpWebRequest;
                w.Method = WebRequestMethods.Http.Get;
                // 向目标网页发送Request请求，并通过Response返回请求信息
                var response = w.GetResponse() as HttpWebResponse;
                Stream streamResponse = response.GetResponseStream();
                var streamRead = new StreamReader(streamResponse, Encoding.UTF8);
                strResult = streamRead.ReadToEnd();
                // 关闭资源
                streamResponse.Close();
                streamRead.Close();
                response.Close();
            }
            catch (Exception err)
            {
                (err as WebException)?.Response?.Close();
            }
            return strResult;
        }

        /// <summary>
        /// Sends HEAD with a 120000 ms (two-minute) timeout; nothing is caught, so network or
        /// status errors propagate as exceptions.
        /// </summary>
        public static uint GetUrlFileContentLength(object url)
        {
            var httpWebRequest = (HttpWebRequest) WebRequest.Create(Convert.ToString(url));
            httpWebRequest.Method = WebRequestMethods.Http.Head;
            httpWebRequest.Timeout = 120000;
            var content = (HttpWebResponse) httpWebRequest.GetResponse();
            // ContentLength is -1 when the server sends no length; that unknown length is given
            // as 0.
            var length = content.ContentLength < 0 ? 0 : (uint) content.ContentLength;
            content.Close();
            return length;
        }

        /// <summary>
        /// Request errors throw to the caller; only a failure while reading returns null.
        /// </summary>
        public static byte[] GetUrlFileToBytes(object Url)
        {
            var myRequest = (HttpWebRequest) WebRequest.Create(Convert.ToString(Url));
            myRequest.Method = WebRequestMethods.File.DownloadFile;
            // ReadWriteTimeout limits each read of the response stream to 5000 ms.
            myRequest.ReadWriteTimeout = 5000; //读取数据的超时值

            WebResponse myResponse = myRequest.GetResponse();
            Stream myStream = myResponse.GetResponseStream();

            var br = new BinaryReader(myStream);
            byte[] bArr;
            try
            {
                using (var ms = new MemoryStream())
                {
                    var bt = new byte[1];
                    // Copies one byte at a time until Read returns 0 at end of stream.
                    while (br.Read(bt, 0, 1) != 0)
                    {
                        ms.Write(bt, 0, 1);
                    }
                    bArr = ms.ToArray();
                }
            }
            catch
            {
                return null;
            }
            finally
            {
                // Closing the reader also closes the response stream, on success and failure
                // alike.
                br.Close();
            }

            return bArr;
        }
    }
}
