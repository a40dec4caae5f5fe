using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start
{
    /// <summary>
    /// The vessel ratings the landing form dashboard shows the vessels of, keyed by their vessel
    /// type codes as VesselTypeGroup gives them.
    /// </summary>
    internal enum VesselRating
    {
        [EnumValueData(Name = "GeneralCargo", KeyValue = "VSHP00000015")]
        GeneralCargo,
        [EnumValueData(Name = "Tanker", KeyValue = "VSHP00000018")]
        Tanker,
        SupportVessel,
    }
}
