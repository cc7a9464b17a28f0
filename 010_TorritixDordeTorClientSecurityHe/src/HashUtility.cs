/*
 * SHA-256 helpers that turn either a file's contents or a string's UTF-8 bytes into text.
 */
using System.Security.Cryptography;
using System.Text;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    public static class HashUtility
    {
        /// <summary>
        /// To get the SHA-256 hash from a file
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <returns>SHA-256 hex string</returns>
        public static string? GetHashFromFile(string fileName)
        {
            string? hashValue = null;
    
            // A missing file gives null, not an exception.
            if (File.Exists(fileName))
            {
                using (var sha = SHA256.Create())
                {
                    using (var stream = new BufferedStream(File.OpenRead(fileName)))
                    {
                        // Upper-case hex with the dashes removed, 64 characters long. The file is
                        // read through a buffered stream.
                        hashValue = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
                    }
                }
            }
            return hashValue;
        }
        public static string GetHashFromString(string value)
        {
            StringBuilder hashValue = new StringBuilder();
            try
            {
                using (var sha = SHA256.Create())
                {
                    // Each byte is appended as a plain decimal number with no separator or
                    // padding, so bytes 5 and 200 become "5200". The length varies, and different
                    // hashes can produce the same text. A null value throws and gives an empty
                    // string.
                    sha.ComputeHash(Encoding.UTF8.GetBytes(value)).ToList()
                        .ForEach(x => hashValue.Append(x));
                    return hashValue.ToString();
                }
            }
            catch (Exception) 
            {
                return string.Empty;
            }
        }
    }
}
