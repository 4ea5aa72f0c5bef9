/*
 * Base TCP client that AdminClient and Agent derive from. It keeps one IPv4 stream socket to
 * IP:Port: Connect opens it, Send writes UTF-8 text and reconnects when needed, and Disconnect
 * closes it. The data buffer is shared with subclasses, which replace it on each read.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Collections;


public class IPClient
{
    protected Socket server;
    public string IP = "127.0.0.1";
    public int Port = 18765;
    protected string stringData;
    protected IPEndPoint ipEndPoint ;
    protected byte[] data;

    public ArrayList Logs;

    public IPClient()
    {
        data = new byte[1024];
    }

    /// <summary>
    /// Baut eine Verbindung zum Server auf
    /// </summary>
    /// <returns>True/False, ob die Verbindung aufgebaut werden konnte</returns>
    public bool Connect()
    {
        // Any previous socket is closed first, so each call starts a fresh connection.
        if (server != null) { server.Close(); }
        server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        if (IP == "") {IP = "127.0.0.1";}
        // IPAddress.Parse runs outside the try, so a host name or malformed address throws to the
        // caller instead of returning false.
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
        // Reconnects on demand; Connect always assigns server, so server is never null in the
        // check below.
        if (server == null || !server.Connected)
        {
            Connect();
        }

        if (server.Connected)
        {
            server.Send(Encoding.UTF8.GetBytes(Message));
            return true;
        }
        return false;

    }

    /// <summary>
    /// Baut die Verbindung zum Server ab und schleißt den Client.
    /// </summary>
    public void Disconnect()
    {
        if (server != null)
        {
            if (this.server.Connected)
            {
                // Disconnect(true) leaves the socket reusable; Close then releases it in either
                // case.
                server.Disconnect(true);
            }
            if (!this.server.Connected)
            {
                Log("Verbindung zu " + IP + " getrennt.");
            }
            this.server.Close();
        }
    }

    protected void Log(string Text)
    {
    }
}
