/*
 * Lets the game's main thread send and receive text frames without awaiting anything. Connect
 * starts the handshake and, once it succeeds, a background receive loop that joins fragments into
 * whole messages and queues them. TryReceive drains that queue. Send queues a send behind a
 * one-at-a-time lock, and that send first waits for the handshake. Close marks the client closed
 * and aborts the socket, which ends the loop and silences later errors.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace LobbyLogic.NW
{
    // The connection to the game server: text frames over a WebSocket. Received frames wait in a
    // queue until the frame loop takes them (NetworkHandler.HandleFrames). Once closed, its pending
    // work ends quietly.
    public class NetClient
    {
        readonly ClientWebSocket mSocket = new ClientWebSocket();
        readonly ConcurrentQueue<string> mReceived = new ConcurrentQueue<string>();
        /// <summary>
        /// Lets one send through at a time, because a ClientWebSocket allows only one outstanding
        /// SendAsync.
        /// </summary>
        readonly SemaphoreSlim mSendLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Set by Connect and awaited by every send, so frames sent during the handshake wait for
        /// it. If the handshake fails, each later send fails and logs.
        /// </summary>
        Task mConnecting;
        /// <summary>
        /// Volatile because Close writes it on the main thread while continuation and receive code
        /// read it on pool threads.
        /// </summary>
        volatile bool mClosed;

        public void Connect(string url)
        {
            mConnecting = mSocket.ConnectAsync(new Uri(url), CancellationToken.None);
            // Unwrap flattens the continuation's Task<Task> so the discarded task also covers the
            // receive loop. A faulted connect is logged and starts no loop.
            _ = mConnecting.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    LogError("connect to " + url + " failed: " + t.Exception.GetBaseException().Message);
                    return Task.CompletedTask;
                }
                return ReceiveLoop();
            }).Unwrap();
        }

        public bool TryReceive(out string frame)
        {
            return mReceived.TryDequeue(out frame);
        }

        public void Send(string frame)
        {
            _ = SendAsync(frame);
        }

        public void Close()
        {
            mClosed = true;
            // Abort makes pending ReceiveAsync and SendAsync calls fail at once; mClosed is set
            // first, so their errors are not logged.
            mSocket.Abort();
        }

        void LogError(string message)
        {
            if (!mClosed)
            {
                Debug.LogError(message);
            }
        }

        async Task SendAsync(string frame)
        {
            await mSendLock.WaitAsync();
            try
            {
                await mConnecting;
                await mSocket.SendAsync(Encoding.UTF8.GetBytes(frame), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (Exception e)
            {
                LogError("send failed: " + e.GetBaseException().Message);
            }
            finally
            {
                mSendLock.Release();
            }
        }

        async Task ReceiveLoop()
        {
            byte[] buffer = new byte[8192];
            MemoryStream message = new MemoryStream();
            try
            {
                // The loop ends when the state leaves Open, for example after Abort or the
                // server's close.
                while (mSocket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await mSocket.ReceiveAsync(buffer, CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }
                    // A single read may hold only part of a message. A 20000-byte message takes at
                    // least three 8192-byte reads before it is queued.
                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        mReceived.Enqueue(Encoding.UTF8.GetString(message.ToArray()));
                        // Empties the stream so the next message starts fresh.
                        message.SetLength(0);
                    }
                }
            }
            catch (Exception e)
            {
                LogError("connection lost: " + e.GetBaseException().Message);
            }
        }
    }
}
