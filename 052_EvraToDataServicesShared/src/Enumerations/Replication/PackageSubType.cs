namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum PackageSubType
    {
        Log,
        FileOut,
        Normal,
        PackageOut,
        Resend,
    }
}
