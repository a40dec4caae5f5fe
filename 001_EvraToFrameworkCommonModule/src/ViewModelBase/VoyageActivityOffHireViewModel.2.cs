namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using EvraTo.Contracts.Custom.PortCallManagement;
    using EvraTo.Contracts.Custom.VoyageReporting;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.ShipSure.DAL;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

    /// <summary>
    /// Edit wrapper over a VoyageActivityOffHire record. Every entity-backed property reads and
    /// writes straight through to Entity. When Entity is null, getters return null or false and
    /// setters drop the value without raising any notification. A setter marks the record dirty
    /// only when the value really differs, but it raises PropertyChanged on every assignment.
    /// </summary>
    public class VoyageActivityOffHireViewModel : BaseEntityWrapper<VoyageActivityOffHire>
    {
        /// <summary>
        /// Optional hook, run before either navigation command opens another screen. A null value
        /// is skipped.
        /// </summary>
        public Action CloseCalloutAction;
        private string _posId;
        /// <summary>
        /// PosId lives only on this wrapper. It is not stored on Entity and never marks the record
        /// dirty.
        /// </summary>
        public string PosId { get { return this._posId; } set { this.Set(() => this.PosId, ref this._posId, value); } }
        /// <summary>
        /// Existing-record constructor that starts with dirty marking enabled.
        /// </summary>
        public VoyageActivityOffHireViewModel(VoyageActivityOffHire entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// Differs from the new-record constructor only in the third base argument: false here,
        /// true there. OnInitialised must run after base construction because it reads the entity
        /// fields.
        /// </summary>
        public VoyageActivityOffHireViewModel(VoyageActivityOffHire entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// New-record constructor that starts with dirty marking enabled.
        /// </summary>
        public VoyageActivityOffHireViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Wraps a freshly created, empty VoyageActivityOffHire. With no ids set, OnInitialised
        /// leaves both links hidden and builds no captions.
        /// </summary>
        public VoyageActivityOffHireViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VoyageActivityOffHire(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised. Link flags, captions and the hour/minute split keep their defaults:
        /// IsLinkVisible is null and the two ints are 0.
        /// </summary>
        public VoyageActivityOffHireViewModel()
        {

        }

        public string ActivityId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.ActivityId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals handles null on either side, so clearing or setting a null
                    // field still counts as a change.
                    if (!object.Equals(base.Entity.ActivityId, value))
                    {
                        base.Entity.ActivityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityId);
                }
            }
        }
        public string ActivityDescription
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.ActivityDescription;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ActivityDescription, value))
                    {
                        base.Entity.ActivityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityDescription);
                }
            }
        }
        public bool IsSeaPassageEvent
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.IsSeaPassageEvent;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    // The two bools are boxed for object.Equals, which compares them by value, not
                    // by reference.
                    if (!object.Equals(base.Entity.IsSeaPassageEvent, value))
                    {
                        base.Entity.IsSeaPassageEvent = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsSeaPassageEvent);
                }
            }
        }
        public string VesselId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.VesselId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VesselId, value))
                    {
                        base.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string VesselName
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.VesselName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VesselName, value))
                    {
                        base.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        public Nullable<System.DateTime> DateTo
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.DateTo;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    // Nullable DateTime compares by value. Null against null is equal and does not
                    // mark dirty.
                    if (!object.Equals(base.Entity.DateTo, value))
                    {
                        base.Entity.DateTo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DateTo);
                }
            }
        }
        public Nullable<System.DateTime> DateFrom
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.DateFrom;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DateFrom, value))
                    {
                        base.Entity.DateFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DateFrom);
                }
            }
        }
        public Nullable<System.TimeSpan> DelayDuration
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.DelayDuration;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    // Assigning here does not refresh DelayDurationTotalHours,
                    // DelayDurationMinutes or IsTimeElapsedVisible. The two ints are derived only
                    // once, in OnInitialised.
                    if (!object.Equals(base.Entity.DelayDuration, value))
                    {
                        base.Entity.DelayDuration = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DelayDuration);
                }
            }
        }
        public string VoyageId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.VoyageId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VoyageId, value))
                    {
                        base.Entity.VoyageId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoyageId);
                }
            }
        }
        public string EventDescription
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.EventDescription;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EventDescription, value))
                    {
                        base.Entity.EventDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EventDescription);
                }
            }
        }
        public string EventId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.EventId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EventId, value))
                    {
                        base.Entity.EventId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EventId);
                }
            }
        }
        public string OffHireTypeId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.OffHireTypeId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OffHireTypeId, value))
                    {
                        base.Entity.OffHireTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OffHireTypeId);
                }
            }
        }
        public string OffHireType
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.OffHireType;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OffHireType, value))
                    {
                        base.Entity.OffHireType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OffHireType);
                }
            }
        }
        public string Comment
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.Comment;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Comment, value))
                    {
                        base.Entity.Comment = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Comment);
                }
            }
        }
        public string WorkOrderId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.WorkOrderId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkOrderId, value))
                    {
                        base.Entity.WorkOrderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderId);
                }
            }
        }
        public string WorkOrderName
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.WorkOrderName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkOrderName, value))
                    {
                        base.Entity.WorkOrderName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderName);
                }
            }
        }
        public string PstId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.PstId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PstId, value))
                    {
                        base.Entity.PstId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PstId);
                }
            }
        }
        public string PgrId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.PgrId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PgrId, value))
                    {
                        base.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PgrId);
                }
            }
        }
        public string PtrId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.PtrId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PtrId, value))
                    {
                        base.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
        public string JobId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.JobId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.JobId, value))
                    {
                        base.Entity.JobId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.JobId);
                }
            }
        }
        public string DwoId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.DwoId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DwoId, value))
                    {
                        base.Entity.DwoId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DwoId);
                }
            }
        }
        public string DefectNumber
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.DefectNumber;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DefectNumber, value))
                    {
                        base.Entity.DefectNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefectNumber);
                }
            }
        }
        public string EquipmentName
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.EquipmentName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EquipmentName, value))
                    {
                        base.Entity.EquipmentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EquipmentName);
                }
            }
        }
        public string WorkOrderHistoryId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.WorkOrderHistoryId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkOrderHistoryId, value))
                    {
                        base.Entity.WorkOrderHistoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderHistoryId);
                }
            }
        }
        public string WorkOrderStatusId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.WorkOrderStatusId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkOrderStatusId, value))
                    {
                        base.Entity.WorkOrderStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderStatusId);
                }
            }
        }
        public string DefectStatusID
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.DefectStatusID;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DefectStatusID, value))
                    {
                        base.Entity.DefectStatusID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefectStatusID);
                }
            }
        }
        public string ImrId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.ImrId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    // The Changing hook gets the value by ref before the comparison. Whatever it
                    // leaves in value is what gets compared, stored and announced.
                    this.OnImrIdChanging(ref value);
                    
                    if (!object.Equals(base.Entity.ImrId, value))
                    {
                        base.Entity.ImrId = value;
                        this.AddConditionalIsDirty();
                        // The Changed hook runs only after a real change and after the dirty mark.
                        this.OnImrIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ImrId);
                }
            }
        }
        public string ImrShipRefNo
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.ImrShipRefNo;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnImrShipRefNoChanging(ref value);
                    
                    if (!object.Equals(base.Entity.ImrShipRefNo, value))
                    {
                        base.Entity.ImrShipRefNo = value;
                        this.AddConditionalIsDirty();
                        this.OnImrShipRefNoChanged();
                    }
                    this.RaisePropertyChanged(() => this.ImrShipRefNo);
                }
            }
        }
        public string SpbId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.SpbId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnSpbIdChanging(ref value);
                    
                    if (!object.Equals(base.Entity.SpbId, value))
                    {
                        base.Entity.SpbId = value;
                        this.AddConditionalIsDirty();
                        this.OnSpbIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.SpbId);
                }
            }
        }
        public string JobName
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.JobName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnJobNameChanging(ref value);
                    
                    if (!object.Equals(base.Entity.JobName, value))
                    {
                        base.Entity.JobName = value;
                        this.AddConditionalIsDirty();
                        this.OnJobNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.JobName);
                }
            }
        }
        #region Extensible method definition
        /// <summary>
        /// Derives the display-only state from the loaded entity. It runs once per constructed
        /// instance, so later edits to the ids, status, names or duration do not update the
        /// captions, flags or the hour/minute split.
        /// </summary>
        private void OnInitialised()
        {
            // A work order and a defect share one link slot. The incident gets its own slot, so
            // both links can be visible together.
            this.IsLinkVisible = !string.IsNullOrWhiteSpace(this.WorkOrderId) || !string.IsNullOrWhiteSpace(this.DwoId);
            this.IsIncidentLinkVisible = !string.IsNullOrWhiteSpace(this.ImrId);

            // IsLinkVisible is a bool?, so the comparison with true treats null as hidden.
            if (this.IsLinkVisible == true || this.IsIncidentLinkVisible == true)
            {
                // Captions are built only when at least one link shows. Otherwise LinkText,
                // LinkTypeText and IncidentLinkText stay null.
                this.SetLinkDetails();
            }

            if (this.DelayDuration.HasValue)
            {
                // TotalHours includes whole days and the cast truncates toward zero. For example,
                // 1 day 2 h 30 min gives 26.5, stored as 26.
                this.DelayDurationTotalHours = (int)this.DelayDuration.Value.TotalHours;
                // Minutes is the 0–59 minute component, not the total. For 26 h 30 min it is 30. A
                // negative duration gives negative parts: −1 h 30 min gives −1 and −30.
                this.DelayDurationMinutes = this.DelayDuration.Value.Minutes;
            }
        }
        
        /// <summary>
        /// Empty per-property hooks, called from the ImrId, ImrShipRefNo, SpbId and JobName
        /// setters. Code added here runs on every assignment of those properties.
        /// </summary>
        private void OnImrIdChanged()
        {
        }
        private void OnImrIdChanging(ref string value)
        {
        }

        private void OnImrShipRefNoChanged()
        {
        }
        private void OnImrShipRefNoChanging(ref string value)
        {
        }

        private void OnSpbIdChanged()
        {
        }
        private void OnSpbIdChanging(ref string value)
        {
        }

        private void OnJobNameChanged()
        {
        }
        private void OnJobNameChanging(ref string value)
        {
        }
        #endregion

        private int _delayDurationTotalHours;
        /// <summary>
        /// Nothing in this class writes these two back into DelayDuration. They only mirror its
        /// value at initialisation.
        /// </summary>
        public int DelayDurationTotalHours { get { return this._delayDurationTotalHours; } set { this.Set(() => this.DelayDurationTotalHours, ref this._delayDurationTotalHours, value); } }
        private int _delayDurationMinutes;
        public int DelayDurationMinutes { get { return this._delayDurationMinutes; } set { this.Set(() => this.DelayDurationMinutes, ref this._delayDurationMinutes, value); } }
        /// <summary>
        /// Computed from DelayDuration on each read. No change notification is raised for it.
        /// </summary>
        public bool IsTimeElapsedVisible => this.DelayDuration.HasValue;
        private Nullable<bool> _islinkVisible;
        /// <summary>
        /// Tri-state. Only true enables LinkNavigation; null behaves as false.
        /// </summary>
        public Nullable<bool> IsLinkVisible { get { return this._islinkVisible; } set { this.Set(() => this.IsLinkVisible, ref this._islinkVisible, value); } }
        private bool _isIncidentLinkVisible;
        public bool IsIncidentLinkVisible { get { return this._isIncidentLinkVisible; } set { this.Set(() => this.IsIncidentLinkVisible, ref this._isIncidentLinkVisible, value); } }
        private string _linkText;
        public string LinkText { get { return this._linkText; } set { this.Set(() => this.LinkText, ref this._linkText, value); } }
        private string _incidentLinkText;
        public string IncidentLinkText { get { return this._incidentLinkText; } set { this.Set(() => this.IncidentLinkText, ref this._incidentLinkText, value); } }
        private string _linkTypeText;
        public string LinkTypeText { get { return this._linkTypeText; } set { this.Set(() => this.LinkTypeText, ref this._linkTypeText, value); } }
        private KPI _linkTypeColor;
        public KPI LinkTypeColor { get { return this._linkTypeColor; } set { this.Set(() => this.LinkTypeColor, ref this._linkTypeColor, value); } }
        private RelayCommand _linkNavigationCommand;
        /// <summary>
        /// Created on first access and then reused, so every binding gets the same command
        /// instance.
        /// </summary>
        public RelayCommand LinkNavigationCommand => this._linkNavigationCommand ?? (this._linkNavigationCommand = new RelayCommand(this.LinkNavigation));
        private RelayCommand _incidentNavigationCommand;
        public RelayCommand IncidentNavigationCommand => this._incidentNavigationCommand ?? (this._incidentNavigationCommand = new RelayCommand(this.IncidentNavigation));

        /// <summary>
        /// Opens the screen for the linked work order or defect. A work order wins over a defect,
        /// the same precedence SetLinkDetails uses for the caption. Nothing happens unless
        /// IsLinkVisible is true.
        /// </summary>
        private void LinkNavigation()
        {
            if (this.IsLinkVisible == true)
            {
                if (this.CloseCalloutAction != null)
                {
                    // The callout is closed first, so it is gone before the target screen opens.
                    this.CloseCalloutAction();
                }

                // DateTime.Now is local time and is used only when the record has no DateFrom.
                DateTime startDateTime = this.DateFrom.HasValue ? this.DateFrom.Value : DateTime.Now;
                // The filter window is the whole calendar month of the start. A DateFrom of 17
                // March gives 1 March to 31 March; a February start in a leap year ends on the
                // 29th. Both bounds carry a 00:00 time.
                DateTime startDate = new DateTime(startDateTime.Year, startDateTime.Month, 1);
                DateTime endDate = startDate.AddMonths(1).AddDays(-1);
                EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem vesselUserMenu = new DataServices.Shared.Contracts.Common.UserMenuItem
                {
                    Identifier = this.VesselId,
                    UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel,
                    DisplayText = this.VesselName
                };

                if (!string.IsNullOrWhiteSpace(this.WorkOrderId))
                {
                    EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailRequest request = new EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailRequest()
                    {
                        ToDate = endDate,
                        FromDate = startDate,
                        VesselId = this.VesselId,
                    };

                    // String == is null-safe here. A null status matches none of the branches and
                    // falls through to the work basket.
                    if (this.WorkOrderStatusId == EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus>(DataServices.Shared.Enumerations.Vessel.JobStatus.Completed) ||
                        this.WorkOrderStatusId == EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Cancelled))
                    {
                        // Completed or cancelled work orders open in work history, not in the
                        // active basket.
                        this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(this.NavigationContext, vesselUserMenu, this.WorkOrderId, this.WorkOrderHistoryId, this.PstId, this.PtrId, this.JobId, false, null, false, true);
                    }
                    else if (this.WorkOrderStatusId == EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Unplanned))
                    {
                        // Unplanned work orders open their own screen, which takes named
                        // parameters. The key spellings are part of the contract with the
                        // receiving screen. ParentId is this record's ID.
                        Dictionary<string, object> parameters = new Dictionary<string, object>()
                        {
                            { "VesselId", this.VesselId },
                            { "ComponentId", this.PtrId },
                            { "ParentId", this.ID },
                            { "CategoryId", this.PgrId },
                            { "AddSWO", false },
                            { "ViewSWO", true },
                            { "WorkOrderId", this.WorkOrderId },
                            { "WorkOrderHistoryId", this.WorkOrderHistoryId },
                            { "VesselName", this.VesselName },
                            { "ComponentListKey", null },
                            { "CanEditView", false },
                            { "IsFromPortCallEvent", true },
                            { "EventId", this.EventId },
                        };

                        this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(this.NavigationContext, parameters);
                    }
                    else
                    {
                        // Any other status opens the work basket for the vessel and month, passing
                        // WorkOrderId.
                        this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(vesselUserMenu, request, this.WorkOrderId, true, false);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(this.DwoId))
                {
                    // Open and NoApprovalRequired defects open directly in the add/edit screen.
                    // Every other status lists the month's defects in the defect manager instead.
                    if (this.DefectStatusID == EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus.Open) ||
                        this.DefectStatusID == EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus.NoApprovalRequired))
                    {
                        this.VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID, this.PgrId, this.PtrId, vesselUserMenu.Identifier, vesselUserMenu.DisplayText, this.DwoId, null, null, false, true, "", null, true, true, false);
                    }
                    else
                    {
                        // The flags widen the list to every defect and status and mark it as an
                        // off-hire request, so the linked defect is in the listed set whatever its
                        // state.
                        EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest request = new EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest
                        {
                            ToDate = endDate,
                            FromDate = startDate,
                            VesselId = this.VesselId,
                            IsShowAllDefect = true,
                            IsSelectAllStatus = true,
                            IsOffHire = true
                        };

                        this.VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(vesselUserMenu, request, this.DwoId, true, false, false);
                    }
                }
            }
        }
        /// <summary>
        /// Guards on ImrId itself rather than IsIncidentLinkVisible, so it still works when the
        /// flag is stale.
        /// </summary>
        private void IncidentNavigation()
        {
            if (!string.IsNullOrWhiteSpace(this.ImrId))
            {
                if (this.CloseCalloutAction != null)
                {
                    this.CloseCalloutAction();
                }

                // Same month window as LinkNavigation: DateFrom, or local now when DateFrom is
                // missing.
                DateTime startDateTime = this.DateFrom.HasValue ? this.DateFrom.Value : DateTime.Now;
                DateTime startDate = new DateTime(startDateTime.Year, startDateTime.Month, 1);
                DateTime endDate = startDate.AddMonths(1).AddDays(-1);
                
                HazOcsParameter parameter = new HazOcsParameter();
                // Unlike the maintenance link, this menu item carries no DisplayText.
                parameter.IncidentFilter.UserMenuItem = new DataServices.Shared.Contracts.Common.UserMenuItem
                {
                    Identifier = this.VesselId,
                    UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                };
                // Vessel, incident id and month are all set so that the incident search narrows to
                // this single record.
                parameter.IncidentFilter.VesselIds = new List<string> { this.VesselId };
                parameter.IncidentFilter.IncidentIds = new List<string> { this.ImrId };
                parameter.IncidentFilter.StartDateTime = startDate;
                parameter.IncidentFilter.EndDateTime = endDate;
                // The ship reference number is also passed as the free-text search. A null
                // ImrShipRefNo passes null.
                parameter.HazOccSearchText = this.ImrShipRefNo;

                this.VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(parameter);
            }
        }
        /// <summary>
        /// Builds the captions and colour for the visible links. Work order takes precedence over
        /// defect, and the incident caption is set on its own.
        /// </summary>
        private void SetLinkDetails()
        {
            if (!string.IsNullOrWhiteSpace(this.WorkOrderId))
            {
                if (this.WorkOrderStatusId.Equals(EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Unplanned)))
                {
                    this.LinkTypeText = EnumsHelper.GetDescription<EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Unplanned);
                }
                else
                {
                    // Every status other than Unplanned is captioned as Planned, including
                    // Completed and Cancelled.
                    this.LinkTypeText = EnumsHelper.GetDescription<EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Planned);
                }

                // Falls back to "WO" when the enum has no description text.
                if (string.IsNullOrWhiteSpace(this.LinkTypeText))
                {
                    this.LinkTypeText = "WO";
                }
                // A null JobName concatenates as empty, giving for example "Planned - ".
                this.LinkText = this.LinkTypeText + " - " + this.JobName;
                // Green marks a work order link and red marks a defect link.
                this.LinkTypeColor = KPI.Green;
            }
            else if (!string.IsNullOrWhiteSpace(this.DwoId))
            {
                // Reached only when there is no work order, even if a defect id is also present.
                this.LinkTypeText = "Defect";
                this.LinkText = "Defect - " + this.DefectNumber;
                this.LinkTypeColor = KPI.Red;
            }

            if (!string.IsNullOrWhiteSpace(this.ImrId))
            {
                // A null ImrShipRefNo gives "Incident - ". IncidentLinkText stays null when there
                // is no ImrId.
                this.IncidentLinkText = "Incident - " + this.ImrShipRefNo;
            }
        }
    }
}
