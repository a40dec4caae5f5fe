/*
 * Lists four id kinds whose EnumValueData Name and KeyValue both repeat the member name, so a
 * lookup by either attribute text finds the same member.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public enum RNRAndHOBIdsTypes
    {
        [EnumValueData(Name = "GLTId", KeyValue = "GLTId")]
        GLTId,

        [EnumValueData(Name = "GLRId", KeyValue = "GLRId")]
        GLRId,

        [EnumValueData(Name = "IDRId", KeyValue = "IDRId")]
        IDRId,
        
        [EnumValueData(Name = "HBIId", KeyValue = "HBIId")]
        HBIId

    }
}
