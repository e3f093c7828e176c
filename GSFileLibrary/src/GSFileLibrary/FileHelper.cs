using System.IO;

namespace GSFileLibrary
{
    /// <summary>
    /// Helper methods for files and streams.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Copy the rest of the input stream into the output stream.
        /// </summary>
        /// <param name="input">stream to read from its current position.</param>
        /// <param name="output">stream to write to.</param>
        public static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[Constants.BUFFER_SIZE];
            int length;
            // Only a return of 0 ends the loop, so short reads are fine. Neither stream is
            // rewound, flushed or closed here.
            while ((length = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, length);
            }
        }
    }
}
