/*
 * Wraps SharpZipLib zip streams with optional password support. UnZipFiles extracts an archive
 * into a folder named after it and skips any entry whose resolved path falls outside that folder.
 * ZipFiles stores one file in test.zip in the current directory. Both catch every exception, print
 * its message to the console and return normally, so callers get no sign of failure.
 */
namespace ParamEditor
{
    using ICSharpCode.SharpZipLib.Zip;
    using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
    using System;
    using System.IO;

    internal class ZlibClass
    {
        public void CompressData(byte[] inData, string compressfile, string password)
        {
            using (MemoryStream zipBuffer = new MemoryStream())
            {
                using (ZipOutputStream zipStream = new ZipOutputStream(zipBuffer))
                {
                    using (MemoryStream inDataStream = new MemoryStream(inData))
                    {
                        if ((password != null) && (password != string.Empty))
                        {
                            zipStream.Password = password;
                        }
                        zipStream.SetLevel(9);
                        ZipEntry entry = new ZipEntry(compressfile);
                        entry.DateTime = DateTime.Now;
                        zipStream.PutNextEntry(entry);
                    }
                }
            }
        }

        /// <summary>
        /// The target folder is the archive path with every ".zip" removed, case-sensitively; for
        /// example, "C:\data\a.zip" becomes "C:\data\a".
        /// </summary>
        public void UnZipFiles(string path, string password)
        {
            ZipInputStream zipIn = null;
            try
            {
                ZipEntry nextEntry;
                string entryPath;
                FileStream outFile;
                int buffersize = 0x800;
                byte[] buffer = new byte[0x800];
                string directory = path.Replace(".zip", "");
                Directory.CreateDirectory(directory);
                string baseFull = Path.GetFullPath(directory);
                // The trailing separator keeps the prefix test below from accepting a sibling
                // folder such as "C:\data\a2" when the base is "C:\data\a".
                if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseFull += Path.DirectorySeparatorChar;
                }
                zipIn = new ZipInputStream(File.OpenRead(path));
                if ((password != null) && (password != string.Empty))
                {
                    zipIn.Password = password;
                }
                while ((nextEntry = zipIn.GetNextEntry()) != null)
                {
                    entryPath = directory + @"\" + nextEntry.Name;
                    if (nextEntry.Name != string.Empty)
                    {
                        // GetFullPath resolves ".." segments, so an entry named "..\x.txt"
                        // resolves outside the base and is skipped.
                        entryPath = Path.GetFullPath(entryPath);
                        if (!entryPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        if (nextEntry.IsDirectory)
                        {
                            Directory.CreateDirectory(entryPath);
                            continue;
                        }
                        // Parent folders are created here because an archive may hold file entries
                        // without separate directory entries.
                        Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                        outFile = File.Create(entryPath);
                        while (true)
                        {
                            // Returns decompressed bytes of the current entry only; 0 marks the
                            // end of that entry.
                            buffersize = zipIn.Read(buffer, 0, buffer.Length);
                            if (buffersize <= 0)
                            {
                                break;
                            }
                            outFile.Write(buffer, 0, buffersize);
                        }
                        outFile.Close();
                        outFile.Dispose();
                    }
                }
            }
            catch (Exception exception)
            {
                // Files extracted before a failure stay on disk.
                Console.WriteLine(exception.Message);
            }
            finally
            {
                if (zipIn != null)
                {
                    zipIn.Close();
                    zipIn.Dispose();
                }
            }
        }

        /// <summary>
        /// Packs the single file at path into an archive whose entry is named by the file name
        /// alone. Any existing test.zip in the current directory is overwritten.
        /// </summary>
        public void ZipFiles(string path, string password, string comment)
        {
            ZipOutputStream s = null;
            try
            {
                byte[] buffer = new byte[0x1000];
                string filename = Environment.CurrentDirectory + @"\test.zip";
                s = new ZipOutputStream(File.Create(filename));
                if ((password != null) && (password != string.Empty))
                {
                    // A nonempty password makes SharpZipLib encrypt the entries written after it.
                    s.Password = password;
                }
                if ((comment != null) && (comment != ""))
                {
                    s.SetComment(comment);
                }
                s.SetLevel(9);
                ZipEntry entry = new ZipEntry(Path.GetFileName(path));
                entry.DateTime = DateTime.Now;
                s.PutNextEntry(entry);
                using (FileStream inFile = File.OpenRead(path))
                {
                    int bytesRead;
                    do
                    {
                        bytesRead = inFile.Read(buffer, 0, buffer.Length);
                        // The loop ends after a read returns 0, and writing those 0 bytes adds
                        // nothing.
                        s.Write(buffer, 0, bytesRead);
                    }
                    while (bytesRead > 0);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
            finally
            {
                if (s != null)
                {
                    // Finish writes the archive's central directory, without which the zip cannot
                    // be read. It runs in finally, so it also runs after a failed copy.
                    s.Finish();
                    s.Close();
                    s.Dispose();
                }
            }
        }
    }
}
