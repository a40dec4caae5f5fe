/*
 * Data contract wrapping a single list of EFormMaintainerAttributeDetailResponse items from the
 * shared contracts namespace; a null list is serialized as nil.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common.EFormMaintainer;

namespace EvraTo.Framework.Common.Model.Marine.Eforms
{
    [DataContract]
    public class EformTemplateResponse
    {
        [DataMember]
        public List<EFormMaintainerAttributeDetailResponse> AttributesList { get; set; }
    }
}
