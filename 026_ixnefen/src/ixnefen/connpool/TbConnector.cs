/*
 * Tracks one client connection's lifecycle through an integer state read as ConnectorState.
 * Construction copies the connection's Info and ConnectionString and links the connection back to
 * this connector. Open builds an IxneFenType4 protocol object on that connection, creates its
 * stream and logs on, moving the state from Connecting to Ready. reset clears stream buffers and
 * close sends a disconnect, but each does so only while the state is Ready, so Open must succeed
 * first.
 */
using System;

namespace ixnefen.connpool
{
    using Brisania.DataAccess.Client;
    using ixnefen.data;
    using ixnefen.comm;

    public sealed class TbConnector
    {
        private string connectionString;
        internal BrisaniaConnection conn;
        private BrisaniaTransaction transaction;
        private ConnectionInfo connInfo;

        internal IxneFen ixneFen;
        internal bool isBusy;

        private BrisaniaCommand currentCommand;

        private int state;
        private bool isConnecting = false;

        /// <summary>
        /// Closed is 0, so a new connector whose state field still holds the default 0 reads as
        /// Closed until Open runs.
        /// </summary>
        internal enum ConnectorState
        {
            Closed = 0, Connecting, Ready, Executing, Fetching, Waiting, Broken
        }

        internal TbConnector(BrisaniaConnection connection)
            : this(connection.Info, connection.ConnectionString)
        {
            this.conn = connection;
            // The connection gets a reference back to this connector, so each side can reach the
            // other.
            this.conn.connector = this;
        }

        private TbConnector(ConnectionInfo connInfo, string connectionString)
        {
            this.connInfo = connInfo;
            this.connectionString = connectionString;
        }

        internal string ConnectionString
        {
            get { return this.connectionString; }
        }

        internal BrisaniaConnection Conn
        {
            get { return this.conn; }
            set { this.conn = value; }
        }

        internal BrisaniaTransaction Transaction
        {
            get { return this.transaction; }
            set { this.transaction = value; }
        }

        internal ConnectionInfo ConnInfo
        {
            get { return this.connInfo; }
            set { this.connInfo = value; }
        }

        // Open TbConnector
        internal void Open()
        {
            if (conn == null)
            {
                TbConnector connector = this.conn.connector;
            }

            isConnecting = true;
            // The state moves to Connecting before the stream is created, so if createStream or
            // logon throws, it stays Connecting rather than Ready.
            State = ConnectorState.Connecting;

            try
            {
                this.ixneFen = new IxneFenType4(this.conn);
                this.ixneFen.createStream();
                this.ixneFen.logon();

                isConnecting = false;
                State = ConnectorState.Ready;

                return;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (true == Debug.TRACE)
                {
                    // Trace logging sits in finally, so it runs whether logon succeeds or throws.
                    Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        // Close TbConnector
        internal void close()
        {
            if (true == Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            // The state check and the change to Closed happen under one lock, so a second
            // concurrent close sees Closed and returns without sending a second disconnect.
            lock (this)
            {
                switch (this.State)
                {
                    case ConnectorState.Closed:
                    // Broken returns here and stays Broken instead of becoming Closed.
                    case ConnectorState.Broken: return;

                    case ConnectorState.Ready:
                        try
                        {
                            // always send disconnect message from client
                            this.ixneFen.close();
                            this.ixneFen = null;
                        }
                        catch { }
                        break;
                }

                // Connecting, Executing, Fetching and Waiting reach this line directly and become
                // Closed without a disconnect being sent.
                this.State = ConnectorState.Closed;
            }
        }

        internal void reset()
        {
            if (this.State != ConnectorState.Ready)
            {
                return;
            }

            this.ixneFen.Stream.WriteStreamBuffer.reset();

            // The write buffer is reset unconditionally, but the read buffer only when one exists.
            if (this.ixneFen.Stream.ReadStreamBuffer != null)
            {
                this.ixneFen.Stream.ReadStreamBuffer.reset();
            }
        }

        internal ConnectorState State
        {
            get { return (ConnectorState)this.state; }
            set
            {
                int newState = (int)value;

                // Assigning the current value again leaves the field untouched.
                if ((int)newState == this.state)
                {
                    return;
                }

                this.state = newState;
            }
        }

        private bool isConnected
        {
            get
            {
                switch (this.State)
                {
                    case ConnectorState.Ready:
                    case ConnectorState.Executing:
                    case ConnectorState.Fetching:
                    case ConnectorState.Waiting:
                        return true;
                    case ConnectorState.Closed:
                    case ConnectorState.Connecting:
                    case ConnectorState.Broken:
                        return false;
                    default:
                        // The state field is a plain int, so a value outside the enum reaches this
                        // default and throws.
                        throw new ArgumentOutOfRangeException("Unknown state: " + this.State.ToString());
                }
            }
        }
    }
}
