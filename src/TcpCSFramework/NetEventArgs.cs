/*
 * Event data carrying the Session an event concerns; the constructor rejects null, so Client is
 * never null.
 */
using System;

namespace TcpCSFramework
{
	public class NetEventArgs:EventArgs
	{
		#region 字段
		private Session _client;		
		#endregion

		#region 构造
		public NetEventArgs(Session client)
		{
			if(client==null)
			{
				throw new ArgumentNullException();
			}

			_client=client;
		}	
		#endregion

		#region 属性
		public Session Client
		{
			get
			{
				return _client;
			}
		}

		#endregion

	}
}
