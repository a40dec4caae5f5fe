namespace EvraTo.Framework.Common.WeatherForecast
{
    /// <summary>
    /// The weather layer requested for the map.
    /// </summary>
    public enum WeatherTypeOpenWeather
    {
        NotApplicable
    }
}
