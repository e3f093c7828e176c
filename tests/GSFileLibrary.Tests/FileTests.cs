/*
 * Checks that Settings writes each value through to its XML file, and that FileContent finds lines
 * by their text.
 */
using System.IO;
using GSFileLibrary.FileClasses;
using Xunit;

namespace GSFileLibrary.Tests
{
    public class FileTests
    {
        [Fact]
        public void SettingsSetValueIsLoadedAgain()
        {
            string fileName = Path.Combine(TestFiles.NewFolder(), "Settings.xml");
            Settings settings = new Settings(fileName);
            settings.SetValue("LastImportedFile", @"C:\mods\old.dds");
            // The second value for the same key replaces the first, and a new Settings on the same
            // file reads both keys back without any save call.
            settings.SetValue("LastImportedFile", @"C:\mods\bus.dds");
            settings.SetValue("Other", "1");
            Settings loaded = new Settings(fileName);
            Assert.Equal(@"C:\mods\bus.dds", loaded.SettingsData["LastImportedFile"]);
            Assert.Equal("1", loaded.SettingsData["Other"]);
        }

        [Fact]
        public void FileContentSearchLineFindsTheLineNumber()
        {
            FileContent fileContent = new FileContent(TestFiles.WriteFile(TestFiles.NewFolder(), "bus.script", "Name = Bus\nMaxSpeed = 80\n"));
            Assert.Equal(2, fileContent.SearchLine("maxspeed = 80"));
            // Line numbers count from 1, the match ignores case, and 0 means that no line matched.
            Assert.Equal(0, fileContent.SearchLine("MaxSpeed"));
        }
    }
}
