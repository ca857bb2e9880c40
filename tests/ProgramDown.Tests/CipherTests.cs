using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using EAndD;
using UserEnCy;
using Xunit;

namespace ProgramDown.Tests
{
    /// <summary>EnscryptAndDecrypt (the download file's lines, firmware keys) and UserEncrypt.</summary>
    public class CipherTests
    {
        [Fact]
        public void EnscryptAndDecrypt_RoundTrips_WrongKeyDoesNot()
        {
            // A line as the download writes into temp/: default key.
            string line = ":0000000100000000000168340301" + string.Concat(Enumerable.Range(0, 256).Select(i => i.ToString("x2")));
            string enc = EnscryptAndDecrypt.Encrypt(line);
            Assert.Matches("^([0-9A-F]{16})+$", enc);
            Assert.DoesNotContain(line.Substring(1, 16), enc);
            Assert.Equal(line, EnscryptAndDecrypt.Decrypt(enc));

            // With a key of one's own.
            string keyed = EnscryptAndDecrypt.Encrypt("firmware 010100", "K3y-0001");
            Assert.Equal("firmware 010100", EnscryptAndDecrypt.Decrypt(keyed, "K3y-0001"));
            Assert.NotEqual(enc, EnscryptAndDecrypt.Encrypt(line, "K3y-0001"));
            string wrong = null;
            Exception ex = Record.Exception(() => wrong = EnscryptAndDecrypt.Decrypt(keyed, "K3y-0002"));
            Assert.True(ex is CryptographicException || wrong != "firmware 010100");
        }

        [Fact]
        public void UserEncrypt_Md5AndCountFlag()
        {
            UserEncrypt ue = new UserEncrypt();
            Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", ue.md5Encrypt("abc"));
            // CountFlag: the MD5 of the text's byte sum (kept to 8 bits), written in decimal.
            string data = "68000000000001" + new string('F', 40);
            int sum = Encoding.ASCII.GetBytes(data).Sum(b => b) % 256;
            string expected = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(sum.ToString())));
            Assert.Equal(expected, ue.CountFlag(data));
        }
    }
}
