namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SeempCategory
    {
        AuxilaryEngineRunningHours,
        AuxiliaryEngines,
        ElectricalLoadConsumption,
        GeneratorElectricalLoads,
        GeneratorEnginesRunning,
        SteamPlant,
        TurboAlternator,
        TurboCharger,
        VoyageManagement,
        WeatherRouting,
    }
}
