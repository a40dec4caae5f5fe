namespace EvraTo.Framework.Common.WeatherForecast
{
    /// <summary>
    /// Holds the weather layer the map asks for.
    /// </summary>
    public class DynamicWeatherService
    {
        public WeatherTypeOpenWeather RequestedWeatherType { get; set; }
    }
}
