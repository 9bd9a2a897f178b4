/*
 * Connects to the game server over TCP and exchanges XML-serialized client_pack messages with it.
 * Connect first opens a socket to port 943 and sends the policy request, then starts the game
 * connection on port 4530. Once that connects, the same SocketAsyncEventArgs becomes a receive
 * loop that deserializes each message and hands it to pack_recieved on the UI thread. Incoming
 * command 2 becomes a point_recieved event, and command 1 becomes a start_level_command event for
 * observers. UpdatePoints and start_level send those same two commands to the server.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Net.Sockets;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Xml.Serialization;

namespace SilverlightApplication3
{
    public class client_connection : UserControl
    {
        private Socket _socket;
        private DnsEndPoint _endPoint;
        /// <summary>
        /// Used first to connect _socket and, once that succeeds, as the args of every receive on
        /// it.
        /// </summary>
        private SocketAsyncEventArgs _sendEventArgs;

        /// <summary>
        /// Decides whether received data is processed at all and whether start commands are obeyed:
        /// solo players attach no receive handler, and only observers react to command 1.
        /// </summary>
        private player_type _player_type;

        public event connect_delegate connect_completed;
        public delegate void connect_delegate();

        /// <summary>
        /// Sent on port 943 before the game connection; this is the standard Silverlight request
        /// for a socket policy file.
        /// </summary>
        private static string _PolicyRequestString = "<policy-file-request/>";

        // The game server's address: a setting, the init param server (see App).
        public static string server = "203.0.113.10";

        public Socket Socket
        {
            get { return _socket; }
        }

        /// <summary>
        /// The endpoint is built from the static server field here, so server must be set before
        /// any instance is created. The shared event args start out wired to the connect handler
        /// and are rewired for receiving once connected.
        /// </summary>
        public client_connection(player_type _player_type_in)
        {
            _player_type = _player_type_in;

            _endPoint = new DnsEndPoint(server, 4530);
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            _sendEventArgs = new SocketAsyncEventArgs();
            // Handlers read the socket back from UserToken rather than from the field.
            _sendEventArgs.UserToken = _socket;
            _sendEventArgs.RemoteEndPoint = _endPoint;
            _sendEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(OnSocketConnectCompleted);
    
        }

        /// <summary>
        /// The policy socket is separate from _socket and is only used to send the policy request.
        /// </summary>
        public void Connect()
        {
            DnsEndPoint dnsEndPoint = new DnsEndPoint(server, 943);
            Socket policySocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            SocketAsyncEventArgs policyEventArgs = new SocketAsyncEventArgs();
            policyEventArgs.UserToken = policySocket;
            policyEventArgs.RemoteEndPoint = dnsEndPoint;
            policyEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(establish_connect);
            // ConnectAsync returns false when it finishes at once; Completed is then not raised,
            // so the handler is called here directly.
            if (!policySocket.ConnectAsync(policyEventArgs)) establish_connect(policySocket, policyEventArgs);
        }
        /// <summary>
        /// Runs when the policy socket has connected. It does not wait for the policy request send
        /// to finish before starting the game connection on _socket.
        /// </summary>
        public void establish_connect(object sender, SocketAsyncEventArgs e)
        {
            // The same event args are reused for the send below; unhooking first keeps the send's
            // completion from running this method again.
            e.Completed -= new EventHandler<SocketAsyncEventArgs>(establish_connect);
            byte[] policyRequestBytes = System.Text.Encoding.UTF8.GetBytes(_PolicyRequestString);
            Socket policySocket = (Socket)e.UserToken;
            e.SetBuffer(policyRequestBytes, 0, policyRequestBytes.Length);
            policySocket.SendAsync(e);
            if (!_socket.ConnectAsync(_sendEventArgs)) OnSocketConnectCompleted(_socket, _sendEventArgs);
        }
        
        /// <summary>
        /// e is _sendEventArgs; on success it is repurposed from connecting to receiving, with a
        /// 1024-byte buffer. On failure nothing happens and connect_completed is not raised.
        /// </summary>
        private void OnSocketConnectCompleted(object sender, SocketAsyncEventArgs e)
        {
            if (e.SocketError == SocketError.Success)
            {
                byte[] receiveBuffer = new byte[1024];
                e.SetBuffer(receiveBuffer, 0, receiveBuffer.Length);

                // Must come before ReceiveAsync, otherwise a receive completion would be handled
                // as another connect.
                e.Completed -= new EventHandler<SocketAsyncEventArgs>(OnSocketConnectCompleted);
                if(_player_type != player_type.player_solo)
                e.Completed += new EventHandler<SocketAsyncEventArgs>(OnSocketReceive);

                Socket s = (Socket)e.UserToken;
                
                // For a solo player one receive is posted with no handler attached, so its data is
                // never read.
                if (!s.ReceiveAsync(e) && _player_type != player_type.player_solo) OnSocketReceive(s, e);

                // connect_completed is raised only if somebody is listening.
                Dispatcher.BeginInvoke(() => { if (connect_completed != null) connect_completed(); });
                
            }
            else
            {
               
            }
        }

        /// <summary>
        /// Each call parses one received buffer, then posts the next receive with the fresh buffer
        /// b, calling itself directly when a receive completes synchronously. Parse errors are
        /// swallowed, so a bad message loses only that message.
        /// </summary>
        private void OnSocketReceive(object sender, SocketAsyncEventArgs e)
        {

            byte[] b = new byte[1024];
            try
            {

            // The message length is the count of bytes before the first zero. For example, a
            // 180-byte XML message in a zeroed 1024-byte buffer gives 180; a full buffer with no
            // zero gives 1024.
            int l = e.Buffer.TakeWhile(a => a != 0).ToArray().Length;


                using (MemoryStream memoryStream = new MemoryStream(e.Buffer, 0, l, false))
                {
                    try
                    {
                        var serializer = new XmlSerializer(typeof(client_pack));
                        var pack = (client_pack)serializer.Deserialize(memoryStream);
                        // This runs on a socket thread, so the pack is handed to the UI thread
                        // before any event reaches UI code.
                        Dispatcher.BeginInvoke(() => this.pack_recieved(pack));
                    }
                    catch
                    {

                    }
                }
            }
            catch
            {

            }
            finally
            {
                Socket s = (Socket)e.UserToken;
                // A receive of no bytes, or a failed one, means the connection is gone: receiving
                // stops there. Each receive gets a fresh zeroed buffer, so the zero-terminator
                // length check does not pick up leftover bytes from a longer earlier message.
                if (e.BytesTransferred > 0 && e.SocketError == SocketError.Success)
                {
                    e.SetBuffer(b, 0, b.Length);
                    if (!s.ReceiveAsync(e)) OnSocketReceive(s, e);
                }
            }


        }

        /// <summary>
        /// Command 2 carries a position and an image key for point_recieved; command 1 raises
        /// start_level_command only for an observer. Other commands are ignored.
        /// </summary>
        private void pack_recieved(client_pack pack)
        {
           
                    if (pack.command == 2)
                    {
                        Point P = new Point(pack.X, pack.Y);
                        image_key key = (image_key)pack.image_key;
                        point_recieved(P, key);
                    }
                if (_player_type == player_type.player_observer)
                    if (pack.command == 1)
                    {
                        start_level_command();
                    }

        }
        public event Point_trans point_recieved;
        public delegate void Point_trans(Point P, image_key key);
        private delegate void PointHandler(Point P);

        public event Start start_level_command;
        public delegate void Start();

        /// <summary>
        /// Sends the point's RPoint coordinates as a command 2 pack; nothing is sent while the
        /// socket is not connected.
        /// </summary>
        public void UpdatePoints(Point P)
        {
            byte[] target = new byte[1024];
            client_pack pack = new client_pack();
            pack.command = 2;
            pack.X = P.RPoint.X;
            pack.Y = P.RPoint.Y;

            if (_socket.Connected)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(client_pack));

                // The stream wraps a fixed 1024-byte array, so it cannot grow; ToArray then
                // returns only the bytes actually written.
                using (MemoryStream memoryStream = new MemoryStream(target))
                {
                    serializer.Serialize(memoryStream, pack);
                    // A new args object is made for each send with no Completed handler, so send
                    // results are not observed.
                    SocketAsyncEventArgs asyn = new SocketAsyncEventArgs();

                    asyn.RemoteEndPoint = _endPoint;
                    asyn.SetBuffer(memoryStream.ToArray(), 0, memoryStream.ToArray().Length);

                    _socket.SendAsync(asyn);

                }
            }
        }

        /// <summary>
        /// Sends a command 1 pack, which observers turn into start_level_command; the pack is
        /// dropped when the socket is not connected.
        /// </summary>
        public void start_level()
        {
            byte[] target = new byte[1024];
            client_pack pack = new client_pack();
            pack.command = 1;

            if (_socket.Connected)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(client_pack));

                using (MemoryStream memoryStream = new MemoryStream(target))
                {
                    serializer.Serialize(memoryStream, pack);
                    SocketAsyncEventArgs asyn = new SocketAsyncEventArgs();

                    asyn.RemoteEndPoint = _endPoint;
                    asyn.SetBuffer(memoryStream.ToArray(), 0, memoryStream.ToArray().Length);

                    _socket.SendAsync(asyn);

                }
            }
        }
        
    }
}
