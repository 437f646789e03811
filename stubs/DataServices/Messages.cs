// Part of the WCF Data Services runtime stand-in: one HTTP request or response, on its own or
// inside a $batch.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.Services
{
    internal class Request
    {
        internal Request(string method, string target, string contentType, string body)
        {
            Method = method;
            Target = target;
            ContentType = contentType;
            Body = body;
        }

        internal string Method { get; private set; }

        /// <summary>
        /// The URL as sent: absolute, from the server root, or relative to the service root.
        /// </summary>
        internal string Target { get; private set; }

        internal string ContentType { get; private set; }

        internal string Body { get; private set; }

        /// <summary>
        /// Names a change inside a $batch change set; its response repeats it.
        /// </summary>
        internal string ContentId { get; set; }
    }

    internal class Response
    {
        internal Response(int status, string contentType = null, string body = "")
        {
            Status = status;
            ContentType = contentType;
            Body = body;
        }

        internal int Status { get; private set; }

        internal string ContentType { get; private set; }

        internal string Body { get; private set; }

        internal string Location { get; set; }

        internal IEnumerable<KeyValuePair<string, string>> Headers()
        {
            yield return new KeyValuePair<string, string>("DataServiceVersion", "1.0;");
            if (ContentType != null)
                yield return new KeyValuePair<string, string>("Content-Type", ContentType);
            if (Location != null)
                yield return new KeyValuePair<string, string>("Location", Location);
        }

        /// <summary>
        /// The whole HTTP response, after which the connection closes.
        /// </summary>
        internal void WriteTo(Stream stream)
        {
            byte[] content = Encoding.UTF8.GetBytes(Body);
            StringBuilder head = new StringBuilder(StatusLine());
            foreach (KeyValuePair<string, string> header in Headers())
                head.Append(header.Key).Append(": ").Append(header.Value).Append("\r\n");
            head.Append("Content-Length: ").Append(content.Length).Append("\r\nConnection: close\r\n\r\n");
            byte[] headBytes = Encoding.ASCII.GetBytes(head.ToString());
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(content, 0, content.Length);
        }

        private string StatusLine()
        {
            return "HTTP/1.1 " + Status + " " + Regex.Replace(((HttpStatusCode)Status).ToString(), "(?<=[a-z])(?=[A-Z])", " ") + "\r\n";
        }

        /// <summary>
        /// The response as an application/http part of a $batch response.
        /// </summary>
        internal string ToBatchPart(string contentId)
        {
            StringBuilder part = new StringBuilder("Content-Type: application/http\r\nContent-Transfer-Encoding: binary\r\n\r\n");
            part.Append(StatusLine());
            if (contentId != null)
                part.Append("Content-ID: ").Append(contentId).Append("\r\n");
            foreach (KeyValuePair<string, string> header in Headers())
                part.Append(header.Key).Append(": ").Append(header.Value).Append("\r\n");
            return part.Append("\r\n").Append(Body).Append("\r\n").ToString();
        }
    }
}
