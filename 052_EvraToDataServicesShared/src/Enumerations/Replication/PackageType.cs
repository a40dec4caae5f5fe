namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum PackageType
    {
        In,
        Out,
        INCOMING,
        PLP,
        OUTGOING,
        PIP,
        Service,
    }
}
