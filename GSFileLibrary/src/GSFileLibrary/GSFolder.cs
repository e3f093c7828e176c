using System.Collections.Generic;

namespace GSFileLibrary
{
    /// <summary>
    /// A folder of the GS-Riviera file with its content files and sub folders.
    /// </summary>
    public class GSFolder
    {
        private string name = null;
        private List<GSContentFile> contentFileList = null;
        private SortedList<string, GSFolder> subFolderList = null;

        /// <summary>
        /// Initialize an instance of <see cref="GSFolder"/> class.
        /// </summary>
        /// <param name="file">the GS-Riviera file that holds the folder.</param>
        /// <param name="name">name of the folder.</param>
        public GSFolder(GSFile file, string name)
        {
            this.name = name;
            this.contentFileList = new List<GSContentFile>();
            // Sub folders are kept sorted by their name.
            this.subFolderList = new SortedList<string, GSFolder>();
        }

        /// <summary>
        /// Get the list of content files in the folder.
        /// </summary>
        public List<GSContentFile> ContentFileList
        {
            get { return contentFileList; }
        }

        /// <summary>
        /// Get the sub folders by their names.
        /// </summary>
        public SortedList<string, GSFolder> SubFolderList
        {
            get { return subFolderList; }
        }

        /// <summary>
        /// Search the value in the folder name.
        /// </summary>
        /// <param name="searchValue">text to search, the case is ignored.</param>
        /// <returns>true when the folder name holds the text.</returns>
        public bool Search(string searchValue)
        {
            // Both sides are lower-cased so the match ignores case. An empty search value matches
            // every folder, and a null one throws.
            return this.name.ToLower().Contains(searchValue.ToLower());
        }
    }
}
