/*
 * Generates string primary keys for LLBLGen entities and reports whether an entity counts as an
 * EvraTo standard identifier.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.Shared.Interfaces
{
    public interface IPrimaryKeyGenerator
    {
        string GeneratePrimaryKey(IEntity2 item);


        bool IsEvraToStandardIdentifier(IEntity2 item);
    }
}
