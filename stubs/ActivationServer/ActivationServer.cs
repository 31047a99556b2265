// Stand-in for the product's activation web service, a licence server that can't be had here.
// It answers the SOAP 1.1 calls CheckActivation and CheckActivationV2 of the client in
// src/ActivationService and always refuses: whatever it is sent, it never grants a licence.
// Run: mono ActivationServer.exe http://localhost:8731/
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Stubs
{
    public sealed class ActivationServer : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Service = "http://ws-app.privivan.example/PRIVIVANActivation/";

        readonly HttpListener listener = new HttpListener();

        public ActivationServer(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        static void Main(string[] args)
        {
            new ActivationServer(args[0]);
            Console.WriteLine("Activation stand-in listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }
                XElement answer;
                try
                {
                    XElement request = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                    answer = Refuse(request);
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    answer = new XElement(Soap + "Fault",
                        new XElement("faultcode", "soap:Client"),
                        new XElement("faultstring", e.Message));
                }
                byte[] body = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soap", Soap),
                    new XElement(Soap + "Body", answer)).ToString());
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static XElement Refuse(XElement request)
        {
            string operation = request.Name.LocalName;
            XElement licenses = request.Element(Service + "licenses");
            string asked;
            if (request.Name == Service + "CheckActivation")
                asked = (string)licenses;
            else if (request.Name == Service + "CheckActivationV2")
                asked = string.Join(", ", licenses.Elements(Service + "License").Select(l => (string)l.Element(Service + "Number")));
            else
                throw new InvalidOperationException("Unknown operation " + operation);
            return new XElement(Service + operation + "Response",
                new XElement(Service + operation + "Result",
                    new XElement(Service + "Action", "Refused"),
                    new XElement(Service + "Message", "Activation refused for licences " + asked)));
        }
    }
}
