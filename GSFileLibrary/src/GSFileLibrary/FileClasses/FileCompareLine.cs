namespace GSFileLibrary.FileClasses
{
    /// <summary>
    /// Compare line class for comparing files.
    /// </summary>
    public class FileCompareLine
    {
        
        /// <summary>
        /// Initialize an instance of <see cref="FileCompareLine"/> class.
        /// </summary>
        public FileCompareLine(bool firstFile, string fileName, string lineContent, int lineNumber, int matchingLineNumber)
        {
            FirstFile = firstFile;
            FileName = fileName;
            LineContent = lineContent;
            LineNumber = lineNumber;
            MatchingLineNumber = matchingLineNumber;
            if (lineNumber == matchingLineNumber) SameLineNumber = true;
            // Any number above 0 counts as a match; 0, which SearchLine returns when nothing
            // matches, leaves LineFound false.
            if (MatchingLineNumber > 0) LineFound = true;
        }
        
        /// <summary>
        /// Gets or sets wether the line is from the first file.
        /// </summary>
        public bool FirstFile { get; set; }
        
        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        public string FileName { get; set; }
        
        /// <summary>
        /// Gets or sets the string content of the line.
        /// </summary>
        public string LineContent { get; set; }
        
        /// <summary>
        /// Gets or sets a boolean value wether there is a matching line in the other file.
        /// </summary>
        public bool LineFound { get; set; }
        
        /// <summary>
        /// Gets or sets a boolean value wether the line is found on the same line number in the file.
        /// </summary>
        public bool SameLineNumber { get; set; }
        
        /// <summary>
        /// Gets or sets the line number.
        /// </summary>
        public int LineNumber { get; set; }
        
        /// <summary>
        /// Gets or sets the matching line-number of the other line.
        /// </summary>
        public int MatchingLineNumber { get; set; }
    }
}
