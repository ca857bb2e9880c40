/*
 * Computes a standard reflected CRC-32 in pieces. A shared 256-entry table is built once, Crc
 * folds bytes into a running register, and Value reads the finished checksum, so one instance can
 * cover data fed in chunks.
 */
namespace ProgramDown.ClassBase
{
    /// <summary>
    /// CRC-32（多项式0xEDB88320），可分段累加计算
    /// </summary>
    internal class Crc32
    {
        private static readonly uint[] Table = MakeTable();
        /// <summary>
        /// The register starts at all ones, and Value undoes this with the final XOR.
        /// </summary>
        private uint crc = 0xFFFFFFFF;

        /// <summary>
        /// 当前已累加数据的CRC-32值
        /// </summary>
        public uint Value
        {
            get { return crc ^ 0xFFFFFFFF; }
        }

        /// <summary>
        /// 将buffer的前length个字节累加到CRC中
        /// </summary>
        public void Crc(byte[] buffer, int length)
        {
            for (int i = 0; i < length; i++)
            {
                crc = Table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            }
        }

        private static uint[] MakeTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
