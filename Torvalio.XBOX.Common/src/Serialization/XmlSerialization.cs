/*
 * Converts between objects and XML strings with XmlSerializer. Deserialize turns a failure to
 * build the serializer or to parse into a null result, while Serialize lets its exceptions
 * propagate.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Common.Serialization
{
    public class XmlSerialization : ISerialization
    {
        public T Deserialize<T>(string xmlString) where T : class
        {
            XmlSerializer serializer = null;

            try
            {
                // Construction throws for types XmlSerializer cannot handle, such as those without
                // a public parameterless constructor, and that case returns null.
                serializer = new XmlSerializer(typeof(T));
            }
            catch (Exception)
            {
                return null;
            }

            // A null xmlString throws here, outside both try blocks, so the exception reaches the
            // caller.
            using (StringReader reader = new StringReader(xmlString))
            {
                try
                {
                    return (T)serializer.Deserialize(reader);
                }
                catch (Exception)
                {
                    // nothing to do
                }
                return null;
            }
        }

        public string Serialize<T>(T item) where T : class
        {
            // The XML declaration in the result names UTF-16, the encoding StringWriter reports.
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, item);
            return writer.ToString();
        }
    }
}
