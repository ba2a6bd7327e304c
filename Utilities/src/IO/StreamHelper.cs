/*
 * Copies a stream from its current position to the end in 16 KB chunks and returns the bytes read;
 * the input stream is left open.
 */
using System.IO;

using ICSharpCode.SharpZipLib.Zip;


namespace Utilities.IO
{
    public class StreamHelper
    {
        public static byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
    }
}
