/*
 * Declares the client's public contract: connection states whose names mirror WebSocketState,
 * error codes carried by OnError, and the IWebSocketClient interface for connecting, sending,
 * disconnecting and receiving events.
 */
using System;
using System.Threading.Tasks;

namespace Torritix.DordeTor.Client.WebSocketClient
{
    /// <summary>
    /// The member names must match WebSocketState names, because ConnectionState parses them by
    /// name.
    /// </summary>
    public enum WsClientConnectionState
    {
        None,
        Connecting,
        Open, // open socket for communication
        CloseSent,
        CloseReceived,
        Closed
    }
    /// <summary>
    /// NotConnected follows a failed Connect; BufferOverSize follows a message that is too large to
    /// send.
    /// </summary>
    public enum WSClientErrorCode
    {
        None,
        NotConnected,
        BufferOverSize
    }
    /// <summary>
    /// Interface defines methods to interact with websocket client side code
    /// </summary>
    public interface IWebSocketClient
    {
        event EventHandler<string> OnServerMessageReceived;
        event EventHandler<WsClientConnectionState> OnConnected;
        event EventHandler<WSClientErrorCode> OnError;
        WsClientConnectionState ConnectionState { get; }
        void Connect(string url, string certificatePath, byte maxConnectionTimeOutinSec = 30);
        Task SendMessageAsync(string message);
        void Disconnect();
    }
}
