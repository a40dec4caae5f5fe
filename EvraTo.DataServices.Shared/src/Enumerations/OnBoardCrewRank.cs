/*
 * Rank names of onboard crew; alike spellings such as Master, MASTER and MAS are separate members
 * with separate numbers.
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum OnBoardCrewRank
    {
        Master,
        ChiefEngineer,
        VesselMaster,
        CHIEF_ENGINEER,
        Captain,
        ChiefEngineers,
        EngineOfficer,
        MASTER,
        ChF,
        ChiefEng,
        ChiefEngg,
        MAS,
    }
}
