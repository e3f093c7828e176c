// Stand-in for ZOutputStream of the zlib.net package (ComponentAce.Compression.Libs.zlib), which NuGet here does not
// serve: only the members that GSFileLibrary calls. The deflate work is handed to System.IO.Compression.DeflateStream.
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    /// <summary>
    /// Stream that inflates the zlib data written into it to the output stream, or, created with a compression level,
    /// writes the bytes written into it to the output stream as zlib data. Closing it finishes the stream.
    /// </summary>
    public class ZOutputStream : Stream
    {
        private const uint ADLER_BASE = 65521;

        private Stream output;
        private DeflateStream deflateStream;
        private MemoryStream zlibData;
        private uint adlerA = 1;
        private uint adlerB = 0;
        private bool finished;

        /// <summary>
        /// Initialize an instance of <see cref="ZOutputStream"/> that inflates the zlib data written into it.
        /// </summary>
        /// <param name="output">stream that gets the plain bytes.</param>
        public ZOutputStream(Stream output)
        {
            this.output = output;
            this.zlibData = new MemoryStream();
        }

        /// <summary>
        /// Initialize an instance of <see cref="ZOutputStream"/> that compresses the bytes written into it
        /// (always with the best compression: the level is one of zlibConst).
        /// </summary>
        /// <param name="output">stream that gets the zlib data.</param>
        /// <param name="level">compression level.</param>
        public ZOutputStream(Stream output, int level)
        {
            this.output = output;
            this.output.WriteByte(0x78);
            this.output.WriteByte(0xDA);
            this.deflateStream = new DeflateStream(output, CompressionLevel.Optimal, true);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return !this.finished; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }

        public override void Flush()
        {
            this.output.Flush();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (this.deflateStream == null)
            {
                this.zlibData.Write(buffer, offset, count);
                return;
            }
            for (int i = offset; i < offset + count; i++)
            {
                this.adlerA = (this.adlerA + buffer[i]) % ADLER_BASE;
                this.adlerB = (this.adlerB + this.adlerA) % ADLER_BASE;
            }
            this.deflateStream.Write(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !this.finished)
            {
                this.finished = true;
                if (this.deflateStream == null)
                {
                    // skip the 2-byte zlib header, the deflate data ends before the Adler-32 trailer
                    this.zlibData.Position = 2;
                    using (DeflateStream inflateStream = new DeflateStream(this.zlibData, CompressionMode.Decompress))
                    {
                        inflateStream.CopyTo(this.output);
                    }
                }
                else
                {
                    this.deflateStream.Dispose();
                    uint adler = (this.adlerB << 16) | this.adlerA;
                    this.output.Write(new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
                }
                this.output.Flush();
            }
            base.Dispose(disposing);
        }
    }
}
