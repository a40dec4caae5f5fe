using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Used to specify the source of suppliers for equipment spares or services.
    /// </summary>
    public enum EquipmentSupplierSource
    {
        #region Equipment Supplier Source

        /// <summary>
        /// Keys are lookup codes from a different prefix than the other vessel lists.
        /// </summary>
        [EnumValueData(Name = "Spares Supplier", KeyValue = "SYST00000301")]
        SparesSupplier = 0,

        [EnumValueData(Name = "Service Supplier", KeyValue = "SYST00000302")]
        ServiceSupplier = 1,
        SERVICE = 2,
        SPARE = 3,

        #endregion
    }
}
