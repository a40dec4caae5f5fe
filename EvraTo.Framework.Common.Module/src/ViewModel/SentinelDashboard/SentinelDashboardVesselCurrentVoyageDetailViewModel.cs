using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class SentinelDashboardVesselCurrentVoyageDetailViewModel : BaseEntityWrapper<SentinelDashboardVesselCurrentVoyageDetail>
    {
        private string _fromPortCountry;
        private string _toPortCountry;
        private DateTime _portDate;
        private string _dateHeader;
        private bool _showArrowButton;

        private RelayCommand _openFromPortServicesCommand;
        private RelayCommand _openToPortServicesCommand;

        /// <summary>
        /// Each entity-backed property does nothing while Entity is null, and reads return null or
        /// default. The Changing hook may replace the incoming value by ref before the comparison.
        /// The entity is written and marked dirty only on a real change, but PropertyChanged is
        /// raised either way.
        /// </summary>
        public string VesselId
        {
            get { return (this.Entity != null) ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnVesselIdChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        // Update data
                        this.Entity.VesselId = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnVesselIdChanged();
                    }
                    // Change notification is raised even when the value is unchanged, so bindings
                    // refresh after the Changing hook has adjusted the value.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string PosId
        {
            get { return (this.Entity != null) ? this.Entity.PosId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnPosIdChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.PosId, value))
                    {
                        // Update data
                        this.Entity.PosId = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnPosIdChanged();
                    }
                    RaisePropertyChanged(() => this.PosId);
                }
            }
        }

        public string PlaId
        {
            get { return (this.Entity != null) ? this.Entity.PlaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnPlaIdChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.PlaId, value))
                    {
                        // Update data
                        this.Entity.PlaId = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnPlaIdChanged();
                    }
                    RaisePropertyChanged(() => this.PlaId);
                }
            }
        }

        public string ActivityName
        {
            get { return (this.Entity != null) ? this.Entity.ActivityName : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnActivityNameChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.ActivityName, value))
                    {
                        // Update data
                        this.Entity.ActivityName = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnActivityNameChanged();
                    }
                    RaisePropertyChanged(() => this.ActivityName);
                }
            }
        }

        /// <summary>
        /// A null date is a legitimate state here. OnInitialised turns it into DateTime.MinValue
        /// only for PortDate.
        /// </summary>
        public DateTime? FromDate
        {
            get { return (this.Entity != null) ? this.Entity.FromDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnFromDateChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.FromDate, value))
                    {
                        // Update data
                        this.Entity.FromDate = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        public string FromPortId
        {
            get { return (this.Entity != null) ? this.Entity.FromPortId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnFromPortIdChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.FromPortId, value))
                    {
                        // Update data
                        this.Entity.FromPortId = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnFromPortIdChanged();
                    }
                    RaisePropertyChanged(() => this.FromPortId);
                }
            }
        }

        public string FromPortName
        {
            get { return (this.Entity != null) ? this.Entity.FromPortName : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnFromPortNameChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.FromPortName, value))
                    {
                        // Update data
                        this.Entity.FromPortName = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnFromPortNameChanged();
                    }
                    RaisePropertyChanged(() => this.FromPortName);
                }
            }
        }

        public string FromCntCode
        {
            get { return (this.Entity != null) ? this.Entity.FromCntCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnFromCntCodeChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.FromCntCode, value))
                    {
                        // Update data
                        this.Entity.FromCntCode = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnFromCntCodeChanged();
                    }
                    RaisePropertyChanged(() => this.FromCntCode);
                }
            }
        }

        public bool? FromPortIsAlertAdded
        {
            get { return (this.Entity != null) ? this.Entity.FromPortIsAlertAdded : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnFromPortIsAlertAddedChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.FromPortIsAlertAdded, value))
                    {
                        // Update data
                        this.Entity.FromPortIsAlertAdded = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnFromPortIsAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => this.FromPortIsAlertAdded);
                }
            }
        }

        public string ToPortId
        {
            get { return (this.Entity != null) ? this.Entity.ToPortId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnToPortIdChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.ToPortId, value))
                    {
                        // Update data
                        this.Entity.ToPortId = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnToPortIdChanged();
                    }
                    RaisePropertyChanged(() => this.ToPortId);
                }
            }
        }

        public string ToPortName
        {
            get { return (this.Entity != null) ? this.Entity.ToPortName : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnToPortNameChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.ToPortName, value))
                    {
                        // Update data
                        this.Entity.ToPortName = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnToPortNameChanged();
                    }
                    RaisePropertyChanged(() => this.ToPortName);
                }
            }
        }

        public string ToCntCode
        {
            get { return (this.Entity != null) ? this.Entity.ToCntCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnToCntCodeChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.ToCntCode, value))
                    {
                        // Update data
                        this.Entity.ToCntCode = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnToCntCodeChanged();
                    }
                    RaisePropertyChanged(() => this.ToCntCode);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return (this.Entity != null) ? this.Entity.ToDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnToDateChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.ToDate, value))
                    {
                        // Update data
                        this.Entity.ToDate = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        public bool? ToPortIsAlertAdded
        {
            get { return (this.Entity != null) ? this.Entity.ToPortIsAlertAdded : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnToPortIsAlertAddedChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.ToPortIsAlertAdded, value))
                    {
                        // Update data
                        this.Entity.ToPortIsAlertAdded = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnToPortIsAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => this.ToPortIsAlertAdded);
                }
            }
        }

        public string NextPortId
        {
            get { return (this.Entity != null) ? this.Entity.NextPortId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnNextPortIdChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.NextPortId, value))
                    {
                        // Update data
                        this.Entity.NextPortId = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnNextPortIdChanged();
                    }
                    RaisePropertyChanged(() => this.NextPortId);
                }
            }
        }

        public string NextPortName
        {
            get { return (this.Entity != null) ? this.Entity.NextPortName : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnNextPortNameChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.NextPortName, value))
                    {
                        // Update data
                        this.Entity.NextPortName = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnNextPortNameChanged();
                    }
                    RaisePropertyChanged(() => this.NextPortName);
                }
            }
        }
        public string NextCntCode
        {
            get { return (this.Entity != null) ? this.Entity.NextCntCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnNextCntCodeChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.NextCntCode, value))
                    {
                        // Update data
                        this.Entity.NextCntCode = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnNextCntCodeChanged();
                    }
                    RaisePropertyChanged(() => this.NextCntCode);
                }
            }
        }

        public DateTime? NextDate
        {
            get { return (this.Entity != null) ? this.Entity.NextDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnNextDateChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.NextDate, value))
                    {
                        // Update data
                        this.Entity.NextDate = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnNextDateChanged();
                    }
                    RaisePropertyChanged(() => this.NextDate);
                }
            }
        }

        public bool? NextPortIsAlertAdded
        {
            get { return (this.Entity != null) ? this.Entity.NextPortIsAlertAdded : default(bool?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnNextPortIsAlertAddedChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.NextPortIsAlertAdded, value))
                    {
                        // Update data
                        this.Entity.NextPortIsAlertAdded = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnNextPortIsAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => this.NextPortIsAlertAdded);
                }
            }
        }

        public string BerthStatus
        {
            get { return (this.Entity != null) ? this.Entity.BerthStatus : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnBerthStatusChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.BerthStatus, value))
                    {
                        // Update data
                        this.Entity.BerthStatus = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnBerthStatusChanged();
                    }
                    RaisePropertyChanged(() => this.BerthStatus);
                }
            }
        }

        public DateTime? BerthDate
        {
            get { return (this.Entity != null) ? this.Entity.BerthDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnBerthDateChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.BerthDate, value))
                    {
                        // Update data
                        this.Entity.BerthDate = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnBerthDateChanged();
                    }
                    RaisePropertyChanged(() => this.BerthDate);
                }
            }
        }

        public string UnBerthStatus
        {
            get { return (this.Entity != null) ? this.Entity.UnBerthStatus : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnUnBerthStatusChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.UnBerthStatus, value))
                    {
                        // Update data
                        this.Entity.UnBerthStatus = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnUnBerthStatusChanged();
                    }
                    RaisePropertyChanged(() => this.UnBerthStatus);
                }
            }
        }

        public DateTime? UnBerthDate
        {
            get { return (this.Entity != null) ? this.Entity.UnBerthDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnUnBerthDateChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.UnBerthDate, value))
                    {
                        // Update data
                        this.Entity.UnBerthDate = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnUnBerthDateChanged();
                    }
                    RaisePropertyChanged(() => this.UnBerthDate);
                }
            }
        }

        /// <summary>
        /// Stored as a string key. GetPositionListDateStatus maps it to PositionListDateStatus when
        /// the header is chosen.
        /// </summary>
        public string EospStatus
        {
            get { return (this.Entity != null) ? this.Entity.EospStatus : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnEospStatusChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.EospStatus, value))
                    {
                        // Update data
                        this.Entity.EospStatus = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnEospStatusChanged();
                    }
                    RaisePropertyChanged(() => this.EospStatus);
                }
            }
        }

        public DateTime? EospDate
        {
            get { return (this.Entity != null) ? this.Entity.EospDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnEospDateChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.EospDate, value))
                    {
                        // Update data
                        this.Entity.EospDate = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnEospDateChanged();
                    }
                    RaisePropertyChanged(() => this.EospDate);
                }
            }
        }

        public string FaopStatus
        {
            get { return (this.Entity != null) ? this.Entity.FaopStatus : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnFaopStatusChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.FaopStatus, value))
                    {
                        // Update data
                        this.Entity.FaopStatus = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnFaopStatusChanged();
                    }
                    RaisePropertyChanged(() => this.FaopStatus);
                }
            }
        }

        public DateTime? FaopDate
        {
            get { return (this.Entity != null) ? this.Entity.FaopDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnFaopDateChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.FaopDate, value))
                    {
                        // Update data
                        this.Entity.FaopDate = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnFaopDateChanged();
                    }
                    RaisePropertyChanged(() => this.FaopDate);
                }
            }
        }

        /// <summary>
        /// This is the only non-nullable flag, so with no entity it reads false rather than null.
        /// </summary>
        public bool DisplayAdditionalInfo
        {
            get { return (this.Entity != null) ? this.Entity.DisplayAdditionalInfo : default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    // Get state of data
                    OnDisplayAdditionalInfoChanging(ref value);
                    // Check if data has been modified
                    if (!Equals(this.Entity.DisplayAdditionalInfo, value))
                    {
                        // Update data
                        this.Entity.DisplayAdditionalInfo = value;
                        // Mark the entity as dirty
                        this.AddConditionalIsDirty();
                        // Call post processing if data has been modified
                        OnDisplayAdditionalInfoChanged();
                    }
                    RaisePropertyChanged(() => this.DisplayAdditionalInfo);
                }
            }
        }

        #region UI Specific

        /// <summary>
        /// Holds "port name, country code" for the departure port. It is set only by OnInitialised.
        /// </summary>
        public string FromPortCountry
        {
            get
            {
                return _fromPortCountry;
            }

            set
            {
                Set(() => FromPortCountry, ref _fromPortCountry, value);
            }
        }

        /// <summary>
        /// Holds "port name, country code" for the destination: the To port on the "SP" route,
        /// otherwise the Next port. It is null when that name is blank.
        /// </summary>
        public string ToPortCountry
        {
            get
            {
                return _toPortCountry;
            }

            set
            {
                Set(() => ToPortCountry, ref _toPortCountry, value);
            }
        }

        /// <summary>
        /// This is non-nullable, so a missing source date shows as DateTime.MinValue rather than as
        /// empty.
        /// </summary>
        public DateTime PortDate
        {
            get
            {
                return _portDate;
            }

            set
            {
                Set(() => PortDate, ref _portDate, value);
            }
        }

        /// <summary>
        /// Holds "ATA", "ETA" or "EOSP". It stays null when the "SP" route finds a status other
        /// than Provided or NotProvided.
        /// </summary>
        public string DateHeader
        {
            get
            {
                return _dateHeader;
            }

            set
            {
                Set(() => DateHeader, ref _dateHeader, value);
            }
        }

        /// <summary>
        /// True when either ToPortId or NextPortId has non-whitespace text.
        /// </summary>
        public bool ShowArrowButton
        {
            get
            {
                return _showArrowButton;
            }

            set
            {
                Set(() => ShowArrowButton, ref _showArrowButton, value);
            }
        }

        public RelayCommand OpenFromPortServicesCommand
        {
            get
            {
                // The command is created on first access and then cached, so bindings always see
                // the same instance. It has no CanExecute, so it is always enabled.
                return _openFromPortServicesCommand ?? (_openFromPortServicesCommand = new RelayCommand(OpenFromPortServices));
            }
        }

        public RelayCommand OpenToPortServicesCommand
        {
            get
            {
                // The command is cached the same way as the departure command. The port it opens
                // is decided when it runs, not when it is created.
                return _openToPortServicesCommand ?? (_openToPortServicesCommand = new RelayCommand(OpenToPortServices));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The wrapper always starts from a new, empty entity, so every entity-backed property
        /// reads null or false until that entity is filled. OnCreated runs before OnInitialised, so
        /// anything it sets is visible to the display calculations.
        /// </summary>
        public SentinelDashboardVesselCurrentVoyageDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SentinelDashboardVesselCurrentVoyageDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();

            OnInitialised();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Works out the display-only fields once, from the entity's state at construction. Later
        /// changes to PlaId, the port names, the dates or EospStatus do not recompute
        /// FromPortCountry, ToPortCountry, PortDate, DateHeader or ShowArrowButton.
        /// </summary>
        private void OnInitialised()
        {
            // The arrow is offered when there is a destination to go to, either ToPortId or
            // NextPortId. Only whitespace in both hides it.
            this.ShowArrowButton = (!string.IsNullOrWhiteSpace(this.ToPortId) || !string.IsNullOrWhiteSpace(this.NextPortId));

            // With no PlaId, none of the country, date or header fields are set and they keep
            // their defaults: null strings and DateTime.MinValue.
            if (!string.IsNullOrWhiteSpace(this.PlaId)) 
            {
                // This is an exact, case-sensitive match. "SP" uses the To* fields, while every
                // other non-blank PlaId uses the Next* fields and the departure date.
                // OpenToPortServices makes the same choice, so the two places must stay in step.
                if (this.PlaId == "SP")
                {
                    // A blank destination name yields null rather than ", " plus a code, so the
                    // view can treat the destination as absent. For example, ToPortName
                    // "Rotterdam" with ToCntCode "NL" gives "Rotterdam, NL".
                    this.ToPortCountry = string.IsNullOrWhiteSpace(this.ToPortName)
                                         ? null
                                         : this.ToPortName + ", " + this.ToCntCode;
                    // The departure port is not guarded the way the destination is. A null
                    // FromPortName still yields ", " plus the code, and a null code leaves a
                    // trailing ", ".
                    this.FromPortCountry = this.FromPortName + ", " + this.FromCntCode;

                    // Convert.ToDateTime on a null DateTime? gives DateTime.MinValue, not an
                    // exception, so PortDate is never null even when ToDate is missing.
                    this.PortDate = Convert.ToDateTime(this.ToDate);

                    // This must run after the port fields are set only for the "SP" route. The
                    // other route sets its header directly.
                    GetDateHeaderText();
                }
                else
                {
                    this.FromPortCountry = this.FromPortName + ", " + this.FromCntCode;
                    // Off the "SP" route, the destination shown is the next port, not ToPortName.
                    // It is blanked to null on a whitespace name in the same way.
                    this.ToPortCountry = string.IsNullOrWhiteSpace(this.NextPortName)
                                         ? null
                                         : this.NextPortName + ", " + this.NextCntCode;

                    // A missing FromDate becomes DateTime.MinValue here, as with ToDate above.
                    this.PortDate = Convert.ToDateTime(this.FromDate);
                    // This route always labels the date "EOSP", whatever EospStatus holds.
                    this.DateHeader = "EOSP";
                }
            }
        }

        /// <summary>
        /// Picks the heading for the port date on the "SP" route from EospStatus. Provided gives
        /// "ATA" and NotProvided or an empty status gives "ETA". Any other parsed status leaves
        /// DateHeader as it was, which after construction is null.
        /// </summary>
        private void GetDateHeaderText()
        {
            // A null, empty or whitespace EospStatus comes back as null here, so it falls through
            // to the "ETA" branch below.
            PositionListDateStatus? eospStatus = GetPositionListDateStatus(this.EospStatus);

            // HasValue is tested first so that a missing status can never count as Provided.
            if (eospStatus.HasValue && eospStatus == PositionListDateStatus.Provided)
            {
                // The text comes from the enum member's name, so renaming PortEventType.ATA
                // changes what the header shows.
                this.DateHeader = PortEventType.ATA.ToString();
            }
            else if (!eospStatus.HasValue || eospStatus == PositionListDateStatus.NotProvided)
            {
                this.DateHeader = "ETA";
            }
        }

        /// <summary>
        /// Opens the port services dialog for the destination. The port id follows the same PlaId
        /// rule as OnInitialised: ToPortId for "SP", otherwise NextPortId.
        /// </summary>
        private void OpenToPortServices()
        {
            // NextPortId is the default, so a null or blank PlaId also targets the next port.
            string portId = NextPortId;

            if (PlaId == "SP")
            {
                portId = ToPortId;
            }

            // The dialog reads these entries by their string keys, so the key spelling must match
            // what it expects. PortId may be null when the chosen field is empty.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "ParentId", this.ID },
                { "PortId", portId },
                { "VesselId", this.VesselId },
                { "IsVesselView", this.IsVesselView }
            };

            // Navigate to the dialog
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(this.NavigationContext, parameters);
        }

        /// <summary>
        /// Opens the port services dialog for the departure port. It always uses FromPortId,
        /// whatever the PlaId.
        /// </summary>
        private void OpenFromPortServices()
        {
            // The keys are the same as in OpenToPortServices. Only the port id differs.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "ParentId", this.ID },
                { "PortId", this.FromPortId },
                { "VesselId", this.VesselId },
                { "IsVesselView", this.IsVesselView }
            };

            // Navigate to the dialog
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(this.NavigationContext, parameters);
        }

        /// <summary>
        /// Maps a status key from the entity to the enum through EnumsHelper. A null, empty or
        /// whitespace key returns null instead of being parsed.
        /// </summary>
        private PositionListDateStatus? GetPositionListDateStatus(string status)
        {
            if (!string.IsNullOrWhiteSpace(status))
            {
                // The helper turns the stored key into an enum item name for Enum.Parse. A key it
                // cannot map lets the parse failure propagate to the caller.
                return
                        (PositionListDateStatus)
                        Enum.Parse(
                                   typeof(PositionListDateStatus)
                                   , EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionListDateStatus), status));
            }
            else
            {
                return null;
            }
        }
        #endregion
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnFromPortIdChanging(ref string value);
        partial void OnFromPortIdChanged();
        partial void OnFromPortNameChanging(ref string value);
        partial void OnFromPortNameChanged();
        partial void OnFromCntCodeChanging(ref string value);
        partial void OnFromCntCodeChanged();
        partial void OnFromPortIsAlertAddedChanging(ref bool? value);
        partial void OnFromPortIsAlertAddedChanged();
        partial void OnToPortIdChanging(ref string value);
        partial void OnToPortIdChanged();
        partial void OnToPortNameChanging(ref string value);
        partial void OnToPortNameChanged();
        partial void OnToCntCodeChanging(ref string value);
        partial void OnToCntCodeChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnToPortIsAlertAddedChanging(ref bool? value);
        partial void OnToPortIsAlertAddedChanged();
        partial void OnNextPortIdChanging(ref string value);
        partial void OnNextPortIdChanged();
        partial void OnNextPortNameChanging(ref string value);
        partial void OnNextPortNameChanged();
        partial void OnNextCntCodeChanging(ref string value);
        partial void OnNextCntCodeChanged();
        partial void OnNextDateChanging(ref DateTime? value);
        partial void OnNextDateChanged();
        partial void OnNextPortIsAlertAddedChanging(ref bool? value);
        partial void OnNextPortIsAlertAddedChanged();
        partial void OnBerthStatusChanging(ref string value);
        partial void OnBerthStatusChanged();
        partial void OnBerthDateChanging(ref DateTime? value);
        partial void OnBerthDateChanged();
        partial void OnUnBerthStatusChanging(ref string value);
        partial void OnUnBerthStatusChanged();
        partial void OnUnBerthDateChanging(ref DateTime? value);
        partial void OnUnBerthDateChanged();
        partial void OnEospStatusChanging(ref string value);
        partial void OnEospStatusChanged();
        partial void OnEospDateChanging(ref DateTime? value);
        partial void OnEospDateChanged();
        partial void OnFaopStatusChanging(ref string value);
        partial void OnFaopStatusChanged();
        partial void OnFaopDateChanging(ref DateTime? value);
        partial void OnFaopDateChanged();
        partial void OnDisplayAdditionalInfoChanging(ref bool value);
        partial void OnDisplayAdditionalInfoChanged();

        public SentinelDashboardVesselCurrentVoyageDetailViewModel(SentinelDashboardVesselCurrentVoyageDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public SentinelDashboardVesselCurrentVoyageDetailViewModel(SentinelDashboardVesselCurrentVoyageDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public SentinelDashboardVesselCurrentVoyageDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
