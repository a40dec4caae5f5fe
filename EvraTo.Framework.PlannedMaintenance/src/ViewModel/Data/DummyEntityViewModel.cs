/*
 * Gathers a very large set of bindable values for many planned-maintenance screens into one view
 * model, so forms, list rows and nested child collections all share this single type. Most members
 * are a backing field plus a property whose setter calls Set. A few setters use Set's true result
 * to cascade into other members: the measurement-point flag, the spare and consumable flags, the
 * location, unit and criticality lookups, JobId, and the dirty and validation hooks. Each of the
 * three meter-reset flags opens a confirmation through VMService.DialogService and writes a reset
 * date and counter only from the dialog callback. Unticking a reset flag clears those values at
 * once. Quantity and order colours are computed on every read, and the constructor used decides
 * whether a vessel-scoped location picker exists and is wired to PltId and Location.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Bindable record shared by the planned-maintenance screens. One instance fills only the
    /// fields its screen uses, so most members stay at their defaults. Every setter goes through
    /// Set, which raises PropertyChanged only when the value actually changes.
    /// </summary>
    public class DummyEntityViewModel : BaseViewModel
    {
        /// <summary>
        /// These are the backing fields for the first group of properties. Reference-typed fields
        /// start as null and value-typed ones start at their defaults (0, false,
        /// DateTime.MinValue). A screen that never assigns a member therefore reads that default,
        /// and no error is raised.
        /// </summary>
        private string _serviceName;
        private string _LocationName;
        private int _newCount;
        private int _reconditioned;
        private int _usedNoValues;
        private int _totalStock;
        private string _prtId;
        private string _position;
        private string _maker;
        private string _designer;
        private string _serial;
        /// <summary>
        /// Stays null until DeleteComponentCommand is read for the first time; the getter then
        /// fills it and keeps it for the life of the instance.
        /// </summary>
        private RelayCommand _deleteComponentCommand;
        /// <summary>
        /// A KPI colour that callers assign for a condition band. It is stored as given and is
        /// independent of StatusColor, RiskColor and the computed colour properties further down.
        /// </summary>
        private KPI _conditionValueColour;
        /// <summary>
        /// These two bounds are non-nullable decimals that start at 0, unlike the nullable From and
        /// To further down. An unset band therefore reads as 0 to 0 rather than as empty, and a
        /// caller cannot tell "not entered" from a real zero here.
        /// </summary>
        private decimal _fromConditionValue;
        private decimal _toConditionValue;
        /// <summary>
        /// Only this flag's setter writes the reading flags declared below in bulk. Each of those
        /// flags can still be changed on its own afterwards without touching this one.
        /// </summary>
        private bool _isMesurementPointSelected;
        private string _vibrationLocation;
        private string _vibrationDescription;
        /// <summary>
        /// The readings are nullable doubles, so an untouched reading is null and stays distinct
        /// from an entered 0. Each reading is independent of its matching Is… flag: setting or
        /// clearing a flag never changes the number, and entering a number never ticks the flag.
        /// </summary>
        private double? _axialDisp;
        private double? _axialAcce;
        private double? _axialVelocity;
        private double? _horizontalDisp;
        private double? _horizontalAcce;
        private double? _horizontalVelocity;
        private double? _verticalDisp;
        private double? _verticalAcce;
        private double? _verticalVelocity;
        /// <summary>
        /// These two fields keep the spellings _rmsVeloctiy and _shockPluse. The properties that
        /// expose them are RmsVelocity and ShockPluse, and those names are what bindings use.
        /// </summary>
        private double? _rmsVeloctiy;
        private double? _shockPluse;
        /// <summary>
        /// There is one flag per reading above. They start false, so a new instance has no reading
        /// ticked until IsMesurementPointSelected turns true or a flag is set directly.
        /// </summary>
        private bool _isAxialDisp;
        private bool _isAxialAcce;
        private bool _isAxialVelocity;
        private bool _isHorizontalDisp;
        private bool _isHorizontalAcce;
        private bool _isHorizontalVelocity;
        private bool _isVerticalDisp;
        private bool _isVerticalAcce;
        private bool _isVerticalVelocity;
        private bool _isRmsVeloctiy;
        private bool _isShockPluse;
        private string _number;
        private string _equipmentSection;
        /// <summary>
        /// IsSparePartChecked and IsParameterChecked are plain stored flags. Their setters call no
        /// callback, unlike IsSelected, IsStoreSelected and IsSpareSelected.
        /// </summary>
        private bool _isSparePartChecked;
        private bool _isParameterChecked;
        private bool _isUserDefined;
        private string _parameterUnit;
        /// <summary>
        /// Both parameter bounds may be null independently. The setters accept any pair of values
        /// as given and compare neither one with the other.
        /// </summary>
        private decimal? _minimumValue;
        private decimal? _maximumValue;
        private bool _isQRCode;
        /// <summary>
        /// TotalHours is a double, like Hours, LastReadingHours and TotalRunningHours. RunningHours
        /// and the other meter counters further down are nullable ints, so fractional hours can be
        /// held only in the double properties.
        /// </summary>
        private double _totalHours;
        private string _vesselJobDescription;
        private DateTime? _descriptionDate;
        private string _descriptionUser;
        private string _intervalType;
        /// <summary>
        /// DueDate is nullable but JobDate is not. An unset JobDate reads as DateTime.MinValue
        /// rather than null, so a caller testing for "no date" must compare with that value.
        /// </summary>
        private DateTime? _dueDate;
        private DateTime _jobDate;
        private string _jobName;
        private string _partNumber;
        private int _jobDuration;
        private string _rank;
        private double _hours;
        /// <summary>
        /// Plain text for a hierarchy selection. Nothing in this class derives it from
        /// ComponentAreaHierarchyList or keeps the two in step.
        /// </summary>
        private string _selectedComponentHierarchy;

        public string ServiceName
        {
            get { return _serviceName; }
            set
            {
                Set(() => ServiceName, ref _serviceName, value);
            }
        }

        public string LocationName
        {
            get { return _LocationName; }
            set
            {
                Set(() => LocationName, ref _LocationName, value);
            }
        }

        /// <summary>
        /// NewCount, Reconditioned, UsedNoValues and TotalStock are separate ints. TotalStock is
        /// not computed from the other three: setting counts of 2, 1 and 0 leaves TotalStock at
        /// whatever it held, so a caller that wants a matching total must set it too.
        /// </summary>
        public int NewCount
        {
            get { return _newCount; }
            set
            {
                Set(() => NewCount, ref _newCount, value);
            }
        }

        public int Reconditioned
        {
            get { return _reconditioned; }
            set
            {
                Set(() => Reconditioned, ref _reconditioned, value);
            }
        }

        public int UsedNoValues
        {
            get { return _usedNoValues; }
            set
            {
                Set(() => UsedNoValues, ref _usedNoValues, value);
            }
        }

        public int TotalStock
        {
            get { return _totalStock; }
            set
            {
                Set(() => TotalStock, ref _totalStock, value);
            }
        }

        /// <summary>
        /// The property is PtrId while its backing field is _prtId, and bindings must use PtrId. It
        /// is unrelated to PltId, which the location lookup and SelectedLocation write.
        /// </summary>
        public string PtrId
        {
            get { return _prtId; }
            set
            {
                Set(() => PtrId, ref _prtId, value);
            }
        }

        public string Position
        {
            get { return _position; }
            set
            {
                Set(() => Position, ref _position, value);
            }
        }

        /// <summary>
        /// ComponentType is backed by _componentType, which is declared further down in the
        /// component-details field block, not with the fields above.
        /// </summary>
        public string ComponentType
        {
            get { return _componentType; }
            set
            {
                Set(() => ComponentType, ref _componentType, value);
            }
        }

        public string Maker
        {
            get { return _maker; }
            set
            {
                Set(() => Maker, ref _maker, value);
            }
        }

        public string Designer
        {
            get { return _designer; }
            set
            {
                Set(() => Designer, ref _designer, value);
            }
        }

        public string Serial
        {
            get { return _serial; }
            set
            {
                Set(() => Serial, ref _serial, value);
            }
        }

        /// <summary>
        /// The command is created without a can-execute delegate, so it is always enabled. Invoking
        /// it only opens the confirmation built in ConfirmDeleteComponent.
        /// </summary>
        public RelayCommand DeleteComponentCommand
        {
            get
            {
                // The command is created on the first read and then reused, so every binding gets
                // the same instance.
                return _deleteComponentCommand ?? (_deleteComponentCommand = new RelayCommand(ConfirmDeleteComponent));
            }
        }

        #region Mesurement point details

        /// <summary>
        /// Raised from IsSelected only when the flag actually flips. A subscriber is not called for
        /// repeated assignments of the same value.
        /// </summary>
        public System.Action SelectionChanged;

        /// <summary>
        /// Shows a Yes/No confirmation through the shared dialog service. The Closed handler does
        /// nothing with the answer, so this method removes nothing itself.
        /// </summary>
        private void ConfirmDeleteComponent()
        {
            // OkButtonContent and CancelButtonContent relabel the dialog buttons as Yes and No.
            // The question text is fixed and does not name the component concerned.
            DialogParameters dialogParameter = new DialogParameters()
            {
                Content = "Are you sure you want to delete the component?",

                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                }
            };
            // This uses the Confirm overload that takes a DialogParameters object, not the
            // message-and-callback overload used by the meter reset methods below.
            VMService.DialogService.Confirm(dialogParameter);
        }

        /// <summary>
        /// Stored as assigned. It is not derived from FromConditionValue and ToConditionValue, so a
        /// caller that changes a bound must set the colour itself.
        /// </summary>
        public KPI ConditionValueColour
        {
            get { return _conditionValueColour; }
            set
            {
                Set(() => ConditionValueColour, ref _conditionValueColour, value);
            }
        }

        public decimal FromConditionValue
        {
            get { return _fromConditionValue; }
            set { Set(() => this.FromConditionValue, ref this._fromConditionValue, value); }
        }

        public decimal ToConditionValue
        {
            get { return _toConditionValue; }
            set { Set(() => this.ToConditionValue, ref this._toConditionValue, value); }
        }

        public bool IsMesurementPointSelected
        {
            get
            {
                return _isMesurementPointSelected;
            }

            set
            {
                // The measurement flags are copied only when this flag changes. Setting it to its
                // current value leaves individually edited flags as they are.
                if (Set(() => IsMesurementPointSelected, ref _isMesurementPointSelected, value))
                {
                    // All eleven measurement flags follow the selection. Deselecting the point
                    // therefore clears every reading flag, including any that were set by hand.
                    IsAxialDisp = value;
                    // Each assignment goes through that flag's own Set. A listener can therefore
                    // receive up to eleven separate PropertyChanged events, one for every flag
                    // whose value actually differs from the new selection.
                    IsAxialAcce = value;
                    IsAxialVelocity = value;
                    IsHorizontalAcce = value;
                    IsHorizontalDisp = value;
                    IsHorizontalVelocity = value;
                    IsVerticalAcce = value;
                    IsVerticalDisp = value;
                    IsVerticalVelocity = value;
                    IsRmsVelocity = value;
                    IsShockPluse = value;
                }
            }
        }

        /// <summary>
        /// These two strings are free text. Nothing ties them to the readings or flags that follow.
        /// </summary>
        public string VibrationLocation
        {
            get { return _vibrationLocation; }
            set { Set(() => this.VibrationLocation, ref this._vibrationLocation, value); }
        }
        public string VibrationDescription
        {
            get { return _vibrationDescription; }
            set { Set(() => this.VibrationDescription, ref this._vibrationDescription, value); }
        }
        /// <summary>
        /// Axial, horizontal and vertical each have a displacement, an acceleration and a velocity
        /// reading, nine in all. RmsVelocity and ShockPluse make up the eleven that pair with the
        /// flags further down.
        /// </summary>
        public double? AxialDisp
        {
            get { return _axialDisp; }
            set { Set(() => this.AxialDisp, ref this._axialDisp, value); }
        }
        public double? AxialAcce
        {
            get { return _axialAcce; }
            set { Set(() => this.AxialAcce, ref this._axialAcce, value); }
        }
        public double? AxialVelocity
        {
            get { return _axialVelocity; }
            set { Set(() => this.AxialVelocity, ref this._axialVelocity, value); }
        }
        public double? HorizontalDisp
        {
            get { return _horizontalDisp; }
            set { Set(() => this.HorizontalDisp, ref this._horizontalDisp, value); }
        }
        public double? HorizontalAcce
        {
            get { return _horizontalAcce; }
            set { Set(() => this.HorizontalAcce, ref this._horizontalAcce, value); }
        }
        public double? HorizontalVelocity
        {
            get { return _horizontalVelocity; }
            set { Set(() => this.HorizontalVelocity, ref this._horizontalVelocity, value); }
        }
        public double? VerticalDisp
        {
            get { return _verticalDisp; }
            set { Set(() => this.VerticalDisp, ref this._verticalDisp, value); }
        }
        public double? VerticalAcce
        {
            get { return _verticalAcce; }
            set { Set(() => this.VerticalAcce, ref this._verticalAcce, value); }
        }
        public double? VerticalVelocity
        {
            get { return _verticalVelocity; }
            set { Set(() => this.VerticalVelocity, ref this._verticalVelocity, value); }
        }
        public double? RmsVelocity
        {
            get { return _rmsVeloctiy; }
            set { Set(() => this.RmsVelocity, ref this._rmsVeloctiy, value); }
        }
        public double? ShockPluse
        {
            get { return _shockPluse; }
            set { Set(() => this.ShockPluse, ref this._shockPluse, value); }
        }
        /// <summary>
        /// Each of these flags has a plain setter with no side effect. Clearing one does not clear
        /// IsMesurementPointSelected, so the master flag can stay true while some reading flags are
        /// false.
        /// </summary>
        public bool IsAxialDisp
        {
            get { return _isAxialDisp; }
            set { Set(() => this.IsAxialDisp, ref this._isAxialDisp, value); }
        }
        public bool IsAxialAcce
        {
            get { return _isAxialAcce; }
            set { Set(() => this.IsAxialAcce, ref this._isAxialAcce, value); }
        }
        public bool IsAxialVelocity
        {
            get { return _isAxialVelocity; }
            set { Set(() => this.IsAxialVelocity, ref this._isAxialVelocity, value); }
        }
        public bool IsHorizontalDisp
        {
            get { return _isHorizontalDisp; }
            set { Set(() => this.IsHorizontalDisp, ref this._isHorizontalDisp, value); }
        }
        public bool IsHorizontalAcce
        {
            get { return _isHorizontalAcce; }
            set { Set(() => this.IsHorizontalAcce, ref this._isHorizontalAcce, value); }
        }
        public bool IsHorizontalVelocity
        {
            get { return _isHorizontalVelocity; }
            set { Set(() => this.IsHorizontalVelocity, ref this._isHorizontalVelocity, value); }
        }
        public bool IsVerticalDisp
        {
            get { return _isVerticalDisp; }
            set { Set(() => this.IsVerticalDisp, ref this._isVerticalDisp, value); }
        }
        public bool IsVerticalAcce
        {
            get { return _isVerticalAcce; }
            set { Set(() => this.IsVerticalAcce, ref this._isVerticalAcce, value); }
        }
        public bool IsVerticalVelocity
        {
            get { return _isVerticalVelocity; }
            set { Set(() => this.IsVerticalVelocity, ref this._isVerticalVelocity, value); }
        }
        public bool IsRmsVelocity
        {
            get { return _isRmsVeloctiy; }
            set { Set(() => this.IsRmsVelocity, ref this._isRmsVeloctiy, value); }
        }
        public bool IsShockPluse
        {
            get { return _isShockPluse; }
            set { Set(() => this.IsShockPluse, ref this._isShockPluse, value); }
        }

        #endregion

        /// <summary>
        /// Number and EquipmentSection are plain strings. They have no link to SerialNumber, Serial
        /// or ManufacturerSerialNumber.
        /// </summary>
        public string Number
        {
            get { return _number; }
            set { Set(() => this.Number, ref this._number, value); }
        }

        public string EquipmentSection
        {
            get { return _equipmentSection; }
            set { Set(() => this.EquipmentSection, ref this._equipmentSection, value); }
        }

        public bool IsSparePartChecked
        {
            get { return _isSparePartChecked; }
            set { Set(() => this.IsSparePartChecked, ref this._isSparePartChecked, value); }
        }

        public bool IsParameterChecked
        {
            get { return _isParameterChecked; }
            set { Set(() => this.IsParameterChecked, ref this._isParameterChecked, value); }
        }

        public bool IsUserDefined
        {
            get { return _isUserDefined; }
            set { Set(() => this.IsUserDefined, ref this._isUserDefined, value); }
        }

        public string ParameterUnit
        {
            get { return _parameterUnit; }
            set { Set(() => this.ParameterUnit, ref this._parameterUnit, value); }
        }

        /// <summary>
        /// MinimumValue and MaximumValue are nullable decimals, while the vibration limits such as
        /// LowVelocityValue further down are strings. The two sets of limits are therefore held in
        /// different forms, and any comparison between them needs conversion by the caller.
        /// </summary>
        public decimal? MinimumValue
        {
            get { return _minimumValue; }
            set { Set(() => this.MinimumValue, ref this._minimumValue, value); }
        }

        public decimal? MaximumValue
        {
            get { return _maximumValue; }
            set { Set(() => this.MaximumValue, ref this._maximumValue, value); }
        }

        public bool IsQRCode
        {
            get { return _isQRCode; }
            set { Set(() => this.IsQRCode, ref this._isQRCode, value); }
        }

        public double TotalHours
        {
            get { return _totalHours; }
            set { Set(() => this.TotalHours, ref this._totalHours, value); }
        }

        /// <summary>
        /// VesselJobDescription, DescriptionDate and DescriptionUser are set independently.
        /// Changing the description text stamps neither a date nor a user.
        /// </summary>
        public string VesselJobDescription
        {
            get { return _vesselJobDescription; }
            set { Set(() => this.VesselJobDescription, ref this._vesselJobDescription, value); }
        }

        public DateTime? DescriptionDate
        {
            get { return _descriptionDate; }
            set { Set(() => this.DescriptionDate, ref this._descriptionDate, value); }
        }

        public string DescriptionUser
        {
            get
            {
                return _descriptionUser;
            }
            set
            {
                Set(() => this.DescriptionUser, ref this._descriptionUser, value);
            }
        }

        /// <summary>
        /// IntervalType is free text. IntervalTypeDependent further down is a separate string with
        /// no link to it.
        /// </summary>
        public string IntervalType
        {
            get
            {
                return _intervalType;
            }
            set
            {
                Set(() => this.IntervalType, ref this._intervalType, value);
            }
        }
        public DateTime? DueDate
        {
            get
            {
                return _dueDate;
            }
            set
            {
                Set(() => this.DueDate, ref this._dueDate, value);
            }
        }

        /// <summary>
        /// Computed on every read from ROB and QtyRef, with no backing field.
        /// </summary>
        public KPI QuantityStatusColor
        {
            // The getter calls GetStatusColor on every read. The ROB and QtyRef setters raise
            // change events only under their own names, not under QuantityStatusColor.
            get { return GetStatusColor(); }
        }

        public DateTime JobDate
        {
            get { return _jobDate; }
            set { Set(() => this.JobDate, ref this._jobDate, value); }
        }

        public string JobName
        {
            get { return _jobName; }
            set { Set(() => this.JobName, ref this._jobName, value); }
        }

        public string PartNumber
        {
            get { return _partNumber; }
            set { Set(() => this.PartNumber, ref this._partNumber, value); }
        }

        /// <summary>
        /// JobDuration is a whole number, while ManHours, StaffManHours and CostPerManHours below
        /// are decimals.
        /// </summary>
        public int JobDuration
        {
            get { return _jobDuration; }
            set { Set(() => this.JobDuration, ref this._jobDuration, value); }
        }

        /// <summary>
        /// Rank is a plain string. The Ranks collection further down holds whole
        /// DummyEntityViewModel rows and is not filled from this value.
        /// </summary>
        public string Rank
        {
            get { return _rank; }
            set { Set(() => this.Rank, ref this._rank, value); }
        }

        public double Hours
        {
            get { return _hours; }
            set { Set(() => this.Hours, ref this._hours, value); }
        }

        public string SelectedComponentHierarchy
        {
            get { return _selectedComponentHierarchy; }
            set { Set(() => this.SelectedComponentHierarchy, ref this._selectedComponentHierarchy, value); }
        }

        /// <summary>
        /// This is the second block of backing fields. The three order dates are nullable, so an
        /// order with no requested, delivered or received date reads null, not DateTime.MinValue.
        /// </summary>
        private DateTime? _requestedDate;
        private DateTime? _deliveredDate;
        private DateTime? _dateReceived;
        private ViewOrderParamters _OrdersParameter;
        private int _receivedQuantity;
        /// <summary>
        /// Only the constructor that takes a vessel id creates this lookup. Instances built by the
        /// other constructors leave LocationLookup null unless a caller assigns it.
        /// </summary>
        private LocationLookupControlViewModel _locationLookup;
        private SparePartDetailsEntity _sparePartDetails;
        private bool _isReadOnly;
        private string _pilId;
        private bool _isService;
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        private string _vivId;
        private Lookup _selectedCondition;
        private string _spareType;
        private string _sparePartName;
        private bool _technical;
        private bool _isMappedComponents;
        private bool _isDangerous;
        private bool _hasCertificates;
        private bool _isCritical;
        /// <summary>
        /// Both flags are bool? and start as null. Setting one to true does not clear the other, so
        /// both can read true at the same time, and SpareType then holds whichever text was written
        /// last.
        /// </summary>
        private bool? _isSparePart;
        private bool? _isConsumables;
        private bool _operational;
        private PartNameDetails _sparePartNameDetails;
        private string _typeOrModel;
        private string _spareMakerReference;
        private string _spareDrawingPosition;
        private int? _spareNumberFitted;
        private string _spareUnit;
        private decimal? _spareROB;
        private int? _spareMSTM;
        private int? _spareMSOM;
        private decimal? _spareEstimatedPrice;
        private bool _certificatteRequired;
        private string _condition;
        private int _stock;
        private int _adjustROB;
        private string _remarks;
        private string _locationId;
        private string _vesselId;
        private bool _isTechnicalOrOperational;
        private int _pendingOrders;
        /// <summary>
        /// _workDoneDate is non-nullable, so it reads DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _workDoneDate;
        private bool _isUnplannedScheduledTask;
        /// <summary>
        /// Ranks, PartsUsed and RelatedJobsList hold nested DummyEntityViewModel rows and start
        /// null. Their property change fires only when a different collection instance is assigned;
        /// adding items to the current instance leaves the property itself unchanged.
        /// </summary>
        private SpecialisedObservableCollection<DummyEntityViewModel> _ranks;
        private SpecialisedObservableCollection<DummyEntityViewModel> _partsUsed;
        private bool _isSelected;
        private SpecialisedObservableCollection<DummyEntityViewModel> _relatedJobsList;
        private double _totalRunningHours;
        private string _resourceId;
        private string _resourceDescription;
        private decimal _staffManHours;
        private decimal _staffCostUSD;
        /// <summary>
        /// OnStoreSelected is a public field, so assigning it with = replaces any earlier handler,
        /// while += adds another. IsStoreSelected invokes it after the new value is stored, so the
        /// handler already reads the updated flag.
        /// </summary>
        public System.Action OnStoreSelected;
        private bool _isStoreSelected;
        private string _storePartName;
        private string _storeType;
        private string _storeMakersReference;
        private string _storePartNumber;
        private int _storeQuantityRequired;
        /// <summary>
        /// OnSpareSelected follows the same rules as OnStoreSelected. It is fired from
        /// IsSpareSelected after that flag has been stored.
        /// </summary>
        public System.Action OnSpareSelected;
        private bool _isSpareSelected;
        private string _partName;
        private string _type;
        private string _makersReference;
        private int _quantityRequired;
        private string _jobCode;
        private string _standardJobDescription;
        /// <summary>
        /// A plain stored flag. No member here removes or clears anything when it becomes true.
        /// </summary>
        private bool _isCounterDeleted;
        private string _entryField;
        private decimal _manHours;
        private decimal _costPerManHours;
        private int _serialNumber;
        /// <summary>
        /// _hseAssessmentDate is non-nullable, unlike DescriptionDate or DueDate, so it reads
        /// DateTime.MinValue until set.
        /// </summary>
        private DateTime _hseAssessmentDate;
        private string _hseHazard;
        private string _impactIdentifier;
        private string _impactDescription;
        /// <summary>
        /// The identifier and description pairs for impact, likelihood and responsibility are set
        /// separately. They are never looked up or matched against each other here.
        /// </summary>
        private string _likelihoddIdentifier;
        private string _likelihoodDescription;
        private string _controlsRequired;
        private string _responsibilityIdentifier;
        private string _responsibilityDescription;
        private bool _isRequired;
        /// <summary>
        /// RiskLevel, RiskValue and RiskColor are stored as given. None of the three is computed
        /// from the others, so a caller that changes one must keep the rest consistent itself.
        /// </summary>
        private string _riskType;
        private int _riskLevel;
        private string _riskIdentifier;
        private int _riskValue;
        private string _riskName;
        private KPI _riskColor;
        private string _reportedBy;
        private int _usageRate;
        /// <summary>
        /// QtyRef and ROB are the only inputs to GetStatusColor. MinStock, UsageRate and
        /// NextThirtyDays play no part in that colour.
        /// </summary>
        private int _qtyRef;
        private int? _rOB;
        private int _minStock;
        private int _nextThirtyDays;
        private string _makerRef;
        private string _drawingPos;
        private string _unit;
        private string _location;
        /// <summary>
        /// Stored as given. Nothing here derives the recommended quantity from MinStock, ROB or
        /// UsageRate.
        /// </summary>
        private int _recommendedPurchaseQuantity;
        /// <summary>
        /// EstimatedPrice is a double, while SpareEstimatedPrice and EstimatedCost are nullable
        /// decimals. All three are independent values with no conversion between them.
        /// </summary>
        private double _estimatedPrice;
        private string _due;
        private int _qtyReq;
        private int _qtyUsed;

        #region Job/Task Tiles

        /// <summary>
        /// These fields back the job and task tiles. _lastReadingDate is nullable while
        /// _lastReadingHours is a double starting at 0, so a tile with no reading shows a null date
        /// next to 0 hours.
        /// </summary>
        private string _componentName;
        private int _componentFitted;
        private double _lastReadingHours;
        private DateTime? _lastReadingDate;
        private bool _isJobcompleted;
        private bool _hasReportForm;
        private bool _hasHSEAssessment;

        public SpecialisedObservableCollection<DummyEntityViewModel> RelatedJobsList
        {
            get
            {
                return _relatedJobsList;
            }

            set
            {
                Set(() => RelatedJobsList, ref _relatedJobsList, value);
            }
        }
        public double TotalRunningHours
        {
            get
            {
                return _totalRunningHours;
            }

            set
            {
                Set(() => TotalRunningHours, ref _totalRunningHours, value);
            }
        }
        public string ResourceId
        {
            get
            {
                return _resourceId;
            }

            set
            {
                Set(() => ResourceId, ref _resourceId, value);
            }
        }

        public string ResourceDescription
        {
            get
            {
                return _resourceDescription;
            }

            set
            {
                Set(() => ResourceDescription, ref _resourceDescription, value);
            }
        }

        /// <summary>
        /// StaffManHours and StaffCostUSD are decimals set by callers. StaffCostUSD is not computed
        /// from StaffManHours or CostPerManHours.
        /// </summary>
        public decimal StaffManHours
        {
            get
            {
                return _staffManHours;
            }

            set
            {
                Set(() => StaffManHours, ref _staffManHours, value);
            }
        }

        public decimal StaffCostUSD
        {
            get
            {
                return _staffCostUSD;
            }

            set
            {
                Set(() => StaffCostUSD, ref _staffCostUSD, value);
            }
        }

        public bool IsStoreSelected
        {
            get
            {
                return _isStoreSelected;
            }

            set
            {
                // The OnStoreSelected callback fires only on a real change, so assigning the same
                // value twice does not notify the owner twice.
                if (Set(() => IsStoreSelected, ref _isStoreSelected, value))
                {
                    OnStoreSelected?.Invoke();
                }
            }
        }

        public string StorePartName
        {
            get
            {
                return _storePartName;
            }

            set
            {
                Set(() => StorePartName, ref _storePartName, value);
            }
        }

        public string StoreType
        {
            get
            {
                return _storeType;
            }

            set
            {
                Set(() => StoreType, ref _storeType, value);
            }
        }

        public string StoreMakersReference
        {
            get
            {
                return _storeMakersReference;
            }

            set
            {
                Set(() => StoreMakersReference, ref _storeMakersReference, value);
            }
        }

        public string StorePartNumber
        {
            get
            {
                return _storePartNumber;
            }

            set
            {
                Set(() => StorePartNumber, ref _storePartNumber, value);
            }
        }

        /// <summary>
        /// StoreQuantityRequired is a separate int from QuantityRequired, QtyReq and Quantity.
        /// Writing one leaves the others unchanged.
        /// </summary>
        public int StoreQuantityRequired
        {
            get
            {
                return _storeQuantityRequired;
            }

            set
            {
                Set(() => StoreQuantityRequired, ref _storeQuantityRequired, value);
            }
        }

        public bool IsSpareSelected
        {
            get
            {
                return _isSpareSelected;
            }

            set
            {
                // The OnSpareSelected callback fires only on a real change of the flag.
                if (Set(() => IsSpareSelected, ref _isSpareSelected, value))
                {
                    OnSpareSelected?.Invoke();
                }
            }
        }

        public string PartName
        {
            get
            {
                return _partName;
            }

            set
            {
                Set(() => PartName, ref _partName, value);
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }

            set
            {
                Set(() => Type, ref _type, value);
            }
        }

        public string MakersReference
        {
            get
            {
                return _makersReference;
            }

            set
            {
                Set(() => MakersReference, ref _makersReference, value);
            }
        }

        public int QuantityRequired
        {
            get
            {
                return _quantityRequired;
            }

            set
            {
                Set(() => QuantityRequired, ref _quantityRequired, value);
            }
        }

        /// <summary>
        /// JobCode and StandardJobDescription are plain text. They have no link to JobId, whose
        /// setter writes only JobType and JobFrequency.
        /// </summary>
        public string JobCode
        {
            get { return _jobCode; }
            set { Set(() => JobCode, ref _jobCode, value); }
        }
        public string StandardJobDescription
        {
            get { return _standardJobDescription; }
            set { Set(() => StandardJobDescription, ref _standardJobDescription, value); }
        }
        public bool IsCounterDeleted
        {
            get { return _isCounterDeleted; }
            set { Set(() => IsCounterDeleted, ref _isCounterDeleted, value); }
        }

        public string EntryField
        {
            get
            {
                return _entryField;
            }

            set
            {
                Set(() => EntryField, ref _entryField, value);
            }
        }


        /// <summary>
        /// ManHours and CostPerManHours are decimals held side by side. No property multiplies
        /// them, so any total cost must be worked out by the caller.
        /// </summary>
        public decimal ManHours
        {
            get
            {
                return _manHours;
            }

            set
            {
                Set(() => ManHours, ref _manHours, value);
            }
        }

        public decimal CostPerManHours
        {
            get
            {
                return _costPerManHours;
            }

            set
            {
                Set(() => CostPerManHours, ref _costPerManHours, value);
            }
        }

        /// <summary>
        /// SerialNumber is an int, unlike the string properties Serial, ManufacturerSerialNumber
        /// and ClassSerialNumber.
        /// </summary>
        public int SerialNumber
        {
            get
            {
                return _serialNumber;
            }

            set
            {
                Set(() => SerialNumber, ref _serialNumber, value);
            }
        }

        public DateTime HseAssessmentDate
        {
            get
            {
                return _hseAssessmentDate;
            }

            set
            {
                Set(() => HseAssessmentDate, ref _hseAssessmentDate, value);
            }
        }

        public string HseHazard
        {
            get
            {
                return _hseHazard;
            }

            set
            {
                Set(() => HseHazard, ref _hseHazard, value);
            }
        }

        public string ImpactIdentifier
        {
            get
            {
                return _impactIdentifier;
            }

            set
            {
                Set(() => ImpactIdentifier, ref _impactIdentifier, value);
            }
        }

        public string ImpactDescription
        {
            get
            {
                return _impactDescription;
            }

            set
            {
                Set(() => ImpactDescription, ref _impactDescription, value);
            }
        }

        /// <summary>
        /// The property keeps the name LikelihoddIdentifier, so bindings must use that exact
        /// spelling.
        /// </summary>
        public string LikelihoddIdentifier
        {
            get
            {
                return _likelihoddIdentifier;
            }

            set
            {
                Set(() => LikelihoddIdentifier, ref _likelihoddIdentifier, value);
            }
        }

        public string LikelihoodDescription
        {
            get
            {
                return _likelihoodDescription;
            }

            set
            {
                Set(() => LikelihoodDescription, ref _likelihoodDescription, value);
            }
        }

        public string ControlsRequired
        {
            get
            {
                return _controlsRequired;
            }

            set
            {
                Set(() => ControlsRequired, ref _controlsRequired, value);
            }
        }

        public string ResponsibilityIdentifier
        {
            get
            {
                return _responsibilityIdentifier;
            }

            set
            {
                Set(() => ResponsibilityIdentifier, ref _responsibilityIdentifier, value);
            }
        }

        public string ResponsibilityDescription
        {
            get
            {
                return _responsibilityDescription;
            }

            set
            {
                Set(() => ResponsibilityDescription, ref _responsibilityDescription, value);
            }
        }

        /// <summary>
        /// A plain stored flag. It is not tied to IsCompulsory or to the validation that
        /// AccountCode triggers.
        /// </summary>
        public bool IsRequired
        {
            get
            {
                return _isRequired;
            }

            set
            {
                Set(() => IsRequired, ref _isRequired, value);
            }
        }

        public string RiskType
        {
            get
            {
                return _riskType;
            }

            set
            {
                Set(() => RiskType, ref _riskType, value);
            }
        }
        public int RiskLevel
        {
            get
            {
                return _riskLevel;
            }

            set
            {
                Set(() => RiskLevel, ref _riskLevel, value);
            }
        }

        public string RiskIdentifier
        {
            get
            {
                return _riskIdentifier;
            }

            set
            {
                Set(() => RiskIdentifier, ref _riskIdentifier, value);
            }
        }

        public int RiskValue
        {
            get
            {
                return _riskValue;
            }

            set
            {
                Set(() => RiskValue, ref _riskValue, value);
            }
        }

        public string RiskName
        {
            get
            {
                return _riskName;
            }

            set
            {
                Set(() => RiskName, ref _riskName, value);
            }
        }

        public KPI RiskColor
        {
            get
            {
                return _riskColor;
            }

            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }
        public string ReportedBy
        {
            get
            {
                return _reportedBy;
            }

            set
            {
                Set(() => ReportedBy, ref _reportedBy, value);
            }
        }

        public int UsageRate
        {
            get
            {
                return _usageRate;
            }

            set
            {
                Set(() => UsageRate, ref _usageRate, value);
            }
        }

        public int QtyRef
        {
            get
            {
                return _qtyRef;
            }

            set
            {
                Set(() => QtyRef, ref _qtyRef, value);
            }
        }

        public int? ROB
        {
            get
            {
                return _rOB;
            }

            set
            {
                Set(() => ROB, ref _rOB, value);
            }
        }

        /// <summary>
        /// MinStock is a non-nullable int, while MinimumStock, TechnicalMinimumStock,
        /// OperationalMinimumStock and MinimumReorderLevel are int?. They are separate values, and
        /// none is copied into another.
        /// </summary>
        public int MinStock
        {
            get
            {
                return _minStock;
            }

            set
            {
                Set(() => MinStock, ref _minStock, value);
            }
        }

        public int NextThirtyDays
        {
            get
            {
                return _nextThirtyDays;
            }

            set
            {
                Set(() => NextThirtyDays, ref _nextThirtyDays, value);
            }
        }


        public string MakerRef
        {
            get
            {
                return _makerRef;
            }

            set
            {
                Set(() => MakerRef, ref _makerRef, value);
            }
        }

        public string DrawingPos
        {
            get
            {
                return _drawingPos;
            }

            set
            {
                Set(() => DrawingPos, ref _drawingPos, value);
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }

            set
            {
                // AddIsDirty runs only when the unit really changes, so re-assigning the same text
                // does not mark the record as edited.
                if (Set(() => Unit, ref _unit, value))
                {
                    // AddIsDirty runs after Set has stored the new unit, so anything it triggers
                    // already sees the updated value.
                    AddIsDirty();
                    RaisePropertyChanged("Unit");
                }
            }
        }

        /// <summary>
        /// Location is also written by the LocationLookup callback in the vessel-id constructor,
        /// which sets it to the picked entity's description or to an empty string.
        /// </summary>
        public string Location
        {
            get
            {
                return _location;
            }

            set
            {
                Set(() => Location, ref _location, value);
            }
        }

        public int RecommendedPurchaseQuantity
        {
            get
            {
                return _recommendedPurchaseQuantity;
            }

            set
            {
                Set(() => RecommendedPurchaseQuantity, ref _recommendedPurchaseQuantity, value);
            }
        }


        public double EstimatedPrice
        {
            get
            {
                return _estimatedPrice;
            }

            set
            {
                Set(() => EstimatedPrice, ref _estimatedPrice, value);
            }
        }

        /// <summary>
        /// Due is a string, separate from the DueDate and NextDueDate dates. Nothing here formats
        /// one into the other.
        /// </summary>
        public string Due
        {
            get
            {
                return _due;
            }

            set
            {
                Set(() => Due, ref _due, value);
            }
        }

        public int QtyReq
        {
            get
            {
                return _qtyReq;
            }

            set
            {
                Set(() => QtyReq, ref _qtyReq, value);
            }
        }

        public int QtyUsed
        {
            get
            {
                return _qtyUsed;
            }

            set
            {
                Set(() => QtyUsed, ref _qtyUsed, value);
            }
        }

        public string ComponentName
        {
            get
            {
                return _componentName;
            }

            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }
        public int ComponentFitted
        {
            get
            {
                return _componentFitted;
            }

            set
            {
                Set(() => ComponentFitted, ref _componentFitted, value);
            }
        }

        public double LastReadingHours
        {
            get
            {
                return _lastReadingHours;
            }

            set
            {
                Set(() => LastReadingHours, ref _lastReadingHours, value);
            }
        }
        public DateTime? LastReadingDate
        {
            get
            {
                return _lastReadingDate;
            }

            set
            {
                Set(() => LastReadingDate, ref _lastReadingDate, value);
            }
        }

        /// <summary>
        /// IsJobCompleted reads _isJobcompleted. Setting it has no side effect on WorkDoneDate or
        /// LastCompletedDate.
        /// </summary>
        public bool IsJobCompleted
        {
            get
            {
                return _isJobcompleted;
            }

            set
            {
                Set(() => IsJobCompleted, ref _isJobcompleted, value);
            }
        }

        public bool HasReportForm
        {
            get
            {
                return _hasReportForm;
            }

            set
            {
                Set(() => this.HasReportForm, ref this._hasReportForm, value);
            }
        }

        public bool HasHSEAssessment
        {
            get
            {
                return _hasHSEAssessment;
            }

            set
            {
                Set(() => HasHSEAssessment, ref _hasHSEAssessment, value);
            }
        }

        #endregion

        #region Component Details

        /// <summary>
        /// These are the component-detail fields. Apart from LastCompletedDate and NextDueDate, the
        /// dates in this block are nullable, and so are the meter counters, so an unset meter reads
        /// null rather than 0.
        /// </summary>
        private string _componentType;
        private string _name;
        private string _libraryReference;
        private string _manufacturerSerialNumber;
        private string _classCode;
        private string _equipmentClassName;
        private string _classSerialNumber;
        private string _equipmentLocation;
        private bool _criticalEquipment;
        private bool _captureCounterReading;
        private bool _active;
        private string _alternativeNumberValue;
        /// <summary>
        /// Each lookup list is an observable collection of Lookup paired with a plain id string
        /// such as _designationId or _departmentId. Assigning a list does not pick an id, and
        /// assigning an id does not check it against the list.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _designationList;
        private string _designationId;
        private string _alternativeNumberId;
        private string _departmentId;
        private SpecialisedObservableCollection<Lookup> _alternativeNumberList;
        private SpecialisedObservableCollection<Lookup> _spareLocations;
        private Lookup _selectedAlternativeNumber;
        private SpecialisedObservableCollection<Lookup> _departmentList;
        private string _vesselParticularSpecificName;
        private string _vesselParticularSpecificValue;
        private bool _isCompulsory;
        private int _index;
        private DateTime? _warrantyEndDate;
        private SpecialisedObservableCollection<Lookup> _supplierService;
        private string _selectedSupplierServiceId;
        private bool _warranty;
        /// <summary>
        /// Three parallel groups follow, for running hours, revolutions and events. Each group has
        /// a meter value and date, an installed date, a current count, a reset date, initial,
        /// cumulative, forecast and actual values, initial and as-on dates, and a reset flag. Only
        /// the reset flags have setter logic.
        /// </summary>
        private string _componentRunTimeId;
        private int? _meterRunningHour;
        private DateTime? _meterRunningHourDate;
        private DateTime? _meterInstalledDate;
        private int? _runningHours;
        private DateTime? _resetDate;
        private int? _initialRunningHours;
        private int? _cumulativeRunningHours;
        private int? _forecastRunningHoursAverage;
        private int? _actualRunningHoursAverage;
        private DateTime? _initialRunningHoursDate;
        private DateTime? _runningHoursAsOnDate;
        private bool _isResetRunningHoursMeter;
        private int? _meterRevolution;
        private DateTime? _meterRevolutionDate;
        private DateTime? _revolutionMeterInstalledDate;
        private int? _Revolutions;
        private DateTime? _revolutionResetDate;
        private int? _initialRevolutions;
        private int? _cumulativeRevolutions;
        private int? _forecastRevolutionsAverage;
        private int? _actualRevolutionsAverage;
        private DateTime? _initialRevolutionsDate;
        private DateTime? _RevolutionsAsOnDate;
        private bool _isResetRevolutionsMeter;
        private int? _meterEvents;
        private DateTime? _meterEventsDate;
        private DateTime? _EventsMeterInstalledDate;
        private int? _Events;
        private DateTime? _EventResetDate;
        private int? _initialEvents;
        private int? _cumulativeEvents;
        private int? _forecastEventsAverage;
        private int? _actualEventsAverage;
        private DateTime? _initialEventsDate;
        private DateTime? _EventsAsOnDate;
        private bool _isResetEventsMeter;
        private string _systemArea;
        private string _maintenanceRunningHours;
        private string _calendar;
        private DateTime _lastCompletedDate;
        private int? _lastRunningHours;
        private int? _lastRevolutions;
        private int? _lastEvents;
        private DateTime _nextDueDate;
        private string _intervalTypeDependent;
        private string _description;
        private string _resource;
        private int _mainHours;
        private int _cost;
        private string _parameterStandard;
        private string _parameterStandardId;
        /// <summary>
        /// The low and high vibration limits are held as strings. Comparing them with the double
        /// readings requires parsing by the caller.
        /// </summary>
        private string _lowVelocityValue;
        private string _highVelocityValue;
        private string _lowAccelerationValue;
        private string _highAccelerationValue;
        private string _lowDisplacementValue;
        private string _highDisplacementValue;
        private decimal? _from;
        private decimal? _to;
        private KPI _statusColor;
        private string _conditionId;
        /// <summary>
        /// _selectedCondtion is a DummyEntityViewModel behind SelectedCondtion, while
        /// _selectedCondition further up is a Lookup behind SelectedCondition. The two property
        /// names differ by one letter and hold different types.
        /// </summary>
        private DummyEntityViewModel _selectedCondtion;
        private DummyEntityViewModel _selectedJob;
        private string _jobId;
        private string _jobType;
        private string _jobFrequency;
        private string _vesselInventoryName;
        private string _makerReferenceNumber;
        private string _drawingPosition;
        private decimal? _estimatedCost;
        private string _measurementUnit;
        private int? _minimumStock;
        private int? _recommendedROB;
        private int? _technicalMinimumStock;
        private int? _operationalMinimumStock;
        private int? _MinimumReorderLevel;
        /// <summary>
        /// _pltId is written by SelectedLocation's setter and by the LocationLookup callback, and
        /// can also be set directly through PltId, so whichever writes last wins.
        /// </summary>
        private string _pltId;
        private int? _quantity;
        private string _ilcId;
        private Lookup _selectedLocation;
        private Lookup _selectedMeasurementUnit;
        private Lookup _selectedCriticality;
        private string _plateSheetNumber;
        private string _workOrderName;
        private string _orderName;
        private string _status;
        private string _accountingCompanyId;
        private string _dept;
        private DateTime? _orderedDate;
        private string _orderNumber;
        private bool _isUrgent;
        private string _deliveryPort;
        private string _orderType;
        /// <summary>
        /// Both enums come from the purchasing enumerations imported through the aliases at the
        /// top. Leaving _orderStatus null is distinct from setting it to Unknown, because
        /// OrderStatusColor and OrderStatusName treat the two cases differently.
        /// </summary>
        private PurchaseOrderStatus? _orderStatus;
        private PurchaseOrderPriority? _orderPriority;
        private string _paramterValue;
        private string _accountCode;
        private string _vesselName;
        /// <summary>
        /// ParameterName marks the record dirty on a change, unlike ParamterValue, whose setter
        /// only stores the value.
        /// </summary>
        public string ParameterName
        {
            get
            {
                return _parameterName;
            }

            set
            {
                // The record is marked dirty only when the parameter name actually changes.
                if (Set(() => ParameterName, ref _parameterName, value))
                {
                    AddIsDirty();
                    RaisePropertyChanged("ParameterName");
                }
            }
        }

        private string _parameterName;
        /// <summary>
        /// PartList, ComponentDetails and AttachmentsList hold whole child view models. Assigning
        /// one only swaps the reference and raises the change for that property.
        /// </summary>
        private SparePartScrollCollectionViewModel _partList;
        private ComponentDetailViewModel _componentDetails;
        private string _notes;
        private SupportingDocumentsListViewModel _attachmentsList;
        private string _projectName;
        private decimal? _lastPurchaseCost;

        public decimal? LastPurchaseCost
        {
            get
            {
                return _lastPurchaseCost;
            }

            set
            {
                Set(() => LastPurchaseCost, ref _lastPurchaseCost, value);
            }
        }

        public string ProjectName
        {
            get
            {
                return _projectName;
            }

            set
            {
                Set(() => ProjectName, ref _projectName, value);
            }
        }

        public SupportingDocumentsListViewModel AttachmentsList
        {
            get
            {
                return _attachmentsList;
            }

            set
            {
                Set(() => AttachmentsList, ref _attachmentsList, value);
            }
        }

        public string Notes
        {
            get
            {
                return _notes;
            }

            set
            {
                Set(() => Notes, ref _notes, value);
            }
        }

        public ComponentDetailViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }

            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        /// <summary>
        /// A stored flag. Nothing in this class computes it.
        /// </summary>
        private bool _isValideAllocation;

        public bool IsValideAllocation
        {
            get
            {
                return _isValideAllocation;
            }

            set
            {
                Set(() => IsValideAllocation, ref _isValideAllocation, value);
            }
        }

        #region Inner Properties

        public SparePartScrollCollectionViewModel PartList
        {
            get
            {
                return _partList;
            }

            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }
        public string VesselName
        {
            get
            {
                return _vesselName;
            }

            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public string AccountCode
        {
            get
            {
                return _accountCode;
            }

            set
            {
                // Validation runs only after a real change to the account code.
                if (Set(() => AccountCode, ref _accountCode, value))
                {
                    Validate();
                }
            }
        }

        public string ParamterValue
        {
            get
            {
                return _paramterValue;
            }

            set
            {
                Set(() => ParamterValue, ref _paramterValue, value);
            }
        }

        public PurchaseOrderPriority? OrderPriority
        {
            get
            {
                return _orderPriority;
            }

            set
            {
                Set(() => OrderPriority, ref _orderPriority, value);
            }
        }

        public PurchaseOrderStatus? OrderStatusName
        {
            // Unknown is shown as no status. A null status also stays null, so both cases display
            // the same way.
            get { return OrderStatus != PurchaseOrderStatus.Unknown ? OrderStatus : null; }
        }

        public PurchaseOrderStatus? OrderStatus
        {
            get
            {
                return _orderStatus;
            }

            set
            {
                Set(() => OrderStatus, ref _orderStatus, value);
            }
        }

        /// <summary>
        /// Colour rule for an order. With no status the order is a Draft, whatever IsUrgent says.
        /// With any status, including Unknown, IsUrgent picks Urgent and otherwise the colour is
        /// Pending.
        /// </summary>
        public KPI OrderStatusColor
        {
            get
            {
                // Like QuantityStatusColor, this is evaluated on every read. The OrderStatus and
                // IsUrgent setters raise changes only under their own names.
                if (OrderStatus != null)
                {
                    if (IsUrgent)
                    {
                        return KPI.Urgent;
                    }
                    return KPI.Pending;
                }
                else
                {
                    return KPI.Draft;
                }
            }
        }

        public string OrderType
        {
            get
            {
                return _orderType;
            }

            set
            {
                Set(() => OrderType, ref _orderType, value);
            }
        }

        public string DeliveryPort
        {
            get
            {
                return _deliveryPort;
            }

            set
            {
                Set(() => DeliveryPort, ref _deliveryPort, value);
            }
        }

        public bool IsUrgent
        {
            get
            {
                return _isUrgent;
            }

            set
            {
                Set(() => IsUrgent, ref _isUrgent, value);
            }
        }

        public string OrderNumber
        {
            get
            {
                return _orderNumber;
            }

            set
            {
                Set(() => OrderNumber, ref _orderNumber, value);
            }
        }

        public DateTime? OrderedDate
        {
            get
            {
                return _orderedDate;
            }

            set
            {
                Set(() => OrderedDate, ref _orderedDate, value);
            }
        }

        /// <summary>
        /// Department is backed by _dept and is plain text, separate from DepartmentId and
        /// DepartmentList.
        /// </summary>
        public string Department
        {
            get
            {
                return _dept;
            }

            set
            {
                Set(() => Department, ref _dept, value);
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }

            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }

        /// <summary>
        /// Status is free text, independent of the OrderStatus enum. Setting one does not update
        /// the other.
        /// </summary>
        public string Status
        {
            get
            {
                return _status;
            }

            set
            {
                Set(() => Status, ref _status, value);
            }
        }
        public string OrderName
        {
            get
            {
                return _orderName;
            }

            set
            {
                Set(() => OrderName, ref _orderName, value);
            }
        }
        public DateTime? RequestedDate
        {
            get
            {
                return _requestedDate;
            }

            set
            {
                Set(() => RequestedDate, ref _requestedDate, value);
            }
        }

        public DateTime? DeliveredDate
        {
            get
            {
                return _deliveredDate;
            }

            set
            {
                Set(() => DeliveredDate, ref _deliveredDate, value);
            }
        }

        public DateTime? DateReceived
        {
            get
            {
                return _dateReceived;
            }

            set
            {
                Set(() => DateReceived, ref _dateReceived, value);
            }
        }

        #endregion

        public ViewOrderParamters OrdersParameter
        {
            get
            {
                return _OrdersParameter;
            }

            set
            {
                Set(() => OrdersParameter, ref _OrdersParameter, value);
            }
        }
        /// <summary>
        /// A plain int stored as given. It is not compared with any ordered quantity here.
        /// </summary>
        public int ReceivedQuantity
        {
            get
            {
                return _receivedQuantity;
            }

            set
            {
                Set(() => ReceivedQuantity, ref _receivedQuantity, value);
            }
        }
        #endregion

        #region Component Details

        /// <summary>
        /// Replacing LocationLookup through this setter swaps out the picker created in the
        /// vessel-id constructor. Its callback writes PltId and Location, so a new picker updates
        /// those only if it is given a callback that does so.
        /// </summary>
        public LocationLookupControlViewModel LocationLookup
        {
            get
            {
                return _locationLookup;
            }

            set
            {
                Set(() => LocationLookup, ref _locationLookup, value);
            }
        }


        /// <summary>
        /// Holds a whole spare-part entity. The flat Spare… properties below are not filled from it
        /// here.
        /// </summary>
        public SparePartDetailsEntity SparePartDetails
        {
            get
            {
                return _sparePartDetails;
            }

            set
            {
                Set(() => SparePartDetails, ref _sparePartDetails, value);
            }
        }
        /// <summary>
        /// IsReadOnly is only stored. No setter in this class checks it before storing a value.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }

            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        public string PilId
        {
            get
            {
                return _pilId;
            }

            set
            {
                Set(() => PilId, ref _pilId, value);
            }
        }

        public bool IsService
        {
            get
            {
                return _isService;
            }

            set
            {
                Set(() => IsService, ref _isService, value);
            }
        }

        /// <summary>
        /// A plain List, so adding to it raises no change notification. Only assigning a new list
        /// notifies.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get
            {
                return _componentAreaHierarchyList;
            }

            set
            {
                Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value);
            }
        }

        public string VivId
        {
            get
            {
                return _vivId;
            }

            set
            {
                Set(() => VivId, ref _vivId, value);
            }
        }

        public Lookup SelectedCondition
        {
            get
            {
                return _selectedCondition;
            }

            set
            {
                Set(() => SelectedCondition, ref _selectedCondition, value);
            }
        }
        public string SpareType
        {
            get
            {
                return _spareType;
            }

            set
            {
                Set(() => SpareType, ref _spareType, value);
            }
        }

        public string SparePartName
        {
            get
            {
                return _sparePartName;
            }

            set
            {
                Set(() => SparePartName, ref _sparePartName, value);
            }
        }

        /// <summary>
        /// Technical, Operational and IsTechnicalOrOperational are three independent flags. The
        /// combined flag is not computed from the other two.
        /// </summary>
        public bool Technical
        {
            get
            {
                return _technical;
            }

            set
            {
                Set(() => Technical, ref _technical, value);
            }
        }

        public bool IsMappedComponents
        {
            get
            {
                return _isMappedComponents;
            }

            set
            {
                Set(() => IsMappedComponents, ref _isMappedComponents, value);
            }
        }

        public bool IsDangerous
        {
            get
            {
                return _isDangerous;
            }

            set
            {
                Set(() => IsDangerous, ref _isDangerous, value);
            }
        }

        public bool HasCertificates
        {
            get
            {
                return _hasCertificates;
            }

            set
            {
                Set(() => HasCertificates, ref _hasCertificates, value);
            }
        }

        /// <summary>
        /// IsCritical is also written by SelectedCriticality's setter, so a later criticality
        /// selection overrides a value set here directly.
        /// </summary>
        public bool IsCritical
        {
            get
            {
                return _isCritical;
            }

            set
            {
                Set(() => IsCritical, ref _isCritical, value);
            }
        }

        public bool? IsSparePart
        {
            get
            {
                return _isSparePart;
            }

            set
            {
                // SpareType is set only when the flag becomes true. Clearing the flag, or setting
                // it to null, leaves the previous SpareType in place.
                if (Set(() => IsSparePart, ref _isSparePart, value))
                {
                    if (IsSparePart.HasValue && IsSparePart.Value)
                    {
                        SpareType = "Spare";
                    }
                }
            }
        }

        public bool? IsConsumables
        {
            get
            {
                return _isConsumables;
            }

            set
            {
                // The same rule as IsSparePart applies here. Whichever of the two flags was last
                // set to true decides SpareType.
                if (Set(() => IsConsumables, ref _isConsumables, value))
                {
                    if (IsConsumables.HasValue && IsConsumables.Value)
                    {
                        SpareType = "Consumable";
                    }
                }
            }
        }

        public bool Operational
        {
            get
            {
                return _operational;
            }

            set
            {
                Set(() => Operational, ref _operational, value);
            }
        }

        /// <summary>
        /// A separate object from SparePartName. Assigning it does not copy any of its contents
        /// into SparePartName.
        /// </summary>
        public PartNameDetails SparePartNameDetails
        {
            get
            {
                return _sparePartNameDetails;
            }

            set
            {
                Set(() => SparePartNameDetails, ref _sparePartNameDetails, value);
            }
        }

        public string TypeOrModel
        {
            get
            {
                return _typeOrModel;
            }

            set
            {
                Set(() => TypeOrModel, ref _typeOrModel, value);
            }
        }

        public string SpareMakerReference
        {
            get
            {
                return _spareMakerReference;
            }

            set
            {
                Set(() => SpareMakerReference, ref _spareMakerReference, value);
            }
        }

        public string SpareDrawingPosition
        {
            get
            {
                return _spareDrawingPosition;
            }

            set
            {
                Set(() => SpareDrawingPosition, ref _spareDrawingPosition, value);
            }
        }

        public int? SpareNumberFitted
        {
            get
            {
                return _spareNumberFitted;
            }

            set
            {
                Set(() => SpareNumberFitted, ref _spareNumberFitted, value);
            }
        }

        /// <summary>
        /// SpareUnit is a plain string, separate from Unit and MeasurementUnit. Unit's setter marks
        /// the record dirty and SelectedMeasurementUnit writes MeasurementUnit, but SpareUnit has
        /// no side effect.
        /// </summary>
        public string SpareUnit
        {
            get
            {
                return _spareUnit;
            }

            set
            {
                Set(() => SpareUnit, ref _spareUnit, value);
            }
        }

        /// <summary>
        /// SpareROB is a nullable decimal, while ROB is an int?. GetStatusColor reads ROB only.
        /// </summary>
        public decimal? SpareROB
        {
            get
            {
                return _spareROB;
            }

            set
            {
                Set(() => SpareROB, ref _spareROB, value);
            }
        }

        public int? SpareMSTM
        {
            get
            {
                return _spareMSTM;
            }

            set
            {
                Set(() => SpareMSTM, ref _spareMSTM, value);
            }
        }

        public int? SpareMSOM
        {
            get
            {
                return _spareMSOM;
            }

            set
            {
                Set(() => SpareMSOM, ref _spareMSOM, value);
            }
        }

        public decimal? SpareEstimatedPrice
        {
            get
            {
                return _spareEstimatedPrice;
            }

            set
            {
                Set(() => SpareEstimatedPrice, ref _spareEstimatedPrice, value);
            }
        }

        public bool SpareCertificatteRequired
        {
            get
            {
                return _certificatteRequired;
            }

            set
            {
                Set(() => SpareCertificatteRequired, ref _certificatteRequired, value);
            }
        }

        public string Condition
        {
            get
            {
                return _condition;
            }

            set
            {
                Set(() => Condition, ref _condition, value);
            }
        }

        /// <summary>
        /// Stock and AdjustROB are ints stored as given. Setting AdjustROB changes neither Stock
        /// nor ROB nor SpareROB.
        /// </summary>
        public int Stock
        {
            get
            {
                return _stock;
            }

            set
            {
                Set(() => Stock, ref _stock, value);
            }
        }

        public int AdjustROB
        {
            get
            {
                return _adjustROB;
            }

            set
            {
                Set(() => AdjustROB, ref _adjustROB, value);
            }
        }

        public string Remarks
        {
            get
            {
                return _remarks;
            }

            set
            {
                Set(() => Remarks, ref _remarks, value);
            }
        }

        /// <summary>
        /// LocationId is separate from PltId, IlcId and Location. None of the location pickers in
        /// this class writes it.
        /// </summary>
        public string LocationId
        {
            get
            {
                return _locationId;
            }

            set
            {
                Set(() => LocationId, ref _locationId, value);
            }
        }

        /// <summary>
        /// This is a property of the record. The vessel id passed to the second constructor goes
        /// only to LocationLookup and is never stored here.
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }

            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        public bool IsTechnicalOrOperational
        {
            get
            {
                return _isTechnicalOrOperational;
            }

            set
            {
                Set(() => IsTechnicalOrOperational, ref _isTechnicalOrOperational, value);
            }
        }

        public int PendingOrders
        {
            get
            {
                return _pendingOrders;
            }

            set
            {
                Set(() => PendingOrders, ref _pendingOrders, value);
            }
        }

        public DateTime WorkDoneDate
        {
            get
            {
                return _workDoneDate;
            }

            set
            {
                Set(() => WorkDoneDate, ref _workDoneDate, value);
            }
        }

        public bool IsUnplannedScheduledTask
        {
            get
            {
                return _isUnplannedScheduledTask;
            }

            set
            {
                Set(() => IsUnplannedScheduledTask, ref _isUnplannedScheduledTask, value);
            }
        }

        public SpecialisedObservableCollection<DummyEntityViewModel> Ranks
        {
            get
            {
                return _ranks;
            }

            set
            {
                Set(() => Ranks, ref _ranks, value);
            }
        }

        public SpecialisedObservableCollection<DummyEntityViewModel> PartsUsed
        {
            get
            {
                return _partsUsed;
            }

            set
            {
                Set(() => PartsUsed, ref _partsUsed, value);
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
                // The owner is notified through SelectionChanged only on a real change.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // RaiseSelectionChanged runs after the new value is stored, so a
                    // SelectionChanged handler that reads IsSelected sees the updated value.
                    RaiseSelectionChanged();
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        public string LibraryReference
        {
            get { return _libraryReference; }
            set { Set(() => LibraryReference, ref _libraryReference, value); }
        }

        public string ManufacturerSerialNumber
        {
            get { return _manufacturerSerialNumber; }
            set { Set(() => ManufacturerSerialNumber, ref _manufacturerSerialNumber, value); }
        }

        public string ClassCode
        {
            get { return _classCode; }
            set { Set(() => ClassCode, ref _classCode, value); }
        }

        public string EquipmentClassName
        {
            get { return _equipmentClassName; }
            set { Set(() => EquipmentClassName, ref _equipmentClassName, value); }
        }

        public string ClassSerialNumber
        {
            get { return _classSerialNumber; }
            set { Set(() => ClassSerialNumber, ref _classSerialNumber, value); }
        }

        public string EquipmentLocation
        {
            get { return _equipmentLocation; }
            set { Set(() => EquipmentLocation, ref _equipmentLocation, value); }
        }

        public bool CriticalEquipment
        {
            get { return _criticalEquipment; }
            set { Set(() => CriticalEquipment, ref _criticalEquipment, value); }
        }

        public bool CaptureCounterReading
        {
            get { return _captureCounterReading; }
            set { Set(() => CaptureCounterReading, ref _captureCounterReading, value); }
        }

        public bool Active
        {
            get { return _active; }
            set { Set(() => Active, ref _active, value); }
        }

        public string AlternativeNumberValue
        {
            get { return _alternativeNumberValue; }
            set { Set(() => AlternativeNumberValue, ref _alternativeNumberValue, value); }
        }

        public SpecialisedObservableCollection<Lookup> DesignationList
        {
            get { return _designationList; }
            set { Set(() => DesignationList, ref _designationList, value); }
        }

        public string DesignationId
        {
            get { return _designationId; }
            set { Set(() => DesignationId, ref _designationId, value); }
        }

        public string AlternativeNumberId
        {
            get { return _alternativeNumberId; }
            set { Set(() => AlternativeNumberId, ref _alternativeNumberId, value); }
        }

        public string DepartmentId
        {
            get { return _departmentId; }
            set { Set(() => DepartmentId, ref _departmentId, value); }
        }

        public SpecialisedObservableCollection<Lookup> AlternativeNumberList
        {
            get { return _alternativeNumberList; }
            set { Set(() => AlternativeNumberList, ref _alternativeNumberList, value); }
        }

        public SpecialisedObservableCollection<Lookup> SpareLocations
        {
            get { return _spareLocations; }
            set { Set(() => SpareLocations, ref _spareLocations, value); }
        }

        public Lookup SelectedAlternativeNumber
        {
            get { return _selectedAlternativeNumber; }
            set { Set(() => SelectedAlternativeNumber, ref _selectedAlternativeNumber, value); }
        }

        public SpecialisedObservableCollection<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        public string VesselParticularSpecificName
        {
            get { return _vesselParticularSpecificName; }
            set { Set(() => VesselParticularSpecificName, ref _vesselParticularSpecificName, value); }
        }

        public string VesselParticularSpecificValue
        {
            get { return _vesselParticularSpecificValue; }
            set { Set(() => VesselParticularSpecificValue, ref _vesselParticularSpecificValue, value); }
        }

        public bool IsCompulsory
        {
            get { return _isCompulsory; }
            set { Set(() => IsCompulsory, ref _isCompulsory, value); }
        }

        /// <summary>
        /// Index is also set by the condition-row constructor from its counter argument. The setter
        /// itself places no bounds on the value.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { Set(() => Index, ref _index, value); }
        }

        public DateTime? WarrantyEndDate
        {
            get { return _warrantyEndDate; }
            set { Set(() => WarrantyEndDate, ref _warrantyEndDate, value); }
        }

        public SpecialisedObservableCollection<Lookup> SupplierService
        {
            get { return _supplierService; }
            set { Set(() => SupplierService, ref _supplierService, value); }
        }

        public string SelectedSupplierServiceId
        {
            get { return _selectedSupplierServiceId; }
            set { Set(() => SelectedSupplierServiceId, ref _selectedSupplierServiceId, value); }
        }

        public bool Warranty
        {
            get { return _warranty; }
            set { Set(() => Warranty, ref _warranty, value); }
        }

        public string ComponentRunTimeId
        {
            get { return _componentRunTimeId; }
            set { Set(() => ComponentRunTimeId, ref _componentRunTimeId, value); }
        }

        public int? MeterRunningHour
        {
            get { return _meterRunningHour; }
            set { Set(() => MeterRunningHour, ref _meterRunningHour, value); }
        }

        public DateTime? MeterRunningHourDate
        {
            get { return _meterRunningHourDate; }
            set { Set(() => MeterRunningHourDate, ref _meterRunningHourDate, value); }
        }

        public DateTime? MeterInstalledDate
        {
            get { return _meterInstalledDate; }
            set { Set(() => MeterInstalledDate, ref _meterInstalledDate, value); }
        }

        public int? RunningHours
        {
            get { return _runningHours; }
            set { Set(() => RunningHours, ref _runningHours, value); }
        }

        public DateTime? ResetDate
        {
            get { return _resetDate; }
            set { Set(() => ResetDate, ref _resetDate, value); }
        }

        public int? InitialRunningHours
        {
            get { return _initialRunningHours; }
            set { Set(() => InitialRunningHours, ref _initialRunningHours, value); }
        }

        public int? CumulativeRunningHours
        {
            get { return _cumulativeRunningHours; }
            set { Set(() => CumulativeRunningHours, ref _cumulativeRunningHours, value); }
        }

        public int? ForecastRunningHoursAverage
        {
            get { return _forecastRunningHoursAverage; }
            set { Set(() => ForecastRunningHoursAverage, ref _forecastRunningHoursAverage, value); }
        }

        public int? ActualRunningHoursAverage
        {
            get { return _actualRunningHoursAverage; }
            set { Set(() => ActualRunningHoursAverage, ref _actualRunningHoursAverage, value); }
        }

        public DateTime? InitialRunningHoursDate
        {
            get { return _initialRunningHoursDate; }
            set { Set(() => InitialRunningHoursDate, ref _initialRunningHoursDate, value); }
        }

        public DateTime? RunningHoursAsOnDate
        {
            get { return _runningHoursAsOnDate; }
            set { Set(() => RunningHoursAsOnDate, ref _runningHoursAsOnDate, value); }
        }

        public bool IsResetRunningHoursMeter
        {
            get { return _isResetRunningHoursMeter; }
            set
            {
                // The reset flow runs only when the flag flips, so a repeated true does not ask
                // again.
                if (Set(() => IsResetRunningHoursMeter, ref _isResetRunningHoursMeter, value))
                {
                    // The handler reads IsResetRunningHoursMeter again, so it branches on the
                    // value that has just been stored.
                    OnIsResetRunningHoursMeterChange();
                }
            }
        }

        public int? MeterRevolution
        {
            get { return _meterRevolution; }
            set { Set(() => MeterRevolution, ref _meterRevolution, value); }
        }

        public DateTime? MeterRevolutionDate
        {
            get { return _meterRevolutionDate; }
            set { Set(() => MeterRevolutionDate, ref _meterRevolutionDate, value); }
        }

        public DateTime? RevolutionMeterInstalledDate
        {
            get { return _revolutionMeterInstalledDate; }
            set { Set(() => RevolutionMeterInstalledDate, ref _revolutionMeterInstalledDate, value); }
        }

        public int? Revolutions
        {
            get { return _Revolutions; }
            set { Set(() => Revolutions, ref _Revolutions, value); }
        }

        public DateTime? RevolutionResetDate
        {
            get { return _revolutionResetDate; }
            set { Set(() => RevolutionResetDate, ref _revolutionResetDate, value); }
        }

        public int? InitialRevolutions
        {
            get { return _initialRevolutions; }
            set { Set(() => InitialRevolutions, ref _initialRevolutions, value); }
        }

        public int? CumulativeRevolutions
        {
            get { return _cumulativeRevolutions; }
            set { Set(() => CumulativeRevolutions, ref _cumulativeRevolutions, value); }
        }

        public int? ForecastRevolutionsAverage
        {
            get { return _forecastRevolutionsAverage; }
            set { Set(() => ForecastRevolutionsAverage, ref _forecastRevolutionsAverage, value); }
        }

        public int? ActualRevolutionsAverage
        {
            get { return _actualRevolutionsAverage; }
            set { Set(() => ActualRevolutionsAverage, ref _actualRevolutionsAverage, value); }
        }

        public DateTime? InitialRevolutionsDate
        {
            get { return _initialRevolutionsDate; }
            set { Set(() => InitialRevolutionsDate, ref _initialRevolutionsDate, value); }
        }

        public DateTime? RevolutionsAsOnDate
        {
            get { return _RevolutionsAsOnDate; }
            set { Set(() => RevolutionsAsOnDate, ref _RevolutionsAsOnDate, value); }
        }

        public bool IsResetRevolutionsMeter
        {
            get { return _isResetRevolutionsMeter; }
            set
            {
                // The reset flow runs only when the revolutions flag flips.
                if (Set(() => IsResetRevolutionsMeter, ref _isResetRevolutionsMeter, value))
                {
                    OnIsResetRevolutionsMeterChange();
                }
            }
        }

        public int? MeterEvents
        {
            get { return _meterEvents; }
            set { Set(() => MeterEvents, ref _meterEvents, value); }
        }

        public DateTime? MeterEventsDate
        {
            get { return _meterEventsDate; }
            set { Set(() => MeterEventsDate, ref _meterEventsDate, value); }
        }

        public DateTime? EventsMeterInstalledDate
        {
            get { return _EventsMeterInstalledDate; }
            set { Set(() => EventsMeterInstalledDate, ref _EventsMeterInstalledDate, value); }
        }

        public int? Events
        {
            get { return _Events; }
            set { Set(() => Events, ref _Events, value); }
        }

        public DateTime? EventResetDate
        {
            get { return _EventResetDate; }
            set { Set(() => EventResetDate, ref _EventResetDate, value); }
        }

        public int? InitialEvents
        {
            get { return _initialEvents; }
            set { Set(() => InitialEvents, ref _initialEvents, value); }
        }

        public int? CumulativeEvents
        {
            get { return _cumulativeEvents; }
            set { Set(() => CumulativeEvents, ref _cumulativeEvents, value); }
        }

        public int? ForecastEventsAverage
        {
            get { return _forecastEventsAverage; }
            set { Set(() => ForecastEventsAverage, ref _forecastEventsAverage, value); }
        }

        public int? ActualEventsAverage
        {
            get { return _actualEventsAverage; }
            set { Set(() => ActualEventsAverage, ref _actualEventsAverage, value); }
        }

        public DateTime? InitialEventsDate
        {
            get { return _initialEventsDate; }
            set { Set(() => InitialEventsDate, ref _initialEventsDate, value); }
        }

        public DateTime? EventsAsOnDate
        {
            get { return _EventsAsOnDate; }
            set { Set(() => EventsAsOnDate, ref _EventsAsOnDate, value); }
        }

        public bool IsResetEventsMeter
        {
            get { return _isResetEventsMeter; }
            set
            {
                // The reset flow runs only when the events flag flips.
                if (Set(() => IsResetEventsMeter, ref _isResetEventsMeter, value))
                {
                    OnIsResetEventsMeterChange();
                }
            }
        }

        public string SystemArea
        {
            get { return _systemArea; }
            set { Set(() => SystemArea, ref _systemArea, value); }
        }

        public string MaintenanceRunningHours
        {
            get { return _maintenanceRunningHours; }
            set { Set(() => MaintenanceRunningHours, ref _maintenanceRunningHours, value); }
        }

        public string Calendar
        {
            get { return _calendar; }
            set { Set(() => Calendar, ref _calendar, value); }
        }

        public DateTime LastCompletedDate
        {
            get { return _lastCompletedDate; }
            set { Set(() => LastCompletedDate, ref _lastCompletedDate, value); }
        }

        public int? LastRunningHours
        {
            get { return _lastRunningHours; }
            set { Set(() => LastRunningHours, ref _lastRunningHours, value); }
        }

        public int? LastRevolutions
        {
            get { return _lastRevolutions; }
            set { Set(() => LastRevolutions, ref _lastRevolutions, value); }
        }

        public int? LastEvents
        {
            get { return _lastEvents; }
            set { Set(() => LastEvents, ref _lastEvents, value); }
        }

        public DateTime NextDueDate
        {
            get { return _nextDueDate; }
            set { Set(() => NextDueDate, ref _nextDueDate, value); }
        }

        public string IntervalTypeDependent
        {
            get { return _intervalTypeDependent; }
            set { Set(() => IntervalTypeDependent, ref _intervalTypeDependent, value); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        public string Resource
        {
            get { return _resource; }
            set { Set(() => this.Resource, ref _resource, value); }
        }

        public int MainHours
        {
            get { return _mainHours; }
            set { Set(() => MainHours, ref _mainHours, value); }
        }

        public int Cost
        {
            get { return _cost; }
            set { Set(() => Cost, ref _cost, value); }
        }

        public string ParameterStandard
        {
            get { return _parameterStandard; }
            set { Set(() => ParameterStandard, ref _parameterStandard, value); }
        }

        public string ParameterStandardId
        {
            get { return _parameterStandardId; }
            set { Set(() => ParameterStandardId, ref _parameterStandardId, value); }
        }

        public string LowVelocityValue
        {
            get { return _lowVelocityValue; }
            set { Set(() => LowVelocityValue, ref _lowVelocityValue, value); }
        }

        public string HighVelocityValue
        {
            get { return _highVelocityValue; }
            set { Set(() => HighVelocityValue, ref _highVelocityValue, value); }
        }

        public string LowAccelerationValue
        {
            get { return _lowAccelerationValue; }
            set { Set(() => LowAccelerationValue, ref _lowAccelerationValue, value); }
        }

        public string HighAccelerationValue
        {
            get { return _highAccelerationValue; }
            set { Set(() => HighAccelerationValue, ref _highAccelerationValue, value); }
        }

        public string LowDisplacementValue
        {
            get { return _lowDisplacementValue; }
            set { Set(() => LowDisplacementValue, ref _lowDisplacementValue, value); }
        }

        public string HighDisplacementValue
        {
            get { return _highDisplacementValue; }
            set { Set(() => HighDisplacementValue, ref _highDisplacementValue, value); }
        }

        public decimal? From
        {
            get { return _from; }
            set { Set(() => From, ref _from, value); }
        }

        public decimal? To
        {
            get { return _to; }
            set { Set(() => To, ref _to, value); }
        }

        public KPI StatusColor
        {
            get { return _statusColor; }
            set { Set(() => StatusColor, ref _statusColor, value); }
        }

        public string ConditionId
        {
            get { return _conditionId; }
            set { Set(() => ConditionId, ref _conditionId, value); }
        }

        public DummyEntityViewModel SelectedCondtion
        {
            get { return _selectedCondtion; }
            set { Set(() => SelectedCondtion, ref _selectedCondtion, value); }
        }

        public DummyEntityViewModel SelectedJob
        {
            get { return _selectedJob; }
            set { Set(() => SelectedJob, ref _selectedJob, value); }
        }

        public string JobId
        {
            get { return _jobId; }
            set
            {
                // Each change of JobId overwrites JobType and JobFrequency with fixed values. Any
                // edits made to those two fields earlier are replaced.
                if (Set(() => JobId, ref _jobId, value))
                {
                    // JobType and JobFrequency are written through their setters, so bindings on
                    // them refresh. Clearing JobId to null also counts as a change and writes the
                    // same two values.
                    JobType = "Adjust";
                    JobFrequency = "1M";
                }
            }
        }

        public string JobType
        {
            get { return _jobType; }
            set { Set(() => JobType, ref _jobType, value); }
        }

        public string JobFrequency
        {
            get { return _jobFrequency; }
            set { Set(() => JobFrequency, ref _jobFrequency, value); }
        }

        public string VesselInventoryName
        {
            get { return _vesselInventoryName; }
            set { Set(() => VesselInventoryName, ref _vesselInventoryName, value); }
        }

        public string MakerReferenceNumber
        {
            get { return _makerReferenceNumber; }
            set { Set(() => MakerReferenceNumber, ref _makerReferenceNumber, value); }
        }

        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set { Set(() => DrawingPosition, ref _drawingPosition, value); }
        }

        public decimal? EstimatedCost
        {
            get { return _estimatedCost; }
            set { Set(() => EstimatedCost, ref _estimatedCost, value); }
        }

        public string MeasurementUnit
        {
            get { return _measurementUnit; }
            set { Set(() => MeasurementUnit, ref _measurementUnit, value); }
        }

        public int? MinimumStock
        {
            get { return _minimumStock; }
            set { Set(() => MinimumStock, ref _minimumStock, value); }
        }

        public int? RecommendedROB
        {
            get { return _recommendedROB; }
            set { Set(() => RecommendedROB, ref _recommendedROB, value); }
        }

        public int? TechnicalMinimumStock
        {
            get { return _technicalMinimumStock; }
            set { Set(() => TechnicalMinimumStock, ref _technicalMinimumStock, value); }
        }

        public int? OperationalMinimumStock
        {
            get { return _operationalMinimumStock; }
            set { Set(() => OperationalMinimumStock, ref _operationalMinimumStock, value); }
        }

        public int? MinimumReorderLevel
        {
            get { return _MinimumReorderLevel; }
            set { Set(() => MinimumReorderLevel, ref _MinimumReorderLevel, value); }
        }

        public string PltId
        {
            get { return _pltId; }
            set { Set(() => PltId, ref _pltId, value); }
        }

        public int? Quantity
        {
            get { return _quantity; }
            set { Set(() => Quantity, ref _quantity, value); }
        }

        public string IlcId
        {
            get { return _ilcId; }
            set { Set(() => IlcId, ref _ilcId, value); }
        }

        public Lookup SelectedLocation
        {
            get { return _selectedLocation; }
            set
            {
                // A null selection leaves PltId holding the previously selected location's
                // identifier.
                if (Set(() => SelectedLocation, ref _selectedLocation, value))
                {
                    if (SelectedLocation != null)
                    {
                        // If the Lookup's Identifier is null, PltId becomes null. This differs
                        // from the LocationLookup callback, which falls back to an empty string.
                        PltId = SelectedLocation.Identifier;
                    }
                }
            }
        }

        public Lookup SelectedMeasurementUnit
        {
            get { return _selectedMeasurementUnit; }
            set
            {
                if (Set(() => SelectedMeasurementUnit, ref _selectedMeasurementUnit, value))
                {
                    // A null selection keeps the last MeasurementUnit instead of clearing it.
                    if (SelectedMeasurementUnit != null)
                    {
                        // MeasurementUnit takes the lookup's Identifier, not its Description, so
                        // the stored unit is the lookup's identifier text.
                        MeasurementUnit = SelectedMeasurementUnit.Identifier;
                    }
                }
            }
        }

        public Lookup SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                if (Set(() => SelectedCriticality, ref _selectedCriticality, value))
                {
                    // The match is an exact, case-sensitive comparison with "Yes". Any other
                    // description, or no selection, sets IsCritical to false.
                    IsCritical = SelectedCriticality != null && SelectedCriticality.Description == "Yes";
                }
            }
        }

        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set { Set(() => PlateSheetNumber, ref _plateSheetNumber, value); }
        }

        /// <summary>
        /// Minimal constructor. It sets no lookup and adds no validation rules.
        /// </summary>
        public DummyEntityViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Constructor for screens that need a location picker scoped to the vessel.
        /// </summary>
        public DummyEntityViewModel(INavigationContext context, string vesselId) : this(context)
        {
            // The picker is scoped by vesselId and given a callback. Whenever the picker invokes
            // that callback, it rewrites PltId and Location, so this wiring exists only on
            // instances built by this constructor.
            LocationLookup = new LocationLookupControlViewModel(NavigationContext, vesselId, selectedItem =>
            {
                // Clearing the picker, or picking an item with no entity, sets both PltId and
                // Location to empty strings rather than null.
                PltId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : string.Empty;
                // Worked case: an item whose entity has Identifier "A1" and Description "Store 2"
                // sets PltId to "A1" and Location to "Store 2".
                Location = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : string.Empty;

            });

            // PilId is checked only once, here. Assigning PilId later does not change IsReadOnly.
            if (!string.IsNullOrWhiteSpace(PilId))
            {
                IsReadOnly = true;
            }
            CreateValidationRules();
        }

        /// <summary>
        /// Constructor for condition rows. Index records the row's position as given by the caller.
        /// </summary>
        public DummyEntityViewModel(INavigationContext context, int counter, Lookup selectedCondition) : base(context)
        {
            // This constructor chains straight to base and does not call CreateValidationRules.
            // Index and SelectedCondition are assigned through their setters, so both raise change
            // events during construction.
            Index = counter;
            SelectedCondition = selectedCondition;
        }

        /// <summary>
        /// The parameterless constructor supplies no navigation context to the base class.
        /// </summary>
        public DummyEntityViewModel()
        {
            CreateValidationRules();
        }
        private void RaiseSelectionChanged()
        {
            // SelectionChanged is a public field. If no handler is assigned, or it has been set
            // back to null, the null-conditional call is simply skipped.
            SelectionChanged?.Invoke();
        }

        private void CreateValidationRules()
        {
        }
        /// <summary>
        /// Compares ROB with QtyRef. For example, ROB 5 and QtyRef 5 give Warning, ROB 3 and QtyRef
        /// 5 give Urgent, and ROB 7 and QtyRef 5 give Pending. A null ROB makes the difference
        /// null, both comparisons are false, and the result is Pending.
        /// </summary>
        private KPI GetStatusColor()
        {
            // ROB and QtyRef are subtracted in each test. In the default unchecked context a very
            // negative ROB can wrap around: ROB int.MinValue minus QtyRef 1 gives int.MaxValue,
            // which falls through to Pending.
            if (ROB - QtyRef == 0)
            {
                return KPI.Warning;
            }

            if (ROB - QtyRef < 0)
            {
                return KPI.Urgent;
            }
            return KPI.Pending;
        }
        #endregion

        #region On property Change
        /// <summary>
        /// Checking the box asks for confirmation, and the values change only on a Yes answer.
        /// Unchecking it clears the reset date and the running hours.
        /// </summary>
        private void OnIsResetRunningHoursMeterChange()
        {
            if (IsResetRunningHoursMeter)
            {
                // Confirm only shows the dialog here. The flag is already stored as true, and the
                // values change later in ResetRunningHoursMeterConfirm.
                VMService.DialogService.Confirm("Running Hour meter will be made to zero.\n Do you want to continue?", ResetRunningHoursMeterConfirm);
            }
            else
            {
                // Worked case: the user ticks the box, answers No, then unticks it. The No leaves
                // ResetDate and RunningHours as they were, but the untick still sets both to null,
                // so the earlier values are gone.
                ResetDate = null;
                RunningHours = null;
            }
        }

        /// <summary>
        /// The reset date and running hours are left untouched on No or on a dismissed dialog
        /// (null). The checkbox stays checked in both cases.
        /// </summary>
        private void ResetRunningHoursMeterConfirm(bool? canReset)
        {
            if (canReset.HasValue && canReset.Value)
            {
                // ResetDate takes the local time at which the Yes answer is handled, not the time
                // the box was ticked.
                ResetDate = DateTime.Now;
                RunningHours = 0;
            }
        }

        /// <summary>
        /// Same flow as the running-hours meter, applied to the revolution counter.
        /// </summary>
        private void OnIsResetRevolutionsMeterChange()
        {
            if (IsResetRevolutionsMeter)
            {
                // The three reset flows are separate copies. Changing the reset rule in one of
                // them leaves the other two as they are.
                VMService.DialogService.Confirm("Revolution Counter meter will be made to zero.\n Do you want to continue?", ResetRevolutionsMeterConfirm);
            }
            else
            {
                // Unticking clears RevolutionResetDate and Revolutions to null even if the earlier
                // question was answered No.
                RevolutionResetDate = null;
                Revolutions = null;
            }
        }

        /// <summary>
        /// Only an explicit Yes writes the reset date and revolutions. A null or No answer leaves
        /// them as they are.
        /// </summary>
        private void ResetRevolutionsMeterConfirm(bool? canReset)
        {
            if (canReset.HasValue && canReset.Value)
            {
                // Revolutions becomes 0, not null. After a confirmed reset the counter reads zero,
                // and a later untick turns it back to null.
                RevolutionResetDate = DateTime.Now;
                Revolutions = 0;
            }
        }

        /// <summary>
        /// Same flow as the running-hours meter, applied to the event meter.
        /// </summary>
        private void OnIsResetEventsMeterChange()
        {
            if (IsResetEventsMeter)
            {
                VMService.DialogService.Confirm("Event meter will be made to zero.\n Do you want to continue?", ResetEventsMeterConfirm);
            }
            else
            {
                // As with the other meters, unticking sets EventResetDate and Events to null
                // rather than 0.
                EventResetDate = null;
                Events = null;
            }
        }

        /// <summary>
        /// Only an explicit Yes writes the reset date and events. A null or No answer leaves them
        /// as they are.
        /// </summary>
        private void ResetEventsMeterConfirm(bool? canReset)
        {
            if (canReset.HasValue && canReset.Value)
            {
                // EventResetDate is written before Events, so listeners see the date change
                // announced first.
                EventResetDate = DateTime.Now;
                Events = 0;
            }
        }

        /// <summary>
        /// A plain property placed after the reset handlers. It has no link to OrderName or
        /// OrderNumber.
        /// </summary>
        public string WorkOrderName
        {
            get
            {
                return _workOrderName;
            }

            set
            {
                Set(() => WorkOrderName, ref _workOrderName, value);
            }
        }
        #endregion
    }
}
