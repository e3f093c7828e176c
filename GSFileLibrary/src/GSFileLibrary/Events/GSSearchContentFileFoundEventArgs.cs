/*
 * Describes one search hit: the GSFile searched, the matching content file inside it and a preview
 * text, all settable after construction.
 */
using System;

namespace GSFileLibrary.Events
{
    #region GSSearchContentFileFoundEventArgs Class
    public class GSSearchContentFileFoundEventArgs : EventArgs
    {
        #region Constructor and Destructor handling
        /// <summary>
        /// Arguments are stored as given; null is not rejected.
        /// </summary>
        public GSSearchContentFileFoundEventArgs(GSFile file, GSContentFile contentFile, String preview)
        {
            this.File = file;
            this.Preview = preview;
            this.ContentFile = contentFile;
        }
        #endregion

        #region Properties
        public GSFile File
        {
            get;
            set;
        }

        public String Preview
        {
            get;
            set;
        }

        public GSContentFile ContentFile
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
}
