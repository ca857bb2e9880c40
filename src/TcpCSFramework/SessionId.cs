/*
 * Wraps an integer id so connections can be compared and hashed by that number: two SessionId
 * objects with the same id are equal, share a hash code and print as the id.
 */
namespace TcpCSFramework
{
	/// <summary>
	/// SessionId 唯一表示和客户端的连接
	/// </summary>
	public class SessionId
	{
		#region 字段
		private int _id;
		#endregion

		#region 属性
		/// 整个服务器唯一的ID
		public int ID
		{
			get
			{
				return _id;
			}
		}
		#endregion

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id"></param>
		public  SessionId(int id)
		{
			_id=id;
		}

		#region 重载

		override public bool Equals(object obj)
		{
			
			if(obj is SessionId)
			{
				SessionId si=(SessionId)obj;

				return _id==si._id;
			}
			else if(this==null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		override public int GetHashCode()
		{
			return _id;
		}

		override public string ToString()
		{
			return _id.ToString();
		}

		#endregion

	}
}
