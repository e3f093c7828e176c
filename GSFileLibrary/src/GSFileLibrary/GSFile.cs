using System;
using System.IO;
using System.Collections.Generic;
using GSFileLibrary.Events;

namespace GSFileLibrary
{
    /// <summary>
    /// The GS-RivieraFile representation
    /// </summary>
    public class GSFile : IDisposable
    {
        /// <summary>
        /// The reader is opened by Open and handed to every content file it reads, so it stays open
        /// until Close or Dispose releases it.
        /// </summary>
        private GSFileDataReader gsFileDataReader = null;
        private FileInfo fileInfo = null;
        private string fileName = null ;
        private string headerId = null ;
        private long fileSize ;
        private long fileCount ;
        private List<GSContentFile> contentFileList = null ;
        private GSChunkHeader fileInfoChunkHeader = null ;
        private GSChunkHeader resourceInfoChunkHeader = null ;
        private GSChunkHeader fileDataChunkHeader = null ;
        private GSChunkHeader footerChunkHeader = null ;
        private string footNote = null;
        private string baseFolderName = null;
        private GSFolder rootFolder = null;
        
        /// <summary>
        /// Occurs when a content file is found
        /// </summary>
        public event EventHandler<GSSearchContentFileFoundEventArgs> SearchContentFileFound;
        
        /// <summary>
        /// Occurs when a folder is found
        /// </summary>
        public event EventHandler<GSSearchFolderElementFoundEventArgs> SearchFolderElementFound;
        
