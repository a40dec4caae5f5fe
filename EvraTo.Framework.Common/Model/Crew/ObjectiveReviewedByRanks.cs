/*
 * Lists reviewer ranks as 17 members, numbered 0 to 16 in declared order. Names that differ only
 * by case, such as Master and MASTER, are distinct members with different values.
 */
namespace EvraTo.Framework.Common.Model.Crew
{
    public enum ObjectiveReviewedByRanks
    {
        Supdt,
        Superitendent,
        CREWMANAGER,
        Captain,
        ChiefAll,
        Crew,
        FLEETMANAGER,
        MARINEMANAGER,
        SUPERINTENDENT,
        CHIEFENGINEER,
        CHIEFOFFICER,
        ChiefEngineer,
        ENGINEERINGOFFICER,
        MASTER,
        Master,
        PLANNINGMANAGER,
        SuperintendentPIC,
    }
}
