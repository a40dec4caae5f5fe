// Stand-in for the DevExpress dashboard's XML stream helpers.
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace DevExpress.DashboardCommon.Native
{
    public static class XmlHelper
    {
        public static void CheckStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
        }

        public static void SaveXmlToStream(Stream stream, XDocument document)
        {
            CheckStream(stream);
            document.Save(stream);
        }

        /// <summary>
        /// The document's root, which must be named rootName.
        /// </summary>
        public static XElement LoadXmlFromStream(Stream stream, string rootName)
        {
            CheckStream(stream);
            XDocument document = XDocument.Load(stream);
            if (document.Root == null || document.Root.Name.LocalName != rootName)
                throw new XmlException(string.Format("The root element must be '{0}'.", rootName));
            return document.Root;
        }
    }
}
