namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The kinds of risk rating an inspection finding carries (the RiskRatingType of a risk matrix row).
    /// </summary>
    public enum RiskRatingType
    {
        Risk,
        Action,
        Actual,
        OVMPotentialRisk,
    }
}
