/*
 * Drives GSFileProject through opening, searching, extracting, saving and closing archives that
 * TestFiles builds. Search reports its hits only through events, so the handlers are attached
 * first. Calls that open modal dialogs run inside a DialogAnswers scope, because otherwise the
 * test would hang.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GSFileLibrary.Events;
using Xunit;

namespace GSFileLibrary.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void ProjectOpensSearchesAndClosesArchives()
        {
            string first = TestFiles.CreateArchive(@"vehicles\bus.script", "Name = Bus", "readme.txt", "hello");
            string second = TestFiles.CreateArchive(@"vehicles\tram.script", "Name = Tram");
            using (GSFileProject project = new GSFileProject())
            {
                // A path that does not exist gives null, not an exception.
                Assert.Null(project.OpenFile(Path.Combine(TestFiles.NewFolder(), "missing.gs")));
                GSFile gsFile = project.OpenFile(first);
                project.OpenFile(second);
                // CountOfFiles sums the content files of all open archives: 2 in the first plus 1
                // in the second makes 3.
                Assert.Equal(3, project.CountOfFiles);
                // The upper-cased path is still found, so the path comparison ignores case.
                Assert.True(project.IsFileOpened(first.ToUpper()));
                Assert.False(project.IsFileOpened("other.gs"));

                List<GSSearchContentFileFoundEventArgs> found = new List<GSSearchContentFileFoundEventArgs>();
                List<GSSearchFolderElementFoundEventArgs> folders = new List<GSSearchFolderElementFoundEventArgs>();
                project.SearchContentFileFound += (sender, e) => found.Add(e);
                project.SearchFolderElementFound += (sender, e) => folders.Add(e);
                project.Search("name =");
                // Only the two scripts match, and their text reads "Name = ...", so the search
                // ignores case. The names are sorted because event order is not asserted.
                Assert.Equal(new[] { @"vehicles\bus.script", @"vehicles\tram.script" }, found.Select(e => e.ContentFile.FileNameAndPath).OrderBy(n => n));
                project.Search("root");
                Assert.Equal(2, folders.Count);
                Assert.Contains(folders, e => e.File == gsFile && e.Folder == gsFile.RootFolder);

                project.Close();
                Assert.Equal(0, project.CountOfFiles);
                // Close drops every archive, so both the count and the opened check reset.
                Assert.False(project.IsFileOpened(first));
            }
        }

        [Fact]
        public void ProjectExtractsAndSavesWithItsMessages()
        {
            string archive = TestFiles.CreateArchive(@"vehicles\bus.script", "Name = Bus");
            string folder = TestFiles.NewFolder();
            string saved = Path.Combine(folder, "saved.gs");
            using (GSFileProject project = new GSFileProject())
            using (DialogAnswers answers = new DialogAnswers(dialog => dialog.Close(), dialog => dialog.Close()))
            {
                GSFile gsFile = project.OpenFile(archive);
                project.Extract(gsFile, folder);
                project.Save(gsFile, saved);
                // Each call ends with one message box, which is closed. The recorded titles show
                // that the extract message comes before the save message.
                Assert.Equal(new[] { "Extracting has finished", "Saving finished" }, answers.Titles);
            }
            // Extract writes the script at its inner path under the target folder.
            Assert.Equal("Name = Bus", File.ReadAllText(Path.Combine(folder, @"vehicles\bus.script")));
            using (GSFile gsFile = new GSFile(saved))
            {
                gsFile.Open();
                Assert.Equal(@"vehicles\bus.script", gsFile.ContentFileList.Single().FileNameAndPath);
            }
        }

        [Fact]
        public void GetTypeForFileAsksForTheTypeAndCanRememberIt()
        {
            using (GSFileProject project = new GSFileProject())
            {
                // A .DDS name gets its type without a dialog. No DialogAnswers is active here, so
                // a dialog would block the test.
                Assert.Equal("DDS", project.GetTypeForFile(@"textures\bus.DDS"));
                using (DialogAnswers answers = new DialogAnswers(
                    dialog => { DialogAnswers.Find(dialog, "comboBoxFileType").Text = "SCRI"; dialog.DialogResult = DialogResult.OK; },
                    dialog => dialog.DialogResult = DialogResult.Yes))
                {
                    Assert.Equal("SCRI", project.GetTypeForFile(@"vehicles\bus.script"));
                    // Answering Yes to "Set file type for all" lets the second .script resolve
                    // without a dialog, as only two titles are recorded.
                    Assert.Equal("SCRI", project.GetTypeForFile(@"vehicles\tram.script"));
                    Assert.Equal(new[] { "Content file type", "Set file type for all" }, answers.Titles);
                }
                using (new DialogAnswers(dialog => dialog.DialogResult = DialogResult.Cancel))
                {
                    // Cancelling the type dialog yields UNKNOWN.
                    Assert.Equal("UNKNOWN", project.GetTypeForFile("readme.txt"));
                }
            }
        }
    }
}
