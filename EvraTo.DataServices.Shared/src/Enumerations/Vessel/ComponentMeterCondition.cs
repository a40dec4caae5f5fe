namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The condition recorded for a component's counter meter with a reading: in service,
    /// broken or removed, due for maintenance or replacement, calibrated, and how a calibration
    /// treats the reading. A reading stores the key value; without a KeyValue, GetKeyValue gives
    /// the member name.
    /// </summary>
    public enum ComponentMeterCondition
    {
        InService,
        Broken,
        Removed,
        MaintenanceRequiredMeterBroken,
        ReplacementRequired,
        Calibrated,
        CalibrationFurtherUsePermitted,
        CalibrationStopServiceRequired,
        ResetToZero,
        RetainLastReading,
        CALIBRATION,
        RESET,
        NOT_REGISTERED,
        Faulty,
        Working,
        Replaced,
        Changed,
        Acceptable,
    }
}
