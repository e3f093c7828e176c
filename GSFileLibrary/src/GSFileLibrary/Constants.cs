using System.Windows.Forms;

namespace GSFileLibrary
{
    /// <summary>
    /// Some contants used in GS-Riviera.
    /// </summary>
    public abstract class Constants
    {
        /// <summary>
        /// Default buffer size used by methods which manipulate bytestreams.
        /// </summary>
        public const int BUFFER_SIZE = 102400;
        
        
        /// <summary>
        /// Default size of a new content file header (includes the type-id and header-id and size field).
        /// </summary>
        public const long CONTENTHEADER_SIZE = 144;

        /// <summary>
        /// index for the icon loaded in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_LOADED = 0;
        /// <summary>
        /// index for the icon exported in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_EXPORTED = 1;
        /// <summary>
        /// index for the icon information in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_INFORMATION = 2;
        /// <summary>
        /// index for the icon failed in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_FAILED = 3;
        /// <summary>
        /// index for the icon edit in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_EDIT = 4;
        /// <summary>
        /// index for the icon rename in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_RENAME = 5;
        /// <summary>
        /// index for the icon exclude in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_EXCLUDE = 6;
        /// <summary>
        /// index for the icon add in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_ADD = 7;
        /// <summary>
        /// index for the icon folder in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_FOLDER = 8;
        
        /// <summary>
        /// index for the icon file in the <see cref="ImageList"/>
        /// </summary>
        public const int ICON_FILE = 10;

    }
}
