/*
 * md5Encrypt hashes the UTF-7 bytes of a string with MD5 and returns the digest as
 * hyphen-separated hex pairs. CountFlag sums a message's ASCII bytes modulo 256 and hashes the
 * sum's decimal text, so it can return only 256 different strings.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace UserEnCy
{
    /// <summary>
    /// 用户加密类
    /// </summary>
    class UserEncrypt
    {
        public UserEncrypt()
        {

        }
        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="ps">字符串</param>
        /// <returns>加密后的字符串</returns>
        public string md5Encrypt(string ps)
        {
            MD5 md5 = new MD5CryptoServiceProvider(); //实例化一个md5对像

            // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择

            byte[] md5_byte = md5.ComputeHash(System.Text.Encoding.UTF7.GetBytes(ps));

            return BitConverter.ToString(md5_byte);

        }
        /// <summary>
        /// 程序标志加密
        /// </summary>
        /// <param name="strData">报文数据段</param>
        /// <returns></returns>
        public string CountFlag(string strData)
        {
            byte cs = 0;
            byte[] data = System.Text.Encoding.ASCII.GetBytes(strData);
            for (int j = 0; j < data.Length; j++)
            {
                cs += data[j];
            }
            // For example, "AB" sums to 0x41 + 0x42 = 131, so the text "131" is hashed.
            return md5Encrypt(cs.ToString());
        }
    }
}
