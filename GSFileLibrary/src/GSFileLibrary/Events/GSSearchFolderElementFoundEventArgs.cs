/*
 * Carries one search hit on a folder: the archive that was searched and the folder whose name
 * matched. The constructor fills both properties, and both stay settable afterwards.
 */
using System;

namespace GSFileLibrary.Events
{
    #region GSSearchFolderElementFoundEventArgs Class
    public class GSSearchFolderElementFoundEventArgs : EventArgs
    {
        #region Constructor and Destructor handling
        public GSSearchFolderElementFoundEventArgs(GSFile file, GSFolder folder)
        {
            this.File = file;
            this.Folder = folder;
        }
        #endregion

        #region Properties
        public GSFile File
        {
            get;
            set;
        }

        public GSFolder Folder
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
}
