using System.Security.Cryptography;
using System.Text;

namespace Extensions.System
{
    public static class StringExtensions
    {
        /// <summary>
        /// Lowercase hex MD5 of the text's UTF-8 bytes, 32 characters.
        /// </summary>
        public static string MD5AsString(this string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder builder = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
