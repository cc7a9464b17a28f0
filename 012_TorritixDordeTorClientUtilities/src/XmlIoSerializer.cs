using System.IO;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// This class is used to serialize the given class object to an XML file
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class XmlIoSerializer<T> where T : class
    {
        /// <summary>
        /// The constructor is protected, so the class is only used through its static method or a
        /// derived type.
        /// </summary>
        protected XmlIoSerializer()
        {
        }

        /// <summary>
        /// This API is used for serializing the class object to xml file using xml serialzation
        /// </summary>
        /// <param name="data">Class object</param>
        /// <param name="filePath">File path</param>
        public static void Serialize(T data, string filePath)
        {
            // To create instance of the xml serializer with class type T
            var serializer = new XmlSerializer(typeof(T));
            // To Create file
            using (TextWriter writer = new StreamWriter(filePath))
            {
                // To Serialize the class object.
                serializer.Serialize(writer, data);
            }
        }
    }
}
