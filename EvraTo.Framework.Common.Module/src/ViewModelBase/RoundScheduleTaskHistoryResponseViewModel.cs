/*
 * Wraps one RoundScheduleTaskHistoryResponse row of a round's task history, together with the
 * vessel, schedule task and work order context given to its constructor. SetColumns turns a list
 * of parameter definitions into read-only columns filled from the entity's own parameter values.
 * The ships work order command loads the work orders linked to the vessel and history id into
 * ShipsWorkOrder. Two more commands open the HSE safety precautions view and the attachments
 * dialog, both using ParentWorkOrderHistoryId as the source. Cleanup drops the delegate, the
 * columns, the loaded orders and the navigation commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// RoundScheduleTaskHistoryResponse ViewModel
    /// </summary>
    public partial class RoundScheduleTaskHistoryResponseViewModel : BaseEntityWrapper<RoundScheduleTaskHistoryResponse>
    {
        /// <summary>
        /// Gets or sets DoneDate.
        /// </summary>
        public DateTime? DoneDate
        {
            // Like the other entity-backed dates, a read gives null without an entity, and a write
            // marks the wrapper dirty only when the value changes.
            get => Entity?.DoneDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoneDate, value))
                    {
                        Entity.DoneDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DoneDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets DueDate.
        /// </summary>
        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets UpdatedOn.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get => Entity?.UpdatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Handed on to each ships work order row, so the owner hears when one is opened.
        /// </summary>
        public Action OnViewWorkOrderClicked;

        #region Backing_Fields

        /// <summary>
        /// This vessel id is used by the work order lookup, the safety precautions navigation and
        /// the attachments. It is set from the selected vessel's Identifier in the constructor, or
        /// through VesselId.
        /// </summary>
        private string _vesselId;
        private UserMenuItem _selectedVessel;
        private string _scheduleTaskId;
        private string _workOrderId;
        private bool _isOpen;
        /// <summary>
        /// Created on demand by SetColumns and released in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<ParameterGenericColumn> _columns;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or Sets Params Columns
        /// </summary>
        public SpecialisedObservableCollection<ParameterGenericColumn> Columns
        {
            // A plain property with no change notification, unlike the other setters here.
            get => _columns;
            set => _columns = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public RoundScheduleTaskHistoryResponseViewModel(
            RoundScheduleTaskHistoryResponse entity,
            INavigationContext navigationContext,
            UserMenuItem selectedVessel,
            string scheduleTaskId,
            string workOrderId) : this(entity, navigationContext)
        {
            // The chained two-argument constructor has already run; only then are the context
            // values stored.
            _selectedVessel = selectedVessel;
            // A null selected vessel leaves the vessel id null, which later stops the work order
            // lookup from calling the service.
            _vesselId = _selectedVessel?.Identifier;
            _scheduleTaskId = scheduleTaskId;
            _workOrderId = workOrderId;
        }

        /// <summary>
        /// Method to populate params pivot columns
        /// </summary>
        public void SetColumns(List<ParameterGenericColumn> parameters)
        {
            // Columns is created on first use and kept, so later calls append to the same
            // collection instead of replacing it.
            if (Columns is null)
            {
                Columns = new SpecialisedObservableCollection<ParameterGenericColumn>(NavigationContext);
            }

            // A null or empty list adds nothing, but Columns is still left non-null.
            if (parameters is not null && parameters.Any())
            {
                parameters.ForEach(parameter =>
                {
                    // Each column copies the definition's identifiers, header and sequence number,
                    // and is always read-only.
                    var col = new ParameterGenericColumn(NavigationContext)
                    {
                        DataTypeId = parameter.DataTypeId,
                        RjpId = parameter.RjpId,
                        IsReadOnly = true,
                        SequenceNumber = parameter.SequenceNumber,
                        Header = parameter.Header,
                        JobId = parameter.JobId,
                        ScheduleTaskId = parameter.ScheduleTaskId,
                        Identifier = parameter.Identifier
                    };

                    // The value comes from the first entity parameter with the same RjpId; with no
                    // match, the column has no value. For example, a definition with RjpId r1 and
                    // an entity parameter r1 holding 5 gives a column showing 5.
                    if (Entity.Parameters is not null && Entity.Parameters.Any())
                    {
                        var param = Entity.Parameters.FirstOrDefault(x => x.RjpId == parameter.RjpId);
                        if (param is not null)
                        {
                            // The same value is written to both ParameterValue and
                            // DataMemberBinding.
                            col.ParameterValue = param.ParameterValue;
                            col.DataMemberBinding = param.ParameterValue;
                        }
                    }
                    Columns.Add(col);
                });
            }
        }

        #endregion

        #region ShipsWorkOrderCommand
        private RelayCommand _shipsWorkOrderCommand;
        /// <summary>
        /// The loaded work order rows. This is null until the command first runs, then a list,
        /// which is empty when nothing was found.
        /// </summary>
        private List<UnplannedWorkOrderDetailViewModel> _shipsWorkOrder;

        /// <summary>
        /// To Store SWO List
        /// </summary>
        public List<UnplannedWorkOrderDetailViewModel> ShipsWorkOrder
        {
            get => _shipsWorkOrder;
            set
            {
                // Equals on lists compares references, so a newly built list always raises the
                // notification, even when its contents match.
                if (!Equals(_shipsWorkOrder, value))
                {
                    _shipsWorkOrder = value;
                    RaisePropertyChanged(() => ShipsWorkOrder);
                }
            }
        }

        /// <summary>
        /// Gets the ShipsWorkOrderCommand command
        /// </summary>
        public RelayCommand ShipsWorkOrderCommand =>
            _shipsWorkOrderCommand ?? (_shipsWorkOrderCommand = new RelayCommand(ShowShipsWorkOrder, CanShowShipsWorkOrder));

        /// <summary>
        /// The command is enabled only when the entity reports a created ships work order and PwhId
        /// is not blank.
        /// </summary>
        private bool CanShowShipsWorkOrder() { return IsShipsWorkOrderCreated && !string.IsNullOrWhiteSpace(PwhId); }

        /// <summary>
        /// To show ships work orders
        /// </summary>
        private async void ShowShipsWorkOrder()
        {
            // A void wrapper in the shape RelayCommand needs; the work itself is done in
            // ShowShipsWorkOrderAsync.
            await ShowShipsWorkOrderAsync();
        }

        private async Task ShowShipsWorkOrderAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // This stays null when an id is blank or the call is cancelled, and that leads to the
            // empty list below.
            List<UnplannedWorkOrderDetail> shipsWorkOrder = null;
            try
            {
                // Both the history id and the vessel id must be non-blank before the service is
                // called.
                if (!string.IsNullOrWhiteSpace(PwhId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    shipsWorkOrder = await VMService.DataService.VesselServiceCoreAPI.GetRoundJobHistorySWO(new GetRoundJobHistorySWORequest { VesselId = _vesselId, WorkOrderHistoryId = PwhId }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs after success, cancellation or any other exception, balancing the AddIsBusy
                // above.
                RemoveIsBusy();
            }

            if (shipsWorkOrder is not null && shipsWorkOrder.Any())
            {
                // Each row gets the selected vessel and the value the delegate has at this moment.
                // Assigning OnViewWorkOrderClicked later does not reach rows that are already
                // built.
                ShipsWorkOrder = [.. shipsWorkOrder.Select(x => new UnplannedWorkOrderDetailViewModel(x, NavigationContext)
                {
                    SelectedVessel = _selectedVessel,
                    OnViewWorkOrderClicked = OnViewWorkOrderClicked
                })];
            }
            else
            {
                // An empty list rather than null, so bindings show a cleared result after a blank
                // id, a cancellation or no results.
                ShipsWorkOrder = [];
            }
        }
        #endregion

        #region ViewHseSafetyPrecautionsCommand
        private RelayCommand _viewHseSafetyPrecautionsCommand;
        /// <summary>
        /// Gets the ViewHseSafetyPrecautionsCommand command
        /// </summary>
        public RelayCommand ViewHseSafetyPrecautionsCommand =>
            _viewHseSafetyPrecautionsCommand ?? (_viewHseSafetyPrecautionsCommand = new RelayCommand(ViewHseSafetyPrecautions));

        private void ViewHseSafetyPrecautions()
        {
            // Opens the HSE view read-only, with this row's ID as the parent and
            // ParentWorkOrderHistoryId as the source. The type ids come from the work order
            // component history and round enum keys.
            var requiredData = new PMSNavigationParameter
            {
                ScheduleTaskId = _scheduleTaskId,
                WorkOrderId = _workOrderId,
                VesselId = _vesselId,
                ComponentId = ComponentId,
                SourceId = ParentWorkOrderHistoryId,
                SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrderComponentHistory),
                SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.Round),
                IsSafetyPrecautionsTabSelected = false,
                ParentId = ID,
                IsInViewMode = true // view mode flag.
            };
            VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, requiredData);
        }
        #endregion
        #region OpenAttachmentsCommand
        private RelayCommand _openAttachmentsCommand;
        /// <summary>
        /// Gets the OpenAttachmentsCommand command
        /// </summary>
        public RelayCommand OpenAttachmentsCommand =>
            _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments));

        private void OpenAttachments()
        {
            // The dialog receives this row's ID, the history id as the source, and the attachment
            // parameters built below.
            var navigationParameter = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "SourceId", ParentWorkOrderHistoryId },
                { "AttachmentParameters", GetAttachmentParameters() }
            };
            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, navigationParameter);
        }

        private AttachmentParameters GetAttachmentParameters()
        {
            // Limits the attachments to the same history id and vessel, under the rounds
            // sub-module and the round attachments category.
            return new AttachmentParameters
            {
                SourceId = ParentWorkOrderHistoryId,
                VesselId = _vesselId,
                DocumentSubModule = SubModule.RoundsAndOverdue,
                Category = DocumentCategory.RoundAttachments,
                EtxId = "GLAS00000086"
            };
        }
        #endregion

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Rows already built hold their own copy of the delegate, so clearing this field does
            // not change them.
            OnViewWorkOrderClicked = null;
            if (Columns is not null)
            {
                Columns.Cleanup();
                Columns = null;
            }

            // Clear empties the list object itself, so any other holder of the same list sees it
            // emptied as well.
            if (ShipsWorkOrder is not null)
            {
                ShipsWorkOrder.Clear();
                ShipsWorkOrder = null;
            }

            if (_selectedVessel is not null)
            {
                _selectedVessel = null;
            }

            // Both navigation command instances are dropped. Reading their properties again
            // afterwards creates fresh ones.
            if (_viewHseSafetyPrecautionsCommand is not null)
            {
                _viewHseSafetyPrecautionsCommand = null;
            }

            if (_openAttachmentsCommand is not null)
            {
                _openAttachmentsCommand = null;
            }
            // The base cleanup runs last.
            base.Cleanup();
        }

        /// <summary>
        /// These context properties use plain fields. Each set raises PropertyChanged even when the
        /// value is unchanged, and none marks the wrapper dirty.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // This also changes the vessel id used by later lookups and navigation.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                _selectedVessel = value;
                RaisePropertyChanged(() => SelectedVessel);
            }
        }

        public string ScheduleTaskId
        {
            get { return _scheduleTaskId; }
            set
            {
                _scheduleTaskId = value;
                RaisePropertyChanged(() => ScheduleTaskId);
            }
        }

        public string WorkOrderId
        {
            get { return _workOrderId; }
            set
            {
                _workOrderId = value;
                RaisePropertyChanged(() => WorkOrderId);
            }
        }

        public bool IsShipsWorkOrderCreated
        {
            // Returns false without an entity, which keeps the ships work order command disabled.
            get { return Entity != null ? Entity.IsShipsWorkOrderCreated : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsShipsWorkOrderCreated, value))
                    {
                        Entity.IsShipsWorkOrderCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsShipsWorkOrderCreated);
                }
            }
        }

        public string PwhId
        {
            // Returns null without an entity, which also disables the ships work order command and
            // skips the lookup.
            get { return Entity != null ? Entity.PwhId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwhId);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        public string ParentWorkOrderHistoryId
        {
            // This value is the source id for both the HSE navigation and the attachments.
            get { return Entity != null ? Entity.ParentWorkOrderHistoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentWorkOrderHistoryId, value))
                    {
                        Entity.ParentWorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentWorkOrderHistoryId);
                }
            }
        }

        private string _pwoId;

        public string PwoId
        {
            get { return _pwoId; }
            // Uses the inherited Set helper rather than the entity, and makes no
            // AddConditionalIsDirty call.
            set { Set(() => PwoId, ref _pwoId, value); }
        }

        /// <summary>
        /// Both constructors pass through this one; the five-argument constructor chains to it
        /// before storing its context.
        /// </summary>
        public RoundScheduleTaskHistoryResponseViewModel(RoundScheduleTaskHistoryResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
