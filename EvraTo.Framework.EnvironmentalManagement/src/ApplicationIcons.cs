namespace EvraTo.Framework.EnvironmentalManagement
{
    /// <summary>
    /// Keys of the theme's geometry icons that the environmental screens show.
    /// </summary>
    public static class ApplicationIcons
    {
        public const string Oil = "OilGeometry";
    }
}
