namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModels
{
    /// <summary>
    /// Red, amber and green status of a dashboard KPI. The values match the trend numbers the
    /// office summary compares (-1 lower, 0 equal, 1 higher, 4 not comparable).
    /// </summary>
    public enum RAGStatus
    {
        Red = -1,
        Amder = 0,
        Green = 1,
        NA = 4
    }
}
