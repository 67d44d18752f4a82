/*
 * Downloads and parses the update manifest synchronously in the constructor, so UpdateXML holds
 * the document fetched at construction time. Network and XML parsing errors escape from the
 * constructor.
 */
using System;
using System.Net;
using System.Xml.Linq;
using Torlafen.Common.Logging;

namespace QuadeNor.Model
{
    public class WebUpdateXML
    {
        private static ITrace Trace => TracerST.Instance;

        public WebUpdateXML(string uri)
        {
            Uri = uri;
            UpdateXML = GetXMLFromWeb(uri);
        }

        public string Uri { get; }

        public XDocument UpdateXML { get; }

        private static XDocument GetXMLFromWeb(string uri)
        {
            // This sets a process-wide value that affects every later ServicePointManager-based
            // connection in the process, not just this download.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            Trace.Info($"Downloading XML update manifest from {uri}");
            using (var client = new WebClient())
            {
                using (var stream = client.OpenRead(uri))
                {
                    var doc = XDocument.Load(stream);
                    Trace.Info($"Got XML document: \n{doc}");
                    return doc;
                }
            }
        }
    }
}
