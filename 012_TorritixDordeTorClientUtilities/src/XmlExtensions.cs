using Torritix.DordeTor.Client.Logger;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Extension helpers that turn objects into XML strings and back, including pulling the payload
    /// out of a SOAP envelope. Failures are logged and reported as an empty string or a false
    /// result, never thrown.
    /// </summary>
    public static class XmlExtensions
    {
        /// <summary>
        /// To hold and use logger 
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger(typeof(XmlExtensions));

        /// <summary>
        /// Converts the given object to xml string.
        /// </summary>
        /// <typeparam name="T">Type of the object to convert.</typeparam>
        /// <param name="value">Object to convert to xml string.</param>
        /// <param name="requiredXmlNamespace">Specifies whether to consider the xml namespaces mentioned in XmlRoot or XmlType.</param>
        /// <param name="requiredXmlDeclaration">Specifies whether the xml declaration is required at the top of the serialized string.</param>
        /// <returns>Returns the xml string value of a given object.</returns>
        public static string ToSerializedXml<T>(this T value, bool requiredXmlNamespace = false, bool requiredXmlDeclaration = false) where T : class
        {
            // A null object serializes to an empty string, the same value returned when
            // serialization fails, so callers cannot tell the two apart.
            if (value == null)
            {
                return string.Empty;
            }

            try
            {
                // Contains all the namespaces to be included in the serilalized XML string.
                XmlSerializerNamespaces ns = null;
                // The empty namespace list is only built when requiredXmlNamespace is true, so
                // true leaves out the xmlns attributes and false keeps the ones the XmlSerializer
                // would add by default.
                if (requiredXmlNamespace)
                {
                    // Set the namespace to none to prevent xml namespaces being added to the XML string.
                    ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
                }

                // The serializer is built from typeof(T), not from value.GetType(), so a derived
                // object passed as its base type must be known to the serializer through
                // XmlInclude or the call fails and returns empty.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                using (StringWriter stringWriter = new StringWriter())
                {
                    // To ensure the serialized XML doesn't include the tag <XML Version="1.0" Encoding="UTF-16"?> at the beginning.
                    XmlWriterSettings settings = new XmlWriterSettings()
                    {
                        Encoding = new UTF8Encoding(false),
                        OmitXmlDeclaration = !requiredXmlDeclaration
                    };

                    // The writer has to be disposed before the StringWriter is read, because
                    // disposing it flushes the last of the XML into the buffer.
                    using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
                    {
                        xmlSerializer.Serialize(writer, value, ns);
                    }

                    // The text comes from a StringWriter, so any declaration that is written names
                    // UTF-16 even though the settings ask for UTF-8.
                    return stringWriter.ToString();
                }

            }
            catch (Exception ex)
            {
                // Every exception is swallowed here and the caller only sees an empty string.
                logger.Error(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts the XML string to the given type specified.
        /// </summary>
        /// <typeparam name="T">Type of the object to convert.</typeparam>
        /// <param name="input">Xml string to convert.</param>
        /// <param name="removeNamespaces">Specify whether to remove the namespaces while deserializing.</param>
        /// <returns>Returns the deserialized object of type T</returns>
        public static bool TryXmlDeserialize<T>(this string input, out T value, bool removeNamespaces = false)
        {
            // The nested types of T are passed as extra types so that elements declared by nested
            // classes can be deserialized as well.
            try
            {
                // Constructor overload to include the nested class types, which includes xml elements of nested class.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T), typeof(T).GetNestedTypes());
                if (removeNamespaces)
                {
                    // Stripping is done on the raw text before parsing, so it also touches any
                    // attribute value that happens to contain xmlns text.
                    input = RemoveXmlNamespaces(input);
                }

                using (StringReader stringReader = new StringReader(input))
                {
                    value = (T)xmlSerializer.Deserialize(stringReader);
                    // A successful parse that yields null still falls through and returns false.
                    if (value is not null)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // value is only set in the catch path, so every path out of the method leaves the
                // out parameter assigned.
                value = default(T);
            }

            return false;
        }

        /// <summary>
        /// Deserialize input XML string based on SOAP envelope support.
        /// </summary>
        /// <typeparam name="T">This type needs to be based on based on SOAP envelope format.</typeparam>
        /// <param name="inputXml">SOAP envelope xml string.</param>
        /// <param name="value">Deserialized content of the SOAP body.</param>
        /// <returns>Returns true if the SOAP body was deserialized.</returns>
        public static bool TryParseSoapEnvelope<T>(this string inputXml, out T value, bool removeNamespaces = true)
        {
            // value starts as default so that every failure path below returns false with value
            // unset.
            value = default;

            try
            {
                XDocument classDocument = XDocument.Parse(inputXml);
                // This is the SOAP 1.1 envelope namespace, so SOAP 1.2 envelopes find no Body and
                // are reported as false.
                var soapNamespace = (XNamespace)"http://schemas.xmlsoap.org/soap/envelope/";

                // Will raise InvalidOperationException if element not found
                var firstNodeXml = classDocument.Descendants(soapNamespace + "Body").First().FirstNode.ToString();
                // Only the first child node of the first Body element is deserialized. By default
                // its namespaces are stripped first.
                return firstNodeXml.TryXmlDeserialize<T>(out value, removeNamespaces);
            }
            catch (Exception ex)
            {
                // Only the message is logged here, not the stack trace that the other methods log.
                logger.Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes namespaces from the XML string passed
        /// </summary>
        /// <param name="xml">XML string from which namespace should be removed</param>
        /// <returns>XML string without namespaces</returns>
        public static string RemoveXmlNamespaces(string xml)
        {
            // Matches whitespace followed by xmlns or xmlns:prefix and a single- or double-quoted
            // value. An empty value such as xmlns="" is not matched because each quote pair needs
            // at least one character.
            string pattern = @"\sxmlns(:\w+)?=('[^']+'|""[^""]+"")";
            // The one-minute timeout bounds the regex run time. If it expires, a
            // RegexMatchTimeoutException is thrown, and TryXmlDeserialize catches it and reports
            // false.
            return Regex.Replace(xml, pattern, "", RegexOptions.IgnoreCase | RegexOptions.Multiline, TimeSpan.FromMinutes(1));
        }
    }
}
