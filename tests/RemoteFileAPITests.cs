/*
 * Starts an HttpListener on a free loopback port, serves it from a background thread, and calls
 * each RemoteFileAPI reader against it. The body mixes Chinese text with 300 ASCII characters, so
 * its UTF-8 byte count differs from its character count, and the length and byte checks can tell
 * the two apart. The server answers /ad.txt with a known length, /unsized as a chunked reply
 * without a length, and any other path with 404.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace TestC2b.Tests
{
    /// <summary>
    ///     RemoteFileAPI 对测试自己在 127.0.0.1 上启动的 HttpListener 取状态、文本、长度和字节
    /// </summary>
    public class RemoteFileAPITests
    {
        [Fact]
        public void ReadsStatusTextLengthAndBytesOfServedUrl()
        {
            var body = "广告内容 " + new string('x', 300) + " 结束";
            var bytes = Encoding.UTF8.GetBytes(body);
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() => Serve(listener, bytes)) {IsBackground = true}.Start();
            var url = "http://127.0.0.1:" + port + "/ad.txt";
            try
            {
                Assert.Equal("200", RemoteFileAPI.GetWebStatusCode(url, 10));
                // A missing path is expected to yield text containing the status in parentheses
                // rather than a bare code.
                Assert.Contains("(404)", RemoteFileAPI.GetWebStatusCode("http://127.0.0.1:" + port + "/missing", 10));
                Assert.Equal(body, RemoteFileAPI.getUrlFileToString(url));
                // The pieces of the array form must join back to the exact body, with no
                // separators expected between them.
                Assert.Equal(body, string.Concat(RemoteFileAPI.getUrlFileToStringArray(url)));
                Assert.Equal((uint) bytes.Length, RemoteFileAPI.GetUrlFileContentLength(url));
                Assert.Equal(bytes, RemoteFileAPI.GetUrlFileToBytes(url));
                // A chunked reply carries no Content-Length, which the length reader is expected
                // to report as 0.
                Assert.Equal(0u, RemoteFileAPI.GetUrlFileContentLength("http://127.0.0.1:" + port + "/unsized"));
            }
            finally
            {
                listener.Close();
            }
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick an unused port, which is read back and then
            // released for the listener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void Serve(HttpListener listener, byte[] bytes)
        {
            try
            {
                // GetContext blocks until a request arrives, and closing the listener makes it
                // throw, which ends the loop through the catch below.
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    var response = context.Response;
                    if (context.Request.Url.AbsolutePath == "/unsized")
                    {
                        response.SendChunked = true;
                    }
                    else if (context.Request.Url.AbsolutePath != "/ad.txt")
                    {
                        response.StatusCode = 404;
                    }
                    else
                    {
                        response.ContentLength64 = bytes.Length;
                        // HEAD requests get the length header but no body.
                        if (context.Request.HttpMethod != "HEAD")
                        {
                            response.OutputStream.Write(bytes, 0, bytes.Length);
                        }
                    }
                    response.Close();
                }
            }
            catch (Exception)
            {
                // The test has closed the listener.
            }
        }
    }
}
