using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    /// <summary>
    /// Extends SireImportLogLight with one int findings count, which is serialized after the base
    /// type's members.
    /// </summary>
    [DataContract]
    public class SireUploadLog : global::EvraTo.Contracts.DtoClasses.SireImportLogLight
    {
        [DataMember]
        public int Findings { get; set; }
    }
}
