/*
 * Supplies a shared random generator, reads a typed object from an XML file, and returns two fixed
 * data sets. GetTreeItems depends on DeSerializeObject to load a file from the application base
 * directory and wraps the result in a single-page response. GetAuthRoles returns hard-coded role
 * names keyed by level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Unity;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;








namespace EvraTo.Framework.Common.Module.Model.Randomisers
{
    public static class Randomiser
    {
        private static Random _random;
        /// <summary>
        /// Created on first read and reused afterwards. The seed is the current millisecond, so it
        /// is always between 0 and 999.
        /// </summary>
        public static Random Random
        {
            get
            {
                if (_random == null)
                    _random = new Random(DateTime.Now.Millisecond);
                return _random;
            }
        }
        /// <summary>
        /// Returns default(T) when the file name is null or empty, and also when loading or
        /// deserializing throws, because the catch swallows every exception. A caller cannot tell a
        /// failure from a null result.
        /// </summary>
        public static T DeSerializeObject<T>(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return default(T);
            T objectOut = default(T);
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                string xmlString = xmlDocument.OuterXml;
                using (StringReader read = new StringReader(xmlString))
                {
                    Type outType = typeof(T);
                    XmlSerializer serializer = new XmlSerializer(outType);
                    // Setting XmlResolver to null stops this reader from resolving external
                    // resources while deserializing.
                    using (XmlReader reader = new XmlTextReader(read) { XmlResolver = null })
                    {
                        objectOut = (T)serializer.Deserialize(reader);
                        reader.Close();
                    }
                    read.Close();
                }
            }
            catch (Exception)
            {
            }
            return objectOut;
        }
        public static PagedResponse<EntityCollection<ChartDetailEntity>> GetTreeItems()
        {
            EntityCollection<ChartDetailEntity> collection = new EntityCollection<ChartDetailEntity>();
            string path = AppDomain.CurrentDomain.BaseDirectory;
            // If tree.txt is missing or unreadable, collection becomes null and is still stored in
            // Result.
            collection = DeSerializeObject<EntityCollection<ChartDetailEntity>>(path + "\\tree.txt");
            PagedResponse<EntityCollection<ChartDetailEntity>> pageResponse = PagingFunctions.SetupPagedResponse<EntityCollection<ChartDetailEntity>>();
            // Paging is fixed at page 1 of 1 with size 4, whatever the collection holds.
            pageResponse.PageSize = 4;
            pageResponse.PageNumber = 1;
            pageResponse.TotalPages = 1;
            pageResponse.Result = collection;
            return pageResponse;
        }

        public static Dictionary<int?, List<string>> GetAuthRoles()
        {
            // A new dictionary is built on each call, so callers can change it freely. Levels 2 to
            // 4 map to two names each; levels 0 and 1 map to one.
            return new Dictionary<int?, List<string>>
            {
                {0, new List<string>{ "Authoriser–Level 0" } },
                {1, new List<string>{ "Fleet Manager" } },
                {2, new List<string>{ "Technical Director", "Authoriser–Level 2" } },
                {3, new List<string>{ "Regional Manager", "Authoriser–Level 3" } },
                {4, new List<string>{ "Managing Director",  "Authoriser–Level 4" } },
                
            };
        }
    }
}
