/*
 * Turns a JSON string into an object of type T with DataContractJsonSerializer, logging and
 * returning null instead of throwing when the text cannot be read.
 */
using Torritix.DordeTor.Client.Logger;
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Runtime.Versioning;
using System.Text;

namespace Torritix.DordeTor.Client.Utilities
{
    [SupportedOSPlatform("windows")]
    public static class ObjectSerializeDeserializeUtility
    {
        #region Private Members

        private static readonly ILogger Logger = LogManager.GetLogger(typeof(ObjectSerializeDeserializeUtility));

        #endregion

        /// <summary>
        ///  To read the passed json and deserialize to a object.
        /// </summary>
        /// <typeparam name="T">The type to be deserialized.</typeparam>
        /// <param name="json">The json.</param>
        /// <returns>Instance of deserialized object.</returns>
        public static T? ReadToObject<T>(string json) where T : class, new()
        {
            T? deserializedObject;
            try
            {
                // The string is encoded as UTF-8 bytes, the encoding the serializer reads from the
                // stream.
                MemoryStream stream = new(Encoding.UTF8.GetBytes(json));
                // The as cast yields null, not an exception, when the result is not a T.
                deserializedObject = new DataContractJsonSerializer(typeof(T)).ReadObject(stream) as T;
                stream.Close();
                return deserializedObject;
            }
            catch (Exception exception)
            {
                Logger.Error($"Deserialization failed for {typeof(T)} : {exception.Message}");
                // A null json string throws inside GetBytes and also ends here, returning null.
                return default;
            }
        }
    }
}
