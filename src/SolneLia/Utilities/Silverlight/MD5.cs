using System;
using System.Text;

namespace SolneLia.Utilities.Silverlight
{
    /// <summary>
    /// MD5 helper; the hashing itself is .NET's.
    /// </summary>
    public class MD5
    {
        /// <summary>
        /// The lowercase hex MD5 of the text's UTF-8 bytes.
        /// </summary>
        public static string GetMd5String(string text)
        {
            return Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }
    }
}
