using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace GSFileLibrary
{
    /// <summary>
    /// List of possible content file types.
    /// </summary>
    public class GSConfiguration
    {
        /// <summary>
        /// Initialize an instance of <see cref="GSConfiguration"/> class.
        /// </summary>
        public GSConfiguration()
        {
            this.ContentChunkTypeList = new List<long>();
            this.ContentFileTypeList = new List<string>();
            Load();
        }
        
        private void Load()
        {
            // The file is looked up next to the executing assembly, not in the working directory.
            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Settings gsFileSettings = new Settings(Path.Combine(assemblyPath,"GSConfiguration.xml"));
            // Keys are numbered from 1. A count of 3 reads ContentChunkType_1 through
            // ContentChunkType_3.
            int contentChunkTypeCount = Convert.ToInt32(gsFileSettings.SettingsData["ContentChunkTypeCount"]);
            for (int i = 1; i <= contentChunkTypeCount; i++ ){
                // Values are parsed as Int32 and widened to long.
                this.ContentChunkTypeList.Add(Convert.ToInt32(gsFileSettings.SettingsData["ContentChunkType_" + i.ToString()]));
            }
            int contentFileTypeCount = Convert.ToInt32(gsFileSettings.SettingsData["ContentFileTypeCount"]);
            for (int i = 1; i <= contentFileTypeCount; i++ ){
                this.ContentFileTypeList.Add(gsFileSettings.SettingsData["ContentFileType_" + i.ToString()]);
            }
        }
        
        /// <summary>
        /// Gets the list of possible content chunk types.
        /// </summary>
        public List<long> ContentChunkTypeList { get; set; }
        
        /// <summary>
        /// Gets the list of possible content file types.
        /// </summary>
        public List<string> ContentFileTypeList { get; set; }
    }
}
