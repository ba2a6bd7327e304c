using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Utilities.IO
{
    /// <summary>
    /// Helper class containing basic serialization and deserialization methods
    /// </summary>
    public class SerializationHelper
    {

        /// <summary>
        /// Serialize an object to an XML string using the given root attribute.
        /// </summary>
        /// <param name="pObject">Object to be serialized</param>
        /// <param name="root">Root attribute of the resulting XML</param>
        /// <returns>Serialized XML string, or null on failure</returns>
        public static string SerializeObject(object pObject, XmlRootAttribute root)
        {
            // Returns null after logging on any failure, and a null pObject also ends there.
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(pObject.GetType(), root);
                XmlTextWriter XmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xs.Serialize(XmlTextWriter, pObject);
                // UTF8Encoding.GetString keeps the BOM that the writer emits, so the result starts
                // with U+FEFF, not "<".
                return UTF8ByteArrayToString(((MemoryStream)XmlTextWriter.BaseStream).ToArray());
            }
            catch (Exception e)
            {
                Logger.Log.Error("SerializationHelper.SerializeObject", e);
            }

            return null;
        }


        /// <summary>
        /// Serialize an object to an XML string.
        /// </summary>
        /// <param name="pObject">Object to be serialized</param>
        /// <returns>Serialized XML string, or null on failure</returns>
        public static string SerializeObject(object pObject)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(pObject.GetType());
                XmlTextWriter XmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xs.Serialize(XmlTextWriter, pObject);
                return UTF8ByteArrayToString(((MemoryStream)XmlTextWriter.BaseStream).ToArray());
            }
            catch (Exception e)
            {
                Logger.Log.Error("SerializationHelper.SerializeObject", e);
            }

            return null;
        }


        /// <summary>
        /// Deserialize an object based on string param, type and root attribute.
        /// </summary>
        /// <param name="serializedString">XML string to be deserialized</param>
        /// <param name="type">Type of resulting object</param>
        /// <param name="root">Root attribute of the XML</param>
        /// <returns>Deserialized object</returns>
        public static object DeserializeObject(string serializedString, Type type, XmlRootAttribute root)
        {
            try
            {
                // Drops a single leading U+FEFF char, as left by SerializeObject. Otherwise drops
                // the first three characters when the text does not start with "<". Text with
                // leading whitespace also loses three characters.
                if (serializedString.StartsWith("\uFEFF", StringComparison.Ordinal))
                {
                    serializedString = serializedString.Substring(1);
                }
                else if (!serializedString.StartsWith("<"))
                {
                    //this is for utf-8 encoding to remove characters set at the beginning of an file.
                    serializedString = serializedString.Substring(3, serializedString.Length - 3);
                }

                XmlSerializer xs = new XmlSerializer(type, root);
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(serializedString));
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                // DTDs are prohibited and no resolver is set, so external entities are not loaded.
                // The writer on the same stream is not used.
                XmlReader xmlReader = XmlReader.Create(memoryStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                return xs.Deserialize(xmlReader);
            }
            catch (Exception e)
            {
                Logger.Log.Error("SerializationHelper.DeserializeObject", e);
            }

            // Returns null after logging on any failure, including a malformed string shorter than
            // three characters.
            return null;
        }


        /// <summary>
        /// Deserializae a Object based on string param and type.
        /// </summary>
        /// <param name="serializedString">XML string to be deserialized</param>
        /// <param name="type">Type of resulting object</param>
        /// <returns>Deserialized object</returns>
        public static object DeserializeObject(string serializedString, Type type)
        {
            try
            {
                if (serializedString.StartsWith("\uFEFF", StringComparison.Ordinal))
                {
                    serializedString = serializedString.Substring(1);
                }
                else if (!serializedString.StartsWith("<"))
                {
                    //this is for utf-8 encoding to remove characters set at the beginning of an file.
                    serializedString = serializedString.Substring(3, serializedString.Length - 3);
                }

                XmlSerializer xs = new XmlSerializer(type);
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(serializedString));
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                XmlReader xmlReader = XmlReader.Create(memoryStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                return xs.Deserialize(xmlReader);
            }
            catch (Exception e)
            {
                Logger.Log.Error("SerializationHelper.DeserializeObject", e);
            }

            return null;
        }

        /// <summary>
        /// Convert array of bytes into string
        /// </summary>
        private static string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string xmlString = encoding.GetString(characters);
            return xmlString;
        }

        /// <summary>
        /// Convert string into array of bytes
        /// </summary>
        private static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            return new UTF8Encoding().GetBytes(pXmlString);
        }

    }
}
