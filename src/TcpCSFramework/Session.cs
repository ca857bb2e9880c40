/*
 * Holds one connected socket together with the text of the last message read from it. The socket
 * is fixed when the object is built, and each receive overwrites Datagram.
 */
using System.Net.Sockets;

namespace TcpCSFramework
{
	/// <summary>
	/// 客户端与服务器之间的一个连接，Datagram保存最近收到的报文
	/// </summary>
	public class Session
	{
		#region 字段
		private Socket _cliSock;
		private string _datagram;
		#endregion

		#region 构造
		public Session(Socket cliSock)
		{
			_cliSock = cliSock;
		}
		#endregion

		#region 属性
		public Socket ClientSocket
		{
			get
			{
				return _cliSock;
			}
		}

		public string Datagram
		{
			get
			{
				return _datagram;
			}
			set
			{
				_datagram = value;
			}
		}
		#endregion
	}
}
