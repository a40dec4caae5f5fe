using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This wraps a VoyageActivityDelay for display. It exposes the entity's fields with dirty
    /// tracking, plus the link state and navigation to the related work order, defect or incident
    /// for the vessel in the month when the delay started.
    /// </summary>
    public class VoyageActivityDelayViewModel : BaseEntityWrapper<VoyageActivityDelay>
    {
        /// <summary>
        /// If this is assigned, it is invoked just before either navigation starts. It may be null,
        /// and the call is null-safe.
        /// </summary>
        public Action CloseCalloutAction;
        private string _posId;
        private int _delayDurationTotalHours;
        private int _delayDurationMinutes;
        private bool? _islinkVisible;
        private bool _isIncidentLinkVisible;
        private string _linkText;
        private string _linkTypeText;
        private string _incidentLinkText;
        private Model.KPI _linkTypeColor;
        private RelayCommand _linkNavigationCommand;
        private RelayCommand _incidentNavigationCommand;

        public string ActivityId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.ActivityId;
            }
            // Every wrapped property follows this pattern. With no Entity, the getter returns the
            // type's default and the setter is ignored. Dirty marking happens only on a real
            // change, but PropertyChanged is raised even when the value is unchanged.
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActivityId, value))
                {
                    Entity.ActivityId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActivityId);
            }
        }

        public string ActivityDescription
        {
            get
            {
                if (Entity == null) return null;
                return Entity.ActivityDescription;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActivityDescription, value))
                {
                    Entity.ActivityDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActivityDescription);
            }
        }

        public bool IsSeaPassageEvent
        {
            get
            {
                if (Entity == null) return false;
                return Entity.IsSeaPassageEvent;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsSeaPassageEvent, value))
                {
                    Entity.IsSeaPassageEvent = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsSeaPassageEvent);
            }
        }

        public string VesselId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.VesselId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselName
        {
            get
            {
                if (Entity == null) return null;
                return Entity.VesselName;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselName);
            }
        }

        public DateTime? DateTo
        {
            get
            {
                if (Entity == null) return default(DateTime?);
                return Entity.DateTo;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DateTo, value))
                {
                    Entity.DateTo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DateTo);
            }
        }

        public DateTime? DateFrom
        {
            get
            {
                if (Entity == null) return default(DateTime?);
                return Entity.DateFrom;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DateFrom, value))
                {
                    Entity.DateFrom = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DateFrom);
            }
        }

        public TimeSpan? DelayDuration
        {
            get
            {
                if (Entity == null) return default(TimeSpan?);
                return Entity.DelayDuration;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DelayDuration, value))
                {
                    Entity.DelayDuration = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DelayDuration);
            }
        }

        public string VoyageId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.VoyageId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VoyageId, value))
                {
                    Entity.VoyageId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VoyageId);
            }
        }

        public string EventDescription
        {
            get
            {
                if (Entity == null) return null;
                return Entity.EventDescription;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EventDescription, value))
                {
                    Entity.EventDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EventDescription);
            }
        }

        public string EventId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.EventId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EventId, value))
                {
                    Entity.EventId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EventId);
            }
        }

        public bool IsOffHire
        {
            get
            {
                if (Entity == null) return false;
                return Entity.IsOffHire;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsOffHire, value))
                {
                    Entity.IsOffHire = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsOffHire);
            }
        }

        public string OffHireTypeId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.OffHireTypeId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OffHireTypeId, value))
                {
                    Entity.OffHireTypeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OffHireTypeId);
            }
        }

        public string OffHireType
        {
            get
            {
                if (Entity == null) return null;
                return Entity.OffHireType;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OffHireType, value))
                {
                    Entity.OffHireType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OffHireType);
            }
        }

        public string Comment
        {
            get
            {
                if (Entity == null) return null;
                return Entity.Comment;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Comment, value))
                {
                    Entity.Comment = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Comment);
            }
        }

        public decimal? Distance
        {
            get
            {
                if (Entity == null) return default(decimal?);
                return Entity.Distance;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Distance, value))
                {
                    Entity.Distance = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Distance);
            }
        }

        public string WorkOrderId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.WorkOrderId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WorkOrderId, value))
                {
                    Entity.WorkOrderId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WorkOrderId);
            }
        }

        public string WorkOrderName
        {
            get
            {
                if (Entity == null) return null;
                return Entity.WorkOrderName;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WorkOrderName, value))
                {
                    Entity.WorkOrderName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WorkOrderName);
            }
        }

        public string PstId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.PstId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PstId, value))
                {
                    Entity.PstId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PstId);
            }
        }

        public string PgrId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.PgrId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PgrId, value))
                {
                    Entity.PgrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PgrId);
            }
        }

        public string PtrId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.PtrId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PtrId, value))
                {
                    Entity.PtrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PtrId);
            }
        }

        public string JobId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.JobId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobId, value))
                {
                    Entity.JobId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobId);
            }
        }

        public string DwoId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.DwoId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DwoId, value))
                {
                    Entity.DwoId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DwoId);
            }
        }

        public string DefectNumber
        {
            get
            {
                if (Entity == null) return null;
                return Entity.DefectNumber;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefectNumber, value))
                {
                    Entity.DefectNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DefectNumber);
            }
        }

        public string EquipmentName
        {
            get
            {
                if (Entity == null) return null;
                return Entity.EquipmentName;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EquipmentName, value))
                {
                    Entity.EquipmentName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EquipmentName);
            }
        }

        public string WorkOrderHistoryId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.WorkOrderHistoryId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WorkOrderHistoryId, value))
                {
                    Entity.WorkOrderHistoryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WorkOrderHistoryId);
            }
        }

        public string WorkOrderStatusId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.WorkOrderStatusId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WorkOrderStatusId, value))
                {
                    Entity.WorkOrderStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WorkOrderStatusId);
            }
        }

        public string DefectStatusID
        {
            get
            {
                if (Entity == null) return null;
                return Entity.DefectStatusID;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefectStatusID, value))
                {
                    Entity.DefectStatusID = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DefectStatusID);
            }
        }

        public string BreakTime
        {
            get
            {
                if (Entity == null) return null;
                return Entity.BreakTime;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.BreakTime, value))
                {
                    Entity.BreakTime = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BreakTime);
            }
        }

        public decimal? PsfDelayDuration
        {
            get
            {
                if (Entity == null) return default(decimal?);
                return Entity.PsfDelayDuration;
            }
            set
            {
                if (Entity == null) return;
                // The Changing hook runs before the equality check and can replace the value by
                // ref. The Changed hook runs only when the stored value actually changed, after
                // dirty marking.
                OnPsfDelayDurationChanging(ref value);
                if (!Equals(Entity.PsfDelayDuration, value))
                {
                    Entity.PsfDelayDuration = value;
                    AddConditionalIsDirty();
                    OnPsfDelayDurationChanged();
                }
                RaisePropertyChanged(() => PsfDelayDuration);
            }
        }

        public string ImrId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.ImrId;
            }
            set
            {
                if (Entity == null) return;
                OnImrIdChanging(ref value);
                if (!Equals(Entity.ImrId, value))
                {
                    Entity.ImrId = value;
                    AddConditionalIsDirty();
                    OnImrIdChanged();
                }
                RaisePropertyChanged(() => ImrId);
            }
        }

        public string ImrShipRefNo
        {
            get
            {
                if (Entity == null) return null;
                return Entity.ImrShipRefNo;
            }
            set
            {
                if (Entity == null) return;
                OnImrShipRefNoChanging(ref value);
                if (!Equals(Entity.ImrShipRefNo, value))
                {
                    Entity.ImrShipRefNo = value;
                    AddConditionalIsDirty();
                    OnImrShipRefNoChanged();
                }
                RaisePropertyChanged(() => ImrShipRefNo);
            }
        }

        public string SpbId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.SpbId;
            }
            set
            {
                if (Entity == null) return;
                OnSpbIdChanging(ref value);
                if (!Equals(Entity.SpbId, value))
                {
                    Entity.SpbId = value;
                    AddConditionalIsDirty();
                    OnSpbIdChanged();
                }
                RaisePropertyChanged(() => SpbId);
            }
        }

        public string JobName
        {
            get
            {
                if (Entity == null) return null;
                return Entity.JobName;
            }
            set
            {
                if (Entity == null) return;
                OnJobNameChanging(ref value);
                if (!Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;
                    AddConditionalIsDirty();
                    OnJobNameChanged();
                }
                RaisePropertyChanged(() => JobName);
            }
        }

        public VoyageActivityDelayViewModel(
            VoyageActivityDelay entity,
            INavigationContext context) : this(entity, context, true)
        { }

        /// <summary>
        /// This wraps an existing entity. isStartMarkingDirty is passed straight to the base, and
        /// the two-argument overload passes true.
        /// </summary>
        public VoyageActivityDelayViewModel(
            VoyageActivityDelay entity,
            INavigationContext context,
            bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VoyageActivityDelayViewModel(
            INavigationContext context): this(context, true) { }

        /// <summary>
        /// This creates a fresh VoyageActivityDelay. The only other difference from the entity
        /// constructor is the third base argument, which is true here.
        /// </summary>
        public VoyageActivityDelayViewModel(
            INavigationContext context,
            bool isStartMarkingDirty) : base(new VoyageActivityDelay(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor has no entity and does not run OnInitialised, so the link flags and
        /// duration fields keep their defaults.
        /// </summary>
        public VoyageActivityDelayViewModel()
        {

        }

        private void OnInitialised()
        {
            // Link visibility, link text and the split duration are computed only here. Nothing in
            // this class recomputes them when WorkOrderId, DwoId, ImrId or DelayDuration change
            // later.
            IsLinkVisible = !string.IsNullOrWhiteSpace(WorkOrderId) || !string.IsNullOrWhiteSpace(DwoId);
            IsIncidentLinkVisible = !string.IsNullOrWhiteSpace(ImrId);

            if (IsLinkVisible.GetValueOrDefault() || IsIncidentLinkVisible)
            {
                SetLinkDetails();
            }

            if (DelayDuration.HasValue)
            {
                // The cast truncates, and whole days are folded into the hours. Example: 1 day 2 h
                // 30 m 59 s gives TotalHours 26.52, so the hours field is 26 and the minutes field
                // is 30, and the seconds are lost. A negative span gives negative values in both
                // fields.
                DelayDurationTotalHours = (int)DelayDuration.Value.TotalHours;
                DelayDurationMinutes = DelayDuration.Value.Minutes;
            }
        }

        private void OnPsfDelayDurationChanged()
        {
        }

        private void OnPsfDelayDurationChanging(ref decimal? value)
        {
        }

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

        #region Extra Properties

        public string PosId
        {
            get => _posId;
            set => Set(() => PosId, ref _posId, value);
        }

        /// <summary>
        /// This is filled from DelayDuration only at construction. Writing it, or
        /// DelayDurationMinutes, does not change the entity or mark it dirty.
        /// </summary>
        public int DelayDurationTotalHours
        {
            get => _delayDurationTotalHours;
            set => Set(() => DelayDurationTotalHours, ref _delayDurationTotalHours, value);
        }

        public int DelayDurationMinutes
        {
            get => _delayDurationMinutes;
            set => Set(() => DelayDurationMinutes, ref _delayDurationMinutes, value);
        }

        /// <summary>
        /// This is read fresh from DelayDuration on each get and has no backing field.
        /// </summary>
        public bool IsTimeElapsedVisible => DelayDuration.HasValue;

        /// <summary>
        /// The value is nullable so that "not yet initialised" (null) can be told apart from "no
        /// work order or defect" (false).
        /// </summary>
        public bool? IsLinkVisible
        {
            get => _islinkVisible;
            set => Set(() => IsLinkVisible, ref _islinkVisible, value);
        }

        public bool IsIncidentLinkVisible
        {
            get => _isIncidentLinkVisible;
            set => Set(() => IsIncidentLinkVisible, ref _isIncidentLinkVisible, value);
        }

        public string LinkText
        {
            get => _linkText;
            set => Set(() => LinkText, ref _linkText, value);
        }

        public string LinkTypeText
        {
            get => _linkTypeText;
            set => Set(() => LinkTypeText, ref _linkTypeText, value);
        }

        public string IncidentLinkText
        {
            get => _incidentLinkText;
            set => Set(() => IncidentLinkText, ref _incidentLinkText, value);
        }

        public Model.KPI LinkTypeColor
        {
            get => _linkTypeColor;
            set => Set(() => LinkTypeColor, ref _linkTypeColor, value);
        }

        /// <summary>
        /// Each command is created once on first read and reused. There is no CanExecute, so the
        /// command stays enabled and the target method does its own guard checks.
        /// </summary>
        public RelayCommand LinkNavigationCommand =>
            _linkNavigationCommand ?? (_linkNavigationCommand = new RelayCommand(LinkNavigation));

        public RelayCommand IncidentNavigationCommand =>
            _incidentNavigationCommand ?? (_incidentNavigationCommand = new RelayCommand(IncidentNavigation));

        private void LinkNavigation()
        {
            // IsLinkVisible is null until OnInitialised runs, and GetValueOrDefault treats null as
            // false. An instance made with the parameterless constructor therefore never navigates
            // from here.
            if (!IsLinkVisible.GetValueOrDefault()) return;

            // The callout is closed only after the guard passes, so a click that does nothing
            // leaves it open.
            CloseCalloutAction?.Invoke();

            // With no DateFrom, the window falls back to the current local month, so the same link
            // can open a different range on different days.
            var fromDate = DateFrom.HasValue ? DateFrom.Value : DateTime.Now;
            // The window is the calendar month of the start date, and both ends are at midnight.
            // Example: DateFrom 14 Feb 2024 15:30 gives FromDate 1 Feb 2024 00:00 and ToDate 29
            // Feb 2024 00:00, so the leap day comes out of AddMonths(1).AddDays(-1).
            DateTime firstDayOfMonth = new DateTime(fromDate.Year, fromDate.Month, 1);
            DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);

            UserMenuItem userMenu = new UserMenuItem
            {
                Identifier = VesselId,
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = VesselName
            };

            // WorkOrderId takes precedence over DwoId. SetLinkDetails checks them in the same
            // order, so the label shown ("WO" or "Defect") matches where the link goes; change
            // both together.
            if (!string.IsNullOrWhiteSpace(WorkOrderId))
            {
                // The request is built before the status check but is only used for jobs that are
                // not closed or completed.
                var request = new WorkBasketDetailRequest
                {
                    ToDate = lastDayOfMonth,
                    FromDate = firstDayOfMonth,
                    VesselId = VesselId
                };

                // This is a plain string comparison against the enum key values. A null or
                // unrecognised status matches neither value, so it opens the work basket.
                if (WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Closed) || WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Completed))
                {
                    // A closed or completed job opens its history record by its identifiers, so
                    // the month window is not used on this path.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, userMenu, WorkOrderId, WorkOrderHistoryId, PstId, PtrId, JobId, false, null, false, true);
                }
                else
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(userMenu, request, WorkOrderId, true, false);
                }

            }
            else if(!string.IsNullOrWhiteSpace(DwoId))
            {
                // A null or unrecognised defect status matches neither value, so it goes to the
                // month-filtered defect basket rather than the defect editor.
                if(DefectStatusID == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Closed) || DefectStatusID == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Completed))
                {
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, PgrId, PtrId, userMenu.Identifier, userMenu.DisplayText, DwoId, null, null, false, true, "", (VesModuleAssociationDetail)null, true, true, false);
                }
                else
                {
                    // All three flags are set to true whatever this delay's own IsOffHire value
                    // is.
                    var request = new DefectWorkBasketResquest
                    {
                        ToDate = lastDayOfMonth,
                        FromDate = firstDayOfMonth,
                        VesselId = VesselId,
                        IsShowAllDefect = true,
                        IsSelectAllStatus = true,
                        IsOffHire = true
                    };

                    VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(userMenu, request, DwoId, true, false, false);
                }
            }
        }

        private void IncidentNavigation()
        {
            // This guard reads ImrId directly rather than IsIncidentLinkVisible, so it follows the
            // current value even if the flag set at construction is out of date.
            if (string.IsNullOrWhiteSpace(ImrId)) return;
            CloseCalloutAction?.Invoke();

            // This uses the same month window as LinkNavigation, with the same fallback to the
            // current month when DateFrom is null.
            var fromDate = DateFrom.HasValue ? DateFrom.Value : DateTime.Now;
            DateTime firstDayOfMonth = new DateTime(fromDate.Year, fromDate.Month, 1);
            DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);

            // IncidentFilter = { ... } has no "new", so C# sets these members on the
            // IncidentFilter instance that HazOcsParameter already holds; it does not create one.
            // If that property were ever null, this line would throw a NullReferenceException.
            var obj = new HazOcsParameter
            {
                IncidentFilter =
                {
                    UserMenuItem = new UserMenuItem
                    {
                        Identifier = VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    },
                    VesselIds = new System.Collections.Generic.List<string> { VesselId },
                    IncidentIds = new System.Collections.Generic.List<string> { ImrId },
                    StartDateTime = firstDayOfMonth,
                    EndDateTime = lastDayOfMonth
                },
                HazOccSearchText = ImrShipRefNo
            };
            VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(obj);
        }

        /// <summary>
        /// Only one of the WO and Defect labels is set, with WO first. The incident label is
        /// independent and can sit alongside either. A null JobName, DefectNumber or ImrShipRefNo
        /// leaves a trailing "WO - ", "Defect - " or "Incident - ".
        /// </summary>
        private void SetLinkDetails()
        {
            if (!string.IsNullOrWhiteSpace(WorkOrderId))
            {
                LinkTypeText = "WO";
                LinkText = $"WO - {JobName}";
                LinkTypeColor = Model.KPI.Green;
            }
            else if (!string.IsNullOrWhiteSpace(DwoId))
            {
                LinkTypeText = "Defect";
                LinkText = $"Defect - {DefectNumber}";
                LinkTypeColor = Model.KPI.Red;
            }

            if (!string.IsNullOrWhiteSpace(ImrId))
            {
                IncidentLinkText = $"Incident - {ImrShipRefNo}";
            }
        }
        #endregion
    }
}
