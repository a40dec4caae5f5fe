namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DischargeMethod
    {
        AtSea,
        Sea,
        AtPort,
        Port,
        InPort,
        Overboard,
        Automatic,
        None,
        Disposal,
        Internal,
        NearestLand,
        NotApplicable,
        OWS,
        Ocean,
        OverBoardDischarge,
        PortTerminal,
        SeaTuminal,
        ATPORT,
        ATSEA,
        Atmos,
        Directly,
        Discharge,
        Incinerator,
        Manual,
        OverTheSide,
        PortReception,
        PumpedToShore,
        Transfer,
        Shore,
        InBulk,
        /// <summary>
        /// The names some callers use for the same two methods.
        /// </summary>
        DischargeAtSea = AtSea,
        DischargeAtPort = AtPort,
        AtDischargePort = AtPort,
    }
}
