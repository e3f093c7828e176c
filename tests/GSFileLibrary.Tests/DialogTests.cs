/*
 * Drives the add-content dialog through scripted answers, one handler for each dialog that opens,
 * in order. The first submit leaves the local file empty, so the form refuses with a message box.
 * After that box is closed, the second submit adds the file. The archive is then saved and
 * reopened to confirm the new file's name, type and header type.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GSFileLibrary.Tests
{
    public class DialogTests
    {
        [Fact]
        public void AddNewContentDialogChecksItsFieldsThenAddsTheFile()
        {
            string archive = TestFiles.CreateArchive("readme.txt", "hello");
            string folder = TestFiles.NewFolder();
            string localFile = TestFiles.WriteFile(folder, "new.dds", "new data");
            string saved = Path.Combine(folder, "saved.gs");
            List<object> listed = new List<object>();
            // -1 shows that the refusal handler never ran; otherwise it holds the list count seen
            // while the message box is open.
            int countWhileRefused = -1;
            using (GSFile gsFile = new GSFile(archive))
            {
                gsFile.Open();
                using (AddNewContentForm form = new AddNewContentForm(new Settings(Path.Combine(folder, "Settings.xml")), gsFile))
                using (DialogAnswers answers = new DialogAnswers(
                    dialog =>
                    {
                        // Collects the choices both combo boxes offer, which the assert below
                        // expects to be one header type and one file type.
                        listed.AddRange(((ComboBox)DialogAnswers.Find(dialog, "comboBoxChunkType")).Items.Cast<object>());
                        listed.AddRange(((ComboBox)DialogAnswers.Find(dialog, "comboBoxFileType")).Items.Cast<object>());
                        DialogAnswers.Find(dialog, "textBoxFileNameAndPath").Text = @"textures\new.dds";
                        ((Button)DialogAnswers.Find(dialog, "buttonOk")).PerformClick();
                    },
                    dialog =>
                    {
                        // The archive still has its single original entry here, so a refused
                        // submit adds nothing.
                        countWhileRefused = gsFile.ContentFileList.Count;
                        dialog.Close();
                    },
                    dialog =>
                    {
                        DialogAnswers.Find(dialog, "textBoxLocalFile").Text = localFile;
                        ((Button)DialogAnswers.Find(dialog, "buttonOk")).PerformClick();
                    }))
                {
                    // ShowDialog returns only after the form closes, so all three answers have run
                    // before the titles are checked.
                    Assert.Equal(DialogResult.OK, form.ShowDialog());
                    Assert.Equal(new[] { "Add new content...", "Not all data are set or valid", "Add new content..." }, answers.Titles);
                }
                Assert.Equal(new object[] { 17956864L, "DDS" }, listed);
                Assert.Equal(1, countWhileRefused);
                GSContentFile added = gsFile.ContentFileList.Last();
                Assert.Equal(@"textures\new.dds", added.FileNameAndPath);
                Assert.Contains(added, gsFile.RootFolder.ContentFileList);
                gsFile.Save(saved);
            }
            using (GSFile gsFile = new GSFile(saved))
            {
                gsFile.Open();
                GSContentFile added = gsFile.ContentFileList.Last();
                // The header type offered by the dialog is written to the archive and read back
                // unchanged.
                Assert.Equal(new object[] { @"textures\new.dds", "DDS", 17956864L }, new object[] { added.FileNameAndPath, added.FileType, added.FileHeaderType });
                Assert.Equal("new data", File.ReadAllText(added.Extract(Path.Combine(folder, "extracted.dds"))));
            }
        }
    }
}
