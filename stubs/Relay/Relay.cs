// Stand-in for the relay server: the server that pairs a PC with a programmer
// (RemoteFileLocalBurn, "68999999999999680122" + device ID + endpoint) with a PC that wants to
// reach that programmer (WinMain in remote mode, UpdateGJ: "68999999999999680222" + device ID +
// endpoint) and then passes every other datagram between the two unchanged.
// Listens on loopback only (127.0.0.1 and ::1). Start: mono Relay.exe [port]   (default 21930)
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Relay
{
	class Relay
	{
		const string RegProgrammer = "68999999999999680122";	// PC with a programmer
		const string RegReacher = "68999999999999680222";		// PC that wants to reach it

		class Conn
		{
			public Socket Sock;
			public string Id;		// device ID this connection registered for
			public bool IsProgrammer;
			public Conn Peer;
		}

		static readonly object sync = new object();
		static readonly Dictionary<string, Conn> programmers = new Dictionary<string, Conn>();

		static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 21930;
			Listen(IPAddress.Loopback, port);
			try
			{
				Listen(IPAddress.IPv6Loopback, port);
			}
			catch (SocketException ex)
			{
				Console.WriteLine("no IPv6 loopback: " + ex.Message);
			}
			Console.WriteLine("relay listening on 127.0.0.1 and ::1 port " + port);
			Thread.Sleep(Timeout.Infinite);
		}

		static void Listen(IPAddress address, int port)
		{
			TcpListener listener = new TcpListener(address, port);
			listener.Start();
			new Thread(() =>
			{
				while (true)
				{
					Socket sock = listener.AcceptSocket();
					new Thread(() => Serve(new Conn { Sock = sock })) { IsBackground = true }.Start();
				}
			}) { IsBackground = true }.Start();
		}

		// Each chunk received is one datagram; each datagram passed on is one write.
		static void Serve(Conn c)
		{
			string from = c.Sock.RemoteEndPoint.ToString();
			byte[] buffer = new byte[16 * 1024];
			while (true)
			{
				int n;
				try
				{
					n = c.Sock.Receive(buffer);
				}
				catch (Exception)
				{
					n = 0;
				}
				if (n <= 0)
					break;
				string text = Encoding.ASCII.GetString(buffer, 0, n);
				if (text.Length >= 32 && (text.StartsWith(RegProgrammer) || text.StartsWith(RegReacher)))
				{
					string answer = Register(c, text.StartsWith(RegProgrammer), text.Substring(20, 12).ToUpperInvariant());
					Console.WriteLine(from + " " + text + " -> " + answer);
					Write(c, Encoding.ASCII.GetBytes(answer));
					continue;
				}
				Conn peer;
				lock (sync)
					peer = c.Peer;
				if (peer != null)
				{
					Write(peer, buffer, n);
				}
				else
				{
					Console.WriteLine(from + " not paired, dropped " + n + " bytes");
				}
			}
			Drop(c);
			Console.WriteLine(from + " closed");
		}

		// The device ID (hex digits) is matched ignoring case.
		// Answer "...8122"/"...8222" + "00" when accepted, else a non-zero code:
		// "01" the ID has no programmer PC (reach) or already has one (programmer register).
		static string Register(Conn c, bool programmer, string id)
		{
			Conn old = null;
			string code;
			lock (sync)
			{
				Unpair(c);
				Conn reg;
				programmers.TryGetValue(id, out reg);
				if (programmer)
				{
					if (reg != null && reg != c)
					{
						code = "01";
					}
					else
					{
						programmers[id] = c;
						c.Id = id;
						c.IsProgrammer = true;
						code = "00";
					}
				}
				else if (reg == null)
				{
					code = "01";
				}
				else
				{
					// A newer reaching PC takes the programmer over from an older one.
					old = reg.Peer;
					if (old != null)
						old.Peer = null;
					reg.Peer = c;
					c.Peer = reg;
					c.Id = id;
					code = "00";
				}
			}
			if (old != null)
				Close(old);
			return (programmer ? "68999999999999688122" : "68999999999999688222") + code;
		}

		// Leaves the pairing (and, for a programmer PC, its registration); caller holds sync.
		static Conn Unpair(Conn c)
		{
			Conn peer = c.Peer;
			if (peer != null)
				peer.Peer = null;
			c.Peer = null;
			if (c.IsProgrammer)
			{
				programmers.Remove(c.Id);
				c.IsProgrammer = false;
			}
			return peer;
		}

		// One side closed: drop its pairing and registration. When the programmer PC goes,
		// its reaching PC is closed too, so that program shows the remote connection closed.
		static void Drop(Conn c)
		{
			Conn close = null;
			lock (sync)
			{
				bool programmer = c.IsProgrammer;
				Conn peer = Unpair(c);
				if (programmer)
					close = peer;
			}
			Close(c);
			if (close != null)
				Close(close);
		}

		static void Close(Conn c)
		{
			try
			{
				c.Sock.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
			}
			c.Sock.Close();
		}

		static void Write(Conn c, byte[] data)
		{
			Write(c, data, data.Length);
		}

		static void Write(Conn c, byte[] data, int count)
		{
			try
			{
				c.Sock.Send(data, 0, count, SocketFlags.None);
			}
			catch (Exception)
			{
			}
		}
	}
}
