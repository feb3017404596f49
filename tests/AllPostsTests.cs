/*
 * Checks AllPosts and ENabizDll against one EchoServer on port 5082. The static constructor starts
 * it once for all tests. Each assertion reads the echoed text: method and path, SOAPAction,
 * Authorization, a blank line, then the body.
 */
using System;
using System.Text;
using allLibs.Stubs;
using Xunit;

namespace allLibs.Tests
{
    public class AllPostsTests
    {
        const string Url = "http://localhost:5082/";
        static readonly EchoServer Server = new EchoServer();
        /// <summary>
        /// Expected header line for user ali and password gizli: Base64 of "ali:gizli" in UTF-8.
        /// </summary>
        static readonly string Basic = "Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("ali:gizli"));

        static AllPostsTests() { Server.Start(Url); }

        [Fact]
        public void SoapServicePostsTheReserializedXmlWithItsAction()
        {
            string reply = new AllPosts().SoapService("urn:Sorgu", Url + "soap", "<Zarf><Govde>ping</Govde></Zarf>");
            Assert.StartsWith("POST /soap\nSOAPAction: urn:Sorgu\n", reply);
            // The XML is expected back re-indented by two spaces. Carriage returns are stripped so
            // the check holds whichever line ending is written.
            Assert.Contains("<Zarf>\n  <Govde>ping</Govde>\n</Zarf>", reply.Replace("\r", ""));
        }

        [Fact]
        public void RestServiceGetFillsTheSegmentUnderBasicAuthentication()
        {
            // Lowercase "get" is expected to go out as GET, with "a1b2" in place of {sifreli}.
            string reply = new AllPosts().RestService(Url + "kisi/{sifreli}", "get", "a1b2", "ali", "gizli");
            Assert.StartsWith("GET /kisi/a1b2\n", reply);
            Assert.Contains(Basic, reply);
        }

        [Fact]
        public void RestServicePostSendsTheJsonBody()
        {
            string reply = new AllPosts().RestService(Url + "kayit", "POST", "{\"ad\":\"Ali\"}", "ali", "gizli");
            Assert.StartsWith("POST /kayit\n", reply);
            Assert.Contains(Basic, reply);
            Assert.EndsWith("\n\n{\"ad\":\"Ali\"}", reply);
        }

        [Fact]
        public void ENabizGonderimPostsInTheBackground()
        {
            // These are static fields, so they must be set before the call, and they stay set for
            // any later use.
            ENabizDll._url = Url + "nabiz";
            ENabizDll._soapAction = "urn:Nabiz";
            // The call returns a fixed confirmation rather than the server's echo, so the post
            // itself is checked through WaitFor.
            Assert.Equal("Nabiz Post Gonderildi.", new ENabizDll().ENabizGonderim("<Nabiz>72</Nabiz>"));
            string received = Server.WaitFor("POST /nabiz", 10000);
            Assert.NotNull(received);
            Assert.Contains("SOAPAction: urn:Nabiz\n", received);
            Assert.EndsWith("<Nabiz>72</Nabiz>", received);
        }

        [Fact]
        public void ErrorsComeBackAsExceptionText()
        {
            // Failures are expected as returned text naming the exception, not as throws: unclosed
            // XML, a port that gives no answer, and the unknown method FETCH.
            Assert.Contains("XmlException", new AllPosts().SoapService("urn:Sorgu", Url + "soap", "<Zarf>"));
            Assert.Contains("WebException", new AllPosts().SoapService("urn:Sorgu", "http://localhost:1/", "<Zarf/>"));
            Assert.Contains("ArgumentException", new AllPosts().RestService(Url, "FETCH", "", "ali", "gizli"));
        }
    }
}
