/*
 * Wraps a HMMWorkOrderResponsibilityDetail record for editing a responsibility change, adding a
 * rank lookup, an approver list and validation rules on top of the write-through entity
 * properties. Both constructors run OnInitialised. It builds the rank lookup filtered by
 * NewResponsibleDepartmentId, starts an approver load when ApprovalRequired is true, and registers
 * the rules. Changing NewResponsibleDepartmentId resets the rank selection, re-filters the lookup
 * and reloads approvers, and picking a rank flows back through OnSelectedRankChanged into
 * NewResponsibleRankId. Cleanup releases the lookup and the list before the base wrapper.
 */
#region Namespace Imports

using System;
using System.Linq;
using System.Linq.Expressions;

using VCommonContracts = EvraTo.DataServices.Shared.Contracts.Common;

using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Crew;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public partial class HMMWorkOrderResponsibilityDetailViewModel : BaseEntityWrapper<HMMWorkOrderResponsibilityDetail>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HMMWorkOrderResponsibilityDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HMMWorkOrderResponsibilityDetail(), context, true)
        {
            // Runs after the base constructor has attached the freshly created entity, so the
            // lookup and the rules see that entity's initial values.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HMMWorkOrderResponsibilityDetailViewModel(HMMWorkOrderResponsibilityDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Same setup for an existing record, so the lookup starts filtered by its stored
            // department and approvers load at once if approval is required.
            OnInitialised();
        }


        /// <summary>
        /// Plain write-through property: it reads a default when no entity is wrapped, marks dirty
        /// only on a real change, and notifies on every assignment while an entity exists.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string HdwId
        {
            get { return this.Entity == null ? null : Entity.HdwId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HdwId);
                }
            }
        }

        public string WorkOrderName
        {
            get { return this.Entity == null ? null : Entity.WorkOrderName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderName, value))
                    {
                        Entity.WorkOrderName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderName);
                }
            }
        }

        /// <summary>
        /// DueDate is not nullable, so with no entity the getter returns default(DateTime), which
        /// is DateTime.MinValue, rather than null.
        /// </summary>
        public DateTime DueDate
        {
            get { return this.Entity == null ? default(DateTime) : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public int IntervalValue
        {
            get { return this.Entity == null ? 0 : Entity.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        public string DueDateIntervalType
        {
            get { return this.Entity == null ? null : Entity.DueDateIntervalType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalType, value))
                    {
                        Entity.DueDateIntervalType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDateIntervalType);
                }
            }
        }

        public string NewResponsibleDepartmentId
        {
            get { return this.Entity == null ? null : Entity.NewResponsibleDepartmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewResponsibleDepartmentId, value))
                    {
                        Entity.NewResponsibleDepartmentId = value;
                        this.AddConditionalIsDirty();
                        // Called after the entity holds the new value and before the notification,
                        // so the lookup and the approver load read the new department. Reassigning
                        // the same department skips this call and keeps the current rank
                        // selection.
                        OnNewResponsibleDepartmentIdChanged();
                    }

                    RaisePropertyChanged(() => NewResponsibleDepartmentId);
                }
            }
        }

        public string OldResponsibleDepartment
        {
            get { return this.Entity == null ? null : Entity.OldResponsibleDepartment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldResponsibleDepartment, value))
                    {
                        Entity.OldResponsibleDepartment = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OldResponsibleDepartment);
                }
            }
        }

        public string NewResponsibleRankId
        {
            get { return this.Entity == null ? null : Entity.NewResponsibleRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewResponsibleRankId, value))
                    {
                        Entity.NewResponsibleRankId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewResponsibleRankId);
                }
            }
        }

        public string OldResponsibleRankId
        {
            get { return this.Entity == null ? null : Entity.OldResponsibleRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldResponsibleRankId, value))
                    {
                        Entity.OldResponsibleRankId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OldResponsibleRankId);
                }
            }
        }

        public string OldResponsibleRankDescription
        {
            get { return this.Entity == null ? null : Entity.OldResponsibleRankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldResponsibleRankDescription, value))
                    {
                        Entity.OldResponsibleRankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OldResponsibleRankDescription);
                }
            }
        }

        public string OldApprover
        {
            get { return this.Entity == null ? null : Entity.OldApprover; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldApprover, value))
                    {
                        Entity.OldApprover = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OldApprover);
                }
            }
        }

        public string NewApproverId
        {
            get { return this.Entity == null ? null : Entity.NewApproverId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewApproverId, value))
                    {
                        Entity.NewApproverId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewApproverId);
                }
            }
        }

        /// <summary>
        /// Other code reads this through Convert.ToBoolean, where null counts as false, so
        /// approvers are neither loaded nor required unless it is explicitly true. Setting it to
        /// true later does not load approvers by itself; only initialisation or a department change
        /// does.
        /// </summary>
        public bool? ApprovalRequired
        {
            get { return this.Entity == null ? null : Entity.ApprovalRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovalRequired, value))
                    {
                        Entity.ApprovalRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApprovalRequired);
                }
            }
        }

        public string StatusId
        {
            get { return this.Entity == null ? null : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string JobTypeDescription
        {
            get { return this.Entity == null ? null : Entity.JobTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        #region Private Fields

        #region SpecialisedObservableCollection

        /// <summary>
        /// Backing store for ApproversList; it stays null until the first approver load for a
        /// non-blank department creates it.
        /// </summary>
        private SpecialisedObservableCollection<VCommonContracts.Lookup> _approversList;

        #endregion

        #region Lookups

        /// <summary>
        /// Backing store for RankLookup, created in OnInitialised and released in Cleanup.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;

        #endregion

        #endregion

        #region Private Methods

        private void OnInitialised()
        {
            // The lookup gets OnSelectedRankChanged as its selection callback and is filtered by
            // the current department, so its first rank list matches the stored department.
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged) { DepartmentId = NewResponsibleDepartmentId };

            if (Convert.ToBoolean(ApprovalRequired))
            {
                // Started without awaiting, so the constructor returns before approvers arrive and
                // the list fills in later.
                _ = GetApproverList();
            }

            // Registered last, after the lookup exists; the rules read the properties each time
            // they run, so they need no refresh when values change.
            CreateValidations();
        }

        private void OnNewResponsibleDepartmentIdChanged()
        {
            // RankLookup is null after Cleanup, and this check stops a later department change
            // from touching it.
            if (RankLookup != null)
            {
                // The old rank belongs to the previous department, so the selection is cleared
                // before the lookup is re-filtered.
                RankLookup.SelectedItem = null;
                RankLookup.DepartmentId = NewResponsibleDepartmentId;
            }

            if (Convert.ToBoolean(ApprovalRequired))
            {
                _ = GetApproverList();
            }
        }

        /// <summary>
        /// Loads approver choices for NewResponsibleDepartmentId into ApproversList. A blank
        /// department leaves the existing list untouched. A cancelled request leaves approvers
        /// null, so the list is emptied; e.g. if a department loaded three entries and the load for
        /// the next department is cancelled, the list ends with zero entries.
        /// </summary>
        private async Task GetApproverList()
        {
            // This busy count covers the whole load and is removed at the end of this method.
            AddIsBusy();

            if (!string.IsNullOrWhiteSpace(NewResponsibleDepartmentId))
            {
                List<VCommonContracts.Lookup> approvers = null;

                // Taken before the request so the base class can cancel the load; the resulting
                // cancellation is caught below.
                CancellationToken cancelToken = GetCurrentCancellationToken();

                // A second busy count covers just the remote call and is released in finally, so
                // it drops even if the call throws.
                AddIsBusy();

                try
                {
                    // Approver choices are the crew ranks of the department, and the result
                    // replaces the list's contents wholesale.
                    approvers = await this.VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(NewResponsibleDepartmentId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Created lazily here, and the property setter notifies, so a view bound while the
                // value was null picks up the new instance.
                if (ApproversList == null)
                {
                    ApproversList = new SpecialisedObservableCollection<VCommonContracts.Lookup>();
                }

                // Cleared in place rather than replaced, so views bound to the existing collection
                // keep the same instance.
                ApproversList.Clear();

                // A null or empty result leaves the cleared list empty instead of keeping the
                // previous contents.
                if (approvers != null && approvers.Any())
                {
                    ApproversList.AddRange(approvers);
                }
            }

            RemoveIsBusy();
        }

        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            // Checking both the row and its Entity means a cleared selection and a row without
            // data both reset the rank.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // Goes through the property setter, so the change marks the record dirty and
                // raises the notification the rank validation depends on.
                NewResponsibleRankId = selectedItem.Entity.RankId;
            }
            else
            {
                NewResponsibleRankId = null;
            }
        }

        private void CreateValidations()
        {
            // Each rule returns an empty string when it passes and a message otherwise.
            this.AddPropertyValidation(() => NewResponsibleDepartmentId,
                () => string.IsNullOrWhiteSpace(NewResponsibleDepartmentId) ? "Responsible department cannot be blank." : string.Empty);

            this.AddPropertyValidation(() => NewResponsibleRankId,
                () => string.IsNullOrWhiteSpace(NewResponsibleRankId) ? "Responsibility cannot be blank." : string.Empty);

            // The approver is required only when ApprovalRequired is true; with null or false any
            // value, including blank, passes.
            this.AddPropertyValidation(() => NewApproverId,
                () => Convert.ToBoolean(ApprovalRequired) && string.IsNullOrWhiteSpace(NewApproverId) ? "Approver cannot be blank." : string.Empty);
        }

        #endregion

        #region Public Override Methods

        public override void Cleanup()
        {
            // Children are released before base.Cleanup while the wrapper is still intact, and
            // assigning null through the properties tells views the list and lookup are gone.
            if (ApproversList != null)
            {
                ApproversList.Cleanup();
                ApproversList = null;
            }

            if (RankLookup != null)
            {
                RankLookup.Cleanup();
                RankLookup = null;
            }

            base.Cleanup();
        }

        #endregion


        /// <summary>
        /// Has no equality check and sets no dirty flag because it holds view state rather than
        /// part of the record, so replacing it always notifies and never marks unsaved changes.
        /// </summary>
        public SpecialisedObservableCollection<VCommonContracts.Lookup> ApproversList
        {
            get { return _approversList; }
            set
            {
                _approversList = value;
                RaisePropertyChanged(() => ApproversList);
            }
        }

        /// <summary>
        /// Same as ApproversList: a plain notifying property for view state that the dirty tracking
        /// ignores.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }
    }
}
