/*
 * Holds one dated set of engine readings for an engine (DateRecorded), along with the colours used
 * to draw it, and reports when it becomes selected. The readings are nullable decimals so that any
 * of them can be absent, and the turbocharger readings are a list. Every property stores its value
 * through Set. IsSelected also calls the OnMonthlyPerformanceSelected action, so an owner can
 * react when this set of readings is picked or unpicked.
 */
using System;
using System.Collections.Generic;

using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class MonthlyEngineDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// The owner assigns this public field. It fires only when IsSelected actually changes, in
        /// either direction, so deselecting calls it too.
        /// </summary>
        public Action OnMonthlyPerformanceSelected;

        #region Private fields

        private string _engineId;

        /// <summary>
        /// Nullable, so a record can exist without a recording date.
        /// </summary>
        private DateTime? _dateRecorded;

        /// <summary>
        /// Nullable like the other readings; null stays null rather than becoming zero, so
        /// consumers must tell a missing reading apart from 0.
        /// </summary>
        private decimal? _loadPercentage;
        
        private decimal? _maxPressure;

        private decimal? _compressionPressure;

        private decimal? _mip;

        private decimal? _scavAirPressure;

        private decimal? _fuelPumpIndex;

        /// <summary>
        /// One entry per value, each nullable. Replacing the whole list goes through the setter,
        /// but adding to or editing the existing list passes through no setter.
        /// </summary>
        private List<decimal?> _turboCharger;

        private decimal? _engineRPM;

        private decimal? _specificFuelOilConsumption;

        private decimal? _turboChargerInlet;

        private decimal? _turboChargerOutlet;
                
        /// <summary>
        /// Starts false, so the first assignment of true counts as a change and fires the selection
        /// action.
        /// </summary>
        private bool _isSelected ;

        /// <summary>
        /// The colour and template settings are plain strings set by the owner; nothing here
        /// derives them from the readings.
        /// </summary>
        private string _strokeColor;
        private string _templateColor;
        private string _templateColorStrech;
        private string _foregroundColor;
        
        #endregion

        #region Public properties

        /// <summary>
        /// Stored as given; nothing here ties it to the readings below.
        /// </summary>
        public string EngineId
        {
            get
            {
                return _engineId;
            }
            set
            {
                Set(() => EngineId, ref _engineId, value);
            }
        }

        public DateTime? DateRecorded
        {
            get
            {
                return _dateRecorded;
            }
            set
            {
                Set(() => DateRecorded, ref _dateRecorded, value);
            }
        }
        /// <summary>
        /// Set directly as a nullable decimal; nothing here checks it against a 0 to 100 range.
        /// </summary>
        public decimal? LoadPercentage
        {
            get
            {
                return _loadPercentage;
            }
            set
            {
                Set(() => LoadPercentage, ref _loadPercentage, value);
            }
        }
        public decimal? MaxPressure
        {
            get
            {
                return _maxPressure;
            }
            set
            {
                Set(() => MaxPressure, ref _maxPressure, value);
            }
        }
        public decimal? CompressionPressure
        {
            get
            {
                return _compressionPressure;
            }
            set
            {
                Set(() => CompressionPressure, ref _compressionPressure, value);
            }
        }
        public decimal? Mip
        {
            get
            {
                return _mip;
            }
            set
            {
                Set(() => Mip, ref _mip, value);
            }
        }


        public decimal? ScavAirPressure
        {
            get
            {
                return _scavAirPressure;
            }
            set
            {
                Set(() => ScavAirPressure, ref _scavAirPressure, value);
            }
        }

        public decimal? FuelPumpIndex
        {
            get
            {
                return _fuelPumpIndex;
            }
            set
            {
                Set(() => FuelPumpIndex, ref _fuelPumpIndex, value);
            }
        }

        public List<decimal?> TurboCharger
        {
            get
            {
                return _turboCharger;
            }
            set
            {
                Set(() => TurboCharger, ref _turboCharger, value);
            }
        }

        public decimal? EngineRPM
        {
            get
            {
                return _engineRPM;
            }
            set
            {
                Set(() => EngineRPM, ref _engineRPM, value);
            }
        }

        public decimal? SpecificFuelOilConsumption
        {
            get
            {
                return _specificFuelOilConsumption;
            }
            set
            {
                Set(() => SpecificFuelOilConsumption, ref _specificFuelOilConsumption, value);
            }
        }

        public decimal? TurboChargerInlet
        {
            get
            {
                return _turboChargerInlet;
            }
            set
            {
                Set(() => TurboChargerInlet, ref _turboChargerInlet, value);
            }
        }

        public decimal? TurboChargerOutlet
        {
            get
            {
                return _turboChargerOutlet;
            }
            set
            {
                Set(() => TurboChargerOutlet, ref _turboChargerOutlet, value);
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set decides whether the value changed; setting true twice in a row calls the
                // action only once.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // A null action is allowed and is simply skipped.
                    if(OnMonthlyPerformanceSelected != null)
                    {
                        OnMonthlyPerformanceSelected();
                    }
                }
            }
        }

        public string StrokeColor
        {
            get
            {
                return _strokeColor;
            }
            set
            {
                Set(() => StrokeColor, ref _strokeColor, value);
            }
        }

        public string TemplateColor
        {
            get
            {
                return _templateColor;
            }
            set
            {
                Set(() => TemplateColor, ref _templateColor, value);
            }
        }

        /// <summary>
        /// A separate string from TemplateColor; setting one never changes the other.
        /// </summary>
        public string TemplateColorStrech
        {
            get
            {
                return _templateColorStrech;
            }
            set
            {
                Set(() => TemplateColorStrech, ref _templateColorStrech, value);
            }
        }

        public string ForegroundColor
        {
            get
            {
                return _foregroundColor;
            }
            set
            {
                Set(() => ForegroundColor, ref _foregroundColor, value);
            }
        }

        #endregion
    }
}
