using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// With this mapping, two items serialise as
    /// &lt;VesselGroupIds&gt;&lt;VesselGroupId&gt;&lt;GroupId&gt;..&lt;/GroupId&gt;&lt;SubGroupId&gt;..&lt;/SubGroupId&gt;&lt;/VesselGroupId&gt;...&lt;/VesselGroupIds&gt;,
    /// with no wrapping element around the list.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = true, ElementName = "VesselGroupIds")]
    public class VesselMappingRequest
    {
        #region PROPERTIES
        [XmlElement("VesselGroupId")]
        public System.Collections.Generic.List<VesselMappingRequestItem> Items { get; set; }
        #endregion
    }

    [XmlType(AnonymousType = true, TypeName = "VesselGroupId")]
    public class VesselMappingRequestItem
    {
        #region PROPERTIES

        [XmlElement("GroupId")]
        public string CategoryId { get; set; }

        [XmlElement("SubGroupId")]
        public string SubCategoryId { get; set; }

        #endregion
    }

    /// <summary>
    /// A helper class for common serialization/deserialization operations for XML contracts.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public static class MapVesselXmlContractSerializer<T> where T : class
    {
        /// <summary>
        /// Serializes the data specified as argument as XML string.
        /// </summary>
        /// <param name="data">The data to serialize.</param>
        /// <returns>The XML string containing the serialized data; null if <paramref name="data"/> is null or there was an error
        /// during serialization.</returns>
        public static string GetXmlString(T data)
        {
            string xmlString = null;

            if (data == null) return xmlString;

            try
            {
                // The result has no declaration and no indentation, so it is one compact fragment
                // of XML.
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings { Indent = false, OmitXmlDeclaration = true, Encoding = new UTF8Encoding(false) };

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings))
                    {
                        // A new serializer is built on each call, which costs extra for every
                        // request.
                        XmlSerializer xs = new XmlSerializer(typeof(T));
                        // The empty namespace set stops the xsi and xsd prefixes from being
                        // written on the root element.
                        xs.Serialize(xmlWriter, data, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
                    }

                    // Reading happens only after the writer is disposed, because disposing flushes
                    // it; reading earlier could return truncated XML. The UTF-8 encoding matches
                    // the writer's encoding.
                    xmlString = Encoding.UTF8.GetString(memoryStream.ToArray());
                }
            }
            catch
            {
                // Swallow the exception and return null;
            }

            return xmlString;
        }
    }
}
