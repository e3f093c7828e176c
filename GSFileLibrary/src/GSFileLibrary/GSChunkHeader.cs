namespace GSFileLibrary
{
    /// <summary>
    /// The header of a chunk in the GS-Riviera file: chunk type and chunk size.
    /// </summary>
    public class GSChunkHeader
    {
        /// <summary>
        /// The header is two 4-byte fields, type then size, as written by GSFileDataWriter.Long: 4
        /// + 4 = 8. Size does not depend on ChunkSize.
        /// </summary>
        private const long HEADERSIZE = 8;

        private long chunkType = 0;
        private long chunkSize = 0;

        /// <summary>
        /// Initialize an instance of <see cref="GSChunkHeader"/> class.
        /// </summary>
        public GSChunkHeader()
        {
        }

        /// <summary>
        /// Initialize an instance of <see cref="GSChunkHeader"/> class from the current position of the reader.
        /// </summary>
        /// <param name="gsFileDataReader">reader of the GS-Riviera file.</param>
        public GSChunkHeader(GSFileDataReader gsFileDataReader)
        {
            // The read order must match Write: type first, then size.
            this.chunkType = gsFileDataReader.Long();
            this.chunkSize = gsFileDataReader.Long();
        }

        /// <summary>
        /// Get or set the chunk type.
        /// </summary>
        public long ChunkType
        {
            get { return chunkType; }
            set { chunkType = value; }
        }

        /// <summary>
        /// Get or set the chunk size.
        /// </summary>
        public long ChunkSize
        {
            get { return chunkSize; }
            set { chunkSize = value; }
        }

        /// <summary>
        /// Get the bytes the chunk header takes in the file.
        /// </summary>
        public long Size
        {
            get { return HEADERSIZE; }
        }

        /// <summary>
        /// Write the chunk header to the current stream.
        /// </summary>
        /// <param name="gsFileDataWriter">writer of the GS-Riviera file.</param>
        public void Write(GSFileDataWriter gsFileDataWriter)
        {
            // Each value is cut to 32 bits by the writer, so values above Int32.MaxValue do not
            // round-trip.
            gsFileDataWriter.Long(this.chunkType);
            gsFileDataWriter.Long(this.chunkSize);
        }
    }
}
