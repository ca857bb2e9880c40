namespace TcpCSFramework
{
	/// <summary>
	/// 为请求建立、数据到达、数据发生错误、数据发送、连接断开。要求定义事件处理程序
	/// </summary>
	public delegate void NetEvent(object sender,NetEventArgs e);


}
