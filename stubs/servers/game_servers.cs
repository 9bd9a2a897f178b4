// Stand-in for the game's two servers, on 127.0.0.1 only: the game server (the socket policy on
// port 943, and on port 4530 a relay that hands each message a client sends, unchanged, to every
// other connected client) and the highscore web service (SOAP 1.1 over HTTP), whose addscore keeps
// each achievement in memory and answers the highscore: every achievement kept, best score first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace servers
{
    public static class game_servers
    {
        public const string score_address = "http://127.0.0.1:8731/Service1.asmx";
        const string policy_request = "<policy-file-request/>";
        const string policy = "<?xml version=\"1.0\" encoding=\"utf-8\"?><access-policy><cross-domain-access><policy>"
            + "<allow-from><domain uri=\"*\" /></allow-from><grant-to><socket-resource port=\"4530\" protocol=\"tcp\" /></grant-to>"
            + "</policy></cross-domain-access></access-policy>";
        static XNamespace service_namespace = "http://www.brilevex.com/web_server";
        static XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static List<TcpClient> clients = new List<TcpClient>();
        static List<XElement> achievements = new List<XElement>();

        public static int Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : score_address;
            start(address);
            Console.WriteLine("game server: policy on 127.0.0.1:943, relay on 127.0.0.1:4530; score service: " + address);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public static void start(string address_in)
        {
            accept(943, answer_policy);
            accept(4530, relay_from);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(new Uri(address_in).GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            Task.Run(async () =>
            {
                while (true) answer_score(await listener.GetContextAsync());
            });
        }

        static void accept(int port_in, Action<TcpClient> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port_in);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    Task.Run(() => serve(client));
                }
            });
        }

        static void answer_policy(TcpClient client)
        {
            using (client)
            {
                byte[] request = new byte[policy_request.Length];
                int read = 0, count = 1;
                while (read < request.Length && count > 0)
                {
                    count = client.GetStream().Read(request, read, request.Length - read);
                    read += count;
                }
                if (Encoding.UTF8.GetString(request, 0, read) == policy_request)
                    client.GetStream().Write(Encoding.UTF8.GetBytes(policy));
            }
        }

        static void relay_from(TcpClient client)
        {
            lock (clients) clients.Add(client);
            byte[] buffer = new byte[4096];
            int count;
            try
            {
                while ((count = client.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                {
                    TcpClient[] others;
                    lock (clients) others = clients.Where(c => c != client).ToArray();
                    foreach (TcpClient other in others)
                        lock (other) other.GetStream().Write(buffer, 0, count);
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                lock (clients) clients.Remove(client);
                client.Close();
            }
        }

        static void answer_score(HttpListenerContext context)
        {
            XElement call = XElement.Load(context.Request.InputStream).Descendants().FirstOrDefault(e => e.Name.LocalName == "addscore");
            if (call == null)
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                return;
            }
            XElement achievement = new XElement(service_namespace + "achievement");
            foreach (string member in new string[] { "score", "level", "name" })
            {
                XElement value = call.Elements().FirstOrDefault(e => e.Name.LocalName == member);
                if (value != null) achievement.Add(new XElement(service_namespace + member, value.Value));
            }
            XElement scores = new XElement(service_namespace + "scores");
            lock (achievements)
            {
                achievements.Add(achievement);
                scores.Add(achievements.OrderByDescending(a => (int)a.Element(service_namespace + "score")));
            }
            XElement answer = new XElement(soap + "Envelope", new XElement(soap + "Body",
                new XElement(service_namespace + "addscoreResponse", new XElement(service_namespace + "addscoreResult", scores))));
            byte[] body = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
    }
}
