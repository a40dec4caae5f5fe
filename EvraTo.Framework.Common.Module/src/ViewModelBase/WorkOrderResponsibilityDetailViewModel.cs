/*
 * Wraps a WorkOrderResponsibilityDetail entity for editing who is responsible for a work order and
 * who approves it. OnInitialised builds a rank lookup tied to the new responsible department,
 * derives range flags from the schedule interval type, starts loading approvers when approval is
 * required, and registers validations. A department change clears the chosen rank and reloads
 * approvers. The rank lookup's callback writes the selected rank id back, which the validations
 * then check. Cleanup releases the approver list and the rank lookup before the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading.Tasks;
using System.Linq.Expressions;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderResponsibilityDetailViewModel : BaseEntityWrapper<WorkOrderResponsibilityDetail>
    {
        #region [Properties]
        /// <summary>
        /// Filled by GetApproverList from the crew ranks of the new responsible department; created
        /// on first load and cleared, not replaced, on later loads.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _approversList;
        private MarineRankLookupControlViewModel _rankLookup;

        /// <summary>
        /// Set in OnInitialised from ScheduleJobIntervalTypeId; _isInRangeWorkOrder is true when
        /// either range flag is.
        /// </summary>
        private bool _isRunningHrsRangeWorkOrder;
        private bool _isCalendarRangeWorkOrder;
        private bool _isInRangeWorkOrder;

        /// <summary>
        /// Unlike the nullable properties, DueDate reads DateTime.MinValue when no entity is
        /// attached.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime) : Entity.DueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        /// <summary>
        /// A null value counts as false wherever Convert.ToBoolean reads it below, so approvers are
        /// then neither loaded nor required.
        /// </summary>
        public bool? ApprovalRequired
        {
            get
            {
                return (Entity == null) ? default(bool?) : Entity.ApprovalRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovalRequired, value))
                    {
                        Entity.ApprovalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalRequired);
                }
            }
        }

        public int? FromIntervalValue
        {
            get
            {
                return (Entity == null) ? default(int?) : Entity.FromIntervalValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromIntervalValue, value))
                    {
                        Entity.FromIntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromIntervalValue);
                }
            }
        }
        public DateTime? FromDueDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.FromDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDueDate, value))
                    {
                        Entity.FromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDueDate);
                }
            }
        }
        #endregion

        #region [Methods]
        void OnInitialised()
        {
            // The lookup is handed OnSelectedRankChanged as its callback and the current
            // NewResponsibleDepartmentId.
            RankLookup = new MarineRankLookupControlViewModel(NavigationContext, OnSelectedRankChanged) { DepartmentId = NewResponsibleDepartmentId };

            // Both range flags need a non-blank interval type id equal to the matching enum key; a
            // blank id leaves both false.
            _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(ScheduleJobIntervalTypeId) && ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.RunningHoursRange);
            RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);

            _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(ScheduleJobIntervalTypeId) && ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.CalendarRange);
            RaisePropertyChanged(() => IsCalendarRangeWorkOrder);

            _isInRangeWorkOrder = _isCalendarRangeWorkOrder || _isRunningHrsRangeWorkOrder;
            RaisePropertyChanged(() => IsInRangeWorkOrder);

            if (Convert.ToBoolean(ApprovalRequired))
            {
                // The task is not awaited, so initialisation carries on while approvers load.
                var task = GetApproverList();
            }

            CreateValidations();
        }

        private void OnNewResponsibleDepartmentIdChanged()
        {
            // The selected rank is cleared before the department is switched, so a rank chosen
            // under the old department is not kept.
            if (RankLookup != null) { RankLookup.SelectedItem = null; RankLookup.DepartmentId = NewResponsibleDepartmentId; }
            if (Convert.ToBoolean(ApprovalRequired)) { var task = GetApproverList(); }
        }

        /// <summary>
        /// The outer busy marker added here is removed at the end of this method; the inner one is
        /// released in the finally block.
        /// </summary>
        private async Task GetApproverList()
        {
            // When NewResponsibleDepartmentId is blank the method only adds and removes the busy
            // marker and leaves ApproversList as it was.
            AddIsBusy();

            if (!string.IsNullOrWhiteSpace(NewResponsibleDepartmentId))
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> approvers = null;
                CancellationToken cancelToken = GetCurrentCancellationToken();

                AddIsBusy();
                // If the request is cancelled, approvers stays null and the list below ends up
                // empty.
                try  { approvers = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(NewResponsibleDepartmentId, cancelToken); }
                catch (OperationCanceledException) { /* ignored exception */ }
                finally { RemoveIsBusy(); }

                if (ApproversList == null) { ApproversList = new SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(); }

                // Clearing first means a load that returns nothing empties the list rather than
                // keeping the previous department's approvers.
                ApproversList.Clear();
                if (approvers != null && approvers.Any()) { ApproversList.AddRange(approvers); }
            }

            RemoveIsBusy();
        }

        private void OnSelectedRankChanged(BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse> selectedItem)
        {
            // A null selection, or one without an entity, sets the rank id to null, which the rank
            // validation then reports as blank.
            NewResponsibleRankId = selectedItem?.Entity != null
                ? selectedItem.Entity.RankId
                : default(string);
        }

        private void CreateValidations()
        {
            // Each validator returns an empty string when valid and a message otherwise.
            AddPropertyValidation(() => NewResponsibleDepartmentId, () => { return string.IsNullOrWhiteSpace(NewResponsibleDepartmentId) ? "Responsible department cannot be blank." : string.Empty; });
            AddPropertyValidation(() => NewResponsibleRankId, () => { return string.IsNullOrWhiteSpace(NewResponsibleRankId) ? "Responsibility cannot be blank." : string.Empty; });
            // The approver is only mandatory when ApprovalRequired is true; with false or null any
            // approver id passes.
            AddPropertyValidation(() => NewApproverId, () => { return Convert.ToBoolean(ApprovalRequired) == true && string.IsNullOrWhiteSpace(NewApproverId) ? "Approver cannot be blank." : string.Empty; });
        }

        public override void Cleanup()
        {
            // Child objects are cleaned up and dropped before base.Cleanup runs.
            if (ApproversList != null) { ApproversList.Cleanup(); ApproversList = null; }
            if (RankLookup != null) { RankLookup.Cleanup(); RankLookup = null; }

            base.Cleanup();
        }

        #endregion
    }
}
