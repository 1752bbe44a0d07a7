// A stand-in for the Brisania database server (not the product): accepts the driver's
// connections on 127.0.0.1 and serves each in a session of its own.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BrisaniaServerStandIn
{
    public sealed class StandInServer : IDisposable
    {
        private readonly TcpListener listener;
        private int sessionCount;

        /// <summary>Listens on 127.0.0.1 at port (0: a free port, see Port).</summary>
        public StandInServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(AcceptLoop) { IsBackground = true, Name = "brisania-stand-in" };
            t.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        private void AcceptLoop()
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
                catch (ObjectDisposedException)
                {
                    return;
                }
                client.NoDelay = true;
                int id = Interlocked.Increment(ref sessionCount);
                Thread t = new Thread(() => Serve(client, id)) { IsBackground = true, Name = "brisania-session-" + id };
                t.Start();
            }
        }

        private static void Serve(TcpClient client, int id)
        {
            try
            {
                using (Session s = new Session(client.GetStream(), id))
                    s.Run();
            }
            catch (Exception e)
            {
                if (!(e is System.IO.IOException) && !(e is ObjectDisposedException))
                    Console.Error.WriteLine("session " + id + ": " + e);
            }
            finally
            {
                client.Close();
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
