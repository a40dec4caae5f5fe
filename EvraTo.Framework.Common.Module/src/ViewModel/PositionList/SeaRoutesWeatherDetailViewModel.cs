/*
 * Shows one weather sample from a sea route. Refresh takes the feature record out of a parameter
 * dictionary and turns its wind, wave and current severity colours into arrow images loaded from
 * the application's resources, plus a fixed black arrow for the vessel.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Media;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PositionList
{
    public class SeaRoutesWeatherDetailViewModel : BaseNavigationViewModel
    {

        private SeaRoutesWeatherFeatures _seaRoutesWeatherDetail;
        private ImageSource _waveImage;
        private ImageSource _windImage;
        private ImageSource _currentImage;
        private ImageSource _vesselImage;

        public SeaRoutesWeatherFeatures SeaRoutesWeatherDetail
        {
            get => _seaRoutesWeatherDetail;
            set => Set(() => SeaRoutesWeatherDetail, ref _seaRoutesWeatherDetail, value);
        }

        public ImageSource WaveImage
        {
            get => _waveImage;
            set => Set(() => WaveImage, ref _waveImage, value);
        }

        public ImageSource WindImage
        {
            get => _windImage;
            set => Set(() => WindImage, ref _windImage, value);
        }
        public ImageSource CurrentImage
        {
            get => _currentImage;
            set => Set(() => CurrentImage, ref _currentImage, value);
        }
        public ImageSource VesselImage
        {
            get => _vesselImage;
            set => Set(() => VesselImage, ref _vesselImage, value);
        }
        public SeaRoutesWeatherDetailViewModel() : base("Weather Detail", "Weather Detail", new ResourceIcon(""))
        {
        }

        protected override void Refresh(object parameter)
        {
            // A parameter that is not a string-keyed object dictionary leaves the previous detail
            // and images untouched.
            if (!(parameter is Dictionary<string, object> param))
            {
                return;
            }

            // The dictionary indexer throws if the "SeaRoutesWeather" key is missing, and the cast
            // throws if the value is of another type.
            SeaRoutesWeatherDetail = (SeaRoutesWeatherFeatures)param["SeaRoutesWeather"];


            // A colour of exactly "none" clears the image; the match is case-sensitive. Any other
            // value is put into the file name, so "Red" loads Resources/WeatherArrowRed.png, and
            // wave and current follow the same rule.
            WindImage = SeaRoutesWeatherDetail.WindSeverityColour == "none" ? null : new System.Windows.Media.Imaging.BitmapImage(new System.Uri($"pack://application:,,,/Resources/WeatherArrow{SeaRoutesWeatherDetail.WindSeverityColour}.png"));
            WaveImage = SeaRoutesWeatherDetail.WaveSeverityColour == "none" ? null : new System.Windows.Media.Imaging.BitmapImage(new System.Uri($"pack://application:,,,/Resources/WeatherArrow{SeaRoutesWeatherDetail.WaveSeverityColour}.png"));
            CurrentImage = SeaRoutesWeatherDetail.CurrentSeverityColour == "none" ? null : new System.Windows.Media.Imaging.BitmapImage(new System.Uri($"pack://application:,,,/Resources/WeatherArrow{SeaRoutesWeatherDetail.CurrentSeverityColour}.png"));
            // The vessel arrow does not depend on the weather data and is always the black
            // variant.
            VesselImage = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/Resources/WeatherArrowBlack.png"));
        }
    }
}
