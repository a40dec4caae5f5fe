namespace EvraTo.DataServices.Shared.Enumerations.PositionList
{
    public enum PositionListEventStatus
    {
        FAOP,
        ArriveAtBerth,
        Anchorage,
        ArrivalAtRoads,
        BERTHED,
        BF,
        Berth,
        Berthed,
        COSP,
        CurrentPort,
        DepartureFromBerth,
        DepartureFromRoads,
        EOSP,
        FA,
        FuturePort,
        LeaveTheBerthStopClock,
        SailFromLastPort,
        SailToNextPort,
        UF,
        UNBERTHED,
        Unberthed,
    }
}
