/*
 * Starts a local EchoServer, then sends a SOAP call and a GET and a POST through AllPosts,
 * printing each echoed reply. It also sets ENabizDll's static address and action before its send.
 */
using System;
using allLibs;
using allLibs.Stubs;

const string url = "http://localhost:5081/";
EchoServer server = new EchoServer();
server.Start(url);

AllPosts posts = new AllPosts();
Console.WriteLine(posts.SoapService("urn:Selamla", url + "soap",
    "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><Selamla>Ali</Selamla></soap:Body></soap:Envelope>"));
// The third argument fills {sifreli}, so the request goes out as GET /kisi/12345.
Console.WriteLine(posts.RestService(url + "kisi/{sifreli}", "GET", "12345", "kullanici", "sifre"));
Console.WriteLine(posts.RestService(url + "kayit", "POST", "{\"ad\":\"Ali\"}", "kullanici", "sifre"));

ENabizDll._url = url + "nabiz";
ENabizDll._soapAction = "urn:Nabiz";
Console.WriteLine(new ENabizDll().ENabizGonderim("<Nabiz><Deger>72</Deger></Nabiz>"));
// The post is awaited in the server's kept texts for up to 10000 ms, and null prints the fallback.
Console.WriteLine(server.WaitFor("POST /nabiz", 10000) ?? "ENabizGonderim's post did not arrive.");
