// Part of the WCF Data Services runtime stand-in: resolves a request's URL against the data source
// and the service's operations, and answers it; $batch requests part by part.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Web;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Data.Services
{
    internal partial class RequestProcessor
    {
        private readonly object service;

        private readonly object source;

        private readonly DataServiceConfiguration configuration;

        private readonly Uri root;

        internal RequestProcessor(object service, object source, DataServiceConfiguration configuration, Uri root)
        {
            this.service = service;
            this.source = source;
            this.configuration = configuration;
            this.root = root;
        }

        /// <summary>
        /// Answers the request, turning any failure into an error response.
        /// </summary>
        internal Response Process(Request request)
        {
            try
            {
                return Dispatch(request, false);
            }
            catch (Exception e)
            {
                return Error(e);
            }
        }

        private static Response Error(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            DataServiceException serviceError = e as DataServiceException;
            return new Response(serviceError != null ? serviceError.StatusCode : 500, "application/xml;charset=utf-8", ErrorDocument(e.Message));
        }

        private static DataServiceException NotFound(string what)
        {
            return new DataServiceException(404, "Resource not found for the segment '" + what + "'.");
        }

        /// <summary>
        /// Answers the request; in a change set, changes are saved by the change set instead.
        /// </summary>
        private Response Dispatch(Request request, bool inChangeSet)
        {
            string target = request.Target;
            if (target.StartsWith(root.AbsoluteUri, StringComparison.OrdinalIgnoreCase))
                target = target.Substring(root.AbsoluteUri.Length);
            else if ((target.Split('?')[0] + "/").StartsWith(root.AbsolutePath, StringComparison.OrdinalIgnoreCase))
                target = target.Substring(Math.Min(target.Length, root.AbsolutePath.Length));
            string[] pathAndQuery = target.Split(new[] { '?' }, 2);
            List<Segment> segments = Segment.Parse(Uri.UnescapeDataString(pathAndQuery[0]));
            Dictionary<string, string> options = ParseQuery(pathAndQuery.Length > 1 ? pathAndQuery[1] : "");
            // Only $filter and $top are accepted; any other option starting with "$" gives 400 in
            // this stub, whereas WCF Data Services also answers $orderby, $skip, $expand, $select,
            // $format and its other system query options.
            foreach (string option in options.Keys)
                if (option.StartsWith("$") && option != "$filter" && option != "$top")
                    throw new DataServiceException(400, "The query option '" + option + "' is not supported.");

            if (segments.Count == 0 && request.Method == "GET")
                return new Response(200, "application/atomsvc+xml;charset=utf-8", ServiceDocument());
            if (segments.Count == 1 && segments[0].Name == "$batch" && request.Method == "POST")
                return Batch(request);
            if (segments.Count == 0)
                throw new DataServiceException(405, "The service root only answers GET.");

            MethodInfo operation = service.GetType().GetMethod(segments[0].Name, BindingFlags.Public | BindingFlags.Instance);
            if (operation != null && configuration.IsOperationOpen(operation.Name) && segments.Count == 1
                && (operation.IsDefined(typeof(WebGetAttribute), true) || operation.IsDefined(typeof(WebInvokeAttribute), true)))
                return Invoke(operation, request.Method, options);

            PropertyInfo set = EntitySet(segments[0].Name);
            if (set == null)
                throw NotFound(segments[0].Name);
            IEnumerable collection = (IEnumerable)set.GetValue(source, null);
            string path = set.Name;
            object entity = null;
            for (int i = 0; ; i++)
            {
                if (segments[i].Key != null)
                {
                    entity = collection.Cast<object>().FirstOrDefault(e => KeyOf(e) == segments[i].Key);
                    if (entity == null)
                        throw NotFound(segments[i].Name + "('" + segments[i].Key + "')");
                    path += KeyPart(segments[i].Key);
                }
                if (i + 1 == segments.Count)
                    break;
                PropertyInfo navigation = entity == null ? null : NavigationProperties(entity.GetType()).FirstOrDefault(p => p.Name == segments[i + 1].Name);
                if (navigation == null)
                    throw NotFound(segments[i + 1].Name);
                collection = (IEnumerable)navigation.GetValue(entity, null);
                path += "/" + navigation.Name;
                entity = null;
            }

            // Every answer here is Atom whatever the request's Accept header asks for, unlike WCF
            // Data Services, which also answers in JSON when a client asks for it.
            if (request.Method == "GET")
                return entity != null ? AtomResponse(200, Entry(entity, path))
                    : AtomResponse(200, Feed(Query(collection, options), segments.Last().Name, path));
            IUpdatable updatable = source as IUpdatable;
            // PUT is handled as MERGE here: only the properties in the body are set, while WCF
            // Data Services first resets the resource through IUpdatable.ResetResource on a PUT.
            if (updatable != null && (request.Method == "MERGE" || request.Method == "PUT") && entity != null)
            {
                object resource = updatable.GetResource(new[] { entity }.AsQueryable(), entity.GetType().FullName);
                SetValues(updatable, resource, XElement.Parse(request.Body));
                if (!inChangeSet)
                    updatable.SaveChanges();
                return new Response(204);
            }
            if (updatable != null && request.Method == "POST" && entity == null && segments.Count == 1)
            {
                XElement entry = XElement.Parse(request.Body);
                XElement category = entry.Element(Atom + "category");
                object resource = updatable.CreateResource(set.Name, category != null ? (string)category.Attribute("term") : ElementType(set.PropertyType).FullName);
                SetValues(updatable, resource, entry);
                if (!inChangeSet)
                    updatable.SaveChanges();
                resource = updatable.ResolveResource(resource);
                string location = set.Name + KeyPart(KeyOf(resource));
                return AtomResponse(201, Entry(resource, location), root + location);
            }
            // DELETE always reaches this 405 in the stub, whereas WCF Data Services deletes an
            // addressed entity through IUpdatable.DeleteResource.
            throw new DataServiceException(405, "The method " + request.Method + " is not allowed on '" + path + "'.");
        }

        private PropertyInfo EntitySet(string name)
        {
            PropertyInfo set = source.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            return set != null && configuration.IsSetOpen(name) && set.PropertyType.IsGenericType
                && set.PropertyType.GetGenericTypeDefinition() == typeof(IQueryable<>) ? set : null;
        }

        private IEnumerable<PropertyInfo> EntitySets()
        {
            return source.GetType().GetProperties().Where(p => EntitySet(p.Name) != null);
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                options[Uri.UnescapeDataString(parts[0].Replace('+', ' '))] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
            }
            return options;
        }

        /// <summary>
        /// Applies $filter (Property eq literal) and $top.
        /// </summary>
        private static IEnumerable<object> Query(IEnumerable collection, Dictionary<string, string> options)
        {
            IEnumerable<object> items = collection.Cast<object>();
            string filter, top;
            if (options.TryGetValue("$filter", out filter))
            {
                // The stub takes only a single "Property eq literal" comparison, while WCF Data
                // Services parses the full $filter expression language with and, or, other
                // comparison operators and functions.
                Match comparison = Regex.Match(filter, @"^\s*\(?\s*(\w+)\s+eq\s+(.+?)\s*\)?\s*$");
                PropertyInfo property = comparison.Success ? PrimitiveProperties(ElementType(collection.GetType())).FirstOrDefault(p => p.Name == comparison.Groups[1].Value) : null;
                if (property == null)
                    throw new DataServiceException(400, "The filter '" + filter + "' is not of the form 'Property eq literal' over a property of the set.");
                object value = ParseLiteral(comparison.Groups[2].Value, property.PropertyType);
                items = items.Where(e => Equals(property.GetValue(e, null), value));
            }
            if (options.TryGetValue("$top", out top))
            {
                int count;
                if (!int.TryParse(top, out count) || count < 0)
                    throw new DataServiceException(400, "The value of $top must be a whole number, not '" + top + "'.");
                items = items.Take(count);
            }
            return items;
        }

        private static void SetValues(IUpdatable updatable, object resource, XElement entry)
        {
            XElement content = entry.Element(Atom + "content");
            XElement properties = (content ?? entry).Element(M + "properties");
            foreach (XElement property in properties != null ? properties.Elements() : Enumerable.Empty<XElement>())
            {
                PropertyInfo target = resource.GetType().GetProperty(property.Name.LocalName);
                object value = (string)property.Attribute(M + "null") == "true" ? null : FromText(property.Value, target != null ? target.PropertyType : typeof(string));
                updatable.SetValue(resource, property.Name.LocalName, value);
            }
        }

        /// <summary>
        /// Runs a service operation with its parameters from the query string.
        /// </summary>
        private Response Invoke(MethodInfo operation, string method, Dictionary<string, string> options)
        {
            WebInvokeAttribute invoke = (WebInvokeAttribute)Attribute.GetCustomAttribute(operation, typeof(WebInvokeAttribute));
            string allowed = invoke == null ? "GET" : invoke.Method ?? "POST";
            if (method != allowed)
                throw new DataServiceException(405, "The operation '" + operation.Name + "' answers " + allowed + " only.");
            object[] arguments = operation.GetParameters().Select(p =>
            {
                string literal;
                return options.TryGetValue(p.Name, out literal) ? ParseLiteral(literal, p.ParameterType) : null;
            }).ToArray();
            object result = operation.Invoke(service, arguments);
            if (operation.ReturnType == typeof(void))
                return new Response(204);
            if (result == null || IsPrimitive(result.GetType()))
                return new Response(200, "application/xml;charset=utf-8", XmlDocumentText(Value(D + operation.Name, operation.ReturnType, result, true)));
            IEnumerable entities = result as IEnumerable;
            Type entityType = entities != null ? ElementType(result.GetType()) : result.GetType();
            PropertyInfo set = EntitySets().FirstOrDefault(p => ElementType(p.PropertyType) == entityType);
            string path = set != null ? set.Name : operation.Name;
            return entities != null ? AtomResponse(200, Feed(entities.Cast<object>(), operation.Name, path)) : AtomResponse(200, Entry(result, path + KeyPart(KeyOf(result))));
        }

        /// <summary>
        /// Answers each part of a multipart/mixed batch: a query on its own, a change set as one
        /// unit whose changes are saved together, or a single error when any of them fails.
        /// </summary>
        private Response Batch(Request request)
        {
            string boundary = Boundary(request.ContentType);
            if (boundary == null)
                throw new DataServiceException(400, "A batch must be multipart/mixed with a boundary.");
            string batchBoundary = "batchresponse_" + Guid.NewGuid();
            StringBuilder answer = new StringBuilder();
            foreach (string part in MimeParts(request.Body, boundary))
            {
                answer.Append("--").Append(batchBoundary).Append("\r\n");
                Dictionary<string, string> headers;
                string content = SplitHeaders(part, out headers);
                string changeSetBoundary = Boundary(headers.ContainsKey("Content-Type") ? headers["Content-Type"] : null);
                if (changeSetBoundary == null)
                {
                    answer.Append(Process(ParseHttp(content)).ToBatchPart(null));
                    continue;
                }
                try
                {
                    string changeSetResponseBoundary = "changesetresponse_" + Guid.NewGuid();
                    StringBuilder changeSet = new StringBuilder("Content-Type: multipart/mixed; boundary=" + changeSetResponseBoundary + "\r\n\r\n");
                    foreach (string change in MimeParts(content, changeSetBoundary))
                    {
                        Dictionary<string, string> changeHeaders;
                        Request changeRequest = ParseHttp(SplitHeaders(change, out changeHeaders));
                        changeSet.Append("--").Append(changeSetResponseBoundary).Append("\r\n")
                            .Append(Dispatch(changeRequest, true).ToBatchPart(changeRequest.ContentId));
                    }
                    if (source is IUpdatable)
                        ((IUpdatable)source).SaveChanges();
                    answer.Append(changeSet.Append("--").Append(changeSetResponseBoundary).Append("--\r\n"));
                }
                catch (Exception e)
                {
                    answer.Append(Error(e).ToBatchPart(null));
                }
            }
            answer.Append("--").Append(batchBoundary).Append("--\r\n");
            return new Response(202, "multipart/mixed; boundary=" + batchBoundary, answer.ToString());
        }

        private static string Boundary(string contentType)
        {
            Match boundary = Regex.Match(contentType ?? "", @"^\s*multipart/mixed\s*;.*boundary=""?([^"";]+)", RegexOptions.IgnoreCase);
            return boundary.Success ? boundary.Groups[1].Value.Trim() : null;
        }

        /// <summary>
        /// The parts between the boundary lines, with line ends as "\n".
        /// </summary>
        private static IEnumerable<string> MimeParts(string body, string boundary)
        {
            string[] pieces = body.Replace("\r\n", "\n").Split(new[] { "--" + boundary }, StringSplitOptions.None);
            for (int i = 1; i < pieces.Length && !pieces[i].StartsWith("--"); i++)
            {
                string piece = pieces[i].Substring(pieces[i].StartsWith("\n") ? 1 : 0);
                yield return piece.EndsWith("\n") ? piece.Substring(0, piece.Length - 1) : piece;
            }
        }

        /// <summary>
        /// Reads the header lines up to the first empty line; returns what follows.
        /// </summary>
        private static string SplitHeaders(string text, out Dictionary<string, string> headers)
        {
            headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string[] lines = text.Split('\n');
            int i = 0;
            for (; i < lines.Length && lines[i].Length > 0; i++)
            {
                string[] header = lines[i].Split(new[] { ':' }, 2);
                headers[header[0].Trim()] = header.Length > 1 ? header[1].Trim() : "";
            }
            return string.Join("\n", lines.Skip(i + 1));
        }

        /// <summary>
        /// The HTTP request inside an application/http part.
        /// </summary>
        private static Request ParseHttp(string text)
        {
            int lineEnd = text.IndexOf('\n');
            string[] requestLine = (lineEnd < 0 ? text : text.Substring(0, lineEnd)).Split(' ');
            if (requestLine.Length < 2)
                throw new DataServiceException(400, "A batch part holds no HTTP request line.");
            Dictionary<string, string> headers;
            string body = SplitHeaders(lineEnd < 0 ? "" : text.Substring(lineEnd + 1), out headers);
            string contentType, contentId;
            headers.TryGetValue("Content-Type", out contentType);
            headers.TryGetValue("Content-ID", out contentId);
            return new Request(requestLine[0], requestLine[1], contentType, body) { ContentId = contentId };
        }

        /// <summary>
        /// One path segment: a name, with a key when it is followed by ('key').
        /// </summary>
        private class Segment
        {
            internal string Name;

            internal string Key;

            /// <summary>
            /// Splits at each "/" outside a quoted key.
            /// </summary>
            internal static List<Segment> Parse(string path)
            {
                List<string> parts = new List<string>();
                StringBuilder part = new StringBuilder();
                bool quoted = false;
                foreach (char c in path + "/")
                {
                    if (c == '\'')
                        quoted = !quoted;
                    if (c == '/' && !quoted)
                    {
                        if (part.Length > 0)
                            parts.Add(part.ToString());
                        part.Clear();
                    }
                    else
                        part.Append(c);
                }
                return parts.Select(p =>
                {
                    int open = p.IndexOf('(');
                    if (open < 0)
                        return new Segment { Name = p };
                    if (!p.EndsWith(")"))
                        throw NotFound(p);
                    string key = p.Substring(open + 1, p.Length - open - 2);
                    // Each key here is read as one literal of type string, whereas WCF Data
                    // Services reads keys of the entity's own key types and accepts composite keys
                    // written as Name=value pairs.
                    return new Segment { Name = p.Substring(0, open), Key = key.Length == 0 ? null : (string)ParseLiteral(key, typeof(string)) };
                }).ToList();
            }
        }
    }
}
