using System;

namespace GSFileLibrary.Events
{
    /// <summary>
    /// Event arguments for the selected file changed event.
    /// </summary>
    public class GSSelectedFileChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initialize an instance of <see cref="GSSelectedFileChangedEventArgs"/> class.
        /// </summary>
        public GSSelectedFileChangedEventArgs(GSFile file) 
        {
            // The file is kept as passed in, so a null file reaches handlers as null.
            this.File = file;
        }
        
        /// <summary>
        /// Get the currently selected GS-Riviera file.
        /// </summary>
        public GSFile File { get; set; }
    }
}
