/*
 * SEEMP sub-categories 0 to 5; an unset value reads as AnnualEfficiencyRatioOfShip.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SeempSubCategory
    {
        AnnualEfficiencyRatioOfShip,
        CurrentPerformance,
        DesignEEOI,
        GenElectricalLoads,
        HOPTT,
        Target,
    }
}
