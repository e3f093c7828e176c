/*
 * Manages the set of open GS archives for an editing session, keyed by file name in a sorted list.
 * Opening, saving and extracting all share one ProgressForm: it is shown for the operation and
 * hidden on failure before the exception is rethrown. Search subscribes to each archive's found
 * events only while that archive is searched and forwards them. Chunk types the user chose per
 * extension are remembered in memory for reuse. Dispose closes every archive.
 */
using System;
using System.Collections.Generic;

using GSFileLibrary.Events;
using System.IO;
using System.Windows.Forms;

namespace GSFileLibrary
{
	public class GSFileProject : IDisposable
	{
		private ProgressForm progressForm;
		/// <summary>
		/// Maps a lowercased extension to the chunk type the user agreed to reuse, and lasts only
		/// as long as this object.
		/// </summary>
		private Dictionary<string, string> tempFileTypeMatchingList;
		
		#region Constructors
		public GSFileProject()
		{
			FileList = new SortedList<string, GSFile>();
			progressForm = new ProgressForm();
			tempFileTypeMatchingList = new Dictionary<string, string>();
		}
		#endregion
		
		#region Private Event Callbacks
		private void file_SearchFolderElementFound(object sender, GSSearchFolderElementFoundEventArgs e)
		{
			if (this.SearchFolderElementFound != null)
				this.SearchFolderElementFound(sender, e);
		}

		private void file_SearchContentFileFound(object sender, GSSearchContentFileFoundEventArgs e)
		{
			if (this.SearchContentFileFound != null)
				this.SearchContentFileFound(sender, e);
		}
		#endregion

		#region Public Events
		public event EventHandler<GSSearchContentFileFoundEventArgs> SearchContentFileFound;
		public event EventHandler<GSSearchFolderElementFoundEventArgs> SearchFolderElementFound;
		#endregion
		
