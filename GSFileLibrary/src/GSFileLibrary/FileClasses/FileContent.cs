using System;
using System.IO;
using System.Collections.Generic;

namespace GSFileLibrary.FileClasses
{
    /// <summary>
    /// File content from and text container
    /// </summary>
    public class FileContent
    {
        private string fileName;
        
        /// <summary>
        /// Initialize an instance of <see cref="FileContent"/> class.
        /// </summary>
        public FileContent(string fileName)
        {
            this.fileName = fileName;
            LineData = new List<string>();
            // Reading happens during construction, so an unreadable file makes the constructor
            // throw.
            Load();
        }
        
        /// <summary>
        /// Load the file.
        /// </summary>
        public void Load()
        {
            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (StreamReader streamReader = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), System.Text.Encoding.Default)) {
                while (!streamReader.EndOfStream) {
                    // Lines are appended without clearing LineData, so each further Load call adds
                    // the lines again.
                    LineData.Add(streamReader.ReadLine());
                }
            }
        }
        
        /// <summary>
        /// Search for a line 
        /// </summary>
        /// <param name="searchLineData"><see cref="string"/> containing the data of the line to search.</param>
        /// <returns></returns>
        public int SearchLine(string searchLineData)
        {
            string lowerSearchLineData = searchLineData.ToLower();
            int returnLineNumber = 0;
            for (int i = 0; i < LineData.Count; i++) {
                string lineContent = LineData[i];
                if (lineContent.ToLower() == lowerSearchLineData) {
                    // Stores the 1-based number of the first case-insensitive match, e.g. index 0
                    // gives 1; 0 means not found.
                    returnLineNumber = i + 1;
                    break;
                }
            }
            return returnLineNumber;
        }
        
        /// <summary>
        /// Gets or sets the line data.
        /// </summary>
        public List<string> LineData { get; set; }

        /// <summary>
        /// Gets the filename
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }
    }
}
