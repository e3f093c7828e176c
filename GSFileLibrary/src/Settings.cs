/*
 * Keeps string settings in a dictionary and persists them as an XML file. Either constructor picks
 * the file, a given name or Settings.xml under the per-user application data folder, and loads it
 * at once. Every SetValue rewrites the whole file, so a change is on disk immediately. The static
 * helpers compute their folders once per process and recreate them on any call that finds them
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

namespace GSFileLibrary
{

    #region Settings Class

    public class Settings
    {

        #region Constructor and Destructor handling

        /// <summary>
        /// Only records the directory of the given name; unlike the default constructor, it does
        /// not create it.
        /// </summary>
        public Settings(String settingsFileName)
        {
            this.currentSettingsFilePath = Path.GetDirectoryName(settingsFileName);
            this.currentSettingsFileName = settingsFileName;
            this.settingsData = new Dictionary<String, String>();
            this.Load();
        }

        public Settings()
        {
            this.currentSettingsFilePath = GetSettingsFilePath();
            this.currentSettingsFileName = Path.Combine(this.currentSettingsFilePath, "Settings.xml");
            this.settingsData = new Dictionary<String, String>();
            this.Load();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the live dictionary, so changes made through it stay in memory and reach the
        /// file only with the next Save or SetValue.
        /// </summary>
        public Dictionary<String, String> SettingsData
        {
            get { return settingsData; }
        }

        #endregion

        #region Class functions

        // Return the settings file path
        public static String GetSettingsFilePath()
        {
            // The path is cached in a static field on the first call; the existence check below
            // still runs every time, so a deleted folder is recreated.
            if (Settings.settingsFilePath == null)
            {
                Settings.settingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                Settings.settingsFilePath = Path.Combine(Settings.settingsFilePath, "GSFile");
            }
            if (!Directory.Exists(Settings.settingsFilePath))
            {
                Directory.CreateDirectory(Settings.settingsFilePath);
            }
            return Settings.settingsFilePath;
        }

        // Return the temporary file path
        public static String GetTemporaryFilePath()
        {
            if (Settings.temporaryFilePath == null)
            {
                // Same caching as the settings path, but under the system temp folder;
                // GSFileDataReader places its extraction file here.
                Settings.temporaryFilePath = Path.GetTempPath();
                Settings.temporaryFilePath = Path.Combine(Settings.temporaryFilePath, "GSFile");
            }
            if (!Directory.Exists(Settings.temporaryFilePath))
            {
                Directory.CreateDirectory(Settings.temporaryFilePath);
            }
            return Settings.temporaryFilePath;
        }

        #endregion

        #region Functions

        // Set and store a value
        public void SetValue(String settingsName, String settingsValue)
        {
            // Overwrites an existing key instead of adding it, so repeated calls keep a single
            // entry.
            if (this.settingsData.ContainsKey(settingsName))
            {
                this.settingsData[settingsName] = settingsValue;
            }
            else
            {
                this.settingsData.Add(settingsName, settingsValue);
            }
            // Save settings data into xml file
            this.Save();
        }


        // Load all settings data from file
        public void Load()
        {
            // A missing file leaves the dictionary as it is, so a first run starts with no
            // settings.
            if (File.Exists(this.currentSettingsFileName))
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(this.currentSettingsFileName);

                // Expects a root element named Settings; without it xmlNode is null and
                // SelectNodes throws NullReferenceException.
                XmlNode xmlNode = xmlDocument.SelectSingleNode("Settings");
                XmlNodeList xmlNodeList = xmlNode.SelectNodes("SettingsValue");
                // as long there are values
                foreach (XmlNode node in xmlNodeList)
                {
                    // Add throws ArgumentException on a Name already present, whether from a
                    // duplicate element or from calling Load again on filled data; a SettingsValue
                    // without a Name attribute throws NullReferenceException.
                    this.settingsData.Add(node.Attributes["Name"].Value, node.InnerText);
                }
            }
        }

        // save all settings data to file
        public void Save()
        {
            // delete settings file if exists
            if (File.Exists(this.currentSettingsFileName))
            {
                File.Delete(this.currentSettingsFileName);
            }
            // create new settings file
            XmlTextWriter xmlWriter = new XmlTextWriter(this.currentSettingsFileName, Encoding.Default);
            // Disposing the writer closes the file even if writing throws.
            using (xmlWriter)
            {
                xmlWriter.Indentation = 2;
                xmlWriter.IndentChar = ' ';
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteStartDocument();
                // The file takes the form <Settings Version="1.0"><SettingsValue
                // Name="LastImportedFile">C:\a.txt</SettingsValue></Settings>, which is the shape
                // Load reads back.
                xmlWriter.WriteStartElement("Settings");
                xmlWriter.WriteAttributeString("Version", "1.0");
                foreach (KeyValuePair<String, String> pair in this.settingsData)
                {
                    xmlWriter.WriteStartElement("SettingsValue");
                    xmlWriter.WriteAttributeString("Name", pair.Key);
                    xmlWriter.WriteString(pair.Value);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
            }
        }
        #endregion

        #region Private Variables

        // Temporary and settings file paths
        private static String temporaryFilePath = null;
        /// <summary>
        /// Shared by all instances; null until the first call to the matching getter.
        /// </summary>
        private static String settingsFilePath = null;

        private String currentSettingsFilePath;
        private String currentSettingsFileName;
        private Dictionary<String, String> settingsData;

        #endregion
    }
    #endregion
}
