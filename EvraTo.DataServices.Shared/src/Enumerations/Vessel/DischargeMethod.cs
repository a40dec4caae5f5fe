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
        /// Other names for AtSea and AtPort; without a key each gives its own name, so callers name AtSea and AtPort.
        /// </summary>
        DischargeAtSea,
        DischargeAtPort,
        AtDischargePort,
    }
}
