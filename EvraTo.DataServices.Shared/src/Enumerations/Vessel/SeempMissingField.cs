namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The voyage report fields a SEEMP voyage can lack.
    /// </summary>
    public enum SeempMissingField
    {
        CargoAndBallast,
        EngineConsumption,
        FuelConsumption,
        MeAePwrOut,
        Revolution,
        RunningHour,
        Distance,
        WindDir,
        WindForce
    }
}
