/*
 * Names two entity tables, each tagged with a Name matching the member and a KeyValue code; values
 * are implicit, 0 and 1.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CloudEntityTables
    {
        [EnumValueData(Name = "CRWDocs", KeyValue = "GLAS00000015")]
        CRWDocs,
        [EnumValueData(Name = "Archive_CRWDocs", KeyValue = "GLAS00000016")]
        Archive_CRWDocs
    }
}
