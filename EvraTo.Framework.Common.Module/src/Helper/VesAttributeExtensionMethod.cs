/*
 * Extension method that deserializes an XML string into a List<T> whose root element has a name
 * the caller chooses, with "Response" as the default. Invalid XML characters are removed first,
 * serializers are cached per list type and root name, and any failure returns null instead of
 * throwing.
 */
#region using

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Serialization;
using EvraTo.Framework.Common.Model;
using System.Collections.Generic;

#endregion

namespace EvraTo.Framework.Common.Module.Helper
{
    public static partial class VesAttributeExtensionMethod
    {
        /// <summary>
        /// The framework does not reuse XmlSerializer instances built with a root override, so one
        /// is kept for each pair of list type and root name. ConcurrentDictionary lets callers on
        /// different threads share the cache.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> _listSerializers = new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();

        public static IList<T> GetObjectFromXML<T>(this string xmlData, string rootNode = "Response")
        {
            StringReader reader = null;
            XmlSerializer deserializer = null;
            System.Xml.XmlTextReader xmlReader = null;
            List<T> data = default(List<T>);

            try
            {

                if (!string.IsNullOrWhiteSpace(xmlData))
                {
                    xmlData = EvraTo.DataServices.Shared.Helpers.StaticMethods.RemoveInvalidXMLCharacters(xmlData);
                    reader = new StringReader(xmlData);
                    deserializer = _listSerializers.GetOrAdd(Tuple.Create(typeof(List<T>), rootNode), key => new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2)));
                    xmlReader = new System.Xml.XmlTextReader(reader);
                    // With no resolver, external DTDs and entities referenced by the document are
                    // not loaded.
                    xmlReader.XmlResolver = null;
                    data = deserializer.Deserialize(xmlReader) as List<T>;
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }

                if (reader != null)
                {
                    reader.Close();
                }
            }
            // Null for blank input, for any parse or conversion failure, and for a result that is
            // not a List<T>.
            return data;
        }
    }
}
