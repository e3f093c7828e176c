namespace GSFileLibrary
{
    using System;
    using System.IO;
    using System.Text;
    using ComponentAce.Compression.Libs.zlib;

    #region Class GSFileDataWriter
    /// <summary>
    /// This class is used to store a GSFile to file
    /// </summary>
    public class GSFileDataWriter
    {
        #region Construktor und Destrutor handling
        /// <summary>
        /// Constructor creates the file and its binary writer.
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        public GSFileDataWriter(String fileName)
        {
            // if file exists, it will be deleted first
            if (File.Exists(fileName))
            {
                // CreateNew throws if the file exists, so an existing file is deleted first and
                // thereby replaced.
                File.Delete(fileName);
            }
            // create an instance of FileStream
            this.fileStream = new FileStream(fileName, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
            // create an instance of BinaryWriter
            this.binaryWriter = new BinaryWriter(this.fileStream);
        }

        /// <summary>
        /// Close the stream
        /// </summary>
        public void Close()
        {
            // Close write stream
            if (this.binaryWriter != null)
            {
                this.binaryWriter.Flush();
                this.binaryWriter.Close();
                this.binaryWriter = null;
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
        /// Write a character string which identifies this object.
        /// </summary>
        public void IdString(String id)
        {
            // Writes the raw ANSI bytes with no length prefix, unlike BinaryWriter.Write(string).
            // The reader must know the length.
            Byte[] bytes = Encoding.Default.GetBytes(id.ToCharArray());
            this.binaryWriter.Write(bytes);
        }

        /// <summary>
        /// Writes an Int-value into the stream.
        /// </summary>
        public void Int(Int16 intValue)
        {
            this.binaryWriter.Write(intValue);
        }

        /// <summary>
        /// Writes a single byte into the stream.
        /// </summary>
        public void Byte(Byte byteData)
        {
            this.binaryWriter.Write(byteData);
        }

        /// <summary>
        /// Writes an array of bytes into the stream.
        /// </summary>
        public void Bytes(Byte[] byteData)
        {
            this.binaryWriter.Write(byteData);
        }

        /// <summary>
        /// Writes a 4 byte int-value into the stream.
        /// </summary>
        public void Long(Int64 data)
        {
            // Keeps only the low 32 bits, matching GSFileDataReader.Long. 0x1_0000_0005 is written
            // as 5.
            this.binaryWriter.Write((Int32)data);
        }

        /// <summary>
        /// Write a text into the file. Text size is index wise.
        /// </summary>
        /// <param name="data">Text which should be written</param>
        public void WriteDString(String data)
        {
            Byte[] bytes = Encoding.Default.GetBytes(data.ToCharArray());
            this.binaryWriter.Write(bytes);
        }

        /// <summary>
        /// Writes a text into an array with the given size.
        /// </summary>
        /// <param name="data">Text which should be written</param>
        /// <param name="stringSize">Size of the array which should be written.</param>
        public void WriteDString(String data, Int64 stringSize)
        {
            // The caller must keep the encoded text within stringSize. Longer text is written in
            // full and gets no padding.
            Byte[] bytes = Encoding.Default.GetBytes(data.ToCharArray());
            this.binaryWriter.Write(bytes);

            // write zero byte into array until array has the given size
            Int64 zeroBytes = stringSize - bytes.Length;
            if (zeroBytes > 0)
            {
                for (Int64 i = 1; i <= zeroBytes; i++)
                {
                    // Write(char) goes through the writer's UTF-8 encoding, so each NUL is one
                    // byte. "abc" with stringSize 8 gives 3 text bytes and 5 zero bytes.
                    this.binaryWriter.Write('\0');
                }
            }
        }

        /// <summary>
        /// Writes the content of a file into the stream and returns count of written bytes.
        /// </summary>
        public Int64 WriteFromFile(String fileName)
        {
            // The count is the growth of the stream length, which assumes the position is at the
            // end. Bytes that overwrite existing data are not counted.
            Int64 stringLength = this.fileStream.Length;
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The copy writes to the file stream directly, not through binaryWriter.
                FileHelper.CopyStream(fileStream, this.fileStream);
            }
            return this.fileStream.Length - stringLength;
        }

        /// <summary>
        /// Compress file and stores it to different file.
        /// </summary>
        /// <param name="inputFileName">File which should be compressed</param>
        /// <param name="outputFileName">File which will include compressed content.</param>
        /// <returns>Size of the compressed file</returns>
        public Int64 CompressFile(String inputFileName, String outputFileName)
        {
            // GetDirectoryName returns an empty string for a bare file name. A folder is created
            // only when the path has one.
            if (!String.IsNullOrEmpty(Path.GetDirectoryName(outputFileName)) && !Directory.Exists(Path.GetDirectoryName(outputFileName)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(outputFileName));
            }
            if (File.Exists(outputFileName))
            {
                File.Delete(outputFileName);
            }
            // target fileStream
            using (FileStream outputStream = new FileStream(outputFileName, FileMode.CreateNew, FileAccess.Write, FileShare.Read))
            {
                // source fileStream
                using (FileStream inputStream = new FileStream(inputFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // start compression fileStream
                    using (ZOutputStream compressionStream = new ZOutputStream(outputStream, ComponentAce.Compression.Libs.zlib.zlibConst.Z_BEST_COMPRESSION))
                    {
                        // The compression stream is disposed before the outer streams, so the zlib
                        // data is finished when the size is read below.
                        FileHelper.CopyStream(inputStream, compressionStream);
                    }
                }
            }
            // The size is taken after all streams are closed, so it includes everything the
            // compressor wrote.
            FileInfo fi = new FileInfo(outputFileName);
            // return file size of compressed file
            return fi.Length;
        }

        /// <summary>
        /// Pushes the writer's and the stream's buffers to disk, so another reader of the file sees
        /// the bytes written so far.
        /// </summary>
        public void Flush()
        {
            this.binaryWriter.Flush();
            this.fileStream.Flush();
        }
        #region IDisposable Member
        /// <summary>
        /// Close the stream.
        /// </summary>
        public void Dispose()
        {
            this.Close();
        }

        #endregion
        #region Private Variables
        /// <summary>
        /// Binary stream which includes the ability of byte-, short- and int-size.
        /// </summary>
        private BinaryWriter binaryWriter;

        /// <summary>
        /// Stream object.
        /// </summary>
        private FileStream fileStream;
        #endregion
    }
    #endregion

    }
