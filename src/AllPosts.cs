/*
 * Sends XML as a SOAP-style HTTP POST, or makes REST calls through RestSharp with basic
 * authentication, and returns the response body as a string. Both methods catch every exception
 * and return its text instead, so callers get a response body or an error description in the same
 * string.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Xml;
using System.Diagnostics;
using RestSharp;
using RestSharp.Authenticators;

namespace allLibs
{
    public class AllPosts
    {
        public string SoapService(string _soapAction, string _url, string gelenXML)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(_url);
                httpWebRequest.Headers.Add("SOAPAction", _soapAction);
                httpWebRequest.ContentType = "text/xml; charset=\"UTF-8\"";
                httpWebRequest.Accept = "text/xml";
                httpWebRequest.Method = "POST";
                XmlDocument xmlDocument = new XmlDocument();
                // With XmlResolver null, LoadXml does not fetch external DTDs or entities;
                // malformed input throws XmlException, which the catch returns as text.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(gelenXML);
                MemoryStream memoryStream = new MemoryStream();
                // Saving re-serializes the parsed document, so the bytes sent may differ in
                // formatting from gelenXML.
                xmlDocument.Save(memoryStream);
                byte[] requestBytes = memoryStream.ToArray();
                using (Stream stream = httpWebRequest.GetRequestStream()) stream.Write(requestBytes, 0, requestBytes.Length);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8)) return streamReader.ReadToEnd();
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
        public string RestService(string _url, string _method, string getParameter, string kullaniciAdi, string sifre)
        {
            try
            {
                RestClient restClient = new RestClient(_url);
                RestRequest restRequest = new RestRequest();
                restRequest.RequestFormat = DataFormat.Json;
                // Parsing ignores case; an unknown method name throws and its text is returned.
                // Methods other than GET and POST get neither segment nor body.
                restRequest.Method = (Method)Enum.Parse(typeof(Method), _method.ToUpper(), true);
                if (_method.ToUpper() == "GET")
                {
                    Debug.WriteLine("DA-RestService_GET -> " + DateTime.Now.ToString("HH:mm:ss.fff"));
                    // Fills a {sifreli} placeholder in _url, if present.
                    restRequest.AddUrlSegment("sifreli", getParameter);
                }
                else if (_method.ToUpper() == "POST")
                {
                    Debug.WriteLine("DA-RestService_POST -> " + DateTime.Now.ToString("HH:mm:ss.fff"));
                    restRequest.AddParameter("application/json", getParameter, ParameterType.RequestBody);
                }
                restClient.Authenticator = new HttpBasicAuthenticator(kullaniciAdi, sifre);
                // Only Content is returned, so an HTTP error status yields its body with no
                // indication of failure.
                IRestResponse<string> restResponseStr = restClient.Execute<string>(restRequest);
                return restResponseStr.Content;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
    }
}
