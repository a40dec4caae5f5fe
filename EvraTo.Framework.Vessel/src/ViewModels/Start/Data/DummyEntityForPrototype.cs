/*
 * Holds one row of prototype trial and vessel data as a bindable object, and every property setter
 * goes through the base Set helper. Each constructor fills a different subset of fields for a
 * different row shape: a trial header with date, type and place; a load row with four trial values
 * and an actual value; a parameter row with units, four loads of two runs each and engine details;
 * and a trial with a list of load-percentage details. Setting DateOfPerformance also fills
 * MonthAndYear, and setting IsSelected can invoke a caller-supplied callback. Cleanup drops the
 * engine details reference.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class DummyEntityForPrototype : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Each field is read and written through its matching property, except in the
        /// constructors. All constructors but the last write fields directly, which skips Set
        /// entirely.
        /// </summary>
        private string _generatorVesselId;

        private DateTime? _generatorTrialDate;

        private string _generatorName;

        private string _position;

        private string _maker;

        private string _serialNumber;

        private string _trialPlace;

        private string _vesselId;

        private string _vesselName;

        private string _flag;

        private string _type;

        /// <summary>
        /// Null means no number has been given; none of the constructors sets it.
        /// </summary>
        private int? _iMO;

        private string _managementType;

        private string _callSign;

        private string _client;

        private DateTime? _managementStartDate;

        private double? _tonnage;

        private double? _deadWeight;

        private string _size;

        /// <summary>
        /// _genratorName, _postion and _serialNo are storage separate from _generatorName,
        /// _position and _serialNumber, so writing one of a pair never changes the other.
        /// </summary>
        private string _genratorName;

        private string _postion;

        private string _serialNo;

        /// <summary>
        /// Changing this through its property also rewrites _monthAndYear when the new value is not
        /// null.
        /// </summary>
        private DateTime? _dateOfPerformance;

        private string _monthAndYear;

        private string _startTime;

        private string _endTime;

        /// <summary>
        /// The eight load/run fields are set together only by the parameter-row constructor, which
        /// takes them in load-then-run order.
        /// </summary>
        private string _load1Run1;

        private string _load1Run2;

        private string _load2Run1;

        private string _load2Run2;

        private string _load3Run1;

        private string _load3Run2;

        private string _load4Run1;

        private string _load4Run2;

        private string _trialId;

        private DateTime? _dateOfTrial;

        private string _typeOfTrial;

        private string _place;

        /// <summary>
        /// _load serves two row shapes: the load-row constructor stores its load argument here, and
        /// the parameter-row constructor stores its parameter argument here.
        /// </summary>
        private string _load;

        private string _actual;

        private string _trial1;

        private string _trial2;

        private string _trial3;

        private string _trial4;

        private string _units;

        /// <summary>
        /// Unlike most numeric fields here this one is not nullable, so an unset LoadIndicator
        /// reads as 0 and cannot be told apart from a real zero.
        /// </summary>
        private decimal _loadIndicator;

        /// <summary>
        /// Set only by the parameter-row constructor or the property, and released by Cleanup.
        /// </summary>
        private MainEngineDetails _mainEngineDetails;

        /// <summary>
        /// Assigned through the property by the last constructor, so that write goes through Set,
        /// unlike the other constructors' direct field writes.
        /// </summary>
        private List<LoadPercentageDetail> _loadPercentageDetail;

        #endregion

        #region Properties

        /// <summary>
        /// Every property has the same shape: the getter returns the backing field and the setter
        /// hands the field by reference to the base Set helper. Only DateOfPerformance and
        /// IsSelected do extra work after Set.
        /// </summary>
        public string GeneratorVesselId
        {
            get => _generatorVesselId;
            set => Set(() => GeneratorVesselId, ref _generatorVesselId, value);
        }

        public DateTime? GeneratorTrialDate
        {
            get => _generatorTrialDate;
            set => Set(() => GeneratorTrialDate, ref _generatorTrialDate, value);
        }

        public string GeneratorName
        {
            get => _generatorName;
            set => Set(() => GeneratorName, ref _generatorName, value);
        }

        public string Position
        {
            get => _position;
            set => Set(() => Position, ref _position, value);
        }

        public string Maker
        {
            get => _maker;
            set => Set(() => Maker, ref _maker, value);
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set => Set(() => SerialNumber, ref _serialNumber, value);
        }

        public string TrialPlace
        {
            get => _trialPlace;
            set => Set(() => TrialPlace, ref _trialPlace, value);
        }

        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }

        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        public string Flag
        {
            get => _flag;
            set => Set(() => Flag, ref _flag, value);
        }

        public string Type
        {
            get => _type;
            set => Set(() => Type, ref _type, value);
        }

        public int? IMO
        {
            get => _iMO;
            set => Set(() => IMO, ref _iMO, value);
        }

        public string ManagementType
        {
            get => _managementType;
            set => Set(() => ManagementType, ref _managementType, value);
        }

        public string CallSign
        {
            get => _callSign;
            set => Set(() => CallSign, ref _callSign, value);
        }

        public string Client
        {
            get => _client;
            set => Set(() => Client, ref _client, value);
        }

        public DateTime? ManagementStartDate
        {
            get => _managementStartDate;
            set => Set(() => ManagementStartDate, ref _managementStartDate, value);
        }

        public double? Tonnage
        {
            get => _tonnage;
            set => Set(() => Tonnage, ref _tonnage, value);
        }

        public double? DeadWeight
        {
            get => _deadWeight;
            set => Set(() => DeadWeight, ref _deadWeight, value);
        }

        public string Size
        {
            get => _size;
            set => Set(() => Size, ref _size, value);
        }

        /// <summary>
        /// Reads and writes _genratorName only and has no link to GeneratorName.
        /// </summary>
        public string GenratorName
        {
            get => _genratorName;
            set => Set(() => GenratorName, ref _genratorName, value);
        }

        public string Postion
        {
            get => _postion;
            set => Set(() => Postion, ref _postion, value);
        }

        public string SerialNo
        {
            get => _serialNo;
            set => Set(() => SerialNo, ref _serialNo, value);
        }

        public DateTime? DateOfPerformance
        {
            get => _dateOfPerformance;
            set
            {
                // The derived text is rebuilt only when Set returns true, so assigning the same
                // date again does no work.
                if (Set(() => DateOfPerformance, ref _dateOfPerformance, value))
                {
                    // A null date leaves MonthAndYear holding whatever text it had before.
                    if (DateOfPerformance.HasValue)
                    {
                        // Uses the culture that is current at the moment of assignment. For a
                        // March date under an English culture the result is "Mar", a space and the
                        // year number, and a later culture change does not update it.
                        MonthAndYear = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(DateOfPerformance.Value.Month) + " " + DateOfPerformance.Value.Year;
                    }
                }
            }
        }

        /// <summary>
        /// Can also be set directly, and DateOfPerformance overwrites any such value the next time
        /// it changes to a non-null date.
        /// </summary>
        public string MonthAndYear
        {
            get => _monthAndYear;
            set => Set(() => MonthAndYear, ref _monthAndYear, value);
        }

        public string StartTime
        {
            get => _startTime;
            set => Set(() => StartTime, ref _startTime, value);
        }

        public string EndTime
        {
            get => _endTime;
            set => Set(() => EndTime, ref _endTime, value);
        }

        public string Load1Run1
        {
            get => _load1Run1;
            set => Set(() => Load1Run1, ref _load1Run1, value);
        }

        public string Load1Run2
        {
            get => _load1Run2;
            set => Set(() => Load1Run2, ref _load1Run2, value);
        }

        public string Load2Run1
        {
            get => _load2Run1;
            set => Set(() => Load2Run1, ref _load2Run1, value);
        }

        public string Load2Run2
        {
            get => _load2Run2;
            set => Set(() => Load2Run2, ref _load2Run2, value);
        }

        public string Load3Run1
        {
            get => _load3Run1;
            set => Set(() => Load3Run1, ref _load3Run1, value);
        }

        public string Load3Run2
        {
            get => _load3Run2;
            set => Set(() => Load3Run2, ref _load3Run2, value);
        }

        public string Load4Run1
        {
            get => _load4Run1;
            set => Set(() => Load4Run1, ref _load4Run1, value);
        }

        public string Load4Run2
        {
            get => _load4Run2;
            set => Set(() => Load4Run2, ref _load4Run2, value);
        }

        public string TrialId
        {
            get => _trialId;
            set => Set(() => TrialId, ref _trialId, value);
        }

        public DateTime? DateOfTrial
        {
            get => _dateOfTrial;
            set => Set(() => DateOfTrial, ref _dateOfTrial, value);
        }

        public string TypeOfTrial
        {
            get => _typeOfTrial;
            set => Set(() => TypeOfTrial, ref _typeOfTrial, value);
        }

        public string Place
        {
            get => _place;
            set => Set(() => Place, ref _place, value);
        }

        public string Load
        {
            get => _load;
            set => Set(() => Load, ref _load, value);
        }

        public string Actual
        {
            get => _actual;
            set => Set(() => Actual, ref _actual, value);
        }

        public string Trial1
        {
            get => _trial1;
            set => Set(() => Trial1, ref _trial1, value);
        }

        public string Trial2
        {
            get => _trial2;
            set => Set(() => Trial2, ref _trial2, value);
        }

        public string Trial3
        {
            get => _trial3;
            set => Set(() => Trial3, ref _trial3, value);
        }

        public string Trial4
        {
            get => _trial4;
            set => Set(() => Trial4, ref _trial4, value);
        }

        public string Units
        {
            get => _units;
            set => Set(() => Units, ref _units, value);
        }

        public decimal LoadIndicator
        {
            get => _loadIndicator;
            set => Set(() => LoadIndicator, ref _loadIndicator, value);
        }

        public MainEngineDetails MainEngineDetails
        {
            get => _mainEngineDetails;
            set => Set(() => MainEngineDetails, ref _mainEngineDetails, value);
        }

        public List<LoadPercentageDetail> LoadPercentageDetail
        {
            get => _loadPercentageDetail;
            set => Set(() => LoadPercentageDetail, ref _loadPercentageDetail, value);

        }
        #endregion

        #region Event commands

        /// <summary>
        /// A public delegate field invoked with no arguments. Assigning with = replaces any earlier
        /// handler, while += chains handlers.
        /// </summary>
        public Action OnMonthlyPerformanceSelected;
        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // The callback fires only when Set returns true, for changes both to true and to
                // false. Reselecting an already selected row, or clearing an already cleared one,
                // is silent.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (OnMonthlyPerformanceSelected != null)
                    {
                        OnMonthlyPerformanceSelected();
                    }
                }
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Trial-header shape: writes the fields directly, so no change notification is raised and
        /// every other property keeps its default.
        /// </summary>
        public DummyEntityForPrototype(DateTime? date, string typeOfTrial, string place)
        {
            _dateOfTrial = date;
            _typeOfTrial = typeOfTrial;
            _place = place;
        }
        /// <summary>
        /// Load-row shape: the actul argument is stored in _actual.
        /// </summary>
        public DummyEntityForPrototype(string load, string trial1, string trial2,string trial3, string trial4, string actul)
        {
            _load = load;
            _trial1 = trial1;
            _trial2 = trial2;
            _trial3 = trial3;
            _trial4 = trial4;
            _actual = actul;
        }

        /// <summary>
        /// Parameter-row shape: parameter is stored in _load, so Load returns the parameter name
        /// for these rows. Units, the eight load/run values and the engine details come from the
        /// remaining arguments in order.
        /// </summary>
        public DummyEntityForPrototype(string parameter, string units, string load1Run1, string load1Run2, string load2Run1, string load2Run2, string load3Run1, string load3Run2, string load4Run1, string load4Run2,MainEngineDetails mainEngineDetails
            )
        {

            _load = parameter;
            _units = units;
            _load1Run1 = load1Run1;
            _load1Run2 = load1Run2;
            _load2Run1 = load2Run1;
            _load2Run2 = load2Run2;
            _load3Run1 = load3Run1;
            _load3Run2 = load3Run2;
            _load4Run1 = load4Run1;
            _load4Run2 = load4Run2;
            _mainEngineDetails = mainEngineDetails;
        }

        /// <summary>
        /// Leaves every field at its default: null for references and nullables, and 0 for
        /// LoadIndicator.
        /// </summary>
        public DummyEntityForPrototype()
        {
        }

        /// <summary>
        /// Sets the same date and type fields as the trial-header constructor, but takes a
        /// load-percentage list instead of a place.
        /// </summary>
        public DummyEntityForPrototype(DateTime? date, string typeOfTrial, List<LoadPercentageDetail> loadPercentageDetail)
        {
            _dateOfTrial = date;
            _typeOfTrial = typeOfTrial;
            // Goes through the property setter, unlike the direct field writes in the other
            // constructors.
            LoadPercentageDetail = loadPercentageDetail;
        }
        #endregion
        /// <summary>
        /// Clears only MainEngineDetails; the load-percentage list, the selection callback and all
        /// other fields stay as they were.
        /// </summary>
        public override void Cleanup()
        {
            // The null check means the setter, and whatever Set does, runs only when there is a
            // reference to release.
            if (this.MainEngineDetails != null)
            {
                this.MainEngineDetails = null;
            }
        }

    }
}
