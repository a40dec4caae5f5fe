/*
 * Groups flag-document coverage under a CountryId. It holds an Active flag, an AllFlags flag, and
 * child entries naming the covered documents.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes.CrewTrainingMatrixFlagDocumentParentTypes;

namespace EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes
{
    [DataContract]
    public class CrewTrainingMatrixFlagDocumentParent
    {
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public bool Active { get; set; }
        /// <summary>
        /// Sits beside CountryId, and this class does not make one exclude the other.
        /// </summary>
        [DataMember]
        public bool AllFlags { get; set; }
        [DataMember]
        public List<CrewTrainingMatrixFlagDocumentChild> CrewTrainingMatrixFlagDocumentChildren { get; set; }
    }
}
