/*
 * Reads a Device definition from an existing XML file, opened read-only and closed once
 * deserialization returns.
 */
using System.IO;
using System.Xml.Serialization;

namespace DevLib
{
    public static class IOHelper
    {
        /// <summary>
        /// Reads a device definition written as XML.
        /// </summary>
        public static object DeSerializeFromFile(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // Callers must cast the returned object to Device.
                return new XmlSerializer(typeof(Device)).Deserialize(stream);
            }
        }
    }
}
