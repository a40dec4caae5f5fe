/*
 * Names one parent and child company link to save, together with an accounting company id and a
 * vessel name; every member is a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SaveAccCompanyHierarchyRequest
    {
        /// <summary>
        /// The underscore name ACH_ID is also the wire name, since DataMember sets no Name.
        /// </summary>
        [DataMember]
        public string ACH_ID { get; set; }
        [DataMember]
        public string ParentCoy { get; set; }
        [DataMember]
        public string ChildCoy { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
