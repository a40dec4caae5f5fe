/*
 * GetELBParameterByGroupIdRequest carries one of these groups as its ParameterGroup.
 */
namespace EvraTo.Framework.Common.Model.EngineLogBook
{
    /// <summary>
    /// The groups the engine logbook parameters are shown in.
    /// </summary>
    public enum EngineLogBookParameterGroups
    {
        /// <summary>
        /// Values run by position from 0 for CylinderOilAccount to 15 for TanksOilResidue, so
        /// inserting or reordering members shifts the numbers of the later ones.
        /// </summary>
        CylinderOilAccount,
        CylinderOilAndFWAccounts,
        FLOWMETERCOUNTERS,
        FLOWMETERCOUNTERSREADING,
        FUELOIL,
        FuelConsumptionAccount,
        MEPortConsumption,
        MainEngineRunningHours,
        NoonReport,
        OperatingHours,
        PortConsumptionParameters,
        TanksBilgeWater,
        TanksFreshWater,
        TanksMarpol,
        TanksOil,
        TanksOilResidue,
    }
}
