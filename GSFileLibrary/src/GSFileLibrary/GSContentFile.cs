/*
 * Models one entry of a GS archive, either read from an archive header or added from a local file,
 * and tracks its state: extracted, edited, renamed, added or excluded. Read entries keep the
 * shared GSFileDataReader and their data offset, so extraction seeks there, copies the stored
 * bytes to a temporary file and pipes them through zlib to the destination. Search matches the
 * stored path and, for ".script" entries, extracts the file and scans its text. Each state change
 * raises DataChanged, and GetImageIndex turns the flags into an icon index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ComponentAce.Compression.Libs.zlib;
using System.Windows.Forms;
using GSFileLibrary.Events;

namespace GSFileLibrary
{
	public class GSContentFile
	{
		private long fileHeaderChunkType;
		private long fileHeaderChunkSize;
		private string fileType;
		private long libraryPointer;
		private long uncompressedFileSize;
		private long gsContentSize;
		private string fileName;
		private string filePath;
		private string fileNameAndPath;
		private GSFileDataReader gsFileDataReader;
		private bool extracted;
		private string extractedFileName;
		private bool addedContentFile;
		private bool renamed;
		private bool edited;
		private string originalFileName;
		private bool includeToArchive;
		private GSFile file;

		#region Constructors
		
		/// <summary>
		/// Parses one content header at the reader's current position and leaves the reader just
		/// past it. The stored data offset is shifted by the header bytes read so far: a stored
		/// value of 100 with 20 bytes consumed gives 120. The bytes that remain after 16 of the
		/// header size are read as the entry path. Forward slashes become backslashes so the Path
		/// helpers split it, while originalFileName keeps the raw form.
		/// </summary>
		public GSContentFile(GSFile file, GSFileDataReader gsFileDataReader)
		{
			this.file = file;
			edited = false;
			includeToArchive = true;
			addedContentFile = false;
			renamed = false;
			extracted = false;
			
			long startPosition = gsFileDataReader.Position;
			this.gsFileDataReader = gsFileDataReader;
			
			fileHeaderChunkType = gsFileDataReader.Long();
			fileHeaderChunkSize = gsFileDataReader.Long();
			fileType = gsFileDataReader.GetDString(4);
			libraryPointer = gsFileDataReader.Long();
			libraryPointer = libraryPointer + (gsFileDataReader.Position - startPosition);
			uncompressedFileSize = gsFileDataReader.Long();
			gsContentSize = gsFileDataReader.Long();
			fileNameAndPath = gsFileDataReader.GetDString(fileHeaderChunkSize - 16);
			originalFileName = fileNameAndPath;
			fileNameAndPath = fileNameAndPath.Replace("/", @"\");
			if (!string.IsNullOrEmpty(fileNameAndPath))
				fileName = Path.GetFileName(fileNameAndPath);
			if (!string.IsNullOrEmpty(fileNameAndPath))
				filePath = Path.GetDirectoryName(fileNameAndPath);
		}

		/// <summary>
		/// Builds an entry for a local file being added to the archive. Offset and stored size are
		/// set to -1 because there is no archive data yet. The entry counts as already extracted,
		/// with the local file as its extracted copy, so the Extract overloads skip the archive
		/// read for it.
		/// </summary>
		public GSContentFile(GSFile file, long contentChunkType, string contentFileType, string fileNameAndPath, string localFileName)
		{
			this.file = file;
			edited = false;
			includeToArchive = true;
			addedContentFile = true;
			renamed = false;
			extracted = true;
			
			extractedFileName = localFileName;
			
			fileHeaderChunkType = contentChunkType;
			fileHeaderChunkSize = Constants.CONTENTHEADER_SIZE;
			fileType = contentFileType;
			libraryPointer = -1;
			
			FileInfo fi = new FileInfo(localFileName);
			uncompressedFileSize = fi.Length;
			gsContentSize = -1;

			this.fileNameAndPath = fileNameAndPath.Replace("/", @"\");
			originalFileName = this.fileNameAndPath;
			
			if (!string.IsNullOrEmpty(this.fileNameAndPath))
				fileName = Path.GetFileName(this.fileNameAndPath);
			if (!string.IsNullOrEmpty(this.fileNameAndPath))
				filePath = Path.GetDirectoryName(this.fileNameAndPath);
 		}

		#endregion
		
		#region Public Event Declarations
		/// <summary>
		/// Raised by every setter and method that changes the entry's state, so a UI can refresh
		/// its node.
		/// </summary>
		private void FireDataChanged()
		{
			if (DataChanged != null)
				DataChanged(this, new GSContentFileDataChangedEventArgs(this));
		}
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Both paths are made absolute, which resolves ".." segments. The base gets exactly one
		/// trailing separator, so "C:\out2\a" does not match the base "C:\out". The comparison
		/// ignores case.
		/// </summary>
		private static bool IsInsideFolder(string folderPath, string path)
		{
			string basePath = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Reads the extracted copy as text in BUFFER_SIZE blocks and appends them to a rolling
		/// buffer. Earlier blocks stay in the buffer, so a match that spans a block boundary is
		/// still found. Once the buffer reaches 307200 chars, the oldest block is dropped before
		/// the next read. Only the first match is reported, with up to 1024 chars from its start:
		/// at index 4500 in a 5000-char buffer, 500 chars are returned. The match ignores case.
		/// </summary>
		private bool SearchFileContent(string searchValue, EventHandler<GSSearchContentFileFoundEventArgs> searchContentFileFound)
		{
			bool found = false;
			StringBuilder buffer = new StringBuilder();
			
			using (FileStream fs = new FileStream(this.extractedFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (BinaryReader reader = new BinaryReader(fs))
			{
				while (fs.Position < fs.Length)
				{
					// keep the buffer small, drop the oldest block
					if (buffer.Length >= 307200)
						buffer = buffer.Remove(0, Constants.BUFFER_SIZE);
					char[] chars = reader.ReadChars(Constants.BUFFER_SIZE);
					buffer.Append(chars);
					if (buffer.ToString().ToLower().Contains(searchValue.ToLower()))
					{
						int index = buffer.ToString().ToLower().IndexOf(searchValue.ToLower());
						int length = 1024;
						if (length > buffer.Length - index)
							length = buffer.Length - index;
						string foundText = buffer.ToString().Substring(index, length);
						if (searchContentFileFound != null)
							searchContentFileFound(this, new GSSearchContentFileFoundEventArgs(this.file, this, foundText));
						found = true;
						break;
					}
				}
			}
			
			return found;
		}
		#endregion
		
		#region Public Events
		public event EventHandler<GSContentFileDataChangedEventArgs> DataChanged;
		#endregion


		#region Public Properties
		public bool IncludeToArchive
		{
			get { return includeToArchive; }
			// Changing inclusion fires DataChanged so the view can switch to or from the exclude
			// icon.
			set { includeToArchive = value; FireDataChanged(); }
		}
		
		public bool Edited
		{
			get { return edited; }
		}
		
		public bool Renamed
		{
			get { return renamed; }
		}
		
		public bool AddedContentFile
		{
			get { return addedContentFile; }
		}
		
		public string BaseFolderName
		{
			get { return file.BaseFolderName; }
		}

		public long GSContentSize
		{
			get { return gsContentSize; }
		}

		public long LibraryPointer
		{
			get { return libraryPointer; }
		}

		public long UncompressedFileSize
		{
			get { return uncompressedFileSize; }
		}

		public long FileHeaderType
		{
			get { return fileHeaderChunkType; }
		}

		public long FileHeaderSize
		{
			get { return fileHeaderChunkSize; }
		}

		public string FileName
		{
			get { return fileName; }
		}

		public string FileNameAndPath
		{
			get { return fileNameAndPath; }
		}

		public string FilePath
		{
			get { return filePath; }
		}

		public string FileType
		{
			get { return fileType; }
			set { fileType = value; FireDataChanged(); }
		}
		
		public bool Extracted
		{
			get { return extracted; }
		}

		public string ExtractedFileName
		{
			get { return extractedFileName; }
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// A match on the stored path reports the entry with null text and skips the content scan.
		/// Otherwise only ".script" entries are scanned, and an entry not yet extracted is first
		/// extracted to the default temporary folder.
		/// </summary>
		public bool Search(string searchValue, EventHandler<GSSearchContentFileFoundEventArgs> searchContentFileFound)
		{
			bool found = false;
			
			if (this.fileNameAndPath.ToLower().Contains(searchValue.ToLower()))
			{
				if(searchContentFileFound != null)
					searchContentFileFound(this, new GSSearchContentFileFoundEventArgs(this.file, this, null));
				found = true;
			}
			else
			{
				string extension = Path.GetExtension(this.fileName).ToLower();
				switch(extension)
				{
					case ".script":
						if (!this.Extracted)
							this.Extract();
						found = SearchFileContent(searchValue, searchContentFileFound);
						break;
					default:
						break;
				}
			}
			
			return found;
		}
		
		/// <summary>
		/// The checks run in priority order. An added entry always shows the add icon, and
		/// exclusion outranks rename, edit and extracted.
		/// </summary>
		public int GetImageIndex()
		{
			if (AddedContentFile)
				return Constants.ICON_ADD;
			else if (!IncludeToArchive)
				return Constants.ICON_EXCLUDE;
			else if (this.renamed)
				return Constants.ICON_RENAME;
			else if (this.Edited)
				return Constants.ICON_EDIT;
			else if (this.Extracted)
				return Constants.ICON_EXPORTED;
			else
				return Constants.ICON_LOADED;
		}
		
		/// <summary>
		/// Stores the new name as given, without slash conversion, and derives the name and folder
		/// parts from it. originalFileName keeps the header's name.
		/// </summary>
		public void Rename(string fileName)
		{
			this.renamed = true;
			this.fileNameAndPath = fileName;
			if (!string.IsNullOrEmpty(fileNameAndPath))
				this.fileName = Path.GetFileName(fileNameAndPath);
			if (!string.IsNullOrEmpty(fileNameAndPath))
				this.filePath = Path.GetDirectoryName(fileNameAndPath);
			FireDataChanged();
		}
		
		/// <summary>
		/// Extraction must come before setting edited, because every Extract overload resets edited
		/// to false. The extracted file is then opened with whatever application the system
		/// associates with it.
		/// </summary>
		public void Edit()
		{
			if (!this.extracted)
				this.Extract();
			this.edited = true;
			// start the assigned application to edit the file
			System.Diagnostics.Process.Start(this.extractedFileName);
			FireDataChanged();
		}
		
		/// <summary>
		/// Defaults to an "Extract" folder under the settings' temporary path and recreates the
		/// entry's folder structure there.
		/// </summary>
		public string Extract()
		{
			return Extract(Path.Combine(Settings.GetTemporaryFilePath(), "Extract"), true);
		}
		
		/// <summary>
		/// With createSubFolders, the entry's stored folder is appended to the target. The result
		/// must stay inside folderPath, so a stored path such as "..\x\a.txt" under "C:\out"
		/// resolves to "C:\x\a.txt" and throws. The reader is then moved to the data offset. The
		/// temporary copy must be exactly gsContentSize bytes or the method throws. An existing
		/// destination file is replaced.
		/// </summary>
		public string Extract(string folderPath, bool createSubFolders)
		{
			if (!this.addedContentFile)
			{
				string outputPath = folderPath;
				if (!Directory.Exists(outputPath))
					Directory.CreateDirectory(outputPath);

				if (createSubFolders)
				{
					outputPath = Path.Combine(outputPath, this.FilePath);
					if (!IsInsideFolder(folderPath, Path.Combine(outputPath, this.fileName)))
					{
						throw new Exception(string.Format("The content file path {0} points outside of the folder {1}.", this.fileNameAndPath, folderPath));
					}
					if (!Directory.Exists(outputPath))
						Directory.CreateDirectory(outputPath);
				}
				gsFileDataReader.Position = this.libraryPointer;
				string tempFile = this.gsFileDataReader.WriteToTemporaryFile(this.gsContentSize);
				
				string fileName = Path.Combine(outputPath, this.fileName);
				
				// check file size
				FileInfo fi = new FileInfo(tempFile);
				if (fi.Length != this.gsContentSize)
				{
					throw new Exception(string.Format("Extraced file size {0} does not match the data size from the header {1}.", fi.Length, this.gsContentSize));
				}
				if (File.Exists(fileName))
					File.Delete(fileName);
				// A ZOutputStream built without a compression level inflates, so what is written
				// to disk is the unpacked data.
				using (FileStream fs = new FileStream(fileName, FileMode.Create))
				using (FileStream fsSource = new FileStream(tempFile, FileMode.Open))
				using (ZOutputStream zip = new ZOutputStream(fs))
				{
					FileHelper.CopyStream(fsSource, zip);
				}

				// the file is extracted..
				this.extracted = true;
				this.extractedFileName = fileName;
			}
			// This runs for added entries too, which return their local file unchanged.
			this.edited = false;
			FireDataChanged();
			return this.extractedFileName;
		}
		
		/// <summary>
		/// Same as the folder overload but writes to the exact path given. It creates no folders
		/// and does no containment check.
		/// </summary>
		public string Extract(string fileName)
		{
			if (!this.addedContentFile)
			{
				gsFileDataReader.Position = this.libraryPointer;
				string tempFile = this.gsFileDataReader.WriteToTemporaryFile(this.gsContentSize);
				
				// check file size
				FileInfo fi = new FileInfo(tempFile);
				if (fi.Length != this.gsContentSize)
				{
					throw new Exception(string.Format("Extraced file size {0} does not match the data size from the header {1}.", fi.Length, this.gsContentSize));
				}
				if (File.Exists(fileName))
					File.Delete(fileName);
				using (FileStream fs = new FileStream(fileName, FileMode.Create))
				using (FileStream fsSource = new FileStream(tempFile, FileMode.Open))
				using (ZOutputStream zip = new ZOutputStream(fs))
				{
					FileHelper.CopyStream(fsSource, zip);
				}

				// the file is extracted..
				this.extracted = true;
				this.extractedFileName = fileName;
			}
			this.edited = false;
			FireDataChanged();
			return this.extractedFileName;
		}
		#endregion
	}
}
