/*
 * Holds two string ID/text pairs and, unlike the neighbouring contracts, carries no data-contract
 * attributes.
 */
namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    public class VesselParticularSpecific
    {
        public string PpsId { get; set; }
        public string PpsName { get; set; }
        public string PpvId { get; set; }
        public string PpvValue { get; set; }
    }
}
