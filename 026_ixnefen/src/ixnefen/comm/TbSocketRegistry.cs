/*
 * Keeps one TcpClient per thread in a process-wide synchronized Hashtable keyed by the current
 * thread's name, so code on that thread can store, find and take back its socket.
 */
namespace ixnefen.comm
{
    using System.Collections;
    using System.Net.Sockets;

    /// <summary>
    /// TbSocketRegistry
    /// </summary>
    public class TbSocketRegistry
    {
        public static TcpClient Socket
        {
            get
            {
                string id = SupportClass.ThreadClass.Current().Name;
                // The Hashtable indexer yields null for a missing key, so this is null until
                // putSocket runs on a thread of that name.
                return (TcpClient)TbSocketRegistry.cache[id];
            }
        }

        public static void putSocket(TcpClient socket)
        {
            string id = SupportClass.ThreadClass.Current().Name;
            TbSocketRegistry.cache[id] = socket;
        }

        public static TcpClient removeSocket()
        {
            string curThreadID   = SupportClass.ThreadClass.Current().Name;
            object o = cache[curThreadID];
            TbSocketRegistry.cache.Remove(curThreadID);
            return (TcpClient) o;
        }

        private static Hashtable cache = Hashtable.Synchronized(new Hashtable());
    }
}
