/*
 * Writes selected DataTable columns as delimited text, either to a file or to the current HTTP
 * response. fields names the source columns and fieldNames the header labels, paired by index, so
 * fieldNames needs at least as many entries as fields. Header labels are written unquoted, while
 * each data cell is wrapped in double quotes with embedded quotes doubled. An empty
 * optionalSeparator selects a comma; a null one throws.
 */
using System;
using System.Web;
using System.Data;
using System.IO;

using Utilities.Net;
using Utilities.Config;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;


namespace Utilities.IO
{
    public class CSV
    {
        public static void SaveToFile(string AbsolutePathAndFileName, DataTable TheDataTable, string optionalSeparator, string[] fields, string[] fieldNames)
        {
            string separator;

            if (optionalSeparator.Length > 0)
                separator = optionalSeparator;
            else
                separator = ",";

            string quote = "\"";

            // The writer replaces any existing file and uses the StreamWriter default UTF-8
            // encoding.
            StreamWriter sw = new StreamWriter(AbsolutePathAndFileName);

            for (int i = 0; i < fields.Length; i++)
            {
                sw.Write(fieldNames[i]);

                if (i < fields.Length - 1)
                {
                    sw.Write(separator);
                }
            }
            sw.Write(sw.NewLine);

            foreach (DataRow row in TheDataTable.Rows)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    // A DBNull cell writes nothing, not even quotes, so the field is empty between
                    // two separators; a non-null value such as a"b becomes "a""b".
                    if (!Convert.IsDBNull(row[fields[i]]))
                    {
                        string value = row[fields[i]].ToString();
                        // Quotes are escaped by doubling them, as standard CSV readers expect.
                        value = value.Replace("\"", "\"\"");
                        sw.Write(quote + value + quote);
                    }

                    if (i < fields.Length - 1)
                    {
                        sw.Write(separator);
                    }
                }
                sw.Write(sw.NewLine);
            }
            sw.Close();
        }


        public static Stream SaveToStream(DataTable TheDataTable, string optionalSeparator, string[] fields, string[] fieldNames)
        {
            // Writes straight into the current response body, so an HTTP context must exist;
            // closing the writer at the end also closes this stream.
            Stream OutputStream = HttpContext.Current.Response.OutputStream;

            string separator;

            if (optionalSeparator.Length > 0)
                separator = optionalSeparator;
            else
                separator = ",";


            string quote = "\"";

            StreamWriter sw = new StreamWriter(OutputStream);

            for (int i = 0; i < fields.Length; i++)
            {
                sw.Write(fieldNames[i]);
                if (i < fields.Length - 1)
                {
                    sw.Write(separator);
                }
            }
            sw.Write(sw.NewLine);

            foreach (DataRow row in TheDataTable.Rows)
            {
                for (int i = 0; i < fields.Length; i++)
                {

                    string value = "";
                    try
                    {
                        // A name that is not a column throws and is caught, and DBNull turns into
                        // an empty string, so both cases write a quoted empty cell.
                        value = row[fields[i]].ToString();
                    }
                    catch
                    {
                        value = "";
                    }
                    
                    value = value.Replace("\"", "\"\"");
                    sw.Write(quote + value + quote);
                    if (i < fields.Length - 1)
                    {
                        sw.Write(separator);
                    }
                }
                sw.Write(sw.NewLine);
            }
            sw.Close();


            return OutputStream;
        }
    }
}
