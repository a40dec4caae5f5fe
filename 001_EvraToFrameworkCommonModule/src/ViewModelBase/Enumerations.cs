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
        [EnumValue(Name = "Officers", KeyValue = "VSHP00000001")]
        Officers,
        [EnumValue(Name = "Petty Officers", KeyValue = "VSHP00000002")]
        PettyOfficers,
        [EnumValue(Name = "Ratings", KeyValue = "VSHP00000003")]
        Ratings,
        [EnumValue(Name = "Hotel Staff", KeyValue = "VSHP00000004")]
        HotelStaff,
        [EnumValue(Name = "Passengers", KeyValue = "VSHP00000005")]
        Passengers,
        [EnumValue(Name = "Others", KeyValue = "VSHP00000006")]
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
        [EnumValue(Name = "Active", KeyValue = "GLAS00000027")]
        Active,

        /// <summary>
        /// This is a static value for Deleted.
        /// </summary>
        [EnumValue(Name = "Deleted", KeyValue = "GLAS00000028")]
        Deleted
    }
}
