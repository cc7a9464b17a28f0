using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// One SMBIOS structure: a formatted area (type, length, handle and fields) followed by a
    /// string set that ends in two zero bytes.
    /// </summary>
    public class SmBiosStructure
    {
        /// <summary>
        /// A single-byte Length never exceeds 255, so this buffer holds any formatted area. Offsets
        /// past Length read as zero.
        /// </summary>
        private readonly byte[] _header = new byte[255];
        private readonly List<string> _strings;

        /// <summary>
        /// Structure header type
        /// </summary>
        public virtual byte Type { get; }

        /// <summary>
        /// Structure header length
        /// </summary>
        public virtual byte Length { get; }

        /// <summary>
        /// Structure header handle
        /// </summary>
        public virtual ushort Handle { get; }

        /// <summary>
        /// Header
        /// </summary>
        public virtual byte[] Header
        {
            get { return this._header; }
        }

        /// <summary>
        /// Creates an instance of SmBiosStructure
        /// </summary>
        /// <param name="reader"></param>
        public SmBiosStructure(BinaryReader reader)
        {
            //pre-read to get length
            reader.BaseStream.Seek(-1, SeekOrigin.Current);
            // The caller has already consumed the type byte, so stepping back one byte puts the
            // read at the structure start. Bytes 0 to 3 are type, length and the 16-bit handle.
            var bytesRead = reader.BaseStream.Read(this._header, 0, 4);
            if (bytesRead < 4)
            {
                throw new Exception("SmBiosStructure: SMBIOS data is truncated");
            }

            this.Type = this._header[0];
            this.Length = this._header[1];
            this.Handle = BitConverter.ToUInt16(this._header, 2);

            //read the rest of the structure
            if (bytesRead + reader.BaseStream.Read(this._header, 4, this.Length - 4) != this.Length)
            {
                throw new Exception("SmBiosStructure: SMBIOS data is truncated");
            }

            int stringsLength;

            // The strings are read right after the formatted area with no rewind, which leaves the
            // stream at the first byte of the next structure.
            this._strings = StringsFromStream(reader, 0, out stringsLength, false);
        }

        /// <summary>
        /// Creates an instance of SmBiosStructure
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SmBiosStructure()
        {
        }

        /// <summary>
        ///     Reads a set of strings from a structure located at the specified position in the binary stream.
        /// </summary>
        /// <param name="reader">             
        /// The reader from which new strings will be created 
        /// </param>
        /// <param name="lengthOffset">        
        /// The the distance, in bytes, to the length of the structure from the current stream position
        /// </param>
        /// <param name="stringsLength">
        /// The length, in bytes, of the entire string set
        /// </param>
        /// <param name="rewindAtReturn">
        /// if set to <c>true</c> [rewind at return].
        /// </param>
        /// <returns>
        /// A list of strings
        /// </returns>
        [ExcludeFromCodeCoverage]
        private static List<string> StringsFromStream(BinaryReader reader, int lengthOffset, out int stringsLength, bool rewindAtReturn = true)
        {
            // The start position is kept so the stream can be restored when rewindAtReturn is
            // true.
            var pos = reader.BaseStream.Position;
            var strings = new List<string>();
            stringsLength = 0;
            if (lengthOffset < 0)
            {
                throw new ArgumentException("Invalid value for lengthOffset");
            }

            try
            {
                if (reader.BaseStream.CanSeek)
                {
                    reader.BaseStream.Seek(lengthOffset, SeekOrigin.Current);
                }
                else
                {
                    reader.ReadBytes(lengthOffset);
                }

                var sb = new StringBuilder();

                var foundDouble = false;
                byte b;
                // The loop stops at the second zero byte in a row. 'A','B',0,'C',0,0 gives
                // ["AB","C"], and 0,0 gives no strings. If the data ends first, the strings found
                // so far are returned and stringsLength stays 0.
                while (((b = reader.ReadByte()) != 0) || (foundDouble == false))
                {
                    if (b == 0)
                    {
                        foundDouble = true;
                        if (sb.Length > 0)
                        {
                            strings.Add(sb.ToString());
                        }

                        sb.Clear();
                    }
                    else
                    {
                        foundDouble = false;
                        // Each byte becomes the char with the same code. No text encoding is
                        // applied.
                        sb.Append(Convert.ToChar(b));
                    }
                }

                // Counts the bytes from the start of the string set through the final zero.
                // 'A','B',0,'C',0,0 gives 6.
                stringsLength = (int) (reader.BaseStream.Position - (pos + lengthOffset));
            }
            catch (EndOfStreamException)
            {
            }
            finally
            {
                if (rewindAtReturn)
                {
                    reader.BaseStream.Position = pos;
                }
            }

            return strings;
        }

        /// <summary>
        /// Integer that represents the non-zero-based string set index.
        /// </summary>
        /// <param name="index">
        /// The desired string index, with a 1-based count.
        /// </param>
        /// <returns>
        /// The desired string, at the specified index.
        /// </returns>
        public string GetStringByIndex(int index)
        {
            // The index is 1-based. ElementAtOrDefault returns null for 0 or for an index past the
            // last string.
            return index <= 0 && index > this._strings.Count ? null : this._strings.ElementAtOrDefault(index - 1);
        }

    }
}
