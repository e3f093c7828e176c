/*
 * Tests archives end to end. Each test builds an archive with the TestFiles helpers, opens it
 * through GSFile, and checks names, types, the folder tree, extracted bytes, saved changes, search
 * events and refused input. Archives written by Save are reopened as fresh GSFile instances, so
 * the checks read what reached disk and not in-memory state. A test that changes the process-wide
 * current directory restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GSFileLibrary.Events;
using Xunit;

namespace GSFileLibrary.Tests
{
    public class ArchiveTests
    {
        /// <summary>
        /// Open is a separate step after construction. The broken-archive test relies on this,
        /// since it expects the exception from Open and not from the constructor.
        /// </summary>
        private static GSFile Open(string archive)
        {
            GSFile gsFile = new GSFile(archive);
            gsFile.Open();
            return gsFile;
        }

        /// <summary>
        /// Extracts into a new folder on each call so that repeated extractions in one test never
        /// collide. Returns the text of the path that Extract gives back.
        /// </summary>
        private static string ExtractText(GSContentFile gsContentFile)
        {
            return File.ReadAllText(gsContentFile.Extract(Path.Combine(TestFiles.NewFolder(), "extracted")));
        }

        [Fact]
        public void CreatedArchiveOpensAndExtractsTheSameBytes()
        {
            // A long text gives the compressed data some size, and the umlaut name checks that
            // non-ASCII names survive the round trip.
            string text = string.Join(Environment.NewLine, Enumerable.Range(0, 20000).Select(i => "Line " + i));
            // The arguments alternate resource name and content; the backslash path puts the
            // script under nested folders.
            string archive = TestFiles.CreateArchive(@"vehicles\bus\bus.script", text, "readme.txt", "hello", "grüße.txt", "umlaut");
            string folder = TestFiles.NewFolder();
            using (GSFile gsFile = Open(archive))
            {
                Assert.Equal("objects", gsFile.BaseFolderName);
                Assert.Equal("made by the tests", gsFile.FootNote);
                // Content files keep the order in which they were added.
                Assert.Equal(new[] { @"vehicles\bus\bus.script", "readme.txt", "grüße.txt" }, gsFile.ContentFileList.Select(c => c.FileNameAndPath));
                // The nested script also sits in the root folder's own list, next to the other
                // two.
                Assert.Equal(gsFile.ContentFileList, gsFile.RootFolder.ContentFileList);
                // a second Open rebuilds the folder tree
                gsFile.Open();
                // Equality after the second Open shows that reopening did not add the files to the
                // root list a second time.
                Assert.Equal(gsFile.ContentFileList, gsFile.RootFolder.ContentFileList);
                Assert.Equal("SCRI", gsFile.ContentFileList[0].FileType);
                gsFile.Extract(folder);
            }
            // Compared as UTF-8 bytes, so the check covers exact content and line endings, not
            // just readable text.
            Assert.Equal(Encoding.UTF8.GetBytes(text), File.ReadAllBytes(Path.Combine(folder, @"vehicles\bus\bus.script")));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "readme.txt")));
            Assert.Equal("umlaut", File.ReadAllText(Path.Combine(folder, "grüße.txt")));
        }

        [Fact]
        public void CompressFileWritesToANameWithoutAFolder()
        {
            string folder = TestFiles.NewFolder();
            string currentDirectory = Environment.CurrentDirectory;
            GSFileDataWriter gsFileDataWriter = new GSFileDataWriter(Path.Combine(folder, "objects.gs"));
            try
            {
                Environment.CurrentDirectory = folder;
                // The target is a bare file name with no folder part, so it resolves against the
                // current directory set above. The returned size must equal the length of the file
                // written.
                long compressedSize = gsFileDataWriter.CompressFile(TestFiles.WriteFile(folder, "local", "text"), "compressed.tmp");
                Assert.Equal(new FileInfo(Path.Combine(folder, "compressed.tmp")).Length, compressedSize);
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
                gsFileDataWriter.Close();
            }
        }

        /// <summary>
        /// Each case damages a valid archive and names the message Open must raise. With an offset,
        /// one byte has bit 0x40 flipped: byte 0 must give the GS10 header message, byte 8 the
        /// FileInfo one, and byte 16 the ResourceInfo one. With -1, one byte is appended instead.
        /// </summary>
        [Theory]
        [InlineData(0, "File header does not match the GS10 format.")]
        [InlineData(-1, "File size from header does not match the real file size.")]
        [InlineData(8, "FileInfo chunk expected.")]
        [InlineData(16, "ResourceInfo chunk expected.")]
        public void OpenRefusesABrokenArchive(int changedByte, string message)
        {
            string archive = TestFiles.CreateArchive("readme.txt", "hello");
            List<byte> data = File.ReadAllBytes(archive).ToList();
            if (changedByte < 0)
            {
                // One extra byte leaves the content untouched, so only the recorded file size
                // disagrees with the real one.
                data.Add(0);
            }
            else
            {
                // XOR with 0x40 changes the byte whatever its value, so the damaged archive always
                // differs from the original.
                data[changedByte] ^= 0x40;
            }
            File.WriteAllBytes(archive, data.ToArray());
            using (GSFile gsFile = new GSFile(archive))
            {
                // Assert.Throws matches the exact type, so Open must throw a plain Exception and
                // not a subclass.
                Assert.Equal(message, Assert.Throws<Exception>(() => gsFile.Open()).Message);
            }
        }

        [Fact]
        public void CreateRefusesAResourceNameOutsideThePackingFolder()
        {
            string folder = TestFiles.NewFolder();
            using (GSFileCreator gsFileCreator = new GSFileCreator(Path.Combine(folder, "objects.gs")))
            {
                // The name climbs two folders up. AddFile accepts it, and the refusal comes only
                // from Create.
                gsFileCreator.AddFile(TestFiles.WriteFile(folder, "local", "text"), "../../outside.txt", "SCRI");
                Assert.Contains("points outside of the packing folder", Assert.Throws<Exception>(() => gsFileCreator.Create(null)).Message);
            }
        }

        [Fact]
        public void SaveAsWritesTheChangedContentFiles()
        {
            string archive = TestFiles.CreateArchive("a.script", "text a", "b.script", "text b", "c.script", "text c");
            string saved = Path.Combine(TestFiles.NewFolder(), "saved.gs");
            using (GSFile gsFile = Open(archive))
            {
                List<GSContentFile> changed = new List<GSContentFile>();
                // Each content file reports its own edits through DataChanged; the handler records
                // the file named in the event args.
                gsFile.ContentFileList.ForEach(c => c.DataChanged += (sender, e) => changed.Add(e.ContentFile));
                // The excluded file stays in the list until saving but is left out of the saved
                // archive.
                gsFile.ContentFileList[0].IncludeToArchive = false;
                gsFile.ContentFileList[1].Rename("renamed.script");
                gsFile.ContentFileList[2].FileType = "DDS";
                // A path given with forward slashes comes back with backslashes, and the new file
                // is listed in the root folder.
                GSContentFile added = gsFile.AddContentFile(17956864L, "DDS", "textures/new.dds", TestFiles.WriteFile(TestFiles.NewFolder(), "new.dds", "new data"));
                Assert.Equal(@"textures\new.dds", added.FileNameAndPath);
                Assert.Contains(added, gsFile.RootFolder.ContentFileList);
                // Exactly one DataChanged per edited file, in list order.
                Assert.Equal(gsFile.ContentFileList.Take(3), changed);
                // Image indexes follow the edited state: 6, 5, 0 and 7 for the excluded, renamed,
                // retyped and added files.
                Assert.Equal(new[] { 6, 5, 0, 7 }, gsFile.ContentFileList.Select(c => c.GetImageIndex()));
                gsFile.FootNote = "Grüße";
                gsFile.Save(saved);
            }
            using (GSFile gsFile = Open(saved))
            {
                Assert.Equal("objects", gsFile.BaseFolderName);
                Assert.Equal("Grüße", gsFile.FootNote);
                // The excluded a.script is gone; the rest keep their order, with the added file
                // last.
                Assert.Equal(new[] { "renamed.script", "c.script", @"textures\new.dds" }, gsFile.ContentFileList.Select(c => c.FileNameAndPath));
                Assert.Equal(new[] { "text b", "text c", "new data" }, gsFile.ContentFileList.Select(ExtractText));
                Assert.Equal(new[] { "SCRI", "DDS", "DDS" }, gsFile.ContentFileList.Select(c => c.FileType));
            }
        }

        [Fact]
        public void SaveInPlaceReplacesTheArchive()
        {
            string archive = TestFiles.CreateArchive("a.script", "text a", "b.script", "text b");
            using (GSFile gsFile = Open(archive))
            {
                gsFile.ContentFileList[0].IncludeToArchive = false;
                // This overload takes the target folder and a bare name instead of a path.
                GSContentFile added = gsFile.AddContentFile(17956864L, "DDS", gsFile.RootFolder, "new.dds", TestFiles.WriteFile(TestFiles.NewFolder(), "new.dds", "new data"));
                Assert.Contains(added, gsFile.ContentFileList);
                Assert.Contains(added, gsFile.RootFolder.ContentFileList);
                // Save without a path overwrites the archive the file was opened from.
                gsFile.Save();
            }
            using (GSFile gsFile = Open(archive))
            {
                Assert.Equal(new[] { "b.script", "new.dds" }, gsFile.ContentFileList.Select(c => c.FileNameAndPath));
                Assert.Equal(new[] { "text b", "new data" }, gsFile.ContentFileList.Select(ExtractText));
            }

            // A GSFile for a path that does not exist yet is filled and saved without ever calling
            // Open.
            string newArchive = Path.Combine(TestFiles.NewFolder(), "new.gs");
            using (GSFile gsFile = new GSFile(newArchive))
            {
                gsFile.AddContentFile(17956864L, "SCRI", @"vehicles\bus.script", TestFiles.WriteFile(TestFiles.NewFolder(), "bus.script", "Name = Bus"));
                gsFile.Save();
            }
            using (GSFile gsFile = Open(newArchive))
            {
                Assert.Equal("Name = Bus", ExtractText(gsFile.ContentFileList.Single()));
            }
        }

        [Fact]
        public void SearchFindsFoldersNamesAndScriptText()
        {
            // The script holds MaxSpeed in its text, while the .dds file holds it only in its data
            // and has tram in its name. This separates name hits from text hits.
            string archive = TestFiles.CreateArchive(@"vehicles\bus.script", "Name = Bus" + Environment.NewLine + "MaxSpeed = 80", @"textures\tram.dds", "MaxSpeed");
            using (GSFile gsFile = Open(archive))
            {
                List<GSSearchContentFileFoundEventArgs> files = new List<GSSearchContentFileFoundEventArgs>();
                List<GSSearchFolderElementFoundEventArgs> folders = new List<GSSearchFolderElementFoundEventArgs>();
                gsFile.SearchContentFileFound += (sender, e) => files.Add(e);
                gsFile.SearchFolderElementFound += (sender, e) => folders.Add(e);

                // Case is ignored: TRAM matches tram.dds by name, which gives no preview and no
                // folder hit.
                gsFile.Search("TRAM");
                Assert.Equal(@"textures\tram.dds", files.Single().ContentFile.FileNameAndPath);
                Assert.Null(files.Single().Preview);
                Assert.Empty(folders);

                files.Clear();
                // Only the script is reported, with its matching line as Preview. The .dds file
                // holding the same word in its data is not reported.
                gsFile.Search("maxspeed");
                Assert.Equal(@"vehicles\bus.script", files.Single().ContentFile.FileNameAndPath);
                Assert.Equal("MaxSpeed = 80", files.Single().Preview);
                Assert.Same(gsFile, files.Single().File);

                // Roo matches the root folder's name without regard to case, which raises a folder
                // event.
                gsFile.Search("Roo");
                Assert.Same(gsFile.RootFolder, folders.Single().Folder);
                Assert.Same(gsFile, folders.Single().File);
            }
        }
    }
}