		#region Public Properties
		public SortedList<string, GSFile> FileList { get; set; }
		public string FileName { get; set; }
		/// <summary>
		/// Sums the content entries across all open archives.
		/// </summary>
		public int CountOfFiles
		{
			get
			{
				int count = 0;
				foreach (GSFile file in FileList.Values)
				{
					count += file.ContentFileList.Count;
				}
				return count;
			}
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// ".dds" always maps to "DDS". Other extensions use a remembered answer, or else ask
		/// through a dialog and offer to remember the choice. Cancelling the dialog gives "UNKNOWN"
		/// and stores nothing.
		/// </summary>
		public string GetTypeForFile(string fileName)
		{
			string extension = Path.GetExtension(fileName).ToLower();
			GetContentTypeForm typeForm;

			switch (extension)
			{
				case ".dds":
					return "DDS";
				default:
					if (tempFileTypeMatchingList.ContainsKey(extension))
					{
						return tempFileTypeMatchingList[extension];
					}
					else
					{
						typeForm = new GetContentTypeForm(fileName);
						if (typeForm.ShowDialog() == DialogResult.OK)
						{
							if(MessageBox.Show("Do you want to set the chunk type \"" + typeForm.ChunkType + "\" for all files with the extension \"" + extension + "\"?", "Set file type for all", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
							{
								tempFileTypeMatchingList.Add(extension, typeForm.ChunkType);
							}
							return typeForm.ChunkType;
						}
						else
							return "UNKNOWN";
					}
			}
		}
		
		/// <summary>
		/// Removing with a new delegate instance works because delegates are compared by target and
		/// method. Events are forwarded with the archive's own sender.
		/// </summary>
		public void Search(string searchValue)
		{
			foreach (GSFile file in FileList.Values)
			{
				file.SearchContentFileFound += new EventHandler<GSSearchContentFileFoundEventArgs>(file_SearchContentFileFound);
				file.SearchFolderElementFound += new EventHandler<GSSearchFolderElementFoundEventArgs>(file_SearchFolderElementFound);
				file.Search(searchValue);
				file.SearchContentFileFound -= new EventHandler<GSSearchContentFileFoundEventArgs>(file_SearchContentFileFound);
				file.SearchFolderElementFound -= new EventHandler<GSSearchFolderElementFoundEventArgs>(file_SearchFolderElementFound);
			}
		}
		
		/// <summary>
		/// Every archive is closed before the list is emptied.
		/// </summary>
		public void Close()
		{
			foreach (GSFile file in FileList.Values)
			{
				file.Close();
			}
			FileList.Clear();
		}
		
		public void Extract(GSFile file, string folderPath)
		{
			progressForm.Show();
			try
			{
				file.Extract(progressForm, folderPath);
			}
			catch (Exception)
			{
				progressForm.Hide();
				throw;
			}
			progressForm.Hide();
			MessageBox.Show(string.Format("Extracting of {0} files finished.", file.ContentFileList.Count), "Extracting has finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		/// <summary>
		/// Saving under the archive's own name writes it in place, then drops and reopens it, so
		/// the list holds a freshly read GSFile rather than the object passed in. Save As asks
		/// before replacing an existing file. Declining the prompt saves nothing.
		/// </summary>
		public void Save(GSFile file, string fileName)
		{
			progressForm.Show();
			try
			{
				if (fileName == file.FileName)
				{
					// Save and reopen file
					file.SaveWithProgress(progressForm);
					this.FileList.Remove(file.FileName);
					this.OpenFile(file.FileName);
				}
				else
				{
					// Save As .. 
					if (File.Exists(fileName))
					{
						if(MessageBox.Show(string.Format("Are you sure you want to overwrite the file {0}?{1}This action can't be undone.", fileName, Environment.NewLine), "Overwrite existing file?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
						{
							File.Delete(fileName);
							file.SaveWithProgress(fileName, progressForm);
							MessageBox.Show("Saving was successfull.", "Saving finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
					else
					{
						file.SaveWithProgress(fileName, progressForm);
						MessageBox.Show("Saving was successfull", "Saving finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			catch (Exception)
			{
				progressForm.Hide();
				throw;
			}
			progressForm.Hide();
		}
		
		/// <summary>
		/// Returns null without showing progress when the path does not exist. SortedList.Add
		/// throws if an archive with the same FileName is already listed, and that exception is
		/// rethrown after the form is hidden.
		/// </summary>
		public GSFile OpenFile(string fileName)
		{
			GSFile file = null;
			if (File.Exists(fileName))
			{
				progressForm.Show();
				try
				{
					progressForm.MainInit(2, "Loading new file");
					file = new GSFile(fileName);
					progressForm.MainProgress(2, "Opening new file");
					file.Open(progressForm);
					FileList.Add(file.FileName, file);
				}
				catch (Exception)
				{
					progressForm.Hide();
					throw;
				}
				progressForm.Hide();
			}
			return file;
		}
		
		/// <summary>
		/// Every new archive uses the same fixed name, so a second one cannot be added while the
		/// first is still in the list.
		/// </summary>
		public GSFile NewFile()
		{
			GSFile file = new GSFile("~NewGSfile.gs");
			FileList.Add(file.FileName, file);
			return file;
		}
		
		/// <summary>
		/// The name check ignores case, unlike the list's own key lookup.
		/// </summary>
		public bool IsFileOpened(string fileName)
		{
			foreach (GSFile file in this.FileList.Values)
			{
				if (file.FileName.ToLower() == fileName.ToLower())
				{
					return true;
				}
			}
			return false;
		}
		#endregion
		
		#region Public Methods - unused
		public void Load(ProgressHandlerInf progressHandler)
		{
		}
		
		public void Save(ProgressHandlerInf progressHandler)
		{
		}
		#endregion
		
		#region IDisposable Methods
		/// <summary>
		/// Closes all archives. The progress form is not touched.
		/// </summary>
		public void Dispose()
		{
			Close();
		}
		#endregion

	}
}
