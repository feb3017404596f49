/*
 * Starts the SOAP post on a new thread using the static _url and _soapAction, which must be set
 * first; it discards the response and returns a fixed message at once.
 */
using System.Threading;

namespace allLibs
{
	public class ENabizDll
	{
	    public static string _url;
		public static string _soapAction;

		public string ENabizGonderim(string gelenXML)
    	{
            Thread thread = new Thread(() => { new AllPosts().SoapService(_soapAction, _url, gelenXML); });
            thread.Start();
            return "Nabiz Post Gonderildi.";
    	}
    }
}
