/*
 * Reasons a passage is broken: DryDocking or Drybunker.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum BreakInPassageType
    {
        DryDocking,
        Drybunker,
    }
}
