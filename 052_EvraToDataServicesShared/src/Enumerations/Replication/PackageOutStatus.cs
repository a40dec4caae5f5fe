namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum PackageOutStatus
    {
        Completed,
        Loading,
        PACKAGE_FAILED,
        PACKAGE_NOT_CREATED,
        PkgConfirmed,
        SENDING,
        Validated,
        ValidationWarning,
    }
}
