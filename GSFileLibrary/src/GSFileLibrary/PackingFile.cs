using System;
using System.IO;

namespace GSFileLibrary
{
    /// <summary>
    /// The packing file object used to create new GS-Riviera files.
    /// </summary>
    public class GSPackingFile
    {
        private const long STRINGSIZE = 128;
        private const long HEADERSIZE = Constants.CONTENTHEADER_SIZE + 8;

        private string localFileName;
        private string resourceFileName;
        private string fileType;
        private FileInfo localFileInfo;
        private long compressedFileSize = 0;
        private long libraryPointer = 0;
        private string compressedFileName;
        private GSFileDataWriter gsFileDataWriter;
        private bool compressed;
        
        /// <summary>
        /// Initialize an instance of <see cref="GSPackingFile"/> class.
        /// </summary>
        public GSPackingFile(GSFileDataWriter gsFileDataWriter, string localFileName, string resourceFileName, string fileType)
        {
            this.gsFileDataWriter = gsFileDataWriter;
            this.localFileName = localFileName;
            this.resourceFileName = resourceFileName;
            this.fileType = fileType;
            this.localFileInfo = new FileInfo(this.localFileName);
        }
        
        /// <summary>
        /// Gets the header size.
        /// </summary>
        public long HeaderSize
        {
            get { return HEADERSIZE; }
        }
        
        /// <summary>
        /// Gets or sets the library pointer.
        /// </summary>
        public long LibraryPointer {
            get { return libraryPointer; }
            set { libraryPointer = value; }
        }

        /// <summary>
        /// Gets if the packing file is compressed
        /// </summary>
        public bool Compressed {
            get { return compressed; }
        }

        /// <summary>
        /// Gets the compressed filename
        /// </summary>
        public string CompressedFileName {
            get { return compressedFileName; }
        }
        
        /// <summary>
        /// Gets the compressed size.
        /// </summary>
        public long CompressedFileSize {
            get { return compressedFileSize; }
        }
        
        /// <summary>
        /// Gets the uncompressed size.
        /// </summary>
        public long UncompressedFileSize
        {
            // Read from the local file, so this throws if that file does not exist.
            get { return localFileInfo.Length; }
        }
        
        /// <summary>
        /// Gets the uncopmressed file info <see cref="FileInfo"/>.
        /// </summary>
        public string LocalFileInfo
        {
            get { return localFileInfo.FullName; }
        }
        
        /// <summary>
        /// Gets the local file name.
        /// </summary>
        public string LocalFileName
        {
            get { return localFileName; }
        }
        
        /// <summary>
        /// Gets the resource file name.
        /// </summary>
        public string ResourceFileName
        {
            get { return resourceFileName; }
        }
        
        /// <summary>
        /// Gets the file type.
        /// </summary>
        public string FileType
        {
            get { return fileType; }
        }

        /// <summary>
        /// Write the packing file header to the current stream.
        /// </summary>
        public void WriteHeader()
        {
            // Fields are written in the layout order of the header. Call Compress first, otherwise
            // the compressed size is still 0, and set LibraryPointer before calling this.
            gsFileDataWriter.Long(17956864L);
            gsFileDataWriter.Long(Constants.CONTENTHEADER_SIZE);
            gsFileDataWriter.WriteDString(fileType, 4);
            gsFileDataWriter.Long(libraryPointer);
            gsFileDataWriter.Long(UncompressedFileSize);
            gsFileDataWriter.Long(compressedFileSize);
            // Backslashes become forward slashes, so stored names always use '/'.
            gsFileDataWriter.WriteDString(resourceFileName.Replace("\\", "/"), STRINGSIZE);
        }
        
        /// <summary>
        /// Write the compressed file to the current stream.
        /// </summary>
        public void WriteFileData()
        {
            long writtenSize = gsFileDataWriter.WriteFromFile(compressedFileName);
            // The header records compressedFileSize, so data of any other length is rejected.
            if (writtenSize != compressedFileSize) {
                throw new Exception("The file size which was written does not match the compressed file size."      );
            }
        }
        
        /// <summary>
        /// Compress the file.
        /// </summary>
        public string Compress()
        {
            // Compression runs only once; later calls return the cached path without compressing
            // again.
            if (!compressed) {
                compressedFileName = Path.Combine(Settings.GetTemporaryFilePath(),@"Packing\Compressed");
                // The full path of the folder is taken before the resource name is added, so the
                // check below compares against the bare folder.
                string compressedFolder = Path.GetFullPath(compressedFileName);
                compressedFileName = Path.Combine(compressedFileName,resourceFileName);
                // A resource name with ".." or a rooted path can resolve outside the folder. For
                // example, "..\a.dds" becomes "...\Packing\a.dds" and is rejected.
                if (!IsInsideFolder(compressedFolder, Path.GetFullPath(compressedFileName))) {
                    throw new Exception("The resource file name points outside of the packing folder: " + resourceFileName);
                }
                compressedFileSize = gsFileDataWriter.CompressFile(localFileName, compressedFileName);
                compressed = true;
            }
            return compressedFileName;
        }

        private static bool IsInsideFolder(string folder, string fullPath)
        {
            // The trailing separator stops a sibling such as "Compressed2\a" from passing as
            // inside "Compressed". Case is ignored, as in Windows paths.
            string prefix = folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }
    }
}
