// Stand-in for nsoftware.IPWorks: a UDP port over System.Net.Sockets.UdpClient that sends a datagram
// when DataToSend is set and raises OnDataIn for each datagram received.
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.IPWorks
{
    /// <summary>An error of the UDP port, such as an unknown host or a failed send.</summary>
    public class IPWorksException : Exception
    {
        internal IPWorksException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>A received datagram.</summary>
    public class UdpportDataInEventArgs : EventArgs
    {
        internal UdpportDataInEventArgs(string datagram)
        {
            Datagram = datagram;
        }

        /// <summary>The datagram's bytes as text (UTF-8).</summary>
        public string Datagram { get; private set; }
    }

    public class Udpport : IDisposable
    {
        public delegate void OnDataInHandler(object sender, UdpportDataInEventArgs e);

        /// <summary>Raised for each datagram received while Active and AcceptData.</summary>
        public event OnDataInHandler OnDataIn;

        private readonly object sync = new object();
        private readonly ManualResetEvent accepting = new ManualResetEvent(true);
        private UdpClient client;
        private bool dontRoute;
        private string dataToSend = "";

        /// <summary>When set, OnDataIn is raised on the thread of this control (a form).</summary>
        public ISynchronizeInvoke InvokeThrough { get; set; }

        public string RemoteHost { get; set; }

        public int RemotePort { get; set; }

        /// <summary>
        /// True binds a local port (any free one) and starts receiving; false closes it.
        /// </summary>
        public bool Active
        {
            get
            {
                lock (sync)
                {
                    return client != null;
                }
            }
            set
            {
                lock (sync)
                {
                    if (value && client == null)
                    {
                        try
                        {
                            client = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
                            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, dontRoute);
                        }
                        catch (SocketException ex)
                        {
                            client = null;
                            throw new IPWorksException(ex.Message, ex);
                        }
                        Thread receiver = new Thread(Receive);
                        receiver.IsBackground = true;
                        receiver.Name = "Udpport receiver";
                        receiver.Start(client);
                    }
                    else if (!value && client != null)
                    {
                        client.Close();
                        client = null;
                    }
                }
            }
        }

        /// <summary>False holds back incoming datagrams until it is true again.</summary>
        public bool AcceptData
        {
            get
            {
                return accepting.WaitOne(0);
            }
            set
            {
                if (value)
                {
                    accepting.Set();
                }
                else
                {
                    accepting.Reset();
                }
            }
        }

        /// <summary>Sends only to hosts on a directly connected network (no gateway).</summary>
        public bool DontRoute
        {
            get
            {
                return dontRoute;
            }
            set
            {
                lock (sync)
                {
                    dontRoute = value;
                    if (client != null)
                    {
                        client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, value);
                    }
                }
            }
        }

        /// <summary>Setting it sends the text (UTF-8) as one datagram to RemoteHost:RemotePort.</summary>
        public string DataToSend
        {
            get
            {
                return dataToSend;
            }
            set
            {
                dataToSend = value ?? "";
                lock (sync)
                {
                    if (client == null)
                    {
                        throw new IPWorksException("The port is not active.", null);
                    }
                    try
                    {
                        byte[] data = Encoding.UTF8.GetBytes(dataToSend);
                        client.Send(data, data.Length, new IPEndPoint(Resolve(RemoteHost), RemotePort));
                    }
                    catch (SocketException ex)
                    {
                        throw new IPWorksException(ex.Message, ex);
                    }
                    catch (ArgumentException ex)
                    {
                        throw new IPWorksException(ex.Message, ex);
                    }
                }
            }
        }

        public void Dispose()
        {
            Active = false;
            OnDataIn = null;
        }

        private static IPAddress Resolve(string host)
        {
            IPAddress address;
            if (IPAddress.TryParse(host, out address))
            {
                return address;
            }
            foreach (IPAddress candidate in Dns.GetHostAddresses(host))
            {
                if (candidate.AddressFamily == AddressFamily.InterNetwork)
                {
                    return candidate;
                }
            }
            throw new IPWorksException(string.Format("No IPv4 address for host '{0}'.", host), null);
        }

        /// <summary>Receives until the client is closed, raising OnDataIn for each datagram.</summary>
        private void Receive(object state)
        {
            UdpClient receiving = (UdpClient)state;
            while (true)
            {
                accepting.WaitOne();
                byte[] data;
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    data = receiving.Receive(ref from);
                }
                catch (SocketException)
                {
                    // An ICMP "port unreachable" after a send; a closed port ends the loop below.
                    lock (sync)
                    {
                        if (client != receiving)
                        {
                            return;
                        }
                    }
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Raise(receiving, new UdpportDataInEventArgs(Encoding.UTF8.GetString(data)));
            }
        }

        private void Raise(UdpClient receiving, UdpportDataInEventArgs e)
        {
            ISynchronizeInvoke target = InvokeThrough;
            if (target != null && target.InvokeRequired)
            {
                try
                {
                    target.BeginInvoke(new Action<UdpClient, UdpportDataInEventArgs>(RaiseNow), new object[] { receiving, e });
                }
                catch (InvalidOperationException)
                {
                    // The control is gone (closed or disposed); nobody is left to tell.
                }
            }
            else
            {
                RaiseNow(receiving, e);
            }
        }

        private void RaiseNow(UdpClient receiving, UdpportDataInEventArgs e)
        {
            lock (sync)
            {
                // Nothing is raised once the port was closed.
                if (client != receiving)
                {
                    return;
                }
            }
            OnDataInHandler handler = OnDataIn;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
