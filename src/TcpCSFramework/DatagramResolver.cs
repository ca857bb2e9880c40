using System;
using System.Collections;


namespace TcpCSFramework
{
	/// <summary>
	/// DatagramResolver 的内部摘要。
	/// </summary>
	/// 
	public class DatagramResolver
	{
		#region 属性

		private string endTag;
		private string EndTag
		{
			get 
			{
				return endTag;
			}
		}
		#endregion

		protected DatagramResolver()
		{
		}

		/// <summary>
		/// The end marker must be neither null nor empty. An empty marker would match at every
		/// position, so Resolve could never consume any text.
		/// </summary>
		public DatagramResolver(string endTag)
		{
			if(endTag == null)
			{
				throw new ArgumentNullException("结束标记不能为null");
			}

			if(endTag == "")
			{
				//结束符号不能是空字符串
				throw new ArgumentException("结束标记符号不能为空字符串");
			}

			this.endTag = endTag;
		}

		/// <summary>
		/// 将rawDatagram解析成以结束标记结尾的数据报文，报文中包含结束标记，未解析的部分留在rawDatagram中
		/// </summary>
		/// <param name="rawDatagram">原始数据</param>
		/// <returns></returns>
		public virtual string[] Resolve(ref string rawDatagram)
		{
			// Each datagram returned keeps its end marker, and any text after the last marker
			// stays in rawDatagram for the next call. With marker "#", "ab#cd#e" returns "ab#" and
			// "cd#" and leaves "e".
			ArrayList list = new ArrayList();
			

			int tagIndex = -1;
			
			
			while(true)
			{
				tagIndex = rawDatagram.IndexOf(endTag, tagIndex+1);

				//end not found
				if(tagIndex == -1)
					break;
				//end found
				string datagram = rawDatagram.Substring(0, tagIndex + endTag.Length);
				
				list.Add(datagram);
				
				//if endTag is the end of rawDatagram, set rawDatagram empty else remove datagram
				if(tagIndex + endTag.Length >= rawDatagram.Length)
				{
					rawDatagram = "";
					break;
				}
				else
				{
					rawDatagram = rawDatagram.Substring(tagIndex + endTag.Length, rawDatagram.Length-datagram.Length);
					tagIndex = -1;
				}
			}

			//return datagrams String array
			string[] datagrams = new string[list.Count];
			list.CopyTo(datagrams);
			return datagrams;

		}

	}

    
}
