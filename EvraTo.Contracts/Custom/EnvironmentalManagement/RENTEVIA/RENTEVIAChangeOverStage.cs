/*
 * Names the stages of a RENTEVIA fuel change-over. The members carry no explicit values, so each
 * member's number follows its position.
 */
namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    public enum RENTEVIAChangeOverStage
    {
        /// <summary>
        /// Numbering starts here at 0 and runs to MainEngineStoppedEntry at 17. Reordering or
        /// inserting members changes those numbers wherever they are stored as integers.
        /// </summary>
        ExitChangeOver,
        StartFuelChangeOver,
        Entry,
        RENTEVIAEntry,
        RENTEVIAExit,
        RENTEVIAStage,
        CompleteChangeOver,
        CompleteFuelChangeOver,
        EnterRENTEVIA,
        EntryOverHours,
        FCOExitOverHour,
        FuelChangeOverCompleted,
        RenteviaExitStart,
        CalculatedConversionTime,
        EntryInLogBookForDeviationFromPlanInCaseOfLSFO,
        EvidencingSwitchingOverToLSFO,
        ExitOverHours,
        MainEngineStoppedEntry,
    }
}
