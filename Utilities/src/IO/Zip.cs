using System;
using System.IO;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace Utilities.IO
{
    public sealed class Zip
    {
        private Zip()
        {

        }

        /// <summary>
        /// Zips one file into outputFile at maximum compression. The whole file is read into memory
        /// first.
        /// </summary>
        public static void Compress(string inputFile, string outputFile)
        {
            Crc32 crc = new Crc32(); 
            ZipOutputStream s = new ZipOutputStream(File.Create(outputFile));

            s.SetLevel(9); // 0 - store only to 9 - means best compression

            FileStream fs = File.OpenRead(inputFile);

            byte[] buffer = new byte[fs.Length];
            // A single Read may return fewer bytes than requested, and its result is not checked.
            fs.Read(buffer, 0, buffer.Length);

            ZipEntry entry = new ZipEntry(Path.GetFileName(fs.Name));

            entry.DateTime = DateTime.Now;

            // set Size and the crc, because the information
            // about the size and crc should be stored in the header
            // if it is not set it is automatically written in the footer.
            // (in this case size == crc == -1 in the header)
            // Some ZIP programs have problems with zip files that don't store
            // the size and crc in the header.
            entry.Size = fs.Length;
            fs.Close();

            // The CRC must be set before PutNextEntry, so that the header holds it together with
            // Size.
            crc.Reset();
            crc.Update(buffer);

            entry.Crc = crc.Value;

            s.PutNextEntry(entry);

            s.Write(buffer, 0, buffer.Length);

            // Finish is important to ensure trailing information for a Zip file is appended.  Without this
            // the created file would be invalid.
            s.Finish();

            // Close is important to wrap things up and unlock the file.
            s.Close();
        }

        
    }

}
