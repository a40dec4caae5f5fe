/*
 * Kinds of voyage specifics covering ROB, BDN and bunkering data.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VesselManagement.Aid
{
    public enum VoyageSpecificsType
    {
        ROBReasonMission,
        BDN,
        BunkeringDelivery,
        BunkeringTank,
        ROBMission,
    }
}
