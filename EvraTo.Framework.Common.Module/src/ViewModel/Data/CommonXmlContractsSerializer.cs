using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
	//Serializer Class For Object to Xml
	public static class CommonXmlContractsSerializer<T> where T : class
	{
		/// <summary>
		/// Returns null for null input and also when serialization fails, because any exception is
		/// swallowed.
		/// </summary>
		public static String GetXmlString(T data)
		{
			String xmlRequest = null;
			if (data != null)
			{
				try
				{
					//Avoid writing Xml declaration
					XmlWriterSettings settings = new XmlWriterSettings() { Indent = false, OmitXmlDeclaration = true, Encoding = new UTF8Encoding(false) };

					// The writer must be disposed before the stream is read, or buffered output
					// would be missing from the text.
					using (MemoryStream memStm = new MemoryStream())
					{
						using (XmlWriter xmlWriter = XmlWriter.Create(memStm, settings))
						{
							XmlSerializer serializer = new XmlSerializer(typeof(T));
							//Remove all namespaces
							serializer.Serialize(xmlWriter, data, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
						}

						// Decoded as UTF-8, the writer's encoding, which writes no byte-order mark.
						xmlRequest = Encoding.UTF8.GetString(memStm.ToArray());
					}
				}
				catch { }
			}
			return xmlRequest;

		}
	}
}
