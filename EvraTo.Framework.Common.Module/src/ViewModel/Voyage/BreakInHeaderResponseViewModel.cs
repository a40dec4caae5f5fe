/*
 * Wraps a break record so a view can bind to it, and offers two navigation commands into the
 * voyage reporting module. Most properties read and write straight through to the wrapped entity;
 * PsfId is the exception and lives only here. DelayDataClickCommand opens either a voyage activity
 * dialog or the port call events page, depending on whether SpaId or PsfId holds text.
 * NavigateVoyageReportingWithAutoOpenCommand opens the voyage report list filtered to a window
 * around StartDate and EndDate. Both commands first run the owner's CloseOffHireVCaloutAction, and
 * Cleanup clears that callback and the cached commands before the base cleanup.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    /// <summary>
    /// Entity class ViewModel for EntityName : BreakInHeaderResponse
    /// </summary>
    public partial class BreakInHeaderResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.BreakInHeaderResponse>
    {
        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty true by chaining to the three-argument
        /// overload, so OnCreated and OnInitialised are called once, there.
        /// </summary>
        public BreakInHeaderResponseViewModel(EvraTo.Framework.Common.Model.Marine.VoyageReporting.BreakInHeaderResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an entity supplied by the caller and passes false as the third base argument,
        /// where the constructors that build a new BreakInHeaderResponse pass true. OnCreated is
        /// called before OnInitialised, so the second can rely on whatever the first set up.
        /// </summary>
        public BreakInHeaderResponseViewModel(EvraTo.Framework.Common.Model.Marine.VoyageReporting.BreakInHeaderResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Public field set by the owner. Both navigation commands invoke it first, so any open
        /// popup is closed before the new view opens. Cleanup clears it to release the owner.
        /// </summary>
        public Action CloseOffHireVCaloutAction;
        /// <summary>
        /// PsfId lives only in this view model and not in the entity, so setting it never marks the
        /// record dirty and it is not stored with the record.
        /// </summary>
        private string _psf_Id;
        /// <summary>
        /// Command caches; each stays null until its property is first read and returns to null in
        /// Cleanup.
        /// </summary>
        private RelayCommand _delayDataClickCommand;
        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;

        /// <summary>
        /// Besides being shown, VesId is sent as VesselId by both navigation methods and as the
        /// vessel preview Id in the list navigation.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            // With no Entity the value is dropped and nothing is notified; this setter pattern
            // repeats for every entity-backed property below.
            set
            {
                if ((Entity != null))
                {
                    // The Changing hook may replace the value by ref, so the equality check and
                    // the stored value use what the hook leaves.
                    OnVesIdChanging(ref value);
                    if ((!object.Equals(Entity.VesId, value)))
                    {
                        Entity.VesId = value;
                        // Dirty marking and the Changed hook run only on a real change, so
                        // assigning the same value again never marks the record dirty.
                        this.AddConditionalIsDirty();
                        this.OnVesIdChanged();
                    }
                    // Notification is raised even when nothing changed, so a value altered by the
                    // Changing hook is still pushed back to the view.
                    this.RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// SpbId, BreakReason, BreakType and the other text fields not used in navigation are only
        /// stored and shown; no method here reads them.
        /// </summary>
        public string SpbId
        {
            get { return Entity != null ? Entity.SpbId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnSpbIdChanging(ref value);
                    if ((!object.Equals(Entity.SpbId, value)))
                    {
                        Entity.SpbId = value;
                        this.AddConditionalIsDirty();
                        this.OnSpbIdChanged();
                    }
                    this.RaisePropertyChanged(() => SpbId);
                }
            }
        }
        /// <summary>
        /// SpaId chooses the branch in NavigateToDelayData: any non-whitespace text sends the user
        /// to the activity dialog and PsfId is ignored. It is also copied into the list parameters.
        /// </summary>
        public string SpaId
        {
            get { return Entity != null ? Entity.SpaId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnSpaIdChanging(ref value);
                    if ((!object.Equals(Entity.SpaId, value)))
                    {
                        Entity.SpaId = value;
                        this.AddConditionalIsDirty();
                        this.OnSpaIdChanged();
                    }
                    this.RaisePropertyChanged(() => SpaId);
                }
            }
        }
        /// <summary>
        /// PosId travels unchanged into the parameters of both navigation methods.
        /// </summary>
        public string PosId
        {
            get { return Entity != null ? Entity.PosId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnPosIdChanging(ref value);
                    if ((!object.Equals(Entity.PosId, value)))
                    {
                        Entity.PosId = value;
                        this.AddConditionalIsDirty();
                        this.OnPosIdChanged();
                    }
                    this.RaisePropertyChanged(() => PosId);
                }
            }
        }
        public string BreakReason
        {
            get { return Entity != null ? Entity.BreakReason : null; }
            set
            {
                if ((Entity != null))
                {
                    OnBreakReasonChanging(ref value);
                    if ((!object.Equals(Entity.BreakReason, value)))
                    {
                        Entity.BreakReason = value;
                        this.AddConditionalIsDirty();
                        this.OnBreakReasonChanged();
                    }
                    this.RaisePropertyChanged(() => BreakReason);
                }
            }
        }
        public string BreakType
        {
            get { return Entity != null ? Entity.BreakType : null; }
            set
            {
                if ((Entity != null))
                {
                    OnBreakTypeChanging(ref value);
                    if ((!object.Equals(Entity.BreakType, value)))
                    {
                        Entity.BreakType = value;
                        this.AddConditionalIsDirty();
                        this.OnBreakTypeChanged();
                    }
                    this.RaisePropertyChanged(() => BreakType);
                }
            }
        }
        /// <summary>
        /// StartDate anchors the list filter: a null StartDate leaves the window start open, and
        /// also leaves the end open when EndDate is null too.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity != null ? Entity.StartDate : null; }
            set
            {
                if ((Entity != null))
                {
                    OnStartDateChanging(ref value);
                    // object.Equals on boxed nullable dates compares by value, and two nulls count
                    // as equal, so clearing an already empty date marks nothing dirty.
                    if ((!object.Equals(Entity.StartDate, value)))
                    {
                        Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        this.OnStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }
        /// <summary>
        /// EndDate, when set, decides the window end on its own, whatever StartDate holds.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity != null ? Entity.EndDate : null; }
            set
            {
                if ((Entity != null))
                {
                    OnEndDateChanging(ref value);
                    if ((!object.Equals(Entity.EndDate, value)))
                    {
                        Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        this.OnEndDateChanged();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }
        /// <summary>
        /// NoonReportDate plays no part in the list filter window; only StartDate and EndDate do.
        /// </summary>
        public DateTime? NoonReportDate
        {
            get { return Entity != null ? Entity.NoonReportDate : null; }
            set
            {
                if ((Entity != null))
                {
                    OnNoonReportDateChanging(ref value);
                    if ((!object.Equals(Entity.NoonReportDate, value)))
                    {
                        Entity.NoonReportDate = value;
                        this.AddConditionalIsDirty();
                        this.OnNoonReportDateChanged();
                    }
                    this.RaisePropertyChanged(() => NoonReportDate);
                }
            }
        }
        public string VoyageNo
        {
            get { return Entity != null ? Entity.VoyageNo : null; }
            set
            {
                if ((Entity != null))
                {
                    OnVoyageNoChanging(ref value);
                    if ((!object.Equals(Entity.VoyageNo, value)))
                    {
                        Entity.VoyageNo = value;
                        this.AddConditionalIsDirty();
                        this.OnVoyageNoChanged();
                    }
                    this.RaisePropertyChanged(() => VoyageNo);
                }
            }
        }
        /// <summary>
        /// DelayDuration is held as a string, so no arithmetic is done on it here.
        /// </summary>
        public string DelayDuration
        {
            get { return Entity != null ? Entity.DelayDuration : null; }
            set
            {
                if ((Entity != null))
                {
                    OnDelayDurationChanging(ref value);
                    if ((!object.Equals(Entity.DelayDuration, value)))
                    {
                        Entity.DelayDuration = value;
                        this.AddConditionalIsDirty();
                        this.OnDelayDurationChanged();
                    }
                    this.RaisePropertyChanged(() => DelayDuration);
                }
            }
        }
        public string Impact
        {
            get { return Entity != null ? Entity.Impact : null; }
            set
            {
                if ((Entity != null))
                {
                    OnImpactChanging(ref value);
                    if ((!object.Equals(Entity.Impact, value)))
                    {
                        Entity.Impact = value;
                        this.AddConditionalIsDirty();
                        this.OnImpactChanged();
                    }
                    this.RaisePropertyChanged(() => Impact);
                }
            }
        }
        /// <summary>
        /// PlaId is read only by the voyage report list navigation.
        /// </summary>
        public string PlaId
        {
            get { return Entity != null ? Entity.PlaId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnPlaIdChanging(ref value);
                    if ((!object.Equals(Entity.PlaId, value)))
                    {
                        Entity.PlaId = value;
                        this.AddConditionalIsDirty();
                        this.OnPlaIdChanged();
                    }
                    this.RaisePropertyChanged(() => PlaId);
                }
            }
        }
        /// <summary>
        /// PsfId is the fallback event id for NavigateToDelayData; it is used only when SpaId is
        /// null, empty or whitespace.
        /// </summary>
        public string PsfId
        {
            get { return _psf_Id; }
            set
            {
                // Unlike the entity-backed setters, Set raises notification only when the value
                // differs and calls no Changing or Changed hooks.
                Set(() => PsfId, ref _psf_Id, value);
            }
        }

        /// <summary>
        /// Commands are built lazily once and cached. Cleanup nulls the cache, so later use after
        /// Cleanup builds a new command.
        /// </summary>
        public RelayCommand DelayDataClickCommand => _delayDataClickCommand ?? (_delayDataClickCommand = new RelayCommand(NavigateToDelayData));


        /// <summary>
        /// The property name mentions auto open, but the bound method passes IsAutoViewOpen =
        /// false.
        /// </summary>
        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand => _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(NavigateVoyageReportWithoutAutoOpen));

        /// <summary>
        /// Builds a new BreakInHeaderResponse to wrap and passes true as the third base argument,
        /// where the entity-taking constructor passes false; PsfId starts null either way.
        /// </summary>
        public BreakInHeaderResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BreakInHeaderResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// SpaId takes priority: with both set, only the activity dialog opens. With both blank or
        /// whitespace, only the close action runs and nothing opens.
        /// </summary>
        private void NavigateToDelayData()
        {
            // The close action runs before the ID checks, so it fires even when no navigation
            // follows.
            CloseOffHireVCaloutAction?.Invoke();
            // IsNullOrWhiteSpace treats text such as three spaces as missing, so a whitespace
            // SpaId falls through to the PsfId check instead of opening the dialog.
            if (!string.IsNullOrWhiteSpace(SpaId))
            {
                // Example: SpaId "A1" opens the activity details dialog with EventId "A1", PosId,
                // and VesId as VesselId, even when PsfId is also set.
                VMService.ModuleNavigationService.VoyageReporting.OpenVoyageActivityDetailsDialogue(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter()
                {
                    PosId = PosId,
                    VesselId = VesId,
                    EventId = SpaId
                });
            }
            else if (!string.IsNullOrWhiteSpace(PsfId))
            {
                // Uses PsfId as the EventId, so PsfId must be set by the owner before this command
                // fires.
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditPortCallEvents(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter()
                {
                    PosId = PosId,
                    VesselId = VesId,
                    EventId = PsfId
                });
            }
        }
        /// <summary>
        /// Opens the voyage report list with a date window around the break and does not open any
        /// item automatically.
        /// </summary>
        private void NavigateVoyageReportWithoutAutoOpen()
        {
            // Runs before any parameter is built, so the owner's popup closes even if building or
            // navigating later throws.
            CloseOffHireVCaloutAction?.Invoke();
            // The module service is fetched once here and used only for the final NavigateStart
            // call.
            EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.IVoyageReportingNavigation voyageReporingModuleService = VMService.ModuleNavigationService.VoyageReporting;
            EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter();

            // The window starts one month before the start date at midnight, e.g. a StartDate of
            // 15 Mar 10:30 gives 15 Feb 00:00.
            voyageListParameter.FilterStartDate = StartDate == null ? null : StartDate.Value.Date.AddMonths(-1);
            // The window ends one month after EndDate, or one month after StartDate if the break
            // has no end. If neither date is set the filter stays open. AddMonths clamps to month
            // end, e.g. 31 Jan becomes 28 or 29 Feb.
            voyageListParameter.FilterEndDate = EndDate != null ? EndDate.Value.Date.AddMonths(1) : StartDate == null ? null : StartDate.Value.Date.AddMonths(1);
            // Only the Id is filled in this vessel preview; other fields stay at their defaults.
            voyageListParameter.VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview() { Id = VesId };
            // VesId goes in twice, as VesselId here and as the preview Id above, so both fields
            // agree.
            voyageListParameter.VesselId = VesId;
            voyageListParameter.PosId = PosId;
            voyageListParameter.PlaId = PlaId;
            voyageListParameter.IsAutoViewOpen = false;
            // SpaId is passed even when empty; no branch on it is made here, unlike
            // NavigateToDelayData.
            voyageListParameter.SpaId = SpaId;
            // NavigateStart is called only after every field is filled, so the target receives the
            // complete parameter set.
            voyageReporingModuleService.NavigateStart(voyageListParameter);
        }

        /// <summary>
        /// Drops the callback and cached commands so they do not keep the owner or this instance
        /// reachable. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // After this, the null-conditional invokes in both navigation methods skip the
            // callback, so a command still held by a view does no closing.
            if (CloseOffHireVCaloutAction != null)
            {
                CloseOffHireVCaloutAction = null;
            }
            _delayDataClickCommand = null;
            _navigateVoyageReportingWithAutoOpenCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks: a hook with no implementing body in another part of this class is dropped
        /// along with its calls, so the setters above then behave as if the hook lines were absent.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnSpbIdChanging(ref string value);
        partial void OnSpbIdChanged();
        partial void OnSpaIdChanging(ref string value);
        partial void OnSpaIdChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnBreakReasonChanging(ref string value);
        partial void OnBreakReasonChanged();
        partial void OnBreakTypeChanging(ref string value);
        partial void OnBreakTypeChanged();
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
        partial void OnNoonReportDateChanging(ref DateTime? value);
        partial void OnNoonReportDateChanged();
        partial void OnVoyageNoChanging(ref string value);
        partial void OnVoyageNoChanged();
        partial void OnDelayDurationChanging(ref string value);
        partial void OnDelayDurationChanged();
        partial void OnImpactChanging(ref string value);
        partial void OnImpactChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();

        /// <summary>
        /// The shortest constructor wraps a new empty entity with isStartMarkingDirty true via the
        /// two-argument overload.
        /// </summary>
        public BreakInHeaderResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
