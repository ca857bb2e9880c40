/*
 * A TCP client that connects on a background thread, sends text and raises an event for each chunk
 * of text it receives. Connect starts the attempt and returns at once. A worker thread waits up to
 * the timeout, records the outcome and then stays in ReceiveLoop on that same thread. Close and
 * the worker share _isConnected and _connecting under lock(this), so a stale attempt or loop can
 * tell it has been replaced and stops without raising events. Raise sends every event through the
 * caller's synchronization context, which was captured in Connect.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TcpCSFramework
{
	/// <summary>
	/// TCP客户端：后台连接服务器，收发文本报文
	/// </summary>
	public class TcpCli
	{
		#region 字段
		private Session _session;
		private bool _isConnected;
		private Socket _connecting;
		private SynchronizationContext _context;
		private const int DefaultBufferSize = 16 * 1024;
		#endregion

		#region 事件
		public event NetEvent ConnectedServer;
		public event NetEvent ConnectedTimeOut;
		public event NetEvent CommunicateTimeOut;
		public event NetEvent ReceivedDatagram;
		public event NetEvent DisConnectedServer;
		#endregion

		#region 属性
		public bool IsConnected
		{
			get
			{
				return _isConnected;
			}
		}
		#endregion

		/// <summary>
		/// 在后台连接服务器，timeout毫秒内未连上则触发ConnectedTimeOut。
		/// 事件在调用线程的同步上下文（窗口线程）上触发，因为处理函数直接操作控件
		/// </summary>
		public void Connect(string ip, int port, int timeout)
		{
			// 同时结束尚未完成的上一次连接
			Close();
			_context = SynchronizationContext.Current;
			// An address containing a colon, such as "::1", selects an IPv6 socket; any other
			// address gets an IPv4 socket.
			TcpClient client = new TcpClient(ip.Contains(":") ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork);
			Socket sock = client.Client;
			// The timeout also bounds each blocking Send, which is why Send can report
			// CommunicateTimeOut.
			sock.SendTimeout = timeout;
			_session = new Session(sock);
			// _connecting marks which attempt is current; the worker compares it with its own
			// socket once the wait is over.
			_connecting = sock;
			IAsyncResult ar = client.BeginConnect(ip, port, null, null);
			new Thread(() =>
			{
				// done stays true only if the wait finished within the timeout and EndConnect
				// raised nothing; a refused connection also ends as ConnectedTimeOut.
				bool done = ar.AsyncWaitHandle.WaitOne(timeout);
				try
				{
					client.EndConnect(ar);
				}
				catch
				{
					done = false;
				}
				lock (this)
				{
					// Close()或新的Connect已结束此次连接
					if (_connecting != sock)
					{
						client.Close();
						return;
					}
					_connecting = null;
					_isConnected = done;
				}
				if (!done)
				{
					client.Close();
					Raise(ConnectedTimeOut);
					return;
				}
				Raise(ConnectedServer);
				// The receive loop runs on this worker thread and keeps it busy until the socket
				// closes.
				ReceiveLoop(sock);
			}) { IsBackground = true }.Start();
		}

		/// <summary>
		/// 发送文本报文；发送超时触发CommunicateTimeOut
		/// </summary>
		public void Send(string datagram)
		{
			if (!_isConnected)
			{
				throw new ApplicationException("没有连接服务器，不能发送数据");
			}
			try
			{
				_session.ClientSocket.Send(Encoding.Default.GetBytes(datagram));
			}
			catch (SocketException ex)
			{
				// Only a send timeout that has a subscriber becomes an event; every other socket
				// error is rethrown to the caller.
				if (ex.SocketErrorCode == SocketError.TimedOut && CommunicateTimeOut != null)
					CommunicateTimeOut(this, new NetEventArgs(_session));
				else
					throw;
			}
		}

		/// <summary>
		/// 关闭连接
		/// </summary>
		public void Close()
		{
			lock (this)
			{
				// Calling Close again, or with nothing open, does nothing.
				if (!_isConnected && _connecting == null)
				{
					return;
				}
				_isConnected = false;
				_connecting = null;
			}
			// Closing the socket makes a pending Receive fail; the loop then finds _isConnected
			// false and ends without raising DisConnectedServer.
			_session.ClientSocket.Close();
		}

		private void ReceiveLoop(Socket sock)
		{
			byte[] buffer = new byte[DefaultBufferSize];
			while (true)
			{
				int n;
				try
				{
					n = sock.Receive(buffer);
				}
				catch (SocketException)
				{
					// A socket error is handled the same way as an orderly close by the server.
					n = 0;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				if (n <= 0)
				{
					// 服务器关闭连接；本地Close()或新的Connect不触发此事件
					bool current;
					lock (this)
					{
						// The socket check stops an old loop from clearing the flag of a newer
						// connection that reuses this object.
						current = _isConnected && _session.ClientSocket == sock;
						if (current)
							_isConnected = false;
					}
					if (current)
					{
						sock.Close();
						Raise(DisConnectedServer);
					}
					return;
				}
				// 每次收到的数据即为一个报文
				_session.Datagram = Encoding.Default.GetString(buffer, 0, n);
				Raise(ReceivedDatagram);
			}
		}

		/// <summary>
		/// 触发事件：有同步上下文时在其线程上执行并等待其完成
		/// </summary>
		private void Raise(NetEvent handler)
		{
			if (handler == null)
			{
				return;
			}
			NetEventArgs e = new NetEventArgs(_session);
			// Without a captured context the handler runs on the worker thread. Context.Send is
			// synchronous, so the worker waits until the handler has finished.
			if (_context == null)
				handler(this, e);
			else
				_context.Send(state => handler(this, e), null);
		}
	}
}
