/*
 * Holds bad-weather figures for one position and vessel as plain strings for display: position id,
 * vessel id, charter value, maximum value and a description. Nothing is wrapped or computed; each
 * property keeps its own field and updates through Set.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public class BadWeatherDetailViewModel: BaseViewModel
    {
        private String _posId;
        public String PosId
        {
            get { return _posId; }
            set
            {
                Set(() => PosId, ref _posId, value);
            }
        }


        private String _vesId;
        /// <summary>
        /// Backed by _vesId, so the property name and the field name differ and a search for one
        /// will not find the other.
        /// </summary>
        public String VesselId
        {
            get { return _vesId; }
            set
            {
                Set(() => VesselId, ref _vesId, value);
            }
        }


        private String _charterValue;
        public String CharterValue
        {
            get { return _charterValue; }
            set
            {
                Set(() => CharterValue, ref _charterValue, value);
            }
        }


        private String _maxValue;
        public String MaxValue
        {
            get { return _maxValue; }
            set
            {
                Set(() => MaxValue, ref _maxValue, value);
            }
        }

        private String _badWeatherDetailDescription;
        public String BadWeatherDetailDescription
        {
            get { return _badWeatherDetailDescription; }
            set
            {
                Set(() => BadWeatherDetailDescription, ref _badWeatherDetailDescription, value);
            }
        }
    }
}
