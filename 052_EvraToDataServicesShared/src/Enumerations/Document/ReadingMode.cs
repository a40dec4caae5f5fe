namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum ReadingMode
    {
        OnDemand,
    }
}
