// Stand-in for the servers that the game asks and that can't be had here: the time server
// (/getdate.php answers this machine's clock as M-D-YYYY/H:MM) and any other page, the short HTML page
// that tells the game that the device is online. The game reaches it as its HTTP proxy (http_proxy).
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class TimeServer
{
    const string page = "<html itemscope itemtype=\"http://schema.org/WebPage\"><body>Online</body></html>";

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        Start(port);
        Console.WriteLine("Time server stand-in on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public static TcpListener Start(int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(() => Serve(listener));
        return listener;
    }

    static void Serve(TcpListener listener)
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (SocketException)
            {
                return;
            }
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream);
                string requestLine = reader.ReadLine() ?? "";
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                string target = requestLine.Split(' ').Length > 1 ? requestLine.Split(' ')[1] : "";
                string body = new Uri(new Uri("http://localhost"), target).AbsolutePath == "/getdate.php"
                    ? DateTime.Now.ToString("M-d-yyyy'/'H:mm", CultureInfo.InvariantCulture)
                    : page;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
