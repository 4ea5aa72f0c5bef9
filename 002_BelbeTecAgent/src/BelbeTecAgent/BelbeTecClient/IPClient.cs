/*
 * Keeps one TCP connection to the address in IP and port in Port and writes strings to it. Connect
 * closes any earlier socket and opens a fresh one, Send calls Connect on demand and writes the
 * text as UTF-8 bytes with no delimiter added, and Disconnect shuts down and closes the socket;
 * the server field is the state all three share.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

public class IPClient
{
    public string IP = "127.0.0.1";
    public int Port = 18765;

    public System.Collections.ArrayList Logs;

    protected Socket server;
    protected string stringData;
    protected IPEndPoint ipEndPoint;
    protected byte[] data;

    public IPClient()
    {
        data = new Byte[1024];
    }

    public bool Connect()
    {
        if (server != null)
        {
            server.Close();
        }
        server = new Socket(AddressFamily.InterNetwork,SocketType.Stream, ProtocolType.Tcp);
        // An empty IP falls back to loopback; other unparsable text makes IPAddress.Parse throw
        // out of Connect, because it runs before the try block.
        if (IP=="")
        {
            IP = "127.0.0.1";
        }
        ipEndPoint = new IPEndPoint(IPAddress.Parse(IP), Port);

        if (!server.Connected)
        {
            try
            {
                server.Connect(ipEndPoint);
                Log("Mit dem Server " + IP + " verbunden.");
                return true;
            }
            catch (Exception ex)
            {
                Log("Fehler beim Verbindungsaufbau mit " + IP);
                Log(ex.Message);
            }
        }
        return false;
    }

    public bool Send(string Message)
    {
        if (server == null || !server.Connected){
            Connect();
        }
        if (server.Connected)
        {
            server.Send(Encoding.UTF8.GetBytes(Message));
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Disconnect()
    {
        if (server != null)
        {
            if (server.Connected)
            {
                server.Disconnect(true);
            }
            if (!server.Connected)
            {
                Log("Verbindung zu " + IP + " getrennt.");
            }
            server.Close();
        }
    }

    protected void Log(string Text)
    {
    }

}
