/*
 * Extracts the vehicle script entries of an objects.gs file into a folder given on the command
 * line. Main checks its two arguments, opens the GS file through GSFile and walks its
 * ContentFileList. Each entry whose path contains both "vehicles" and ".script" must pass
 * IsInsideFolder before its folders are created and Extract writes it out. Every exit returns 0,
 * the error exits included.
 */
#region Using Directives

using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using GSFileLibrary;

#endregion

namespace GSSimpleSample
{
    class Program
    {
        private static int Main(string[] args)
        {
            //Console Declarations
            Console.BackgroundColor = ConsoleColor.White;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine("================ CiM Vehicle Modder ================");
            Console.WriteLine("================= GS File Extractor ================");
            Console.WriteLine("===================== Credits to: ==================");
            Console.WriteLine("================ Halvorsen! Thank you! =============");
            Console.WriteLine("");

            //String & Variable Declaration
            string _extractionpath = "";
            string _pathtoobjectsgs = "";

            //Argument Check
            if (args.Length != 2)
            {
                Console.WriteLine("ERROR! NO OR TOO MANY ARGUMENTS GIVEN! 0x1");//Console Write
                Console.WriteLine("PRESS ANY KEY TO CONTINUE!");
                Console.ReadLine();
                return 0;
            }
            //Check Arguments
            if (args[0].Contains(":\\") && args[1].Contains(":\\"))
            {
                // Each "#-#" in either argument becomes a space, so a path that holds spaces can
                // still be passed as a single argument.
                _extractionpath = args[0].Replace("#-#", " ");
                _pathtoobjectsgs = args[1].Replace("#-#", " ");
                Console.WriteLine("args: " + _extractionpath + " // " + _pathtoobjectsgs); //Console Write
            }
            else
            {
                Console.WriteLine("ERROR! FALSE ARGUMENTS GIVEN! 0x2");
                Console.WriteLine("PRESS ANY KEY TO CONTINUE!");
                Console.ReadLine();
                return 0;
            }

            //Declarations
            string _directory;
            // The second argument names the folder that holds objects.gs, and the first argument
            // names the extraction folder.
            GSFile gsObjectFile = new GSFile(_pathtoobjectsgs + "\\objects.gs");
            gsObjectFile.Open();
            foreach (GSContentFile _fileToExtract in gsObjectFile.ContentFileList)
            {
                if (_fileToExtract.FileNameAndPath.Contains("vehicles") && _fileToExtract.FileNameAndPath.Contains(".script"))
                {
                    // An entry that would resolve outside the extraction folder is skipped, for
                    // example "vehicles\..\..\x.script".
                    if (!IsInsideFolder(_extractionpath, _fileToExtract.FileNameAndPath))
                    {
                        Console.WriteLine("Skipping file: " + _fileToExtract.FileNameAndPath);
                        continue;
                    }
                    // For "vehicles\bus\a.script" this gives "vehicles\bus", which is created
                    // under the extraction path before Extract writes the file there.
                    _directory = Path.GetDirectoryName(_fileToExtract.FileNameAndPath); //Gets only the directory names + path
                    if (!Directory.Exists(_extractionpath + "\\vehicles"))
                    {
                        Directory.CreateDirectory(_extractionpath + "\\vehicles");
                    }
                    if (!Directory.Exists(_extractionpath + "\\" + _directory))
                    {
                        //The Directory doesn't exist, and will be created!
                        Directory.CreateDirectory(_extractionpath + "\\" + _directory);
                        Console.WriteLine("Created Directory: " + _extractionpath + "\\" + _directory);
                    }
                    _fileToExtract.Extract(_extractionpath + "\\" + _fileToExtract.FileNameAndPath);
                    Console.WriteLine("Extracting file: " + _fileToExtract.FileNameAndPath);
                }
            }
            gsObjectFile.Close();
            return 0;
        }

        /// <summary>
        /// A rooted entry name is rejected at once. Otherwise both paths are normalized with
        /// GetFullPath, and the base gets exactly one trailing backslash, so "C:\out" cannot match
        /// "C:\outside\x". The prefix test ignores case.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            if (Path.IsPathRooted(entryName))
            {
                return false;
            }
            string basePath = Path.GetFullPath(baseFolder).TrimEnd('\\', '/') + "\\";
            string fullPath = Path.GetFullPath(baseFolder + "\\" + entryName);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
