namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum HOBCalculationType
    {
        AndGreater,
        DailyAverage,
    }
}
