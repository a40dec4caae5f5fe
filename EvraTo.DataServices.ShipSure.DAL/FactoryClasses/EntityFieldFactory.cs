using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.FactoryClasses
{
    /// <summary>
    /// Makes the entity field a field index names: an <c>XxxFieldIndex</c> member gives the field of
    /// that name on the entity Xxx.
    /// </summary>
    public class EntityFieldFactory
    {
        private const string FieldIndexSuffix = "FieldIndex";

        public static IEntityField2 Create(Enum fieldIndex)
        {
            if (fieldIndex == null)
            {
                throw new ArgumentNullException(nameof(fieldIndex));
            }

            string entityName = fieldIndex.GetType().Name;
            if (entityName.EndsWith(FieldIndexSuffix, StringComparison.Ordinal))
            {
                entityName = entityName.Substring(0, entityName.Length - FieldIndexSuffix.Length);
            }

            return new EntityField2(fieldIndex.ToString(), typeof(object), entityName);
        }
    }
}
