/*
 * Builds a GS10 archive in two passes: files are queued with AddFile, then Create compresses each
 * one, computes every size and offset in Prepare, and writes the header, the per-file headers, the
 * file-data chunk header, the compressed data and an optional footnote. One writer is created in
 * the constructor and passed to every GSPackingFile, so all parts go to the same stream in list
 * order. All sizes must be known before the first byte is written, which is why compression runs
 * before Prepare. After flushing, Create checks the real file length against the computed size.
 * Close or Dispose closes the writer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace GSFileLibrary
{
    /// <summary>
    /// Creates the GS-Riviera file.
    /// </summary>
    public class GSFileCreator : IDisposable
    {
        /// <summary>
        /// Shared with every GSPackingFile created by AddFile, so their headers and data land in
        /// the same stream between the main header and the footnote.
        /// </summary>
        private GSFileDataWriter gsFileDataWriter = null ;
        private string fileName = null ;
        private string headerId = null ;
        /// <summary>
        /// After Prepare this holds the written size value, which is 8 less than the final file
        /// length; Create writes it right after the header id and later checks the length against
        /// fileSize + 8.
        /// </summary>
        private long fileSize = 0 ;
        private GSChunkHeader fileInfoChunkHeader = null ;
        private GSChunkHeader resourceInfoChunkHeader = null ;
        private GSChunkHeader fileDataChunkHeader = null ;
        /// <summary>
        /// Create writes the footer record from literal values and the footnote's byte count, not
        /// from this header's fields.
        /// </summary>
        private GSChunkHeader footerChunkHeader = null ;
        private string footNote = null;
        /// <summary>
        /// List order sets the order of the per-file headers, the library pointers and the data
        /// blocks, and all three loops walk the same list.
        /// </summary>
        private List<GSPackingFile> packingFileList = null;
        /// <summary>
        /// When non-empty, an extra 136-byte record follows the file count, and GetMainHeaderSize
        /// counts it.
        /// </summary>
        private string basePath = null;
        
        /// <summary>
        /// Initialize an instance of <see cref="GSFileCreator"/> class.
        /// </summary>
        public GSFileCreator(string fileName)
        {
            this.packingFileList = new List<GSPackingFile>();
            
            this.fileName = fileName;
            this.headerId = "GS10";
            
            this.fileInfoChunkHeader = new GSChunkHeader();
            this.fileInfoChunkHeader.ChunkType = 16777216L;
            this.fileDataChunkHeader = new GSChunkHeader();
            
            this.fileDataChunkHeader.ChunkType = 18874368L;
            this.footerChunkHeader = new GSChunkHeader();
            this.footerChunkHeader.ChunkType = 1L;
            this.resourceInfoChunkHeader = new GSChunkHeader();
            this.resourceInfoChunkHeader.ChunkType = 17825792L;
            this.footNote = null;
            this.basePath = null;
            
            // The writer is created here, before any file is added, so the instance must be closed
            // or disposed even if Create is never called.
            this.gsFileDataWriter = new GSFileDataWriter(this.fileName);
        }
        
        /// <summary>
        /// Get or set the footnote.
        /// </summary>
        public string FootNote
        {
            get { return footNote; }
            set { footNote = value; }
        }
        
        /// <summary>
        /// Get or set the base path of the content files.
        /// </summary>
        public string BasePath
        {
            get { return basePath; }
            set { basePath = value; }
        }

        /// <summary>
        /// Get the file name of the GS-Riviera file.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// Get the instance of <see cref="GSChunkHeader"/> for the fileinfo.
        /// </summary>
        public GSChunkHeader FileInfoChunkHeader
        {
            get { return fileInfoChunkHeader; }
        }
        
        /// <summary>
        /// Get the instance of <see cref="GSChunkHeader"/> for the resourceinfo.
        /// </summary>
        public GSChunkHeader ResourceInfoChunkHeader
        {
            get { return resourceInfoChunkHeader; }
        }
        
        /// <summary>
        /// Get the instance of <see cref="GSChunkHeader"/> for the filedata.
        /// </summary>
        public GSChunkHeader FileDataChunkHeader
        {
            get { return fileDataChunkHeader; }
        }
        
        /// <summary>
        /// Get the instance of <see cref="GSChunkHeader"/> for the footer.
        /// </summary>
        public GSChunkHeader FooterChunkHeader
        {
            get { return footerChunkHeader; }
        }

        /// <summary>
        /// Get the headerid.
        /// </summary>
        public string HeaderId
        {
            get { return headerId; }
        }
        
        /// <summary>
        /// Get the overall file size of the GS-Riviera file.
        /// </summary>
        public long FileSize
        {
            get { return fileSize; }
        }
        
        /// <summary>
        /// Get the numer of containing files.
        /// </summary>
        public long FileCount
        {
            get { return packingFileList.Count; }
        }
        
        /// <summary>
        /// Computes every chunk size and offset from the main header size, the fixed per-file
        /// header size and the compressed sizes, so all packing files must already be compressed.
        /// </summary>
        private void Prepare()
        {
            
            long headerPosition = GetMainHeaderSize();
            
            foreach (GSPackingFile gsPackingFile in packingFileList) {
                headerPosition += gsPackingFile.HeaderSize;
            }
            
            // The resource-info chunk covers everything from 24 bytes into the file up to the end
            // of the last per-file header.
            this.resourceInfoChunkHeader.ChunkSize = headerPosition - 24;
            // headerPosition now points at the first byte of compressed content.
            headerPosition += fileDataChunkHeader.Size;
            Trace.WriteLine(string.Format("File content begins at {0}",headerPosition));
            fileSize += headerPosition;
            
            // Each library pointer starts 16 below the content start and advances by each
            // compressed size; with content at P and files of 100 and 50 bytes, the pointers are
            // P-16 and P+84.
            long libraryPointer = headerPosition - 16;
            long contentFilesSize = 0;
            foreach (GSPackingFile gsPackingFile in packingFileList) {
                Trace.WriteLine(string.Format("Packing file {0} library pointer {1}",gsPackingFile.ResourceFileName,libraryPointer));
                gsPackingFile.LibraryPointer = libraryPointer;
                libraryPointer = libraryPointer + gsPackingFile.CompressedFileSize;
                fileSize = fileSize + gsPackingFile.CompressedFileSize;
                contentFilesSize = contentFilesSize + gsPackingFile.CompressedFileSize;
            }
            // With compressed sizes of 100 and 50 bytes, contentFilesSize is 150 and the chunk
            // size is 134.
            this.fileDataChunkHeader.ChunkSize = contentFilesSize - 16;
            
            if (!string.IsNullOrEmpty(footNote)) {
                // The footnote record is two 4-byte values plus the text bytes in the default
                // encoding, the same encoding Create uses to write its length.
                fileSize += (8 + Encoding.Default.GetByteCount(footNote));
            }
            // Takes away the 8 bytes of header id and size field, so the written size counts only
            // what follows them.
            fileSize = fileSize - 8;
            // The file-info chunk size leaves out a further 8 bytes and, below, the footnote
            // record, so the footer falls outside this chunk.
            this.fileInfoChunkHeader.ChunkSize = fileSize - 8;
            if (!string.IsNullOrEmpty(footNote)) {
                this.fileInfoChunkHeader.ChunkSize -= (8 + Encoding.Default.GetByteCount(footNote));
            }
        }
        
        /// <summary>
        /// Counts 4 bytes each for the header id, the size field and the file count, the two chunk
        /// headers, and the optional base path record of two 4-byte values plus a 128-byte string.
        /// </summary>
        private long GetMainHeaderSize() {
            long mainHeaderSize = 0;
            mainHeaderSize += 4;
            mainHeaderSize += 4;
            mainHeaderSize += fileInfoChunkHeader.Size;
            mainHeaderSize += resourceInfoChunkHeader.Size;
            mainHeaderSize += 4;
            if (!string.IsNullOrEmpty(basePath)) {
                mainHeaderSize += (8 + 128);
            }
            Trace.WriteLine(string.Format("Calculated header size {0}",mainHeaderSize));
            return mainHeaderSize;
        }
        
        /// <summary>
        /// Create the GS-Riviera file.
        /// </summary>
        /// <param name="progressHandler">the instance of <see cref="ProgressHandlerInf"/>.</param>
        public void Create(ProgressHandlerInf progressHandler)
        {
            // Compression must finish for all files first, because Prepare needs every compressed
            // size before writing the header.
            int i = 0;
            if (progressHandler != null) progressHandler.MainProgress(1, "Preparing file header and file data");
            if (progressHandler != null) progressHandler.SubInit(this.packingFileList.Count, "Preparing file header and file data");
            foreach (GSPackingFile gsPackingFile in packingFileList) {
                i++;
                if (progressHandler != null) progressHandler.SubProgress(i, "Compressing file [" + i.ToString() + "] " + gsPackingFile.LocalFileName);
                if (!gsPackingFile.Compressed) {
                    gsPackingFile.Compress();
                }
            }
            // Prepare adds to fileSize instead of resetting it.
            Prepare();
            
            gsFileDataWriter.IdString(headerId);
            gsFileDataWriter.Long(fileSize);
            fileInfoChunkHeader.Write(gsFileDataWriter);
            resourceInfoChunkHeader.Write(gsFileDataWriter);
            gsFileDataWriter.Long(packingFileList.Count);
            // Same condition and byte count as in GetMainHeaderSize; if the two differ, every
            // offset after this point is wrong.
            if (!string.IsNullOrEmpty(basePath)) {
                gsFileDataWriter.Long(18022400L);
                gsFileDataWriter.Long(128);
                gsFileDataWriter.WriteDString(basePath, 128);
            }
            
            i = 0;
            if (progressHandler != null) progressHandler.MainProgress(2, "Writing file headers");
            if (progressHandler != null) progressHandler.SubInit(this.packingFileList.Count, "Writing file headers");
            foreach (GSPackingFile gsPackingFile in packingFileList) {
                i++;
                if (progressHandler != null) progressHandler.SubProgress(i, "Writing file header [" + i.ToString() + "] " + gsPackingFile.CompressedFileName);
                // Writes each header with the library pointer that Prepare assigned to it.
                gsPackingFile.WriteHeader();
            }
            
            fileDataChunkHeader.Write(gsFileDataWriter);
            
            i = 0;
            if (progressHandler != null) progressHandler.MainProgress(3, "Writing file data");
            if (progressHandler != null) progressHandler.SubInit(this.packingFileList.Count, "Writing file data");
            foreach (GSPackingFile gsPackingFile in packingFileList) {
                i++;
                if (progressHandler != null) progressHandler.SubProgress(i, "Writing file data " + i.ToString());
                // Writes the compressed bytes in the same order as the headers, so each pointer
                // matches its data block.
                gsPackingFile.WriteFileData();
            }
            
            if (!string.IsNullOrEmpty(footNote)) {
                gsFileDataWriter.Long(1L);
                gsFileDataWriter.Long(Encoding.Default.GetByteCount(footNote));
                gsFileDataWriter.WriteDString(footNote);
            }
            // The data must be flushed before the length is read from disk, or the check below
            // would see a short file.
            gsFileDataWriter.Flush();
            
            FileInfo fileInfo = new FileInfo(fileName);
            // fileSize was reduced by 8 in Prepare, so the real length must be exactly fileSize +
            // 8; any gap between the computed and written layout ends in an exception.
            if (fileInfo.Length != fileSize + 8) {
                throw new Exception("Size of created file does not match the calculated files size." + Environment.NewLine + "File size: " + fileInfo.Length + Environment.NewLine + "Calculated file size: " + (fileSize+8));
            }
        }

        /// <summary>
        /// Add a new file for creation
        /// </summary>
        /// <param name="gsContentFile"></param>
        public void AddFile(GSContentFile gsContentFile)
        {
            // The extracted file on disk is used as the source, so the content file must already
            // be extracted; GSFile.SaveWithProgress extracts it before this call.
            packingFileList.Add(new GSPackingFile(this.gsFileDataWriter, gsContentFile.ExtractedFileName, gsContentFile.FileNameAndPath, gsContentFile.FileType));
        }

        /// <summary>
        /// Add a new file for creation
        /// </summary>
        /// <param name="localFileName"></param>
        /// <param name="resourceFileName"></param>
        /// <param name="fileType"></param>
        public void AddFile(string localFileName, string resourceFileName, string fileType)
        {
            packingFileList.Add(new GSPackingFile(this.gsFileDataWriter, localFileName, resourceFileName, fileType));
        }

        /// <summary>
        /// Closes the file creator without saving.
        /// </summary>
        public void Close()
        {
            // Null only if the writer could not be created; Dispose calls this too, so a using
            // block closes the writer.
            if (this.gsFileDataWriter != null) {
                this.gsFileDataWriter.Close();
            }
        }

        /// <summary>
        /// Dispose the instance of <see cref="GSFileCreator"/> class.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
