/*
 * Tests the programmer frame codec, the hex/ASCII helpers, DatagramResolver and TcpCli directly.
 * Frame builds a frame with FrameAnalysis.Packet. Un runs UnPacket on a reply against a request
 * with a given address, control code and data, and returns its result code. The frame tests check
 * the byte layout, the checksums and each error code. The TcpCli tests use a loopback TcpListener
 * and collect the client's events in a BlockingCollection, waiting for each one with a timeout.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ProtocolBrinevia;
using TcpCSFramework;
using Xunit;

namespace ProgramDown.Tests
{
    /// <summary>FrameAnalysis, HexBetweenAscii, DatagramResolver and TcpCli, called directly.</summary>
    public class ProtocolTests
    {
        /// <summary>
        /// Address "1" is left-padded to these twelve digits, which Packet writes back into the
        /// request.
        /// </summary>
        private const string Id = "000000000001";

        private static byte[] Frame(string address, byte control, string data)
        {
            FrameAnalysis.FrameDynamic fd = new FrameAnalysis.FrameDynamic { Address = address, Control = control, Data = data };
            return FrameAnalysis.Packet(ref fd);
        }

        /// <summary>UnPacket of a reply to a request with this address and control.</summary>
        private static int Un(byte[] reply, string address, byte control, string data = "")
        {
            FrameAnalysis.FrameDynamic fd = new FrameAnalysis.FrameDynamic { Address = address, Control = control, Data = data };
            return FrameAnalysis.UnPacket(ref reply, ref fd);
        }

        private static string Hex(byte[] b) => string.Concat(b.Select(x => x.ToString("x2")));

        [Fact]
        public void J3_DownloadPageFrame_PacketLayoutAndEchoReply()
        {
            byte[] page = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            // The data is the 256-byte page followed by three bytes that the reply must echo.
            FrameAnalysis.FrameDynamic request = new FrameAnalysis.FrameDynamic { Address = "1", Control = 0x34, Data = Hex(page) + "0a0b0c" };
            byte[] f = FrameAnalysis.Packet(ref request);

            Assert.Equal(Id, request.Address);
            // 0x68, six address bytes, 0x68, control 0x34 and length 259 = 0x0103 written as 03
            // 01.
            byte[] head = { 0x68, 0, 0, 0, 0, 0, 1, 0x68, 0x34, 0x03, 0x01 };  // length 259, low byte first
            byte[] body = head.Concat(page).Concat(new byte[] { 0x0A, 0x0B, 0x0C }).ToArray();
            // CS is the low byte of the sum of every byte before it.
            byte cs = (byte)body.Sum(b => b);
            byte xor = body.Aggregate((byte)0, (a, b) => (byte)(a ^ b));
            // The second check byte is the body's XOR combined with CS, so it is the XOR over CS
            // as well. The frame always ends with 0x16.
            Assert.Equal(body.Concat(new byte[] { cs, (byte)(xor ^ cs), 0x16 }).ToArray(), f);

            // The reply (after the 0xFE lead byte) echoes the page address; another address is refused.
            byte[] reply = new byte[] { 0xFE }.Concat(Frame(Id, 0xB4, "0A0B0C")).ToArray();
            // On success UnPacket copies the reply's control code into the request.
            Assert.Equal(0, FrameAnalysis.UnPacket(ref reply, ref request));
            Assert.Equal(0xB4, request.Control);
            // Only the last echoed byte differs (0D against 0c), and that alone gives
            // DATA_FRAME_ID_ERROR.
            Assert.Equal((int)FrameAnalysis.Error.DATA_FRAME_ID_ERROR, Un(Frame(Id, 0xB4, "0A0B0D"), Id, 0x34, Hex(page) + "0a0b0c"));
        }

        [Fact]
        public void J5_ReadChecksumReply_SevenDataBytes()
        {
            // 0xC1 answers 0x41 and has to carry exactly seven data bytes.
            byte[] reply = Frame(Id, 0xC1, "00A1B2C3D40001");
            FrameAnalysis.FrameDynamic fd = new FrameAnalysis.FrameDynamic { Address = "1", Control = 0x41, Data = "" };
            Assert.Equal(0, FrameAnalysis.UnPacket(ref reply, ref fd));
            Assert.Equal(0xC1, fd.Control);
            Assert.Equal("00A1B2C3D40001", fd.Data);
        }

        [Fact]
        public void FrameAnalysis_UnPacket_ErrorCodes()
        {
            byte[] ok = Frame(Id, 0xC1, "00112233445566");   // CS at 18, XOR at 19, END at 20
            // Each bad frame is a changed clone, so ok itself stays valid for the later asserts.
            Func<Action<byte[]>, byte[]> bad = change => { byte[] b = (byte[])ok.Clone(); change(b); return b; };

            // A frame cut after the length field or just before CS is reported as incomplete.
            Assert.Equal((int)FrameAnalysis.Error.FRAMENOCOMPLETE, Un(ok.Take(12).ToArray(), Id, 0x41));
            Assert.Equal((int)FrameAnalysis.Error.FRAMENOCOMPLETE, Un(ok.Take(18).ToArray(), Id, 0x41));
            // A frame cut before its control byte gives 1000 rather than FRAMENOCOMPLETE.
            Assert.Equal(1000, Un(ok.Take(8).ToArray(), Id, 0x41));
            // Damaging the second 0x68 or the 0x16 end byte both give STARTENDWRONG.
            Assert.Equal((int)FrameAnalysis.Error.STARTENDWRONG, Un(bad(b => b[7] = 0x00), Id, 0x41));
            Assert.Equal((int)FrameAnalysis.Error.STARTENDWRONG, Un(bad(b => b[20] = 0x17), Id, 0x41));
            Assert.Equal((int)FrameAnalysis.Error.CSWRONG, Un(bad(b => b[18]++), Id, 0x41));
            Assert.Equal((int)FrameAnalysis.Error.XORWRONG, Un(bad(b => b[19]++), Id, 0x41));
            Assert.Equal((int)FrameAnalysis.Error.ADDRESS_BACK_WRONG, Un(ok, "2", 0x41));
            Assert.Equal(0, Un(ok, "999999999999", 0x41));  // broadcast: the reply address is not compared
            Assert.Equal((int)FrameAnalysis.Error.CONTROL_CODE_WRONG, Un(ok, Id, 0x42));
            // Six data bytes where 0x41 needs seven give DATA_LENGTH_WRONG.
            Assert.Equal((int)FrameAnalysis.Error.DATA_LENGTH_WRONG, Un(Frame(Id, 0xC1, "001122334455"), Id, 0x41));
            // A 0xD2 reply whose first data byte is 01 gives STATUS_WRONG.
            Assert.Equal((int)FrameAnalysis.Error.STATUS_WRONG, Un(Frame(Id, 0xD2, "01000000"), Id, 0x52));
            Assert.Equal((int)FrameAnalysis.Error.UNKNOWNWRONG, Un(Frame(Id, 0xF7, ""), Id, 0x77));
        }

        [Fact]
        public void FrameAnalysis_HeadPositionAndDecChangHex()
        {
            byte[] lead = { 0xFE, 0xFE, 0x68, 0x00 };
            byte[] none = { 0xFE, 0x16 };
            // The result is the index of the first 0x68, or -1 if the buffer has none.
            Assert.Equal(2, FrameAnalysis.GetFrameHeadPosition(ref lead));
            Assert.Equal(-1, FrameAnalysis.GetFrameHeadPosition(ref none));

            // The output is uppercase and unpadded. 3735928559 is larger than int.MaxValue, so the
            // conversion has to handle values above that range.
            Assert.Equal("0", FrameAnalysis.DecChangHex("0"));
            Assert.Equal("FF", FrameAnalysis.DecChangHex("255"));
            Assert.Equal("1000", FrameAnalysis.DecChangHex("4096"));
            Assert.Equal("DEADBEEF", FrameAnalysis.DecChangHex("3735928559"));
        }

        [Fact]
        public void HexBetweenAscii_Conversions()
        {
            // Hex digits in either case are read in pairs, and an odd length returns null.
            Assert.Equal(new byte[] { 0x0A, 0xF9, 0xFC }, HexBetweenAscii.AscToHex(Encoding.ASCII.GetBytes("0aF9fc"), 6));
            Assert.Null(HexBetweenAscii.AscToHex(Encoding.ASCII.GetBytes("0aF"), 3));
            Assert.Equal("0AF9C3", Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(new byte[] { 0x0A, 0xF9, 0xC3 }, 3)));
        }

        [Fact]
        public void DatagramResolver_KeepsEndMarkerLeavesRest()
        {
            string raw = "ab#cd#e";
            // Each datagram keeps its end marker, and the unfinished tail stays in raw for the
            // next call.
            Assert.Equal(new[] { "ab#", "cd#" }, new DatagramResolver("#").Resolve(ref raw));
            Assert.Equal("e", raw);

            raw = "x\r\ny\r\nz\r";
            // A half-received marker "\r" is not a match and stays in raw.
            Assert.Equal(new[] { "x\r\n", "y\r\n" }, new DatagramResolver("\r\n").Resolve(ref raw));
            Assert.Equal("z\r", raw);

            Assert.Throws<ArgumentNullException>(() => new DatagramResolver(null));
            Assert.Throws<ArgumentException>(() => new DatagramResolver(""));
        }

        [Fact]
        public void DatagramResolver_DatagramOfOnlyTheMarker()
        {
            string raw = "ab##cd#";
            // Two markers in a row yield a datagram that is only the marker, and raw ends empty.
            Assert.Equal(new[] { "ab#", "#", "cd#" }, new DatagramResolver("#").Resolve(ref raw));
            Assert.Equal("", raw);
        }

        [Fact]
        public void TcpCli_ConnectSendReceiveDisconnect()
        {
            // Port 0 lets the system pick a free port, which is read back on the next line.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            int port = ((IPEndPoint)server.LocalEndpoint).Port;
            BlockingCollection<string> events = new BlockingCollection<string>();
            TcpCli cli = new TcpCli();
            cli.ConnectedServer += (s, e) => events.Add("connected");
            cli.ConnectedTimeOut += (s, e) => events.Add("timeout");
            cli.ReceivedDatagram += (s, e) => events.Add("datagram " + e.Client.Datagram);
            cli.DisConnectedServer += (s, e) => events.Add("disconnected");
            string next;
            // Waits up to five seconds for the next event and returns "nothing" instead of
            // hanging.
            Func<string> Next = () => events.TryTake(out next, 5000) ? next : "nothing";
            try
            {
                cli.Connect("127.0.0.1", port, 3000);
                Socket peer = server.AcceptSocket();
                Assert.Equal("connected", Next());
                Assert.True(cli.IsConnected);

                // The text is sent as-is, without frame bytes, and the peer reads exactly that
                // text.
                cli.Send("68999999999999680222");
                byte[] buf = new byte[100];
                Assert.Equal("68999999999999680222", Encoding.ASCII.GetString(buf, 0, peer.Receive(buf)));
                peer.Send(Encoding.ASCII.GetBytes("6899999999999968822200"));
                // One server send arrives as one datagram event.
                Assert.Equal("datagram 6899999999999968822200", Next());

                // The server closes: DisConnectedServer.
                peer.Close();
                Assert.Equal("disconnected", Next());
                Assert.False(cli.IsConnected);

                // A local Close raises nothing.
                cli.Connect("127.0.0.1", port, 3000);
                server.AcceptSocket();
                Assert.Equal("connected", Next());
                cli.Close();
                Assert.False(cli.IsConnected);
                // Waits one second to show that no event arrived; any event that did arrive
                // becomes the failure message.
                Assert.False(events.TryTake(out next, 1000), next);
            }
            finally
            {
                // Close is a no-op here when the client is already closed.
                cli.Close();
                server.Stop();
            }
        }

        [Fact]
        public void TcpCli_ClosedPort_ConnectedTimeOut()
        {
            // Finds a free port and stops listening on it, so that connecting to it is refused.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            BlockingCollection<string> events = new BlockingCollection<string>();
            TcpCli cli = new TcpCli();
            cli.ConnectedServer += (s, e) => events.Add("connected");
            cli.ConnectedTimeOut += (s, e) => events.Add("timeout");
            // The refused connection is reported as ConnectedTimeOut, and Send then throws because
            // the client is not connected.
            cli.Connect("127.0.0.1", port, 2000);
            string next;
            Assert.True(events.TryTake(out next, 5000));
            Assert.Equal("timeout", next);
            Assert.False(cli.IsConnected);
            Assert.Throws<ApplicationException>(() => cli.Send("68"));
        }
    }
}