        /// <summary>
        /// Initialize an instance of <see cref="GSFile"/>
        /// </summary>
        /// <param name="fileName"><see cref="string"/> representing the path where the library file is saved.</param>
        public GSFile(string fileName)
        {
            // These defaults give a new, unopened file the standard chunk types. Open replaces all
            // four headers with the ones read from disk.
            this.fileInfoChunkHeader = new GSChunkHeader();
            this.fileInfoChunkHeader.ChunkType = 16777216L;

            this.resourceInfoChunkHeader = new GSChunkHeader();
            this.resourceInfoChunkHeader.ChunkType = 17825792L;

            this.fileDataChunkHeader = new GSChunkHeader();
            this.fileDataChunkHeader.ChunkType = 18874368L;

            this.footerChunkHeader = new GSChunkHeader();
            footerChunkHeader.ChunkType = 1L;

            rootFolder = new GSFolder(this,"root");

            this.fileName = fileName;
            this.contentFileList = new List<GSContentFile>();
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
        /// Places a content file in the folder tree under its FilePath. A null or empty path puts
        /// it in the root folder.
        /// </summary>
        private void InsertToFolderPath(GSContentFile gsContentFile)
        {
            GSFolder folderToInsert = GetFolderForPath(gsContentFile.FilePath, true);
            if (folderToInsert == null) {
                rootFolder.ContentFileList.Add(gsContentFile);
            } else {
                folderToInsert.ContentFileList.Add(gsContentFile);
            }
        }

        /// <summary>
        /// Walks the backslash-separated path from the root, creating each missing folder. The last
        /// segment is treated as a folder too, so "a\b\c" returns the folder root, a, b, c.
        /// </summary>
        private GSFolder GetFolderForPath(string folderPath, bool createIfNotExists)
        {
            GSFolder gsFolder = rootFolder;
            if (!string.IsNullOrEmpty(folderPath)) {
                string path = folderPath;
                int pos = folderPath.IndexOf("\\");
                string searchName = path;
                // A separator at the start of the remaining text ends the split, so the rest,
                // separator included, becomes one folder name. For example, "\a" yields a single
                // folder named "\a".
                while (pos > 0) {
                    searchName = path.Substring(0, pos);
                    path = path.Substring(pos + 1);
                    
                    if (gsFolder.SubFolderList.ContainsKey(searchName)) {
                        gsFolder = gsFolder.SubFolderList[searchName];
                    } else {
                        GSFolder gsChildFolder = new GSFolder(this, searchName);
                        gsFolder.SubFolderList.Add(searchName,gsChildFolder);
                        gsFolder = gsChildFolder;
                    }
                    pos = path.IndexOf("\\");
                    // Once no separator follows the first character, the remainder is the last
                    // segment, which is added after the loop.
                    if (pos <= 0) {
                        searchName = path;
                    }
                }
                if (gsFolder.SubFolderList.ContainsKey(searchName)) {
                    gsFolder = gsFolder.SubFolderList[searchName];
                } else {
                    GSFolder gsChildFolder = new GSFolder(this, searchName);
                    gsFolder.SubFolderList.Add(searchName, gsChildFolder);
                    gsFolder = gsChildFolder;
                }
            }
            return gsFolder;
        }
        
        /// <summary>
        /// Get the root folder of the GS-Riviera file.
        /// </summary>
        public GSFolder RootFolder
        {
            get { return this.rootFolder; }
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
        /// Get the content file bashe path.
        /// </summary>
        public string BaseFolderName
        {
            get { return baseFolderName; }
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
            get { return fileCount; }
        }
        
        /// <summary>
        /// Get the file information for the GS-Riviera file.
        /// </summary>
        public FileInfo FileInfo
        {
            get { return fileInfo; }
        }
        
        /// <summary>
        /// Get the list of content files.
        /// </summary>
        public List<GSContentFile> ContentFileList
        {
            get { return contentFileList; }
        }
        
        /// <summary>
        /// Searches depth-first. The folder's own match is reported first, then its files, then
        /// each subfolder recursively. The root folder is tested too.
        /// </summary>
        private void SearchFolder(GSFolder folder, string searchValue)     {
            if (folder.Search(searchValue)) {
                if (SearchFolderElementFound != null) {
                    SearchFolderElementFound(this, new GSSearchFolderElementFoundEventArgs(this, folder));
                }
            }
            foreach (GSContentFile gsContentFile in folder.ContentFileList) {
                gsContentFile.Search(searchValue, SearchContentFileFound);
            }
            foreach (KeyValuePair<string,GSFolder> kv in folder.SubFolderList) {
                SearchFolder(kv.Value,searchValue);
            }

        }
        
        /// <summary>
        /// Search in the given GS-Riviera folder.
        /// </summary>
        /// <param name="searchValue"></param>
        public void Search(string searchValue)
        {
            SearchFolder(rootFolder,searchValue);
        }
        
        /// <summary>
        /// Extract the content files into the given folder.
        /// </summary>
        /// <param name="folderPath"><see cref="string"/> representing the folder where the extracted content files will be saved.</param>
        public void Extract(string folderPath)
        {
            Extract(null,folderPath);
        }
        
        /// <summary>
        /// Extract the content files into the given folder.
        /// </summary>
        /// <param name="progressHandler">instance of <see cref="ProgressHandlerInf"/>.</param>
        /// <param name="folderPath"><see cref="string"/> representing the folder where the extracted content files will be saved.</param>
        public void Extract(ProgressHandlerInf progressHandler, string folderPath)
        {
            // Uses one main step, with one sub-step per content file.
            if (progressHandler != null) progressHandler.MainInit(1, "Extracting file content");
            if (progressHandler != null) progressHandler.SubInit(ContentFileList.Count, "Extracting content files");
            if (progressHandler != null) progressHandler.MainProgress(1, "Extracting file content");
            int i = 0;
            foreach (GSContentFile gsContentFile in ContentFileList) {
                i++;
                if (progressHandler != null) progressHandler.SubProgress(i, "Extracting file [" + i.ToString() + "] " + gsContentFile.FileNameAndPath);
                // The first failing file stops extraction, and files before it stay extracted. The
                // wrapper keeps the inner exception only as text from ToString.
                try {
                    gsContentFile.Extract(folderPath, true);
                } catch(Exception exception) {
                    throw new Exception(string.Format("Exception while extracting file {0}:{1}{2}",gsContentFile.FileName,Environment.NewLine,exception.ToString()));
                }
            }
        }
        
        /// <summary>
        /// Close the GS-Riviera file.
        /// </summary>
        public void Close()
        {
            if (this.gsFileDataReader != null) {
                this.gsFileDataReader.Close();
            }
        }
        
        /// <summary>
        /// Open the GS-Riviera file.
        /// </summary>
        public void Open()
        {
            Open(null);
        }
        
        /// <summary>
        /// Open the GS-Riviera file.
        /// </summary>
        /// <param name="progressHandler">instance of <see cref="ProgressHandlerInf"/>.</param>
        public void Open(ProgressHandlerInf progressHandler)
        {
            long position = 0;
            
            // Releases any reader left by a previous Open before a new one is created.
            this.Close();
            
            this.fileInfo = new FileInfo(fileName);
            // The list and the tree are rebuilt so that a second Open does not duplicate entries.
            contentFileList = new List<GSContentFile>();
            rootFolder = new GSFolder(this, "root");
            gsFileDataReader = new GSFileDataReader(fileName);
            
            headerId = gsFileDataReader.IdString(4);
            if (headerId != "GS10") {
                throw new Exception("File header does not match the GS10 format.");
            }
            // The stored size excludes the id and the size field itself, so the check adds the
            // current position to it.
            fileSize = gsFileDataReader.Long();
            
            if ((fileSize + gsFileDataReader.Position) != gsFileDataReader.Length) {
                throw new Exception("File size from header does not match the real file size.");
            }
            
            fileInfoChunkHeader = new GSChunkHeader(gsFileDataReader);
            if (fileInfoChunkHeader.ChunkType != 16777216L) {
                throw new Exception("FileInfo chunk expected.");
            }
            
            resourceInfoChunkHeader = new GSChunkHeader(gsFileDataReader);
            if (resourceInfoChunkHeader.ChunkType != 17825792L) {
                throw new Exception("ResourceInfo chunk expected.");
            }

            // fileCount counts content file records only. A base-path record ahead of them is not
            // included.
            fileCount = gsFileDataReader.Long();

            if (progressHandler != null) progressHandler.SubInit(fileCount, "Reading files");
            for (int i = 1; i <= fileCount;i++ )
            {
                
                // Only the first record can be a base-path record, so its type is read ahead. On a
                // match, i is reset to 0 so the record is not counted and the next record is
                // tested again as the first.
                if (i == 1) {
                    position = gsFileDataReader.Position;
                    long chunkType = gsFileDataReader.Long();
                    // 18022400 is the type GSFileCreator writes, and 18087936 is read the same
                    // way.
                    if (chunkType == 18022400L) {
                        long chunkLength = gsFileDataReader.Long();
                        baseFolderName = gsFileDataReader.GetDString(chunkLength);
                        i = 0;
                    } else if (chunkType == 18087936L) {
                        long chunkLength = gsFileDataReader.Long();
                        baseFolderName = gsFileDataReader.GetDString(chunkLength);
                        i = 0;
                    } else {
                        // This is not a base-path record, so the position is rewound and
                        // GSContentFile reads the record from its start.
                        gsFileDataReader.Position = position;
                        GSContentFile gsContentFile = new GSContentFile(this, gsFileDataReader);
                        contentFileList.Add(gsContentFile);
                        InsertToFolderPath(gsContentFile);
                    }
                } else {
                    GSContentFile gsContentFile = new GSContentFile(this, gsFileDataReader);
                    contentFileList.Add(gsContentFile);
                    InsertToFolderPath(gsContentFile);
                }
                // After a base-path record, i is 0 here, so progress repeats the current step.
                if (progressHandler != null) progressHandler.SubProgress(i, "Reading file " + i.ToString());
            }
            
            if (progressHandler != null) progressHandler.SubProgress((int)fileCount, "Reading file data chunk");
            
            // Tries the file data chunk header at ResourceInfo ChunkSize + 24, which mirrors the
            // minus 24 in GSFileCreator.Prepare. If the type there does not match, it falls back
            // to the position right after the content file headers.
            position = gsFileDataReader.Position;
            gsFileDataReader.Position = resourceInfoChunkHeader.ChunkSize + 24;
            fileDataChunkHeader = new GSChunkHeader(gsFileDataReader);
            if (fileDataChunkHeader.ChunkType != 18874368L) {
                gsFileDataReader.Position = position;
                fileDataChunkHeader = new GSChunkHeader(gsFileDataReader);
                if (fileDataChunkHeader.ChunkType != 18874368L) {
                    throw new Exception("ZLibData chunk expected.");
                }
            }
            
            // Skips over the compressed file data, which is not read here.
            position = gsFileDataReader.Position;
            
            gsFileDataReader.Position = position + fileDataChunkHeader.ChunkSize;
            
            if (progressHandler != null) progressHandler.SubInit(fileCount, "Reading footer");
            // The footer starts where the file info chunk ends, at ChunkSize + 16. Without a
            // footer, that chunk reaches the end of the file, so this test fails and no footer is
            // read.
            if (fileInfoChunkHeader.ChunkSize + 16 < gsFileDataReader.Length) {
                gsFileDataReader.Position = fileInfoChunkHeader.ChunkSize + 16;
                
                footerChunkHeader = new GSChunkHeader(gsFileDataReader);
                // Only chunk type 1 is taken as the footnote. Otherwise FootNote keeps its current
                // value.
                if (footerChunkHeader.ChunkType == 1L) {
                    footNote = gsFileDataReader.GetDString(footerChunkHeader.ChunkSize);
                }
            }
        }
        
        /// <summary>
        /// Save the current GS-Riviera file.
        /// </summary>
        public void Save()
        {
            SaveWithProgress(null);
        }
        
        /// <summary>
        /// Save the current GS-Riviera file.
        /// </summary>
        /// <param name="progressHandler">instance of <see cref="ProgressHandlerInf"/>.</param>
        public void SaveWithProgress(ProgressHandlerInf progressHandler)
        {
            // The save writes to a fixed temporary file while the reader is still open, because
            // content files not yet extracted are extracted during the save. Only then is the
            // reader closed so the original can be deleted and replaced. The temporary file is
            // copied, not moved, so it remains afterwards.
            string tempFileName = Path.Combine(Settings.GetTemporaryFilePath(), @"Packing\TempSave.tmp");
            if (File.Exists(tempFileName)) File.Delete(tempFileName);
            Directory.CreateDirectory(Path.GetDirectoryName(tempFileName));
            SaveWithProgress(tempFileName,progressHandler);
            this.Close();
            File.Delete(FileName);
            File.Copy(tempFileName,FileName);
        }
        
        /// <summary>
        /// Save the content files to the new GS-Riviera file.
        /// </summary>
        /// <param name="saveFileName"><see cref="string"/> representing the location where the GS-Riviera file should be created.</param>
        public void Save(string saveFileName)
        {
            SaveWithProgress(saveFileName, null);
        }
        
        /// <summary>
        /// Save the content files to the new GS-Riviera file.
        /// </summary>
        /// <param name="saveFileName"><see cref="string"/> representing the location where the GS-Riviera file should be created.</param>
        /// <param name="progressHandler">instance of <see cref="ProgressHandlerInf"/>.</param>
        public void SaveWithProgress(string saveFileName, ProgressHandlerInf progressHandler)
        {
            using (GSFileCreator gsFileCreator = new GSFileCreator(saveFileName)) {
                // Uses three main steps, matching the three MainProgress calls in
                // GSFileCreator.Create.
                if (progressHandler != null) progressHandler.MainInit(3, "Extracting files");
                if (progressHandler != null) progressHandler.SubInit(ContentFileList.Count, "Reading file data chunk");
                if (progressHandler != null) progressHandler.SubProgress(0, "Copy header data");
                // Chunk types are copied from the opened file. Chunk sizes are computed by the
                // creator.
                gsFileCreator.FileInfoChunkHeader.ChunkType = FileInfoChunkHeader.ChunkType;
                gsFileCreator.ResourceInfoChunkHeader.ChunkType = ResourceInfoChunkHeader.ChunkType;
                gsFileCreator.FileDataChunkHeader.ChunkType = FileDataChunkHeader.ChunkType;
                gsFileCreator.BasePath = baseFolderName;
                if (!string.IsNullOrEmpty(footNote)) {
                    gsFileCreator.FooterChunkHeader.ChunkType = this.footerChunkHeader.ChunkType;
                    gsFileCreator.FooterChunkHeader.ChunkSize = this.footNote.Length;
                    gsFileCreator.FootNote = this.footNote;
                }
                int i = 0;
                foreach (GSContentFile content in ContentFileList) {
                    i++;
                    if (progressHandler != null) progressHandler.SubProgress(i, "Preparing file [" + i.ToString() + "] " + content.FileNameAndPath);
                    // Only files flagged IncludeToArchive are packed. Each must have a local copy,
                    // since the creator packs from ExtractedFileName.
                    if (content.IncludeToArchive == true) {
                        // Update existing file even if not extracted
                        if (content.Extracted == false) {
                            content.Extract();
                        }
                        gsFileCreator.AddFile(content);
                    }
                }
                gsFileCreator.Create(progressHandler);
                gsFileCreator.Close();
            }
        }
        
        /// <summary>
        /// Add a new content file to the end of the content file list.
        /// </summary>
        /// <param name="contentChunkType">chunk type for the new content file.</param>
        /// <param name="contentFileType">content file type of the new content file.</param>
        /// <param name="fileNameAndPath">filename and path of the new content file.</param>
        /// <param name="localFileName">local filename and path of the new content file.</param>
        /// <returns>the new content file instance (<see cref="GSContentFile"/>).</returns>
        public GSContentFile AddContentFile(long contentChunkType, string contentFileType, string fileNameAndPath, string localFileName)
        {
            // The file is added to the flat list and placed in the tree by its path.
            GSContentFile gsContentFile = new GSContentFile(this, contentChunkType, contentFileType, fileNameAndPath, localFileName);
            ContentFileList.Add(gsContentFile);
            InsertToFolderPath(gsContentFile);
            
            return gsContentFile;
        }
        
        /// <summary>
        /// Add a new content file to the folder list.
        /// </summary>
        /// <param name="contentChunkType">chunk type for the new content file.</param>
        /// <param name="contentFileType">content file type of the new content file.</param>
        /// <param name="folderToInsert">folder to insert the new file</param>
        /// <param name="fileNameAndPath">filename and path of the new content file.</param>
        /// <param name="localFileName">local filename and path of the new content file.</param>
        /// <returns>the new content file instance (<see cref="GSContentFile"/>).</returns>
        public GSContentFile AddContentFile(long contentChunkType, string contentFileType, GSFolder folderToInsert, string fileNameAndPath, string localFileName)
        {
            // The file is placed in folderToInsert as given, with no path lookup, so
            // folderToInsert must be non-null.
            GSContentFile gsContentFile = new GSContentFile(this, contentChunkType, contentFileType, fileNameAndPath, localFileName);
            ContentFileList.Add(gsContentFile);
            folderToInsert.ContentFileList.Add(gsContentFile);
            
            return gsContentFile;
        }

        /// <summary>
        /// Gets the image index for the file
        /// </summary>
        /// <returns></returns>
        public int GetImageIndex()
        {
            return GSFileLibrary.Constants.ICON_FILE;
        }

        /// <summary>
        /// Dispose the instance of <see cref="GSFile"/> class.
        /// </summary>
        public void Dispose()
        {
            this.Close();
        }
    }
}
