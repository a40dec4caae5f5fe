/*
 * Wraps one rounds schedule task as an editable row: it exposes the entity's remarks, dates and
 * ids, builds parameter columns from a supplied list, and writes edited column values back into
 * the entity before ExecuteSave sends it to the vessel PMS data service. A row can carry one
 * supporting ship's work order. The add, edit and view actions open the unplanned work order popup
 * with a parameter dictionary whose ParentId is this row's ID. Results come back through Messenger
 * messages keyed by that same ID, which OnInitialised registers and Cleanup unregisters. The owner
 * is told about selection, copy requests, value edits and command refreshes through the public
 * Action callbacks.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RoundsScheduleTaskViewModel : BaseEntityWrapper<RoundsScheduleTask>
    {
        /// <summary>
        /// Builds the row around a new, empty RoundsScheduleTask; unlike the entity constructors,
        /// it passes only three arguments to the base.
        /// </summary>
        public RoundsScheduleTaskViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new RoundsScheduleTask(), context, true)
        {
            // Every constructor ends in OnInitialised, so the Messenger registrations and the
            // Remarks validation exist whichever overload is used.
            OnInitialised();
        }

        /// <summary>
        /// Delegates to the isStartMarkingDirty overload with true, so the base starts marking the
        /// row dirty from the first change.
        /// </summary>
        public RoundsScheduleTaskViewModel(RoundsScheduleTask entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Backing field for the CanNavigateToSupportingWorkOrder flag. Callers set that flag;
        /// AddWorkOrderCommand's enabled state depends on it.
        /// </summary>
        private bool _canNavigateToSupportingWorkOrder;
        /// <summary>
        /// Backing field for the flag that governs CopyCommand; after changing it,
        /// RaiseCopyCommandChanges refreshes the command.
        /// </summary>
        private bool _canCopyParametersAndRemarkAndFindings;
        /// <summary>
        /// Raised with this row's WorkOrderId by RaiseSelectionChanged, after each selection change
        /// handled in OnIsSelectedChanged.
        /// </summary>
        public Action<string> OnSelected;
        /// <summary>
        /// Invoked from RaiseCommandChanges after this row's own commands are refreshed, so the
        /// owner can refresh commands that depend on this row.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Receives WorkOrderId when CopyCommand runs; the owner performs the copy itself.
        /// </summary>
        public Action<string> OnCopy;

        /// <summary>
        /// Wired into each column's OnParameterValueChanged by SetColumns, so it fires when a
        /// parameter value is edited.
        /// </summary>
        public Action OnDataChanged;

        /// <summary>
        /// Context values passed in by the seven-argument constructor. The vessel id and name are
        /// only read when building navigation parameters.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _systemAreaId;
        private string _vesselName;
        private string _parentId;

        #region Public Property

        /// <summary>
        /// These date setters do nothing while Entity is null. They mark the row dirty only when
        /// the value actually differs, and they raise PropertyChanged on every set so that bindings
        /// re-read the value.
        /// </summary>
        public DateTime? WorkDoneDate { get { return Entity == null ? null : Entity.WorkDoneDate; } set { if (Entity != null) { if (!object.Equals(Entity.WorkDoneDate, value)) { Entity.WorkDoneDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WorkDoneDate); } } }
        public DateTime? DueDate { get { return Entity == null ? null : Entity.DueDate; } set { if (Entity != null) { if (!object.Equals(Entity.DueDate, value)) { Entity.DueDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DueDate); } } }
        public DateTime? LastCompletedDate { get { return Entity == null ? null : Entity.LastCompletedDate; } set { if (Entity != null) { if (!object.Equals(Entity.LastCompletedDate, value)) { Entity.LastCompletedDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LastCompletedDate); } } }

        private bool _hasDataInAboveRow;

        private bool _isSelected;

        private SpecialisedObservableCollection<ParameterGenericColumn> _columns;
        private SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> _shipsWorkOrder;

        private bool _isShipsWorkOrderCreated;
        private bool _isJobReported;

        #endregion
        #region Command

        private RelayCommand _addWorkOrderCommand;
        private RelayCommand _editWorkOrderCommand;
        private RelayCommand _removeWorkOrderCommand;

        private RelayCommand _copyCommand;
        private RelayCommand _viewShipsWorkOrderCommand;
        #endregion

        /// <summary>
        /// Registers the Messenger handlers and the Remarks validation; it is called once from each
        /// constructor.
        /// </summary>
        private void OnInitialised()
        {
            // Token is this row's ID, which NavigateToSupportingWorkOrder and the edit and view
            // methods also send to the popup as ParentId; a message carrying this token adds or
            // updates the supporting work order.
            Messenger.Default.Register<UnplannedWorkOrderDetail>(this, ID, AddSupportingWorkOrders);
            // The remove message uses the ID with a suffix, so it never reaches the add handler
            // registered above.
            Messenger.Default.Register<UnplannedWorkOrderDetail>(this, $"{ID}RemoveWorkOrder", RemoveSWO);
            CreateValidation();
        }

        public RelayCommand AddWorkOrderCommand
        {
            get
            {
                // Created lazily and cached. RaiseCommandChanges asks bound controls to re-query
                // CanExecute, which happens when selection or the supporting work order list
                // changes.
                return _addWorkOrderCommand ?? (_addWorkOrderCommand = new RelayCommand(NavigateToSupportingWorkOrder, CanNavigateToSupportingWorkOrder));
            }
        }
        public RelayCommand EditWorkOrderCommand
        {
            get
            {
                // Enabled only when the row is selected and already holds a supporting work order.
                return _editWorkOrderCommand ?? (_editWorkOrderCommand = new RelayCommand(NavigateToEditSupportingWorkOrder, CanEditSupportingWorkOrder));
            }
        }

        public RelayCommand RemoveWorkOrderCommand
        {
            get
            {
                // Shares the same condition as the edit command: the row must be selected and have
                // a supporting work order.
                return _removeWorkOrderCommand ?? (_removeWorkOrderCommand = new RelayCommand(RemoveSupportingWorkOrder, CanRemoveSupportingWorkOrder));
            }
        }

        public RelayCommand CopyCommand
        {
            get
            {
                // Runs OnCopy; its enablement is tied to CanCopyParametersAndRemarkAndFindings,
                // which the owner sets.
                return _copyCommand ?? (_copyCommand = new RelayCommand(CopyParametersAndRemarkAndFindings, CanCopyParametersAndRemarkAndFindings));
            }
        }

        public RelayCommand ViewShipsWorkOrderCommand
        {
            get
            {
                // No can-execute check, so it is always enabled; ViewShipsWorkOrderDetail does
                // nothing when there is no supporting work order.
                return _viewShipsWorkOrderCommand ?? (_viewShipsWorkOrderCommand = new RelayCommand(ViewShipsWorkOrderDetail));
            }
        }

        /// <summary>
        /// Chains to the isStartMarkingDirty constructor first, so OnInitialised has already run
        /// with ID before the context ids below are stored.
        /// </summary>
        public RoundsScheduleTaskViewModel(RoundsScheduleTask entity, INavigationContext context, string vesselId, string componentId, string systemAreaId, string vesselName, string parentId) : this(entity, context, true)
        {
            // These plain fields are not stored in the entity. Changing them never marks the row
            // dirty, and only ComponentId and SystemAreaId have notifying properties.
            _vesselId = vesselId;
            _componentId = componentId;
            _systemAreaId = systemAreaId;
            _vesselName = vesselName;
            _parentId = parentId;
        }

        /// <summary>
        /// Relays a column value edit to the owner; nothing happens when no handler is attached.
        /// </summary>
        private void RaiseOnDataChanged()
        {
            if (OnDataChanged != null)
            {
                OnDataChanged();
            }
        }

        /// <summary>
        /// Lets the owner refresh only the copy button after changing
        /// CanCopyParametersAndRemarkAndFindings, without refreshing the other commands.
        /// </summary>
        public void RaiseCopyCommandChanges()
        {
            if (CopyCommand != null)
            {
                CopyCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Deselecting wipes the row's entered data. In both cases the commands are refreshed,
        /// because edit and remove depend on IsSelected, and the owner is then notified.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            // Clearing happens before the notifications, so OnSelected handlers already see the
            // emptied remarks and parameter values.
            if (!IsSelected)
            {
                ClearData();
            }
            RaiseCommandChanges();
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Takes the work-done date reported for the round.
        /// </summary>
        public void SetWorkDoneDate(DateTime? workDoneDate)
        {
            WorkDoneDate = workDoneDate;
        }

        /// <summary>
        /// Resets the data a user enters on a selected row. Remarks and WorkDoneDate go through
        /// their setters, so the row is marked dirty when they held values.
        /// </summary>
        private void ClearData()
        {
            Remarks = null;
            WorkDoneDate = null;
            // Null or empty Columns is skipped; there is nothing to clear.
            if (Columns != null && Columns.Any())
            {
                Columns.ToList().ForEach(column =>
                {
                    // Read-only columns keep their values, because they were not entered by the
                    // user.
                    if (!column.IsReadOnly)
                    {
                        column.ParameterValue = null;
                    }
                });
            }
        }

        /// <summary>
        /// Refreshes all four row commands, then the owner's dependent commands through
        /// ExternalChanges, and last the base class's own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (AddWorkOrderCommand != null)
            {
                AddWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (EditWorkOrderCommand != null)
            {
                EditWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (RemoveWorkOrderCommand != null)
            {
                RemoveWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (CopyCommand != null)
            {
                CopyCommand.RaiseCanExecuteChanged();
            }

            RaiseExternalChanges();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Passes WorkOrderId rather than ID, so the owner identifies the row by its work order.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (OnSelected != null)
            {
                OnSelected(WorkOrderId);
            }
        }
        /// <summary>
        /// Attaches ValidateRemarks to the Remarks property through the base's property validation.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => Remarks, ValidateRemarks);
        }

        /// <summary>
        /// An empty string means valid. Remarks are enforced only on a selected row; unselected
        /// rows always pass.
        /// </summary>
        private string ValidateRemarks()
        {
            if (IsSelected)
            {
                // Null, empty and whitespace-only text all fail this check, so "   " gets the
                // blank message rather than the length message.
                if (string.IsNullOrWhiteSpace(Remarks))
                {
                    return "Remarks cannot be blank";
                }
                else
                {
                    if (Remarks != null)
                    {
                        // Length is counted after trimming: " ab " trims to "ab", length 2, which
                        // fails, while "abcd" has length 4 and passes.
                        if (Remarks.Trim().Length < 4)
                        {
                            return string.Format("{0} should be of atleast 4 characters.", "Remark");
                        }
                    }
                }
            }

            return string.Empty;
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Appends one column per supplied parameter and seeds its value from the entity's saved
        /// parameters. Existing columns are kept, so a second call adds a second set of columns.
        /// </summary>
        public void SetColumns(List<ParameterGenericColumn> parameters)
        {
            // The collection is created even when parameters is null or empty, so Columns is
            // non-null after any call.
            if (Columns == null)
            {
                Columns = new SpecialisedObservableCollection<ParameterGenericColumn>(NavigationContext);
            }

            if (parameters != null && parameters.Any())
            {
                parameters.ForEach(parameter =>
                {
                    // ComponentId comes from this row, not from the parameter. The value-changed
                    // hook lets column edits reach OnDataChanged.
                    var column = new ParameterGenericColumn(NavigationContext)
                    {
                        DataTypeId = parameter.DataTypeId,
                        RjpId = parameter.RjpId,
                        IsReadOnly = parameter.IsReadOnly,
                        SequenceNumber = parameter.SequenceNumber,
                        Header = parameter.Header,
                        JobId = parameter.JobId,
                        ComponentId = this.ComponentId,
                        ScheduleTaskId = parameter.ScheduleTaskId,
                        Identifier = parameter.Identifier,
                        OnParameterValueChanged = RaiseOnDataChanged
                    };

                    // Saved values are matched only on RjpId. A parameter with no saved
                    // counterpart starts with a null value.
                    if (Entity.Parameters != null && Entity.Parameters.Any())
                    {
                        var matchingColumn = Entity.Parameters.FirstOrDefault(x => x.RjpId == parameter.RjpId);
                        if (matchingColumn != null)
                        {
                            column.ParameterValue = matchingColumn.ParameterValue;
                            // Both the edit value and the display binding start from the saved
                            // value.
                            column.DataMemberBinding = matchingColumn.ParameterValue;
                        }
                    }

                    Columns.Add(column);
                });
            }
        }

        /// <summary>
        /// Writes column values back into Entity.Parameters before a save. It only updates existing
        /// entries; columns without a matching entry are not added.
        /// </summary>
        public void SetParametersToSave()
        {
            if (Columns != null && Columns.Any())
            {
                // An empty list is created when none exists, but with no entries to match, nothing
                // is copied into it.
                if (Entity.Parameters == null)
                {
                    Entity.Parameters = new List<RoundsJobParameter>();
                }

                Columns.ToList().ForEach(parameter =>
                {
                    // Matching needs both RjpId and a PstId equal to this row's ScheduleTaskId. An
                    // entry for the same RjpId under another task is left untouched.
                    var matchingParameter = Entity.Parameters.FirstOrDefault(x => x.RjpId == parameter.RjpId && x.PstId == ScheduleTaskId);
                    if (matchingParameter != null)
                    {
                        matchingParameter.ParameterName = parameter.Header;
                        matchingParameter.MlaIdDataType = parameter.DataTypeId;
                        matchingParameter.IsReadOnly = parameter.IsReadOnly;
                        // Values are stored as text through ToString; a null value stays null.
                        matchingParameter.ParameterValue = parameter.ParameterValue != null ? parameter.ParameterValue.ToString() : null;
                        matchingParameter.SequenceNumber = parameter.SequenceNumber;
                    }
                });
            }
        }

        #region Support WorkOrder

        /// <summary>
        /// Edit depends on selection, so deselecting the row disables it through
        /// OnIsSelectedChanged.
        /// </summary>
        private bool CanEditSupportingWorkOrder()
        {
            return ShipsWorkOrder != null && ShipsWorkOrder.Any() && IsSelected;
        }

        /// <summary>
        /// Opens the unplanned work order popup in add mode for this row. PrimaryKeyCount tells it
        /// the next sequence number for temporary ids.
        /// </summary>
        private void NavigateToSupportingWorkOrder()
        {
            // Counts non-deleted work orders whose id still has the temporary prefix, plus one.
            // With none it stays 1; with two such orders it becomes 3.
            int primarykeyCount = 1;
            if (ShipsWorkOrder != null && ShipsWorkOrder.Any(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.WorkOrderId) && x.WorkOrderId.StartsWith("TempSWOId_")))
            {
                primarykeyCount = ShipsWorkOrder.Count(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.WorkOrderId) && x.WorkOrderId.StartsWith("TempSWOId_"));
                primarykeyCount++;
            }

            // ParentId carries this row's ID, matching the Messenger token registered in
            // OnInitialised; CategoryId is filled from SystemAreaId.
            Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        {"ParentId", ID },
                           { "VesselId", _vesselId },
                        { "ComponentId", ComponentId },
                        { "CategoryId", SystemAreaId },
                        {"WorkOrderId", null },
                        { "VesselName", _vesselName },
                        {"AddSWO", true },
                        {"InEditMode", false },
                        {"ViewSWO", false },
                        {"PrimaryKeyCount", primarykeyCount },
                        {"ComponentListKey", null},
                        {"SelectedWorkOrder", null},
                        { "PopUpOrigin", "Rounds" },
                        { "CanReportShipsWorkOrderOnSave", false}

                    };

            // Navigation goes through the module navigation service using this row's navigation
            // context.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameters);
        }

        /// <summary>
        /// Opens the same popup in edit mode for the first supporting work order; it does nothing
        /// when none exists or that view model has no entity.
        /// </summary>
        private void NavigateToEditSupportingWorkOrder()
        {
            UnplannedWorkOrderDetailViewModel swo = null;
            if (ShipsWorkOrder != null && ShipsWorkOrder.Any())
            {
                swo = ShipsWorkOrder.FirstOrDefault();
            }

            if (swo != null && swo.Entity != null)
            {
                // SelectedWorkOrder is a fresh copy from CreateShipsWoEntity rather than
                // swo.Entity itself. The row's list is updated only when the popup sends a message
                // back.
                Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        {"ParentId", ID },
                        { "VesselId", _vesselId },
                        { "ComponentId", ComponentId },
                        { "CategoryId", SystemAreaId },
                        {"WorkOrderId", swo != null ? swo.WorkOrderId : null },
                        { "VesselName", _vesselName },
                        {"AddSWO", false },
                        {"InEditMode", true },
                        {"ViewSWO", false },
                        {"ComponentListKey", null},
                        {"SelectedWorkOrder", CreateShipsWoEntity(swo.Entity)},
                         { "PopUpOrigin", "Rounds" },
                        {"ShowDeleteButtonKey", true },
                        { "CanReportShipsWorkOrderOnSave", false}
                    };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Builds a new UnplannedWorkOrderDetail from the given one, field by field. A null input
        /// yields an empty entity.
        /// </summary>
        private UnplannedWorkOrderDetail CreateShipsWoEntity(UnplannedWorkOrderDetail workOrder)
        {
            var entity = new UnplannedWorkOrderDetail();
            if (workOrder != null)
            {
                entity.WorkOrderId = workOrder.WorkOrderId;
                entity.ResponsibleRankShortCode = workOrder.ResponsibleRankShortCode;
                entity.JobTypeShortCode = workOrder.JobTypeShortCode;
                entity.JobTypeDescription = workOrder.JobTypeDescription;
                entity.WorkOrderHistoryId = workOrder.WorkOrderHistoryId;
                entity.ResponsibleRankDescription = workOrder.ResponsibleRankDescription;
                entity.PorRequestId = workOrder.PorRequestId;
                entity.RecurrenceIntervalId = workOrder.RecurrenceIntervalId;
                entity.RecurrenceInterval = workOrder.RecurrenceInterval;
                entity.RecurrenceIntervalShortCode = workOrder.RecurrenceIntervalShortCode;
                entity.RecurrenceValue = workOrder.RecurrenceValue;
                entity.NoOfWorkOrderToCreate = workOrder.NoOfWorkOrderToCreate;
                entity.StatusShortCode = workOrder.StatusShortCode;
                entity.IsDeleted = workOrder.IsDeleted;
                entity.HasRescheduled = workOrder.HasRescheduled;
                entity.WorkOrderStatus = workOrder.WorkOrderStatus;
                // JobDescription is rebuilt as a new object with four copied fields rather than
                // shared; it stays unset when the source has none.
                if (workOrder.JobDescription != null)
                {
                    entity.JobDescription = new JobDescription()
                    {
                        PgtId = workOrder.JobDescription.PgtId,
                        PjdId = workOrder.JobDescription.PjdId,
                        Description = workOrder.JobDescription.Description,
                        GuidelineText = workOrder.JobDescription.GuidelineText
                    };
                }
                entity.WorkOrderTypeId = workOrder.WorkOrderTypeId;
                entity.SystemAreaId = workOrder.SystemAreaId;
                entity.ComponentId = workOrder.ComponentId;
                entity.VesselId = workOrder.VesselId;
                entity.JobTypeId = workOrder.JobTypeId;
                entity.JobDescriptionId = workOrder.JobDescriptionId;
                entity.ApproverId = workOrder.ApproverId;
                entity.ResponsibleRankId = workOrder.ResponsibleRankId;
                entity.ResponsibleDepartmentId = workOrder.ResponsibleDepartmentId;
                entity.WorkOrderName = workOrder.WorkOrderName;
                entity.DueDate = workOrder.DueDate;
                entity.IsShoreStaffInvolved = workOrder.IsShoreStaffInvolved;
                entity.IsOfficeApprovalRequired = workOrder.IsOfficeApprovalRequired;
                entity.IsHODApprovalRequired = workOrder.IsHODApprovalRequired;
                entity.StatusDescription = workOrder.StatusDescription;
                entity.DoneDate = workOrder.DoneDate;
                // The new entity always ends with a non-null MappedComponents list, which is empty
                // when the source has none.
                if (entity.MappedComponents == null)
                {
                    entity.MappedComponents = new List<MappedComponentDetail>();
                }
                // Each mapped component is copied through CreateMappedComponentEntity, so the
                // copy's list holds no item shared with the source list.
                if (workOrder.MappedComponents != null && workOrder.MappedComponents.Any())
                {
                    foreach (var item in workOrder.MappedComponents)
                    {
                        entity.MappedComponents.Add(CreateMappedComponentEntity(item));
                    }
                }
            }

            return entity;
        }

        /// <summary>
        /// Copies the eight listed fields into a new MappedComponentDetail; a null item gives an
        /// empty one.
        /// </summary>
        private MappedComponentDetail CreateMappedComponentEntity(MappedComponentDetail item)
        {
            var entity = new MappedComponentDetail();
            if (item != null)
            {
                entity.ComponentId = item.ComponentId;
                entity.ComponentName = item.ComponentName;
                entity.SystemArea = item.SystemArea;
                entity.Position = item.Position;
                entity.ModelType = item.ModelType;
                entity.Designer = item.Designer;
                entity.Maker = item.Maker;
                entity.SystemAreaId = item.SystemAreaId;
            }

            return entity;
        }

        /// <summary>
        /// Messenger handler for the popup's result. It adds the work order, or refreshes the
        /// existing entry with the same id, then marks the row as having a supporting work order.
        /// </summary>
        private void AddSupportingWorkOrders(UnplannedWorkOrderDetail workOrder)
        {
            // The collection is created on first use, since RemoveSWO sets it back to null.
            if (ShipsWorkOrder == null)
            {
                ShipsWorkOrder = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext);
            }
            if (workOrder != null)
            {
                // Entries with a blank WorkOrderId never match, so a work order whose id is null
                // or blank is always added as a new entry.
                var matchingWo = ShipsWorkOrder.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.WorkOrderId) && workOrder.WorkOrderId == x.WorkOrderId);
                if (matchingWo == null)
                {
                    // A new view model wraps the received object directly; no copy is made here.
                    ShipsWorkOrder.Add(new UnplannedWorkOrderDetailViewModel(workOrder, NavigationContext));
                }
                else
                {
                    // An existing entry is updated in place, so bindings to that view model keep
                    // working.
                    UpdateEntityDetails(workOrder, matchingWo);
                }
            }
            // The flag is set and commands are refreshed after every message, including one with a
            // null payload.
            IsShipsWorkOrderCreated = true;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Check whether parameter and remarks are filled in.
        /// </summary>
        /// <returns>True if remark, column parameters not empty else false</returns>
        public bool HasValuesInAnyColumn()
        {
            // Remarks that are only whitespace do not count as a value.
            bool hasRemarks = !string.IsNullOrWhiteSpace(Remarks);
            bool hasParameters = Columns != null && Columns.Any(parameter => parameter.ParameterValue != null && parameter.ParameterValue.ToString() != null);
            return (hasRemarks || hasParameters);
        }

        /// <summary>
        /// Copy parameters to SelectedRow
        /// </summary>
        /// <param name="parameters">List Of Parameters to copy</param>
        public void CopyAdditionalColumnValues(List<ParameterGenericColumn> parameters)
        {
            // Nothing is copied unless both this row's Columns and the source list are non-empty.
            if (Columns != null && Columns.Any() && parameters != null && parameters.Any())
            {
                foreach (var parameter in parameters)
                {
                    var columnValue = Columns.FirstOrDefault(column => column.RjpId == parameter.RjpId);
                    // The read-only check uses the source parameter's flag. Source parameters
                    // without a column of the same RjpId are skipped.
                    if (columnValue != null && !parameter.IsReadOnly)
                    {
                        columnValue.ParameterValue = parameter.ParameterValue;
                    }
                }
            }
        }

        /// <summary>
        /// Copies every field of the received work order onto the existing view model's properties;
        /// it does nothing if either argument is null.
        /// </summary>
        private void UpdateEntityDetails(UnplannedWorkOrderDetail workOrder, UnplannedWorkOrderDetailViewModel selectedWO)
        {
            if (workOrder != null && selectedWO != null)
            {
                selectedWO.WorkOrderId = workOrder.WorkOrderId;
                selectedWO.ResponsibleRankShortCode = workOrder.ResponsibleRankShortCode;
                selectedWO.JobTypeShortCode = workOrder.JobTypeShortCode;
                selectedWO.JobTypeDescription = workOrder.JobTypeDescription;
                selectedWO.WorkOrderHistoryId = workOrder.WorkOrderHistoryId;
                selectedWO.ResponsibleRankDescription = workOrder.ResponsibleRankDescription;
                selectedWO.PorRequestId = workOrder.PorRequestId;
                selectedWO.RecurrenceIntervalId = workOrder.RecurrenceIntervalId;
                selectedWO.RecurrenceInterval = workOrder.RecurrenceInterval;
                selectedWO.RecurrenceIntervalShortCode = workOrder.RecurrenceIntervalShortCode;
                selectedWO.RecurrenceValue = workOrder.RecurrenceValue;
                selectedWO.NoOfWorkOrderToCreate = workOrder.NoOfWorkOrderToCreate;
                selectedWO.StatusShortCode = workOrder.StatusShortCode;
                selectedWO.IsDeleted = workOrder.IsDeleted;
                selectedWO.HasRescheduled = workOrder.HasRescheduled;
                selectedWO.WorkOrderStatus = workOrder.WorkOrderStatus;
                // A missing JobDescription is created first, so the four fields below can be
                // assigned.
                if (selectedWO.JobDescription == null)
                {
                    selectedWO.JobDescription = new JobDescription();
                }
                if (workOrder.JobDescription != null)
                {
                    selectedWO.JobDescription.PgtId = workOrder.JobDescription.PgtId;
                    selectedWO.JobDescription.PjdId = workOrder.JobDescription.PjdId;
                    selectedWO.JobDescription.Description = workOrder.JobDescription.Description;
                    selectedWO.JobDescription.GuidelineText = workOrder.JobDescription.GuidelineText;
                }
                selectedWO.WorkOrderTypeId = workOrder.WorkOrderTypeId;
                selectedWO.SystemAreaId = workOrder.SystemAreaId;
                selectedWO.ComponentId = workOrder.ComponentId;
                selectedWO.VesselId = workOrder.VesselId;
                selectedWO.JobTypeId = workOrder.JobTypeId;
                selectedWO.JobDescriptionId = workOrder.JobDescriptionId;
                selectedWO.ApproverId = workOrder.ApproverId;
                selectedWO.ResponsibleRankId = workOrder.ResponsibleRankId;
                selectedWO.ResponsibleDepartmentId = workOrder.ResponsibleDepartmentId;
                selectedWO.WorkOrderName = workOrder.WorkOrderName;
                selectedWO.DueDate = workOrder.DueDate;
                selectedWO.IsShoreStaffInvolved = workOrder.IsShoreStaffInvolved;
                selectedWO.IsOfficeApprovalRequired = workOrder.IsOfficeApprovalRequired;
                selectedWO.IsHODApprovalRequired = workOrder.IsHODApprovalRequired;
                selectedWO.StatusDescription = workOrder.StatusDescription;
                selectedWO.DoneDate = workOrder.DoneDate;
                // A missing collection is created even when the incoming work order has no mapped
                // components.
                if (selectedWO.MappedComponents == null)
                {
                    selectedWO.MappedComponents = new SpecialisedObservableCollection<MappedComponentDetailViewModel>(NavigationContext);
                }
                // When the incoming list is null or empty, the existing mapped components are left
                // as they are.
                if (workOrder.MappedComponents != null && workOrder.MappedComponents.Any())
                {
                    // Incoming mapped components are swapped in for the existing list, not added
                    // to it.
                    selectedWO.MappedComponents.Clear();
                    foreach (var item in workOrder.MappedComponents)
                    {
                        selectedWO.MappedComponents.Add(new MappedComponentDetailViewModel(CreateMappedComponentEntity(item), NavigationContext));
                    }
                }
            }
        }

        /// <summary>
        /// Same condition as edit: the row must be selected and hold a supporting work order.
        /// </summary>
        private bool CanRemoveSupportingWorkOrder()
        {
            return ShipsWorkOrder != null && ShipsWorkOrder.Any() && IsSelected;
        }

        /// <summary>
        /// Asks before removing the row's supporting work order.
        /// </summary>
        private void RemoveSupportingWorkOrder()
        {
            // Removal runs only from the dialog's Closed callback, so nothing changes until the
            // user answers.
            VMService.DialogService.Confirm(new EvraTo.Framework.Common.Model.DialogParameters()
            {
                Content = "Are you sure you want to delete selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // Only a result equal to true removes; false, null or any other value leaves
                    // the work order.
                    if (Equals(value, true))
                    {
                        // The argument is unused by RemoveSWO, so null is passed. The command
                        // refresh follows because RemoveSWO itself does not refresh commands.
                        RemoveSWO(null);
                        RaiseCommandChanges();
                    }
                }
            });
        }

        /// <summary>
        /// A row holds at most one supporting work order, so the removed one is not looked up.
        /// </summary>
        private void RemoveSWO(UnplannedWorkOrderDetail workOrder)
        {
            // The view model list and the entity's list are both emptied and then set to null. An
            // empty list is left as it is, not nulled.
            if (ShipsWorkOrder != null && ShipsWorkOrder.Any())
            {
                ShipsWorkOrder.Clear();
                ShipsWorkOrder = null;
            }
            // The entity side is cleared too, so a later save does not send the removed work
            // order.
            if (Entity != null && Entity.ShipsWorkOrder != null && Entity.ShipsWorkOrder.Any())
            {
                Entity.ShipsWorkOrder.Clear();
                Entity.ShipsWorkOrder = null;
            }
            // Reset in every case, even when there was nothing to remove.
            IsShipsWorkOrderCreated = false;
        }

        /// <summary>
        /// The copy itself happens in the OnCopy subscriber, which receives this row's WorkOrderId.
        /// </summary>
        private void CopyParametersAndRemarkAndFindings()
        {
            if (OnCopy != null)
            {
                OnCopy(WorkOrderId);
            }
        }

        /// <summary>
        /// Sets the remark directly on Entity, bypassing the Remarks setter, so the row is not
        /// marked dirty. Entity must not be null here.
        /// </summary>
        public void SetRemark(string remarks)
        {
            Entity.Remarks = remarks;
            RaisePropertyChanged(() => Remarks);
        }

        /// <summary>
        /// Opens the popup read-only for the first supporting work order, using flags that differ
        /// from the edit call only in InEditMode false and ViewSWO true.
        /// </summary>
        private void ViewShipsWorkOrderDetail()
        {
            UnplannedWorkOrderDetailViewModel swo = null;
            if (ShipsWorkOrder != null && ShipsWorkOrder.Any())
            {
                swo = ShipsWorkOrder.FirstOrDefault();
            }

            // Does nothing when there is no supporting work order or its view model has no entity.
            if (swo != null && swo.Entity != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        {"ParentId", ID },
                        { "VesselId", _vesselId },
                        { "ComponentId", ComponentId },
                        { "CategoryId", SystemAreaId },
                        {"WorkOrderId", swo != null ? swo.WorkOrderId : null },
                        { "VesselName", _vesselName },
                        {"AddSWO", false },
                        {"InEditMode", false },
                        {"ViewSWO", true },
                        {"ComponentListKey", null},
                        {"SelectedWorkOrder", CreateShipsWoEntity(swo.Entity)},
                         { "PopUpOrigin", "Rounds" },
                        {"ShowDeleteButtonKey", true },
                        { "CanReportShipsWorkOrderOnSave", false}
                    };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameters);
            }
        }

        #endregion Support WorkOrder

        #region Save

        /// <summary>
        /// Saves through the vessel PMS data service and returns its UpdateResponse unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<RoundsScheduleTask>> ExecuteSave(RoundsScheduleTask entity, CancellationToken token)
        {
            // ConfigureAwait(true) resumes on the captured context, which keeps any UI work done
            // with the result on the original thread.
            var result = await VMService.DataService.VesselPMSService.UpdateReportedRoundWO(entity, false, token).ConfigureAwait(true);
            return result;
        }

        #endregion Save

        #region Cleanup

        /// <summary>
        /// Tears down the row before it is discarded. The Messenger unregistration must use the
        /// same tokens and handlers as OnInitialised, or the handlers stay registered.
        /// </summary>
        public override void Cleanup()
        {
            if (Columns != null)
            {
                Columns.Cleanup();
                Columns = null;
            }
            // Uses the same ID as at registration, so ID must not change between OnInitialised and
            // Cleanup.
            Messenger.Default.Unregister<UnplannedWorkOrderDetail>(this, ID, AddSupportingWorkOrders);
            Messenger.Default.Unregister<UnplannedWorkOrderDetail>(this, $"{ID}RemoveWorkOrder", RemoveSWO);
            OnSelected = null;
            OnCopy = null;
            ExternalChanges = null;
            OnDataChanged = null;
            OnSelected = null;
            // Clearing these cached fields means any later access to those command properties
            // builds new commands.
            _addWorkOrderCommand = null;
            _editWorkOrderCommand = null;
            _removeWorkOrderCommand = null;
            base.Cleanup();
        }

        #endregion Cleanup

        /// <summary>
        /// Stored in a field, not in the entity. It is copied into new columns by SetColumns and
        /// sent to the popup as ComponentId.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        /// <summary>
        /// Sent to the popup under the CategoryId key; setting it never marks the row dirty.
        /// </summary>
        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                _systemAreaId = value;
                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        /// <summary>
        /// Set to null by Cleanup, so callers must check for null before use.
        /// </summary>
        public SpecialisedObservableCollection<ParameterGenericColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }

        /// <summary>
        /// Null until the first supporting work order arrives, and null again after RemoveSWO; the
        /// Can checks test for this.
        /// </summary>
        public SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> ShipsWorkOrder
        {
            get { return _shipsWorkOrder; }
            set
            {
                _shipsWorkOrder = value;
                RaisePropertyChanged(() => ShipsWorkOrder);
            }
        }

        /// <summary>
        /// True after AddSupportingWorkOrders and false after RemoveSWO.
        /// </summary>
        public bool IsShipsWorkOrderCreated
        {
            get { return _isShipsWorkOrderCreated; }
            set
            {
                _isShipsWorkOrderCreated = value;
                RaisePropertyChanged(() => IsShipsWorkOrderCreated);
            }
        }
        /// <summary>
        /// The setter does nothing while Entity is null; otherwise it marks the row dirty only when
        /// the text changes.
        /// </summary>
        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The equality check lets a repeated value through without marking the row
                    // dirty, while PropertyChanged still refreshes the validation display.
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Remarks);
                }
            }
        }

        /// <summary>
        /// This is the id passed to OnSelected and OnCopy, so owners identify rows by it.
        /// </summary>
        public string WorkOrderId
        {
            get { return Entity != null ? Entity.WorkOrderId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderId);
                }
            }
        }

        /// <summary>
        /// SetParametersToSave matches entity parameters on this value through their PstId.
        /// </summary>
        public string ScheduleTaskId
        {
            get { return Entity != null ? Entity.ScheduleTaskId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ScheduleTaskId);
                }
            }
        }

        /// <summary>
        /// Plain notifying flag with no logic of its own; changing it does not refresh
        /// AddWorkOrderCommand until RaiseCommandChanges runs.
        /// </summary>
        public bool CanNavigateToSupportingWorkOrder
        {
            get { return _canNavigateToSupportingWorkOrder; }
            set
            {
                _canNavigateToSupportingWorkOrder = value;
                RaisePropertyChanged(() => CanNavigateToSupportingWorkOrder);
            }
        }

        /// <summary>
        /// After setting this flag, call RaiseCopyCommandChanges so the copy button re-reads it.
        /// </summary>
        public bool CanCopyParametersAndRemarkAndFindings
        {
            get { return _canCopyParametersAndRemarkAndFindings; }
            set
            {
                _canCopyParametersAndRemarkAndFindings = value;
                RaisePropertyChanged(() => CanCopyParametersAndRemarkAndFindings);
            }
        }

        private bool _hasDataInAboveRowValue;

        /// <summary>
        /// Set raises PropertyChanged only when the value differs from the current one.
        /// </summary>
        public bool HasDataInAboveRow
        {
            get { return _hasDataInAboveRowValue; }
            set { Set(() => HasDataInAboveRow, ref _hasDataInAboveRowValue, value); }
        }

        private bool _isJobReportedValue;

        /// <summary>
        /// Same pattern: Set notifies only on an actual change.
        /// </summary>
        public bool IsJobReported
        {
            get { return _isJobReportedValue; }
            set { Set(() => IsJobReported, ref _isJobReportedValue, value); }
        }

        /// <summary>
        /// The other constructors end up here or follow the same steps. It passes false and true
        /// around isStartMarkingDirty to the base, then runs OnInitialised.
        /// </summary>
        public RoundsScheduleTaskViewModel(RoundsScheduleTask entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
