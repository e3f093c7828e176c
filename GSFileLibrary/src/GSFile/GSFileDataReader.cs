using System;
using System.IO;
using System.Text;

namespace GSFileLibrary
{
    #region Class GSFileDataReader
    /// <summary>
    /// Reads the binary fields of a GS file in file order. It owns the file stream and the reader
    /// until Close. Each extraction goes through one fixed temporary file.
    /// </summary>
    public class GSFileDataReader : IDisposable
    {
        #region Constructor handling
        /// <summary>
        /// Constructor opens the file and its binary reader.
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        public GSFileDataReader(String fileName)
        {
            this.fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            this.binaryReader = new BinaryReader(this.fileStream);
            this.temporaryFilePath = Settings.GetTemporaryFilePath();
            // Every WriteToTemporaryFile call deletes and rewrites this same file, so a caller
            // must finish with the returned file before the next extraction.
            this.temporaryFileName = Path.Combine(this.temporaryFilePath, "ExtractedData.tmp");
            if (!Directory.Exists(this.temporaryFilePath))
            {
                Directory.CreateDirectory(this.temporaryFilePath);
            }
        }

        /// <summary>
        /// Close the stream
        /// </summary>
        public void Close()
        {
            // Close file stream
            if (this.binaryReader != null)
            {
                this.binaryReader.Close();
                this.binaryReader = null;
            }
            // Close file stream
            if (this.fileStream != null)
            {
                this.fileStream.Dispose();
                this.fileStream = null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Length of the stream
        /// </summary>
        public Int64 Length
        {
            get
            {
                return fileStream.Length;
            }
        }

        /// <summary>
        /// Position off the stream.
        /// </summary>
        public Int64 Position
        {
            get
            {
                return this.fileStream.Position;
            }
            set
            {
                this.fileStream.Position = value;
            }
        }
        #endregion 

        /// <summary>
        /// Read a string identifier from stream and compare them.
        /// </summary>
        /// <param name="value">Expected value</param>
        /// <returns>True, if value is correct, otherwise false</returns>
        public Boolean IdString(String value)
        {
            Boolean isOk = true;
            // read as many chars from stream as the expected value has
            String readValue = this.IdString(value.Length);
            // compare value and read bytes
            for (int i = 0; i < value.Length; i++)
            {
                // The loop does not stop at the first mismatch. The read has already moved the
                // position, so stopping early would not change where the next field starts.
                if (value[i] != readValue[i])
                {
                    isOk = false;
                }
            }
            // return result
            return isOk;
        }

        /// <summary>
        /// Read a specific count of chars from stream and return it as string. This is used to
        /// read identifier.
        /// </summary>
        /// <param name="length">Count of chars whish should be read</param>
        public String IdString(Int32 length)
        {
            // ReadChars decodes with the reader's encoding, UTF-8 here since none is given. A
            // non-ASCII char can take more than one byte, so the position can move by more than
            // length.
            Char[] chars = this.binaryReader.ReadChars(length);
            return new String(chars);
        }

        /// <summary>
        /// Create an instance of the binary reader
        /// </summary>
        /// <param name="binaryReader">binaryReader which is used within the Constructor.</param>
        public GSFileDataReader(BinaryReader binaryReader)
        {
            // This constructor leaves fileStream and temporaryFileName null. Length, Position and
            // WriteToTemporaryFile then throw, while Close still closes the given reader.
            this.binaryReader = binaryReader;
        }

        /// <summary>
        /// Function returns a 2 bytes int-value as int
        /// </summary>
        public Int32 Int()
        {
            // Reads 2 bytes as a signed little-endian value, so 0xFFFF comes back as -1.
            return this.binaryReader.ReadInt16();
        }

        /// <summary>
        /// Function returns a single byte value as byte.
        /// </summary>
        public Byte Byte()
        {
            return this.binaryReader.ReadByte();
        }

        /// <summary>
        /// Reads content from file and stores it into a temporary file
        /// </summary>
        /// <param name="byteCount">How much bytes should be read.</param>
        /// <returns>Name of the temporary file</returns>
        public String WriteToTemporaryFile(Int64 byteCount)
        {
            if (File.Exists(this.temporaryFileName))
            {
                File.Delete(this.temporaryFileName);
            }
            using (FileStream ws = new FileStream(this.temporaryFileName, FileMode.CreateNew, FileAccess.Write, FileShare.Read))
            {
                using (BinaryWriter binaryWriter = new BinaryWriter(ws, System.Text.Encoding.Default))
                {
                    // Copies in blocks of Constants.BUFFER_SIZE. With a buffer of 100 and
                    // byteCount 250, it reads 100, 100, then 50.
                    if (byteCount >= Constants.BUFFER_SIZE)
                    {
                        for (Int64 i = 0; i < byteCount; )
                        {
                            if ((i + Constants.BUFFER_SIZE) <= byteCount)
                            {
                                // Read and store 100K data
                                Byte[] src = this.Bytes(Constants.BUFFER_SIZE);
                                // At end of stream ReadBytes returns fewer bytes, so the temporary
                                // file ends up shorter than byteCount. Callers detect this by
                                // comparing the file size.
                                binaryWriter.Write(src);
                                binaryWriter.Flush();
                                i += Constants.BUFFER_SIZE;
                            }
                            else
                            {
                                // Read last chunk
                                Int32 lastByteCount = Convert.ToInt32(byteCount - i);
                                Byte[] src = this.Bytes(lastByteCount);
                                binaryWriter.Write(src);
                                binaryWriter.Flush();
                                i += lastByteCount;
                            }
                        }
                    }
                    else
                    {
                        // A negative byteCount reaches ReadBytes, which throws
                        // ArgumentOutOfRangeException.
                        Byte[] src = this.Bytes(Convert.ToInt32(byteCount));
                        binaryWriter.Write(src);
                        binaryWriter.Flush();
                    }
                }
            }
            // return name of temporary file.
            return this.temporaryFileName;
        }

        /// <summary>
        /// Function returns an array of bytres.
        /// </summary>
        /// <param name="count">Count of bytes which are read.</param>
        public Byte[] Bytes(Int32 count)
        {
            return this.binaryReader.ReadBytes(count);
        }

        /// <summary>
        /// Function returns a 4 bytes int-value as Int64.
        /// </summary>
        public Int64 Long()
        {
            // Reads 4 signed bytes. A stored 0x80000000 or higher comes back negative in the
            // Int64.
            return this.binaryReader.ReadInt32();
        }

        /// <summary>
        /// Get text out of an array with the given size. This method removes all 0 (zero) - bytes
        /// from array and stores rest into string.
        /// </summary>
        public String GetDString(Int64 stringSize)
        {
            // Encoding.Default is the system ANSI code page. Every NUL is removed, not only the
            // trailing padding, so "AB\0C\0\0" becomes "ABC".
            Byte[] bytes = this.binaryReader.ReadBytes(Convert.ToInt32(stringSize));
            String returnValue = System.Text.Encoding.Default.GetString(bytes);
            // remove all bytes with value '\0'
            if (returnValue.IndexOf('\0') >= 0)
            {
                returnValue = returnValue.Replace('\0'.ToString(), "");
            }
            return returnValue;
        }
        #region IDisposable Member
        /// <summary>
        /// Close the stream.
        /// </summary>
        public void Dispose()
        {
            // Close nulls both fields, so Dispose can be called more than once.
            this.Close();
        }
        #endregion
        #region Private Variables
        /// <summary>
        /// Binary stream which includes the ability of byte-, short- and int-size.
        /// </summary>
        private BinaryReader binaryReader;
        /// <summary>
        /// Stream object.
        /// </summary>
        private FileStream fileStream;
        /// <summary>
        /// Temporary file path
        /// </summary>
        private String temporaryFilePath;

        /// <summary>
        /// Path and name of the temporary file which stores extracted data
        /// </summary>
        private String temporaryFileName;
        #endregion
    }
    #endregion
}
