// Stand-in for the game server: a WebSocket server on 127.0.0.1 with no game rules. It hands each
// text frame it receives to Received and sends the lines it is given to every connected client.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    public class GameServer
    {
        readonly HttpListener mListener = new HttpListener();
        readonly ConcurrentDictionary<WebSocket, SemaphoreSlim> mClients = new ConcurrentDictionary<WebSocket, SemaphoreSlim>();

        public event Action<string> Received;
        public event Action Connected;

        public void Start(int port)
        {
            mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            mListener.Start();
            Task.Run(AcceptLoop);
        }

        // The clients' connections are dropped first: closing the listener alone would write an HTTP
        // answer into them.
        public void Stop()
        {
            foreach (WebSocket client in mClients.Keys)
            {
                client.Abort();
            }
            mListener.Close();
        }

        public int ClientCount
        {
            get { return mClients.Count; }
        }

        public async Task Send(string line)
        {
            byte[] data = Encoding.UTF8.GetBytes(line);
            foreach (KeyValuePair<WebSocket, SemaphoreSlim> client in mClients)
            {
                await client.Value.WaitAsync();
                try
                {
                    await client.Key.SendAsync(data, WebSocketMessageType.Text, true, CancellationToken.None);
                }
                catch (WebSocketException)
                {
                    mClients.TryRemove(client.Key, out _);
                }
                finally
                {
                    client.Value.Release();
                }
            }
        }

        async Task AcceptLoop()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await mListener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                if (!context.Request.IsWebSocketRequest)
                {
                    context.Response.StatusCode = 400;
                    context.Response.Close();
                    continue;
                }
                WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                mClients[socket] = new SemaphoreSlim(1, 1);
                Connected?.Invoke();
                _ = Task.Run(() => ReceiveLoop(socket));
            }
        }

        async Task ReceiveLoop(WebSocket socket)
        {
            byte[] buffer = new byte[8192];
            List<byte> message = new List<byte>();
            try
            {
                while (socket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }
                    message.AddRange(new ArraySegment<byte>(buffer, 0, result.Count));
                    if (result.EndOfMessage)
                    {
                        Received?.Invoke(Encoding.UTF8.GetString(message.ToArray()));
                        message.Clear();
                    }
                }
            }
            catch (WebSocketException)
            {
            }
            mClients.TryRemove(socket, out _);
        }
    }
}
