/*
 * Data contract linking a component PtrId to VaiId and VivId values, with a fitted count and a
 * deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary
{
    [DataContract]
    public class PMSLibraryPartsConsumablesComponent
    {
        [DataMember]
        public bool Deleted { get; set; }
        /// <summary>
        /// Nullable, so zero fitted and an unknown count differ.
        /// </summary>
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VaiId { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
