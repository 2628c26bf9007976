// Stand-in for the recharge gateway ("充值网关") that runs on each game server: the real one is a game's server
// program and is not rebuilt. Usage: GameGateway.exe <ip> <port> <password> <logfile>
// One UTF-8 text message per connection (read until the client shuts its sending side); the answer is one line:
// "0" when the message is a Config, Pay or Vip message carrying this gateway's password, "-1" otherwise.
// Each message is appended to the log file with its answer. A connection that sends nothing (the web site's
// online probe) is closed without an answer.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class GameGateway
{
    static string password, logFile;
    static readonly object logLock = new object();

    static void Main(string[] args)
    {
        password = args[2];
        logFile = args[3];
        TcpListener listener = new TcpListener(IPAddress.Parse(args[0]), int.Parse(args[1]));
        listener.Start();
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            ThreadPool.QueueUserWorkItem(Serve, client);
        }
    }

    static void Serve(object state)
    {
        using (TcpClient client = (TcpClient)state)
        {
            try
            {
                client.ReceiveTimeout = 10000;
                NetworkStream stream = client.GetStream();
                MemoryStream buffer = new MemoryStream();
                stream.CopyTo(buffer);
                string message = Encoding.UTF8.GetString(buffer.ToArray());
                if (message.Length == 0) return;
                string answer = Answer(message);
                lock (logLock) File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + " => " + answer + "\n");
                byte[] reply = Encoding.ASCII.GetBytes(answer + "\r\n");
                stream.Write(reply, 0, reply.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }
    }

    // Where each form carries the password: pipe forms (moyu) in field 1; the cq/cs forms
    // "Config,dir,port,pwd,bili,id,type,npcflag,ratio" in field 3 and "Pay,dir,pwd,acct,gold,2,memo" in field 2;
    // the other comma forms (au, mir3, zx) in field 1.
    static string Answer(string message)
    {
        bool pipe = message.IndexOfAny(new char[] { ',', '|' }) == message.IndexOf('|');
        string[] f = message.Split(pipe ? '|' : ',');
        int at;
        if (f[0] == "Vip" && pipe && f.Length >= 8) at = 1;
        else if (f[0] == "Config" && pipe && f.Length >= 10) at = 1;
        else if (f[0] == "Pay" && pipe && f.Length >= 9) at = 1;
        else if (f[0] == "Config" && !pipe && f.Length == 9) at = 3;
        else if (f[0] == "Config" && !pipe && f.Length > 2) at = 1;
        else if (f[0] == "Pay" && !pipe && f.Length == 7) at = 2;
        else if (f[0] == "Pay" && !pipe && f.Length > 7) at = 1;
        else return "-1";
        return f[at] == password ? "0" : "-1";
    }
}
