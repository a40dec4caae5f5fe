using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Members follow their KeyValue codes, so implicit values 0 to 5 line up with suffixes
    /// 00000001 to 00000006; inserting a member out of place breaks that alignment.
    /// </summary>
    public enum AccommodationTypes
    {
        [EnumValueData(Name = "Officers", KeyValue = "VSHP00000001")]
        Officers,
        [EnumValueData(Name = "Petty Officers", KeyValue = "VSHP00000002")]
        PettyOfficers,
        [EnumValueData(Name = "Ratings", KeyValue = "VSHP00000003")]
        Ratings,
        [EnumValueData(Name = "Hotel Staff", KeyValue = "VSHP00000004")]
        HotelStaff,
        [EnumValueData(Name = "Passengers", KeyValue = "VSHP00000005")]
        Passengers,
        [EnumValueData(Name = "Others", KeyValue = "VSHP00000006")]
        Others,
    }

    /// <summary>
    /// Enumeration of inventory status
    /// </summary>
    public enum InventoryStatus
    {
        /// <summary>
        /// This is a static value for Active.
        /// </summary>
        [EnumValueData(Name = "Active", KeyValue = "GLAS00000027")]
        Active,

        /// <summary>
        /// This is a static value for Deleted.
        /// </summary>
        [EnumValueData(Name = "Deleted", KeyValue = "GLAS00000028")]
        Deleted,

        /// <summary>
        /// The deleted status under the name the status filter and the list's actions use.
        /// </summary>
        [EnumValueData(Name = "Deleted", KeyValue = "GLAS00000028")]
        CANCELLED = Deleted,

        /// <summary>
        /// The status the status filter checks first.
        /// </summary>
        OutOfStock
    }
}
