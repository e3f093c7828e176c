using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GSFileLibrary;
using Xunit;

// the library shares its temporary files (Settings.GetTemporaryFilePath), so the tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GSFileLibrary.Tests
{
    /// <summary>
    /// Folders and archives that the tests make.
    /// </summary>
    internal static class TestFiles
    {
        public static string NewFolder()
        {
            // Every call gets a folder with a GUID name under the temp path, so no two tests share
            // files.
            string folder = Path.Combine(Path.GetTempPath(), "GSFileTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string WriteFile(string folder, string name, string text)
        {
            string fileName = Path.Combine(folder, name);
            File.WriteAllText(fileName, text);
            return fileName;
        }

        /// <summary>
        /// Creates an archive with GSFileCreator from pairs of content file name and text.
        /// </summary>
        public static string CreateArchiveAt(string archiveName, params string[] nameAndText)
        {
            string folder = NewFolder();
            using (GSFileCreator gsFileCreator = new GSFileCreator(archiveName))
            {
                // Tests read these back as BaseFolderName and FootNote.
                gsFileCreator.BasePath = "objects";
                gsFileCreator.FootNote = "made by the tests";
                // Even indexes hold the name inside the archive and odd indexes its text. Each
                // text gets its own local file named by index, so equal texts never clash.
                for (int i = 0; i < nameAndText.Length; i += 2)
                {
                    gsFileCreator.AddFile(WriteFile(folder, "local" + i, nameAndText[i + 1]), nameAndText[i], "SCRI");
                }
                gsFileCreator.Create(null);
                gsFileCreator.Close();
            }
            return archiveName;
        }

        public static string CreateArchive(params string[] nameAndText)
        {
            return CreateArchiveAt(Path.Combine(NewFolder(), "objects.gs"), nameAndText);
        }
    }

    /// <summary>
    /// Answers the modal dialogs that a call opens, one step a dialog, from a timer that ticks inside their modal
    /// loops; a dialog beyond the steps is closed, so that no test waits for a person.
    /// </summary>
    internal sealed class DialogAnswers : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, and a modal dialog's message loop keeps it
        /// ticking while ShowDialog blocks.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly Queue<Action<Form>> steps;
        private Form answered;

        public DialogAnswers(params Action<Form>[] steps)
        {
            this.steps = new Queue<Action<Form>>(steps);
            this.timer.Tick += this.Tick;
            this.timer.Start();
        }

        /// <summary>
        /// The titles of the dialogs answered, in their order.
        /// </summary>
        public List<string> Titles { get; } = new List<string>();

        public static Control Find(Form form, string name)
        {
            // Searches nested controls too; Single throws unless exactly one control has that
            // name.
            return form.Controls.Find(name, true).Single();
        }

        public void Dispose()
        {
            // Stops the ticks, so any dialog opened after disposal is left unanswered.
            this.timer.Dispose();
        }

        private void Tick(object sender, EventArgs e)
        {
            // The last visible modal form in OpenForms is the one on top. The dialog already
            // answered is skipped, so each dialog gets only one step even when it stays open
            // across ticks.
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && form.Visible);
            if (dialog == null || dialog == this.answered)
            {
                return;
            }
            this.answered = dialog;
            this.Titles.Add(dialog.Text);
            // the step runs from the dialog's message loop, so that the timer ticks on in a dialog that it opens
            Action<Form> step = this.steps.Count > 0 ? this.steps.Dequeue() : (Action<Form>)(form => form.Close());
            dialog.BeginInvoke(step, dialog);
        }
    }
}
