/*
 * Carries the folder that became selected to handlers of a folder selection change.
 */
using System;

namespace GSFileLibrary.Events
{
    public class GSSelectedFolderChangedEventArgs : EventArgs
    {
        public GSSelectedFolderChangedEventArgs(GSFolder folder)
        {
            this.Folder = folder;
        }

        public GSFolder Folder
        {
            get;
            set;
        }

    }
}
