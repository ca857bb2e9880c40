// Stand-in for System.IO.Ports.SerialPort under Mono on Linux (compiled into the program on Mono
// only). Mono's own SerialPort never raises DataReceived, has no private field
// internalSerialStream (ExSerialPort.Dispose reads it by reflection) and cannot open a
// pseudo-terminal. This one opens PortName as a file (the device node, e.g. /dev/ttyUSB0 made by
// socat) and keeps it in internalSerialStream; a reader thread buffers what arrives and raises
// DataReceived. Only the members the program calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialPort : Component
    {
        private Stream internalSerialStream;
        private readonly List<byte> received = new List<byte>();

        public event SerialDataReceivedEventHandler DataReceived;

        // Line settings mean nothing on a device node; they are kept as set.
        public string PortName { get; set; } = "COM1";
        public int BaudRate { get; set; } = 9600;
        public int DataBits { get; set; } = 8;
        public Parity Parity { get; set; } = Parity.None;
        public StopBits StopBits { get; set; } = StopBits.One;
        public bool DtrEnable { get; set; }
        public bool RtsEnable { get; set; }

        public bool IsOpen => internalSerialStream != null;

        public int BytesToRead
        {
            get { lock (received) return received.Count; }
        }

        /// <summary>
        /// The USB serial device nodes, /dev/ttyUSB0 first.
        /// </summary>
        public static string[] GetPortNames()
        {
            string[] names = Directory.GetFiles("/dev", "ttyUSB*");
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("The port is already open.");
            FileStream port = new FileStream(PortName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            lock (received) received.Clear();
            internalSerialStream = port;
            new Thread(() => ReadLoop(port)) { IsBackground = true }.Start();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (received)
            {
                count = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, count);
                received.RemoveRange(0, count);
                return count;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            Stream port = internalSerialStream ?? throw new InvalidOperationException("The port is closed.");
            lock (port)
            {
                port.Write(buffer, offset, count);
                port.Flush();
            }
        }

        public void Close()
        {
            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            Stream port = internalSerialStream;
            internalSerialStream = null;
            if (port != null)
                lock (port) port.Dispose();
            base.Dispose(disposing);
        }

        // Waits for bytes with poll so that Close never leaves a read hanging on the device.
        private void ReadLoop(FileStream port)
        {
            byte[] chunk = new byte[4096];
            PollFd[] fds = { new PollFd { fd = (int)port.SafeFileHandle.DangerousGetHandle(), events = POLLIN } };
            try
            {
                while (internalSerialStream == port)
                {
                    if (poll(fds, 1, 100) <= 0)
                        continue;
                    if ((fds[0].revents & POLLIN) == 0)
                        break;
                    int n;
                    lock (port) n = port.Read(chunk, 0, chunk.Length);
                    if (n <= 0)
                        break;
                    lock (received) received.AddRange(new ArraySegment<byte>(chunk, 0, n));
                    DataReceived?.Invoke(this, null);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        private const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);
    }
}
