/*
 * Defines two enums of catalogue audit log event kinds, where each member carries an EnumValueData
 * attribute giving a display name and a GLAS-prefixed key value. The first enum is the current
 * set. The second is marked Obsolete and reuses many of the same member names, but with different
 * numeric values and, for some members, different keys.
 */
using System;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// Members run 0 through 12, and their keys run GLAS00000001 through GLAS00000013 in step, so
    /// each key's suffix is the numeric value plus one; for example, MapSystemArea = 11 carries
    /// GLAS00000012.
    /// </summary>
    public enum CatalogAuditLogEventType
    {
        [DataAttributes.EnumValueData(Name = "Create catalogue", KeyValue = ("GLAS00000001"))]
        CreateCatalogue = 0,

        [DataAttributes.EnumValueData(Name = "Edit catalogue", KeyValue = ("GLAS00000002"))]
        EditCatalog  = 1,

        [DataAttributes.EnumValueData(Name = "Attach supplier", KeyValue = ("GLAS00000003"))]
        AttachSupplier = 2,

        [DataAttributes.EnumValueData(Name = "Delete supplier", KeyValue = ("GLAS00000004"))]
        DeleteSupplier = 3,

        [DataAttributes.EnumValueData(Name = "Add supplier price", KeyValue = ("GLAS00000005"))]
        AddSupplierPrice = 4,

        [DataAttributes.EnumValueData(Name = "Map vessel", KeyValue = ("GLAS00000006"))]
        MapVessel = 5,

        [DataAttributes.EnumValueData(Name = "Unmap vessel", KeyValue = ("GLAS00000007"))]
        UnMapVessel = 6,

        [DataAttributes.EnumValueData(Name = "Add catalogue item", KeyValue = ("GLAS00000008"))]
        AddCatalogueItem = 7,

        [DataAttributes.EnumValueData(Name = "Remove catalogue item", KeyValue = ("GLAS00000009"))]
        RemoveCatalogueItem = 8,

        [DataAttributes.EnumValueData(Name = "Map component", KeyValue = ("GLAS00000010"))]
        MapComponent = 9,

        [DataAttributes.EnumValueData(Name = "Unmap component", KeyValue = ("GLAS00000011"))]
        UnmapComponent = 10,

        [DataAttributes.EnumValueData(Name = "Map system area", KeyValue = ("GLAS00000012"))]
        MapSystemArea = 11,

        [DataAttributes.EnumValueData(Name = "Unmap system area", KeyValue = ("GLAS00000013"))]
        UnmapSystemArea = 12
    }

    /// <summary>
    /// The Obsolete attribute flags every use of this type. Shared member names here do not share
    /// numbers with the enum above: MapSystemArea is 0 here with key GLAS00000008, but 11 above
    /// with GLAS00000012.
    /// </summary>
    [Obsolete]
    public enum CatalogueAuditLogEventType
    {
        [DataAttributes.EnumValueData(Name = "Map system area", KeyValue = ("GLAS00000008"))]
        MapSystemArea = 0,

        [DataAttributes.EnumValueData(Name = "Unmap system area", KeyValue = ("GLAS00000009"))]
        UnmapSystemArea = 1,

        [DataAttributes.EnumValueData(Name = "Map vessel", KeyValue = ("GLAS00000006"))]
        MapVessel = 2,

        [DataAttributes.EnumValueData(Name = "Unmap vessel", KeyValue = ("GLAS00000007"))]
        UnMapVessel = 3,

        [DataAttributes.EnumValueData(Name = "Map supplier", KeyValue = ("GLAS00000004"))]
        MapSupplier = 4,

        [DataAttributes.EnumValueData(Name = "Unmap supplier", KeyValue = ("GLAS00000005"))]
        UnMapSupplier = 5,

        [DataAttributes.EnumValueData(Name = "Create catalogue", KeyValue = ("GLAS00000001"))]
        CreateCatalogue = 6,

        [DataAttributes.EnumValueData(Name = "Edit catalog", KeyValue = ("GLAS00000002"))]
        EditCatalog = 7,

        /// <summary>
        /// The key GLAS00000012 here is the key MapSystemArea carries in the enum above, so a
        /// stored key alone does not show which enum it came from.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Add catalog item", KeyValue = ("GLAS00000012"))]
        AddCatalogItem = 8,

        [DataAttributes.EnumValueData(Name = "Map component", KeyValue = ("GLAS00000010"))]
        MapComponent = 9,

        [DataAttributes.EnumValueData(Name = "Unmap component", KeyValue = ("GLAS00000011"))]
        UnmapComponent = 10,

        [DataAttributes.EnumValueData(Name = "Delete duration", KeyValue = ("GLAS00000016"))]
        DeleteDuration = 11
    }
}
