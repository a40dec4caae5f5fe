/*
 * Links a company to a folder entry: company id, name and types, country, DfoId, DmId and an
 * IsDeleted flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentFolderOfficeResponse
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// A list, so one company can carry several types; it is null when omitted.
        /// </summary>
        [DataMember]
        public List<string> CompanyTypes { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string DfoId { get; set; }
        [DataMember]
        public string DmId { get; set; }
        /// <summary>
        /// Not nullable, so it reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
