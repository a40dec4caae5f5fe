/*
 * Wraps one timesheet tracker search result for display as a grid row. It exposes the entity's
 * fields as bindable properties and adds display state computed from them. Entity-backed setters
 * write through only when an entity exists, and they mark the row dirty only on a real change. The
 * entity constructors call OnInitialised once, which derives the due-date expiry flags, the
 * missing-crew flag and the status colour and code from the values at that moment. Two lazily
 * built commands navigate either to the crew list or to the missing-crew view, and the
 * missing-crew view is handed a callback that raises RefreshGrid so the owner can reload.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TimesheetTrackerSearchResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.ZENNOZA.TimesheetTrackerSearchResponse>
    {
        #region Fields

        /// <summary>
        /// The three expiry flags are set inside this class only by OnInitialised. Changing
        /// SendDueDate, ReceiveDueDate or ApproveDueDate later does not recompute them, so they can
        /// go stale until a new instance is built.
        /// </summary>
        private bool _isApproveDueDateExpired;
        private bool _isSendDueDateExpired;
        private bool _isReceiveDueDateExpired;
        /// <summary>
        /// Nothing in this class sets the access flag, so it stays false unless a caller assigns
        /// HasCrewListAccess. While it is false, OpenCrewList shows a warning instead of
        /// navigating.
        /// </summary>
        private bool _hasCrewListAccess;
        private bool _showMissingCrew;
        /// <summary>
        /// Filled only by the PayrollStatus switch in OnInitialised. They keep their default values
        /// when PayrollStatus is null or matches no case.
        /// </summary>
        private KPI _statusColour;
        private string _statusShortCode;

        /// <summary>
        /// Backing fields for the lazily created commands. Cleanup sets them to null, so reading a
        /// command property afterwards builds a fresh instance.
        /// </summary>
        private RelayCommand _openCrewListCommand;
        private RelayCommand _showMissingCrewsCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Entity-backed pattern used by every property of this shape below. With no entity, the
        /// getter yields null and the setter does nothing at all, not even a change notification.
        /// With an entity, the value is stored and AddConditionalIsDirty runs only when
        /// object.Equals reports a difference. PropertyChanged is raised even when the value was
        /// unchanged.
        /// </summary>
        public string PtkId
        {
            get { return Entity?.PtkId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtkId, value)) { Entity.PtkId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PtkId);
                }
            }
        }
        public string CliId
        {
            get { return Entity?.CliId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CliId, value)) { Entity.CliId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => CliId);
                }
            }
        }
        public string ClientDescription
        {
            get { return Entity?.ClientDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientDescription, value)) { Entity.ClientDescription = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ClientDescription);
                }
            }
        }
        public string PayId
        {
            get { return Entity?.PayId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayId, value)) { Entity.PayId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PayId);
                }
            }
        }
        /// <summary>
        /// Equals on nullable dates treats two nulls as equal, so assigning null over null does not
        /// mark the row dirty.
        /// </summary>
        public DateTime? PeriodStartDate
        {
            get { return Entity?.PeriodStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PeriodStartDate, value)) { Entity.PeriodStartDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PeriodStartDate);
                }
            }
        }
        public DateTime? PeriodEndDate
        {
            get { return Entity?.PeriodEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PeriodEndDate, value)) { Entity.PeriodEndDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PeriodEndDate);
                }
            }
        }
        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value)) { Entity.VesId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string PdtId
        {
            get { return Entity?.PdtId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PdtId, value)) { Entity.PdtId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PdtId);
                }
            }
        }
        /// <summary>
        /// The display status text is held separately from TimesheetStatusId. Only the id takes
        /// part in the ShowMissingCrew decision.
        /// </summary>
        public string TimesheetStatus
        {
            get { return Entity?.TimesheetStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimesheetStatus, value)) { Entity.TimesheetStatus = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => TimesheetStatus);
                }
            }
        }
        /// <summary>
        /// Compared as a string against enum key values in OnInitialised. A status text that
        /// differs only in form from the key counts as a different status.
        /// </summary>
        public string TimesheetStatusId
        {
            get { return Entity?.TimesheetStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimesheetStatusId, value)) { Entity.TimesheetStatusId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => TimesheetStatusId);
                }
            }
        }
        public string TimesheetStatusShortCode
        {
            get { return Entity?.TimesheetStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimesheetStatusShortCode, value)) { Entity.TimesheetStatusShortCode = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => TimesheetStatusShortCode);
                }
            }
        }
        public DateTime? ExportedOn
        {
            get { return Entity?.ExportedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExportedOn, value)) { Entity.ExportedOn = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ExportedOn);
                }
            }
        }
        public DateTime? ImportedOn
        {
            get { return Entity?.ImportedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImportedOn, value)) { Entity.ImportedOn = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ImportedOn);
                }
            }
        }
        public DateTime? ApprovedOn
        {
            get { return Entity?.ApprovedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedOn, value)) { Entity.ApprovedOn = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }
        public string TimesheetVersion
        {
            get { return Entity?.TimesheetVersion; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimesheetVersion, value)) { Entity.TimesheetVersion = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => TimesheetVersion);
                }
            }
        }
        public string ExportedBy
        {
            get { return Entity?.ExportedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExportedBy, value)) { Entity.ExportedBy = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ExportedBy);
                }
            }
        }
        public string ImportedBy
        {
            get { return Entity?.ImportedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImportedBy, value)) { Entity.ImportedBy = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ImportedBy);
                }
            }
        }
        public string ApprovedBy
        {
            get { return Entity?.ApprovedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedBy, value)) { Entity.ApprovedBy = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }
        /// <summary>
        /// With no entity, the ?? default falls back to false, so a row without data reads as not
        /// exported.
        /// </summary>
        public bool IsExportedSuccess
        {
            get { return Entity?.IsExportedSuccess ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsExportedSuccess, value)) { Entity.IsExportedSuccess = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IsExportedSuccess);
                }
            }
        }
        /// <summary>
        /// Setting a new due date here stores it but leaves IsSendDueDateExpired as computed at
        /// construction.
        /// </summary>
        public DateTime? SendDueDate
        {
            get { return Entity?.SendDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SendDueDate, value)) { Entity.SendDueDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SendDueDate);
                }
            }
        }
        public DateTime? ReceiveDueDate
        {
            get { return Entity?.ReceiveDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceiveDueDate, value)) { Entity.ReceiveDueDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ReceiveDueDate);
                }
            }
        }
        /// <summary>
        /// The approve due date drives IsApprovedDueDateExpired only once, in OnInitialised. A
        /// later change does not flip the flag.
        /// </summary>
        public DateTime? ApproveDueDate
        {
            get { return Entity?.ApproveDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproveDueDate, value)) { Entity.ApproveDueDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ApproveDueDate);
                }
            }
        }
        
        /// <summary>
        /// The property name differs from its field (_isApproveDueDateExpired). MvvmLight Set
        /// assigns the field and raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool IsApprovedDueDateExpired
        {
            get { return _isApproveDueDateExpired; }
            set { Set(() => IsApprovedDueDateExpired, ref _isApproveDueDateExpired, value); }
        }
        public string TimesheetEttId
        {
            get { return Entity?.TimesheetEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimesheetEttId, value)) { Entity.TimesheetEttId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => TimesheetEttId);
                }
            }
        }
        public bool IsSendDueDateExpired
        {
            get { return _isSendDueDateExpired; }
            set { Set(() => IsSendDueDateExpired, ref _isSendDueDateExpired, value); }
        }
        public bool IsReceiveDueDateExpired
        {
            get { return _isReceiveDueDateExpired; }
            set { Set(() => IsReceiveDueDateExpired, ref _isReceiveDueDateExpired, value); }
        }
        public string VesselMasterEmailID
        {
            get { return Entity?.VesselMasterEmailID; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselMasterEmailID, value)) { Entity.VesselMasterEmailID = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselMasterEmailID);
                }
            }
        }
        /// <summary>
        /// Returns 0 when there is no entity, which makes ShowMissingCrew false. Changing the count
        /// later does not recompute ShowMissingCrew.
        /// </summary>
        public int MissingCrewCount
        {
            get { return Entity?.MissingCrewCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MissingCrewCount, value)) { Entity.MissingCrewCount = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => MissingCrewCount);
                }
            }
        }
        public bool HasCrewListAccess
        {
            get { return _hasCrewListAccess; }
            set { Set(() => HasCrewListAccess, ref _hasCrewListAccess, value); }
        }
        /// <summary>
        /// Computed once from the missing-crew count and the status id. It is not tied to later
        /// changes of either.
        /// </summary>
        public bool ShowMissingCrew
        {
            get { return _showMissingCrew; }
            set { Set(() => ShowMissingCrew, ref _showMissingCrew, value); }
        }
        public bool IsAllowPartDays
        {
            get { return Entity?.IsAllowPartDays ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAllowPartDays, value)) { Entity.IsAllowPartDays = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IsAllowPartDays);
                }
            }
        }
        /// <summary>
        /// Nullable, so null falls through the switch in OnInitialised to the default branch and
        /// leaves no colour or code. Changing the status later does not update StatusColour or
        /// StatusShortCode.
        /// </summary>
        public PayrollStatus? PayrollStatus
        {
            get { return Entity?.PayrollStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayrollStatus, value)) { Entity.PayrollStatus = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PayrollStatus);
                }
            }
        }
        /// <summary>
        /// A view-only value that is not stored on the entity and never marks the row dirty.
        /// </summary>
        public KPI StatusColour
        {
            get { return _statusColour; }
            set { Set(() => StatusColour, ref _statusColour, value); }
        }
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }
        public decimal? TimesheetTemplateVersion
        {
            get { return Entity?.TimesheetTemplateVersion; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimesheetTemplateVersion, value)) { Entity.TimesheetTemplateVersion = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => TimesheetTemplateVersion);
                }
            }
        }
        /// <summary>
        /// Built with no canExecute predicate, so the command is always enabled. The access check
        /// happens inside OpenCrewList instead.
        /// </summary>
        public RelayCommand OpenCrewListCommand => _openCrewListCommand ?? (_openCrewListCommand = new RelayCommand(OpenCrewList));

        /// <summary>
        /// Created on first read and reused until Cleanup clears the field.
        /// </summary>
        public RelayCommand ShowMissingCrewsCommand => _showMissingCrewsCommand ?? (_showMissingCrewsCommand = new RelayCommand(ShowMissingCrews));

        #endregion

        #region Events

        /// <summary>
        /// Raised only through RefreshParentGrid, which runs when the missing-crew view invokes the
        /// SelectedAction callback it was given.
        /// </summary>
        public event EventHandler RefreshGrid;

        #endregion

        #region Ctors

        /// <summary>
        /// Wraps an existing entity and starts dirty tracking by default.
        /// </summary>
        public TimesheetTrackerSearchResponseViewModel(EvraTo.Contracts.Custom.ZENNOZA.TimesheetTrackerSearchResponse entity, INavigationContext context) :
            this(entity, context, true)
        {

        }
        /// <summary>
        /// OnInitialised runs after the base constructor has set up the wrapper, so the derived
        /// flags read the supplied entity's values.
        /// </summary>
        public TimesheetTrackerSearchResponseViewModel(EvraTo.Contracts.Custom.ZENNOZA.TimesheetTrackerSearchResponse entity, INavigationContext context, bool isStartMarkingDirty) :
           base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Builds a row over a brand-new empty entity, with dirty tracking on by default.
        /// </summary>
        public TimesheetTrackerSearchResponseViewModel(INavigationContext context) : this(context, true)
        {

        }
        /// <summary>
        /// Differs from the existing-entity constructor in the third base argument and in creating
        /// its own entity. OnInitialised then works from whatever values that new entity starts
        /// with.
        /// </summary>
        public TimesheetTrackerSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new EvraTo.Contracts.Custom.ZENNOZA.TimesheetTrackerSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        //default constructor
        public TimesheetTrackerSearchResponseViewModel()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Derives all computed display state in one pass. The parameterless constructor does not
        /// call it, so an instance built that way keeps every flag false and has no colour or code.
        /// </summary>
        private void OnInitialised()
        {
            // The HasValue test makes a missing date count as not expired. For example, an approve
            // due date of yesterday gives true, tomorrow gives false, and null gives false. The
            // comparison uses local DateTime.Now, so an expiry that falls today depends on the
            // time of day.
            IsApprovedDueDateExpired = (ApproveDueDate.HasValue && ApproveDueDate < DateTime.Now);
            IsSendDueDateExpired= (SendDueDate.HasValue && SendDueDate < DateTime.Now);
            IsReceiveDueDateExpired = (ReceiveDueDate.HasValue && ReceiveDueDate < DateTime.Now);
            // Shown only when the count is nonzero and the status is neither preparation nor
            // resend. For example, a count of 3 with a status id equal to the PREPARATION key
            // gives false, a count of 3 with any other status gives true, and a count of 0 gives
            // false whatever the status. A negative count counts as nonzero.
            ShowMissingCrew = MissingCrewCount != 0 && TimesheetStatusId != EnumsHelper.GetKeyValue(TimesheetTrackerStatus.PREPARATION) && TimesheetStatusId != EnumsHelper.GetKeyValue(TimesheetTrackerStatus.RESEND);
            // Maps each payroll status to a colour and a two-letter code. Approved and
            // PendingRFIReply share the same yellow and the same code, so the grid cannot tell
            // them apart by these values.
            switch (PayrollStatus)
            {
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Collection:
                    StatusColour = KPI.Green;
                    StatusShortCode = "OP";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.UnderCalculation:
                    StatusColour = KPI.Blue;
                    StatusShortCode = "SM";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Approved:
                    StatusColour = KPI.Yellow;
                    StatusShortCode = "PP";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PendingRFIReply:
                    StatusColour = KPI.Yellow;
                    StatusShortCode = "PP";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PaySlipsDistributed:
                    StatusColour = KPI.Red;
                    StatusShortCode = "PS";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PaymentCompleted:
                    StatusColour = KPI.Grey;
                    StatusShortCode = "PC";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.FinalSettlement:
                    StatusColour = KPI.WhiteSmoke;
                    StatusShortCode = "PG";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.SoftDeleted:
                    StatusColour = KPI.Purple;
                    StatusShortCode = "PA";
                    break;
                // Unlisted or null statuses change nothing. Because this method runs once per
                // instance, those rows keep the default colour and a null code.
                default:
                    break;
            }
        }

        /// <summary>
        /// Navigates by the vessel id and name from this row, without checking that they are set.
        /// Without access, the user gets a warning dialog instead.
        /// </summary>
        private void OpenCrewList()
        {
            if (HasCrewListAccess)
            {
                VMService.ModuleNavigationService.Crew.CrewListStartView(VesId, VesselName, false);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "You do not have access to crew list ");
            }
        }

        /// <summary>
        /// Passes the missing-crew view two entries under string keys that the receiver must look
        /// up by the same names. "SelectedAction" is a callback the view can invoke to refresh the
        /// owning grid. "Details" is this whole row view model, so the view sees the same instance
        /// and not a copy.
        /// </summary>
        private void ShowMissingCrews()
        {
            Dictionary<string, object> navigationParams = new Dictionary<string, object>()
                {
                    { "SelectedAction", new Action(() => RefreshParentGrid()) },
                    { "Details", this  }
                };


            VMService.ModuleNavigationService.GrossPayroll.NavigateToMissingCrewDialogView(NavigationContext, navigationParams);
        }

        /// <summary>
        /// The null-conditional invoke makes this a no-op when nobody has subscribed, such as after
        /// Cleanup.
        /// </summary>
        private void RefreshParentGrid()
        {
            RefreshGrid?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears the command fields and then unsubscribes each RefreshGrid handler one by one
        /// before nulling the event. After this the row holds no reference to its subscribers.
        /// Reading a command afterwards would create a new one.
        /// </summary>
        public override void Cleanup()
        {
            _openCrewListCommand = null;
            _showMissingCrewsCommand = null;

            if (RefreshGrid != null)
            {
                // GetInvocationList returns a snapshot array, so removing handlers inside the loop
                // does not disturb the enumeration.
                foreach (EventHandler del in RefreshGrid.GetInvocationList())
                {
                    RefreshGrid -= del;
                }

                RefreshGrid = null;
            }
        }
        #endregion
    }
}
