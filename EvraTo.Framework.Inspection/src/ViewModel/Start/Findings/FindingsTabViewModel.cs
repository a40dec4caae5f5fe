/*
 * Runs the findings tab of one vessel inspection. It loads the inspection's findings from the
 * vessel service, filters them, and loads the actions of the selected finding. Its commands open
 * dialogs to add, view, edit, delete, clear, reopen or link findings, actions, defects,
 * requisitions and attachments. Refresh(parameter) stores the inspection and picks a filter, and
 * the filter change or a direct call runs CallGetInspectionFindingsByInspectionId, which rebuilds
 * Findings and reselects the finding whose id waits in _selectedfindingId. Setting Finding raises
 * PropertyChanged, and the handler runs FindingChanged to load that finding's Actions. After every
 * property change RaiseCommandChanges re-evaluates the can-execute checks, which mostly share
 * AreButtonsAccessible, IsVesselInManagement, the inspection's deleted and closed state and
 * permission lookups.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Menu;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using VesselModuleAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Findings
{
    /// <summary>
    /// Tab view model whose Refresh receives the VesselInspectionItemViewModel chosen elsewhere.
    /// Its state is mostly the pair of selected finding (Finding) and selected action (Action),
    /// plus the loaded Findings and Actions collections that those selections come from.
    /// </summary>
    public sealed class FindingsTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// The refresh action
        /// </summary>
        private Action<string> _refreshAction;

        /// <summary>
        /// The defect list
        /// </summary>
        private List<LinkedDefectWorkOrderDetail> _defectList;

        /// <summary>
        /// The requisition list
        /// </summary>
        private List<LinkedOrderRequisitionDetail> _requisitionList;

        /// <summary>
        /// The inspections start parameters
        /// </summary>
        private InspectionsStartParameters _startParams;

        /// <summary>
        /// The is manage actions selected
        /// </summary>
        private bool _isManageActionsSelected;

        /// <summary>
        /// Indicates if buttons are accessible / visible.
        /// </summary>
        private bool _areButtonsAccessible;
        /// <summary>
        /// Set by SetButtonsAccessibility when the report status is Reviewed. CanAddFinding then
        /// returns false even though AreButtonsAccessible is true, while the other commands stay
        /// usable.
        /// </summary>
        private bool _isReportReviewed;

        /// <summary>
        /// Backing field for AlertMessage. SetButtonsAccessibility fills it with the reason the
        /// findings buttons are limited, or leaves it null when nothing limits them.
        /// </summary>
        private string _alertMessage;

        /// <summary>
        /// Indicated if Add finding button is visible.
        /// </summary>
        private bool _isAddFindingVisible;

        /// <summary>
        /// The trigger refresh
        /// </summary>
        private bool _triggerRefresh;

        /// <summary>
        /// The edited action unique identifier string
        /// </summary>
        private string _editedActionId;

        /// <summary>
        /// The selectedfinding unique identifier string
        /// </summary>
        private string _selectedfindingId;
        
        /// <summary>
        /// Model to hold inspection context parameters.
        /// </summary>
        private VesselInspectionItemViewModel _inspection;

        /// <summary>
        /// Determines Psc buttons visibility.
        /// </summary>
        private bool _isPscVisible;

        /// <summary>
        /// Determines OMV Type.
        /// </summary>
        private bool _isOMVType;

        /// <summary>
        /// The is row details visible
        /// </summary>
        private bool _isRowDetailsVisible;

        /// <summary>
        /// The damage form label
        /// </summary>
        private string _damageFormLabel;

        /// <summary>
        /// The show add tec01
        /// </summary>
        private bool _showAddTec01 = true;

        /// <summary>
        /// Finding model object.
        /// </summary>
        private InspectionFindingLiteViewModel _finding;

        /// <summary>
        /// Inspection findings list to populate grid / Side panel
        /// </summary>
        private SpecialisedObservableCollection<InspectionFindingLiteViewModel> _findings;

        /// <summary>
        /// The finding filters
        /// </summary>
        private Dictionary<int, string> _findingFilters;

        /// <summary>
        /// The selected filter
        /// </summary>
        private KeyValuePair<int, string> _selectedFilter;

        /// <summary>
        /// The finding count
        /// </summary>
        private int _findingCount;

        /// <summary>
        /// The finding source
        /// </summary>
        private SpecialisedObservableCollection<InspectionFindingLite> _findingSource;

        /// <summary>
        /// The selected finding source
        /// </summary>
        private InspectionFindingLite _selectedFindingSource;

        /// <summary>
        /// The Temp action object
        /// </summary>
        private FindingActionLite _action;

        /// <summary>
        /// The is clear
        /// </summary>
        private bool _isClear;

        /// <summary>
        /// All Actions binded to the Grid
        /// </summary>
        private SpecialisedObservableCollection<FindingActionLite> _actions;

        /// <summary>
        /// The action header
        /// </summary>
        private string _actionHeader;

        /// <summary>
        /// The is detail visible
        /// </summary>
        private bool _isDetailVisible;

        /// <summary>
        /// The context menu
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _contextMenu;

        /// <summary>
        /// The is causes section visible
        /// </summary>
        private bool _isCausesSectionVisible;

        /// <summary>
        /// The sub grid width
        /// </summary>
        private double _subGridWidth;

        /// <summary>
        /// The isdelete visible
        /// </summary>
        private bool _isdeleteVisible;

        /// <summary>
        /// The clear action description
        /// </summary>
        private string _clearActionDescription;

        /// <summary>
        /// Backing field for IsVesselInManagement. Most can-execute checks require it to be true,
        /// but the view, link defect and link requisition checks do not read it.
        /// </summary>
        private bool _isVesselInManagement;

        /// <summary>
        /// The inspection type attribute detail
        /// </summary>
        private InspectionTypeDetail _inspectionTypeAttributeDetail;

        /// <summary>
        /// Gets or sets a value indicating whether [are buttons accessible].
        /// </summary>
        /// <value><c>true</c> if [are buttons accessible]; otherwise, <c>false</c>.</value>
        public bool AreButtonsAccessible
        {
            get
            {
                return _areButtonsAccessible;
            }
            set
            {
                // Written by SetButtonsAccessibility from the report status and who may edit the
                // report. Almost every can-execute check requires it, so a false value disables
                // editing across the tab.
                Set(() => AreButtonsAccessible, ref _areButtonsAccessible, value);
            }
        }

        /// <summary>
        /// Text explaining why findings cannot be managed here. It is null when the inspection has
        /// no report template or status.
        /// </summary>
        public string AlertMessage
        {
            get
            {
                return _alertMessage;
            }
            set
            {
                Set(() => AlertMessage, ref _alertMessage, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is add finding visible.
        /// </summary>
        /// <value><c>true</c> if this instance is add finding visible; otherwise, <c>false</c>.</value>
        public bool IsAddFindingVisible
        {
            get { return _isAddFindingVisible; }
            // Passed in through the second constructor; it is not read by any of the can-execute
            // checks.
            set { Set(() => IsAddFindingVisible, ref _isAddFindingVisible, value); }
        }

        /// <summary>
        /// Gets or sets the inspection.
        /// Model to hold inspection context parameters.
        /// </summary>
        /// <value>
        /// The inspection.
        /// </value>
        public VesselInspectionItemViewModel Inspection
        {
            get { return _inspection; }
            // Assigned in Refresh. Most commands read the backing field _inspection and its Entity
            // for vessel, inspection id, type and closed or deleted state.
            set { Set(() => Inspection, ref _inspection, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is PSC visible.
        /// Determines Psc buttons visibility.
        /// </summary>
        /// <value><c>true</c> if this instance is PSC visible; otherwise, <c>false</c>.</value>
        public bool IsPscVisible
        {
            get { return _isPscVisible; }
            // True only for the OCIMFMarineVetting inspection type, as decided in Refresh.
            set { Set(() => IsPscVisible, ref _isPscVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is of OMV type.
        /// </summary>
        /// <value><c>true</c> if this instance is of OMV type; otherwise, <c>false</c>.</value>
        public bool IsOMVType
        {
            get { return _isOMVType; }
            // Refresh sets this true for OCIMFOilMajorsAudit and false for OCIMFMarineVetting. Any
            // other type leaves the previous value in place.
            set { Set(() => IsOMVType, ref _isOMVType, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is row details visible.
        /// Determines Row Detail / findings details buttons visibility.
        /// </summary>
        /// <value><c>true</c> if this instance is row details visible; otherwise, <c>false</c>.</value>
        public bool IsRowDetailsVisible
        {
            get { return _isRowDetailsVisible; }
            set { Set(() => IsRowDetailsVisible, ref _isRowDetailsVisible, value); }
        }

        /// <summary>
        /// Gets or sets the damage form label.
        /// </summary>
        /// <value>
        /// The damage form label.
        /// </value>
        public string DamageFormLabel
        {
            get { return _damageFormLabel; }
            // Assigned directly, without raising a change notification. Both constructors set it
            // from the global DefectFormName setting, with "TEC01" when that setting is blank, and
            // NavigateAddDefect passes it on.
            set
            {
                _damageFormLabel = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show add tec01].
        /// </summary>
        /// <value><c>true</c> if [show add tec01]; otherwise, <c>false</c>.</value>
        public bool ShowAddTec01
        {
            get { return _showAddTec01; }
            // Starts true. FindingChanged sets it false when the selected finding already has a
            // DwoId and true when it has none.
            set { Set(() => ShowAddTec01, ref _showAddTec01, value); }
        }

        /// <summary>
        /// Gets or sets the finding.
        /// </summary>
        /// <value>
        /// The finding.
        /// </value>
        public InspectionFindingLiteViewModel Finding
        {
            get { return _finding; }
            // A change raises PropertyChanged, and FindingsTabViewModel_PropertyChanged then
            // starts FindingChanged, which marks the selection and reloads Actions, FindingSource
            // and ActionHeader.
            set { Set(() => Finding, ref _finding, value); }
        }

        /// <summary>
        /// Gets or sets the findings.
        /// Inspection findings list to populate grid / Side panel
        /// </summary>
        /// <value>
        /// The findings.
        /// </value>
        public SpecialisedObservableCollection<InspectionFindingLiteViewModel> Findings
        {
            get
            {
                return _findings;
            }
            set
            {
                // Replaced wholesale on every reload by CallGetInspectionFindingsByInspectionId
                // and filled with the filtered subset for the current SelectedFilter.
                Set(() => Findings, ref _findings, value);
            }
        }

        /// <summary>
        /// Gets or sets the finding filters.
        /// </summary>
        /// <value>
        /// The finding filters.
        /// </value>
        public Dictionary<int, string> FindingFilters
        {
            get { return _findingFilters; }
            // Filled once in Initialise with keys 0 to 3. These are the keys that the switch in
            // CallGetInspectionFindingsByInspectionId understands.
            set { Set(() => FindingFilters, ref _findingFilters, value); }
        }

        /// <summary>
        /// Gets or sets the selected filter.
        /// </summary>
        /// <value>
        /// The selected filter.
        /// </value>
        public KeyValuePair<int, string> SelectedFilter
        {
            get { return _selectedFilter; }
            // A change reloads the findings through the property-changed handler. Refresh
            // therefore assigns it only when the value differs, and otherwise calls the loader
            // directly, so the list is not fetched twice.
            set { Set(() => SelectedFilter, ref _selectedFilter, value); }
        }

        /// <summary>
        /// Gets or sets the finding count.
        /// </summary>
        /// <value>
        /// The finding count.
        /// </value>
        public int FindingCount
        {
            get
            {
                return _findingCount;
            }
            set
            {
                // Count of the currently displayed, filtered findings. It is not the total held on
                // the server.
                Set(() => FindingCount, ref _findingCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the finding source.
        /// </summary>
        /// <value>
        /// The finding source.
        /// </value>
        public SpecialisedObservableCollection<InspectionFindingLite> FindingSource
        {
            get
            {
                return _findingSource;
            }
            set
            {
                // Holds a single-element collection with the selected finding's entity, built by
                // FindingChanged.
                Set(() => FindingSource, ref _findingSource, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected finding source.
        /// </summary>
        /// <value>
        /// The selected finding source.
        /// </value>
        public InspectionFindingLite SelectedFindingSource
        {
            get
            {
                return _selectedFindingSource;
            }
            set
            {
                // Changing this to a non-null value makes the property-changed handler reset
                // Action to null.
                Set(() => SelectedFindingSource, ref _selectedFindingSource, value);
            }
        }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public FindingActionLite Action
        {
            get
            {
                return _action;
            }
            set
            {
                // The selected action. A change makes the handler copy its IsClear byte into
                // IsClear, and the edit, clear and delete action commands work on this object.
                Set(() => Action, ref _action, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is clear.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is clear; otherwise, <c>false</c>.
        /// </value>
        public bool IsClear
        {
            get
            {
                return _isClear;
            }
            set
            {
                // Mirrors the selected action's IsClear byte: 0 gives false and any non-zero value
                // gives true. ClearFindingAction uses it to choose between the clear and unclear
                // confirmation texts.
                Set(() => IsClear, ref _isClear, value);
            }
        }

        /// <summary>
        /// Gets or sets the actions.
        /// </summary>
        /// <value>
        /// The actions.
        /// </value>
        public SpecialisedObservableCollection<FindingActionLite> Actions
        {
            get { return _actions; }
            // Replaced by CallGetFindingActionsByFindingId. It stays null when the service returns
            // null.
            set { Set(() => this.Actions, ref _actions, value); }
        }

        /// <summary>
        /// Gets or sets the action header.
        /// </summary>
        /// <value>
        /// The action header.
        /// </value>
        public string ActionHeader
        {
            get
            {
                return _actionHeader;
            }
            set
            {
                // Built in FindingChanged from the finding's vessel reference number and the count
                // of loaded actions.
                Set(() => ActionHeader, ref _actionHeader, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is detail visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is detail visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsDetailVisible
        {
            get { return _isDetailVisible; }
            set { Set(() => IsDetailVisible, ref _isDetailVisible, value); }
        }

        /// <summary>
        /// Gets or sets the context menu.
        /// </summary>
        /// <value>
        /// The context menu.
        /// </value>
        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => this.ContextMenu, ref _contextMenu, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is causes section visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is causes section visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsCausesSectionVisible
        {
            get { return _isCausesSectionVisible; }
            // True only for the OCIMFMarineVetting inspection type, as decided in Refresh.
            set { Set(() => IsCausesSectionVisible, ref _isCausesSectionVisible, value); }
        }

        /// <summary>
        /// Gets or sets the width of the sub grid.
        /// </summary>
        /// <value>
        /// The width of the sub grid.
        /// </value>
        public double SubGridWidth
        {
            get { return _subGridWidth; }
            set { Set(() => SubGridWidth, ref _subGridWidth, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is delete visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is delete visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeleteVisible
        {
            get { return _isdeleteVisible; }
            // Written as a side effect of CanDeleteFinding. Visibility ignores the cleared date,
            // but the delete itself does not.
            set { Set(() => IsDeleteVisible, ref _isdeleteVisible, value); }
        }

        /// <summary>
        /// Gets or sets the clear action description.
        /// </summary>
        /// <value>
        /// The clear action description.
        /// </value>
        public string ClearActionDescription
        {
            get
            {
                return _clearActionDescription;
            }
            set
            {
                // Set to a fixed text on each Refresh. ClearAction shows the same text when the
                // required causes are missing.
                Set(() => ClearActionDescription, ref _clearActionDescription, value);
            }
        }

        public bool IsVesselInManagement
        {
            get
            {
                return _isVesselInManagement;
            }
            set
            {
                // Never assigned in this class. Most can-execute checks read it, so it must be set
                // to true from outside before editing works.
                Set(() => IsVesselInManagement, ref _isVesselInManagement, value);
            }
        }

        public InspectionTypeDetail InspectionTypeAttributeDetail
        {
            get
            {
                return _inspectionTypeAttributeDetail;
            }
            set
            {
                // Loaded by GetInspectionTypeDetail at the end of each Refresh. It keeps its
                // previous value when the inspection has no type id.
                Set(() => InspectionTypeAttributeDetail, ref _inspectionTypeAttributeDetail, value);
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<InspectionFindingsDefectDetail> _viewDefectDetailsCommand;
        public RelayCommand<InspectionFindingsDefectDetail> ViewDefectDetailsCommand
        {
            get
            {
                // The view passes the defect row as the command parameter. There is no can-execute
                // check, so the command is always enabled.
                return _viewDefectDetailsCommand ?? (_viewDefectDetailsCommand = new RelayCommand<InspectionFindingsDefectDetail>(ViewDefectDetails));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<InspectionFindingsDefectDetail> _navigateRequisitionCommand;
        public RelayCommand<InspectionFindingsDefectDetail> NavigateRequisitionCommand
        {
            get
            {
                return _navigateRequisitionCommand ?? (_navigateRequisitionCommand = new RelayCommand<InspectionFindingsDefectDetail>(NavigateRequisition));
            }
        }

        private RelayCommand _addFindingCommand;
        public RelayCommand AddFindingCommand
        {
            get
            {
                // Every command below is created on first access and cached, and
                // RaiseCommandChanges re-queries each can-execute function after property changes.
                return _addFindingCommand ?? (_addFindingCommand = new RelayCommand(AddFinding, CanAddFinding));
            }
        }

        private RelayCommand _viewFindingCommand;
        public RelayCommand ViewFindingCommand
        {
            get
            {
                return _viewFindingCommand ?? (_viewFindingCommand = new RelayCommand(ViewFinding, CanViewFinding));
            }
        }

        private RelayCommand _editFindingCommand;
        public RelayCommand EditFindingCommand
        {
            get
            {
                return _editFindingCommand ?? (_editFindingCommand = new RelayCommand(EditFinding, CanEditFinding));
            }
        }

        private RelayCommand _attachWorkOrderCommand;
        public RelayCommand AttachWorkOrderCommand
        {
            get
            {
                return _attachWorkOrderCommand ?? (_attachWorkOrderCommand = new RelayCommand(AttachWorkOrder, CanAttachWorkOrder));
            }
        }

        private RelayCommand _deleteFindingCommand;
        public RelayCommand DeleteFindingCommand
        {
            get
            {
                return _deleteFindingCommand ?? (_deleteFindingCommand = new RelayCommand(DeleteFinding, CanDeleteFinding));
            }
        }

        private RelayCommand _addActionCommand;
        public RelayCommand AddActionCommand
        {
            get
            {
                return _addActionCommand ?? (_addActionCommand = new RelayCommand(AddAction, CanAddAction));
            }
        }

        private RelayCommand _editActionCommand;
        public RelayCommand EditActionCommand
        {
            get
            {
                return _editActionCommand ?? (_editActionCommand = new RelayCommand(EditAction, CanEditAction));
            }
        }

        private RelayCommand _clearActionCommand;
        public RelayCommand ClearActionCommand
        {
            get
            {
                // The task from ClearAction is stored in a local and never awaited. The command
                // returns at ClearAction's first await, and any later exception stays on that
                // task.
                return _clearActionCommand ?? (_clearActionCommand = new RelayCommand(() => { var task = ClearAction(); }, CanClearAction));
            }
        }

        private RelayCommand _deleteActionCommand;
        public RelayCommand DeleteActionCommand
        {
            get
            {
                return _deleteActionCommand ?? (_deleteActionCommand = new RelayCommand(DeleteAction, CanDeleteAction));
            }
        }

        private RelayCommand _addDefectCommand;
        public RelayCommand AddDefectCommand
        {
            get
            {
                return _addDefectCommand ?? (_addDefectCommand = new RelayCommand(AddDefect, CanAddDefect));
            }
        }

        private RelayCommand _editDefectCommand;
        public RelayCommand EditDefectCommand
        {
            get
            {
                return _editDefectCommand ?? (_editDefectCommand = new RelayCommand(EditDefect, CanEditDefect));
            }
        }

        private RelayCommand _attachRequisitionCommand;
        public RelayCommand AttachRequisitionCommand
        {
            get
            {
                return _attachRequisitionCommand ?? (_attachRequisitionCommand = new RelayCommand(AttachRequisition, CanAttachRequisition));
            }
        }

        private RelayCommand _selectionChangedCommand;
        public RelayCommand SelectionChangedCommand
        {
            get
            {
                // Bound without a can-execute check. The handler does nothing.
                return _selectionChangedCommand ?? (_selectionChangedCommand = new RelayCommand(SelectionChanged));
            }
        }

        private RelayCommand _editSelectedCommand;
        public RelayCommand EditSelectedCommand
        {
            get
            {
                return _editSelectedCommand ?? (_editSelectedCommand = new RelayCommand(EditSelected, CanEditSelected));
            }
        }

        /// <summary>
        /// The navigate manage actions command
        /// </summary>
        private RelayCommand _navigateManageActionsCommand;

        /// <summary>
        /// Gets the navigate manage actions command.
        /// </summary>
        /// <value>
        /// The navigate manage actions command.
        /// </value>
        public RelayCommand NavigateManageActionsCommand
        {
            get
            {
                // Gated by CanNavigateManageActions, unlike ManageActionsCommand below, which
                // takes its finding from the view and has no can-execute function.
                return _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(NavigateManageActions, CanNavigateManageActions));
            }
        }

        private RelayCommand<InspectionFindingLiteViewModel> _manageActionsCommand;
        public RelayCommand<InspectionFindingLiteViewModel> ManageActionsCommand
        {
            get
            {
                return _manageActionsCommand ?? (_manageActionsCommand = new RelayCommand<InspectionFindingLiteViewModel>(ManageActions));
            }
        }

        private RelayCommand _reopenFindingCommand;
        public RelayCommand ReopenFindingCommand
        {
            get
            {
                return _reopenFindingCommand ?? (_reopenFindingCommand = new RelayCommand(ReopenFinding, CanReopenFinding));
            }
        }

        private RelayCommand<InspectionFindingLiteViewModel> _openAttachmentCommand;
        public RelayCommand<InspectionFindingLiteViewModel> OpenAttachmentCommand
        {
            get
            {
                // Takes the finding row from the view and has no can-execute check, so attachments
                // can be opened for any finding, cleared or not.
                return _openAttachmentCommand ?? (_openAttachmentCommand = new RelayCommand<InspectionFindingLiteViewModel>(OpenAttachment));
            }
        }

        private RelayCommand _linkDefectCommand;
        public RelayCommand LinkDefectCommand
        {
            get
            {
                return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect, CanLinkDefect));
            }
        }

        private RelayCommand _linkRequisitionCommand;
        public RelayCommand LinkRequisitionCommand
        {
            get
            {
                return _linkRequisitionCommand ?? (_linkRequisitionCommand = new RelayCommand(LinkRequisition, CanLinkRequisition));
            }
        }
        /// <summary>
        /// Passes "FINDINGS" and false to the base tab. The Messenger registrations below use this
        /// tab's ID as the token, so they receive only replies addressed to this instance, except
        /// for the "NewDefectAdded" token.
        /// </summary>
        public FindingsTabViewModel(INavigationContext context)
            : base(context, "FINDINGS", false)
        {
            IsDetailVisible = true;
            ContextMenu = new SpecialisedObservableCollection<MenuItem>();
            // Reply from the component selection opened by AttachWorkOrder; it continues into the
            // unplanned work order screen.
            Messenger.Default.Register<SearchJobMapComponentResponseViewModel>(this, ID, NavigateUnplannedWorkOrder);
            // Reply from the system area tree opened by AddDefect; it continues into the
            // add-defect form for the selected finding.
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            // Receives the id of a newly created defect and stores it on the selected finding
            // through DefectAdded. The task is not awaited.
            Messenger.Default.Register<string>(this, "NewDefectAdded", x => { var task = DefectAdded(x); });
            // Any bool sent on this tab's ID is re-broadcast on the shared refresh-tabs token.
            Messenger.Default.Register<bool>(this, ID, RefreshTabs);
            // Lets every property change on this instance drive reloads and re-evaluate command
            // states.
            this.PropertyChanged += FindingsTabViewModel_PropertyChanged;
            // Each time the navigation context is activated again, the findings are reloaded.
            context.Activated += context_Activated;
            // Uses the globally configured defect form name when one is set; otherwise it falls
            // back to "TEC01".
            DamageFormLabel = (VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)) ? VMService.ModuleService.GlobalSettings.DefectFormName : @"TEC01";
        }

        /// <summary>
        /// Runs the first constructor first, so the registrations are in place before the
        /// add-finding flag, the refresh callback and the button accessibility are set.
        /// </summary>
        public FindingsTabViewModel(INavigationContext context, Action<string> refreshAction, bool isAddFindingVisible, EvraTo.Contracts.DtoClasses.Inspection inspectionSummary)
            : this(context)
        {
            IsAddFindingVisible = isAddFindingVisible;
            _refreshAction = refreshAction;
            DamageFormLabel = (VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)) ? VMService.ModuleService.GlobalSettings.DefectFormName : @"TEC01";
            // Must run after the base constructor, because it reads IsVesselView and raises the
            // command changes.
            SetButtonsAccessibility(inspectionSummary);
        }

        /// <summary>
        /// Designer-only constructor. Outside design mode it leaves all state empty.
        /// </summary>
        public FindingsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
                IsPscVisible = true;
                ContextMenu = new SpecialisedObservableCollection<MenuItem>();
                // Feeds an empty inspection to Refresh so the designer has something to render.
                Refresh(new VesselInspectionItemViewModel(new VesselInspectionMenuItem(), NavigationContext));
            }
        }

        /// <summary>
        /// Set Buttons Accessibility for current Vessel Inspection
        /// </summary>
        /// <param name="inspection">The object.</param>
        private void SetButtonsAccessibility(EvraTo.Contracts.DtoClasses.Inspection inspection)
        {
            // Starts from a locked state so that each branch below sets the flags completely.
            AreButtonsAccessible = false;
            _isReportReviewed = false;
            AlertMessage = null;

            // Limits apply only when the inspection has both a template id and a report status.
            // Otherwise, including for a null inspection, the buttons are fully accessible with no
            // alert.
            if (inspection != null && !string.IsNullOrWhiteSpace(inspection.TplId) && !string.IsNullOrWhiteSpace(inspection.IalIdReportStatus))
            {
                // A reviewed report leaves the buttons accessible, but no new findings can be
                // added, as the alert text says.
                if (inspection.IalIdReportStatus == EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Reviewed))
                {
                    AreButtonsAccessible = true;
                    _isReportReviewed = true;
                    AlertMessage = @"As the review is complete no new findings can be added.";
                }
                else
                {
                    // Accessible only when the report owner matches the current side. For example,
                    // "V" with a vessel view gives true and "O" with a vessel view gives false.
                    // Any value other than "V" or "O" gives false.
                    AreButtonsAccessible = (inspection.VstReportEditableBy == "V" && IsVesselView) || (inspection.VstReportEditableBy == "O" && !IsVesselView);
                    // Any owner value other than "V" produces the office wording.
                    AlertMessage = "Currently findings can only be managed by " + (inspection.VstReportEditableBy == "V" ? @"vessel." : @"office.") + " You can add findings against section from report tab.";
                }
            }
            else
            {
                AreButtonsAccessible = true;
            }

            // The can-execute checks depend on the flags just set, so the bound buttons are
            // refreshed here.
            RaiseCommandChanges();
        }

        private void RefreshTabs(bool obj)
        {
            // The received value is ignored, and true is always sent on the shared
            // "RefreshTabsToken" so other tabs can react.
            Messenger.Default.Send(true, "RefreshTabsToken");
        }

        private void context_Activated(object sender, EventArgs eventArgs)
        {
            // Reloads without awaiting. The returned task is discarded.
            RefreshOnActivated();
        }

        private void FindingsTabViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            switch (eventArgs.PropertyName)
            {
                case @"Finding":
                    // The task is not awaited, so the action loading in FindingChanged finishes
                    // after this handler returns.
                    var result = FindingChanged();
                    break;
                case @"SelectedFindingSource":
                    // Picking a finding source row drops any selected action, so action commands
                    // go disabled until an action is chosen again.
                    if (SelectedFindingSource != null)
                        Action = null;
                    break;
                case @"Action":
                    if (Action != null)
                    {
                        // Converts the byte flag: 0 becomes false and any non-zero value becomes
                        // true.
                        IsClear = Convert.ToBoolean(_action.IsClear);
                    }
                    else
                    {
                        IsClear = false;
                    }
                    break;

                case @"SelectedFilter":
                    // Each filter change reloads the findings from the service rather than
                    // filtering the list in memory.
                    CallGetInspectionFindingsByInspectionId();
                    break;
                default:
                    break;
            }

            // Runs for every property change, including ones not listed above, so command states
            // track every change.
            RaiseCommandChanges();
        }

        private bool CanLinkDefect()
        {
            // Needs a selected finding and the same permission key as the add and edit defect
            // checks. It does not read AreButtonsAccessible or IsVesselInManagement.
            return Finding != null && VMService.ModuleService.GetSecurityKey(@"Inspection", @"FD070605-7744-443C-BCDE-F066877C7BD4").Permission;
        }

        private void LinkDefect()
        {
            var result = LinkDefectAsync();
        }

        /// <summary>
        /// Loads the defects already linked to the selected finding first. If one or more exist, it
        /// shows an information message and stops; otherwise it opens the link dialog. A finding
        /// therefore gets at most one defect through this path.
        /// </summary>
        private async Task LinkDefectAsync()
        {
            await GetDefectList();
            if (_defectList != null && _defectList.Count > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, Messages.SingleDefectLinkOnly);
            }
            else
            {
                VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDialogParameters(true, VesselModuleAssociationTable.TecDefects01, VesselModuleAssociationType.DefectToInspectionFindings));
            }
        }

        private bool CanLinkRequisition()
        {
            return Finding != null && VMService.ModuleService.GetSecurityKey(@"Inspection", @"64C3191C-97C4-4D6C-BF8F-7C07A7FBF849").Permission;
        }

        private void LinkRequisition()
        {
            LinkingRequisition();
        }

        /// <summary>
        /// Unlike defects, there is no limit here. The requisitions already linked are loaded only
        /// so their order ids can be passed to the dialog as "LinkedRequisition".
        /// </summary>
        private async void LinkingRequisition()
        {
            await GetRequisitionList();
            // Opens the link dialog with the requisition table and the requisition-to-finding
            // association type.
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetDialogParameters(false, VesselModuleAssociationTable.RegOrders01, VesselModuleAssociationType.ReqToInspectionFindings));
        }

        /// <summary>
        /// Builds the argument dictionary shared by both link dialogs. For a defect with two linked
        /// defects, "DefectIds" holds both ids. When none are linked, the value is null rather than
        /// an empty list. "IsSingleSelect" is always true.
        /// </summary>
        private Dictionary<string, object> GetDialogParameters(bool isDefect, VesselModuleAssociationTable relatedTable, VesselModuleAssociationType associationType)
        {
            var parameters = new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"VesselId", Parameter?.VesselId},
                {"VesselName", Parameter?.VesselName},
                {"IsFinalSave", true},
                { "IsSingleSelect", true },
                {"VesModuleAssociation", GetVesModuleAssociationDetail(relatedTable, associationType)}
            };
            if (isDefect)
            {
                // Reads _defectList as filled by the GetDefectList call that ran just before.
                parameters.Add("DefectIds", _defectList == null || !_defectList.Any()
                     ? null
                     : _defectList.Select(defect => defect.DefectId).ToList());
            }
            else
            {
                parameters.Add("LinkedRequisition", _requisitionList == null || !_requisitionList.Any()
                     ? null
                     : _requisitionList.Select(order => order.OrderId).ToList());
            }

            return parameters;
        }

        /// <summary>
        /// Describes the association with the selected finding's DefId as the source. It returns
        /// null when there is no tab parameter or no finding.
        /// </summary>
        private EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail GetVesModuleAssociationDetail(VesselModuleAssociationTable relatedTable, VesselModuleAssociationType associationType)
        {
            return Parameter != null && _finding != null
                ? new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail
                {
                    SourceId = _finding.DefId,
                    SourceName =
                        EnumsHelper.GetKeyValue(VesselModuleAssociationTable
                            .TecDefectWorkOrderFindings01),
                    RelatedTo = EnumsHelper.GetKeyValue(relatedTable),
                    AssociationTypeId = EnumsHelper.GetKeyValue(associationType),
                    VesId = Parameter.VesselId
                }
                : null;
        }

        /// <summary>
        /// Refreshes side list.
        /// </summary>
        private void RefreshSideList()
        {
            // Runs only when a refresh callback was supplied through the second constructor and
            // the inspection has an id. Even then, it broadcasts the inspection id instead of
            // reloading findings here.
            if (_refreshAction != null && Inspection != null && Inspection.Entity != null && !string.IsNullOrEmpty(Inspection.Entity.InspectionId))
            {
                // Clear Defect Entered flag
                if (Finding != null && Finding.IsDirty)
                {
                    Finding.ClearIsDirty();
                }

                // Resets the flag that ClearFinding or ClearFindingAction set, so the next reload
                // fetches the list normally.
                _triggerRefresh = false;
                RefreshInspectionListing();
            }
        }

        /// <summary>
        /// When Finding becomes null, only the selection marks are removed; Actions and
        /// FindingSource keep their old contents.
        /// </summary>
        private async Task FindingChanged()
        {
            if (Findings != null)
            {
                foreach (var f in Findings)
                {
                    // Clears every row's selection mark first, so only the new Finding stays
                    // marked.
                    f.IsSelected = false;
                }
            }

            if (Finding != null)
            {
                // A finding that already has a DwoId has a defect attached, so the add-defect
                // button is hidden.
                if (!string.IsNullOrEmpty(Finding.DwoId))
                {
                    ShowAddTec01 = false;
                }
                else
                {
                    ShowAddTec01 = true;
                }
                Finding.IsSelected = true;
                // Awaited before the header is built, so the count in the header reflects the
                // freshly loaded actions.
                await CallGetFindingActionsByFindingId();
                FindingSource = new SpecialisedObservableCollection<InspectionFindingLite>(new List<InspectionFindingLite> { Finding.Entity });
                SelectedFindingSource = FindingSource.FirstOrDefault();
                var actions = Actions == null ? 0 : Actions.Count;
                // For example, a reference number "R1" with 2 actions gives "Actions for R1 (2)".
                // A blank reference number gives the plain "Finding Actions".
                ActionHeader = !string.IsNullOrWhiteSpace(Finding.VesselReferenceNo)
                    ? string.Format(@"Actions for {0} ({1})", Finding.VesselReferenceNo, actions) : string.Format(@"Finding Actions");
            }
        }

        private void SelectionChanged()
        {

        }
        
        private void AddFinding()
        {
            // Remembers the currently selected finding id, so the reload after the dialog
            // reselects it.
            if (_inspection != null && _inspection.Entity != null)
            {
                if (Finding != null)
                {
                    _selectedfindingId = Finding.DefId;
                }

                // The new finding takes its vessel and issue date from the inspection.
                // AddMonths(1) keeps the day number, or uses the last day of a shorter month, for
                // the due date.
                var findingLite = new InspectionFindingLite()
                {
                    InspectionId = _inspection.Entity.InspectionId,
                    VesselId = _inspection.Entity.VesselId,
                    VesselName = _inspection.Entity.VesselName,
                    DateIssued = _inspection.Entity.InspectionDate,
                    DateDue = _inspection.Entity.InspectionDate.AddMonths(1)
                };

                // Reference numbers of the loaded findings are handed to the dialog, as an empty
                // list when no findings are loaded.
                var str = Findings == null
                    ? new List<string>()
                    : Findings.Select(x => x.InspectionReferenceNo).ToList();
                // The second argument is true only for the OCIMFMarineVetting type. The final
                // false distinguishes this add call from the read-only view call.
                var findingsDialogParameters = new FindingsDialogParameters(findingLite, _inspection.Entity.InspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.OCIMFMarineVetting),
                     _inspection.Entity.InspectionTypeName, str, _inspection.Entity.InspectionTypeId, _inspection?.Entity != null && _inspection.Entity.IsRootAndDirectClauseMandatory, false);

                VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsView(NavigationContext, findingsDialogParameters);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, @"Failed to open Dialog window, parameters missing.");
            }
        }

        private void ViewDefectDetails(Contracts.Custom.Inspections.InspectionFindingsDefectDetail selectedDefect)
        {
            // Closes whichever finding's callout is open before leaving for the defect screen.
            if (Findings != null && Findings.Any(x => x.IsVCalloutOpen))
            {
                Findings.FirstOrDefault(x => x.IsVCalloutOpen).IsVCalloutOpen = false;
            }
            // Opens the defect in the defect manager with this tab's ID as the parent. The form
            // name falls back to "Technical Defect" when no global name is set.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(
                   NavigationContext,
                   ID,
                   null,
                   null,
                   _inspection.Entity.VesselId,
                   null,
                   selectedDefect.DefectId,
                   VMService.ModuleService.GlobalSettings != null &&
                    !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)
                    ? VMService.ModuleService.GlobalSettings.DefectFormName
                    : @"Technical Defect",
                   null,
                   false, true, null, null, false, false, false);
        }

        private void NavigateRequisition(Contracts.Custom.Inspections.InspectionFindingsDefectDetail selectedDefect)
        {
            // Closes the open callout first, as ViewDefectDetails does.
            if (Findings != null && Findings.Any(x => x.IsVCalloutOpen))
            {
                Findings.FirstOrDefault(x => x.IsVCalloutOpen).IsVCalloutOpen = false;
            }
            if (selectedDefect != null)
            {
                // Builds a minimal work basket entry from the defect's id, priority and account
                // code, and passes the inspection's vessel.
                VMService.ModuleNavigationService.DefectManager.NavigateRequisition(NavigationContext, new DefectWorkBasketResponse
                {
                    DwoId = selectedDefect.DefectId,
                    Priority = selectedDefect.Priority,
                    AccountCode = selectedDefect.AccCode
                }, Inspection.Entity.VesselId);
            }
        }

        /// <summary>
        /// Determines Whether Add Finding can be Executed.
        /// </summary>
        /// <returns>
        /// He return value.
        /// </returns>
        private bool CanAddFinding()
        {
            // Blocked for deleted or closed inspections, for reviewed reports and without the
            // permission. The single & still evaluates AreButtonsAccessible after the permission
            // lookup.
            return _inspection != null && !_inspection.IsDeleted &&
                          !_inspection.Entity.DateClosed.HasValue && VMService.ModuleService.GetSecurityKey(@"Inspection", @"211CB626-8D18-4702-8E2F-0A5986392398").Permission
                          & AreButtonsAccessible && !_isReportReviewed && IsVesselInManagement;
        }

        private void EditFinding()
        {
            // Shares the dialog with AddFinding and ViewFinding. Here the selected finding's own
            // entity is passed, and the read-only argument is left at its default.
            if (_inspection != null && _inspection.Entity != null)
            {
                if (Finding != null)
                {
                    _selectedfindingId = Finding.DefId;
                }
                var str = Findings.Select(x => x.InspectionReferenceNo).ToList();
                var findingsDialogParameters = new FindingsDialogParameters(_finding.Entity, _inspection.Entity.InspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.OCIMFMarineVetting),
                     _inspection.Entity.InspectionTypeName, str, _inspection.Entity.InspectionTypeId,
                     _inspection?.Entity != null && _inspection.Entity.IsRootAndDirectClauseMandatory);

                VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsView(NavigationContext, findingsDialogParameters);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, @"Failed to open Dialog window, parameters missing.");
            }
        }

        private bool CanEditFinding()
        {
            // A cleared finding cannot be edited; it has to be reopened through ReopenFinding
            // first.
            return _finding != null && !_finding.DateCleared.HasValue &&
                         !_inspection.IsDeleted && !_inspection.Entity.DateClosed.HasValue && VMService.ModuleService.GetSecurityKey(@"Inspection", @"59E86A3F-BA46-409F-8500-6D8608AA427C").Permission
                         && AreButtonsAccessible && IsVesselInManagement;
        }

        /// <summary>
        /// Determines Whether Manage Actions can be Navigated.
        /// </summary>
        /// <returns>
        /// He return value.
        /// </returns>
        private bool CanNavigateManageActions()
        {
            // Unlike the other action checks, this one does no permission lookup.
            return _finding != null &&
                          !_inspection.IsDeleted && !_inspection.Entity.DateClosed.HasValue && AreButtonsAccessible && IsVesselInManagement;
        }

        /// <summary>
        /// Navigates the manage actions.
        /// </summary>
        private void NavigateManageActions()
        {
            ManageActions(_finding);
        }

        /// <summary>
        /// Manages the actions.
        /// </summary>
        /// <param name="finding">The finding.</param>
        private void ManageActions(InspectionFindingLiteViewModel finding)
        {
            // Hands the dialog the inspection and finding ids together with the closed, deleted
            // and cleared states, and the finding entity as the shared object.
            var param = new InspectionNavigationParameter()
            {
                VesselId = _inspection.Entity.VesselId,
                ParentId = ID,
                InspectionId = _inspection.Entity.InspectionId,
                FindingId = finding.DefId,
                VesselName = _inspection.Entity.VesselName,
                InspectionClosedDate = _inspection.Entity.DateClosed,
                IsInspectionDeleted = _inspection.Entity.IsDeleted,
                FindingClearedDate = finding.DateCleared,
                SharedObject = finding.Entity
            };
            VMService.ModuleNavigationService.Inspection.NavigateManageActionDialog(NavigationContext, param);
        }

        private bool CanViewFinding()
        {
            // Needs only a selection, so viewing stays possible when editing is blocked by a
            // cleared finding, a closed inspection or missing rights.
            return _finding != null;
        }

        private void ViewFinding()
        {
            if (_inspection != null && _inspection.Entity != null)
            {
                if (Finding != null)
                {
                    _selectedfindingId = Finding.DefId;
                }
                var str = Findings.Select(x => x.InspectionReferenceNo).ToList();
                // The final true passes the read-only argument to the shared dialog, unlike
                // EditFinding.
                var findingsDialogParameters = new FindingsDialogParameters(_finding.Entity, _inspection.Entity.InspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.OCIMFMarineVetting),
                     _inspection.Entity.InspectionTypeName, str, _inspection.Entity.InspectionTypeId,
                     _inspection?.Entity != null && _inspection.Entity.IsRootAndDirectClauseMandatory, true);

                VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsView(NavigationContext, findingsDialogParameters);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, @"Failed to open Dialog window, parameters missing.");
            }
        }

        private void AttachWorkOrder()
        {
            if (_finding != null)
            {
                // Passes this tab's ID as the parent. The constructor listens on that ID for the
                // chosen component, which NavigateUnplannedWorkOrder receives.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSelectComponent(NavigationContext, _finding.VesselId, _finding.VesselName, ID, EnumsHelper.GetKeyValue(VesselModules.SWO), false);
            }
        }

        private bool CanAttachWorkOrder()
        {
            // Also needs vessel id and name on the finding, because AttachWorkOrder passes them to
            // the component selection.
            return _finding != null && _inspection != null && !_inspection.IsDeleted && _finding.VesselId != null && _finding.VesselName != null
                && !_finding.DateCleared.HasValue && AreButtonsAccessible && IsVesselInManagement;
        }

        public void DeleteFinding()
        {
            // Deleting runs in three steps: this confirmation, then a server check in
            // ValidateCanDeleteFindingAsync, then the delete in DeleteFindingDetail.
            VMService.DialogService.Confirm(@"Are you sure you want to delete the selected finding?", result =>
            {
                if (result == true)
                {
                    var task = ValidateCanDeleteFindingAsync();
                }
            });
        }

        /// <summary>
        /// Deletes the selected finding, reloads the list and then notifies the inspection listing.
        /// </summary>
        private async Task DeleteFindingDetail()
        {
            if (_finding == null)
                return;
            if (Finding != null)
            {
                _selectedfindingId = Finding.DefId;
            }
            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                // The finding's id is remembered before this call; after the reload that id no
                // longer matches, so Finding ends up null.
                var response = await VMService.DataService.VesselServiceCoreAPI.DeleteInspectionFinding(_finding.Entity, token);

                if (response != null && response.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, @"Finding deleted successfully.");
                    await CallGetInspectionFindingsByInspectionId();
                    if (_action != null)
                    {
                        // Drops the selected action directly through the field, so no change
                        // notification is raised.
                        _action = null;
                    }
                    RaiseCommandChanges();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, @"Finding failed to delete.");
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing on cancel
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after success, failure or cancellation alike, so the inspection listing is
            // always told to refresh.
            RefreshInspectionListing();
        }

        private async Task ValidateCanDeleteFindingAsync()
        {
            if (_finding == null)
                return;
            if (Finding != null)
            {
                _selectedfindingId = Finding.DefId;
            }
            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                // Asks the server whether the remembered finding id may be deleted. When it may
                // not, nothing is shown and nothing is deleted.
                bool isValid = await VMService.DataService.VesselServiceCoreAPI.ValidateCanDeleteFinding(_selectedfindingId, token);
                if (isValid)
                {
                    // The delete is started without awaiting. The busy marker here is removed in
                    // finally while DeleteFindingDetail adds its own.
                    var task = DeleteFindingDetail();
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing on cancel
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Re-queries every command's can-execute function so bound buttons update. The guarded
        /// entries skip commands that the view has not created yet.
        /// </summary>
        private void RaiseCommandChanges()
        {
            AddFindingCommand.RaiseCanExecuteChanged();
            AddActionCommand.RaiseCanExecuteChanged();
            EditActionCommand.RaiseCanExecuteChanged();
            ClearActionCommand.RaiseCanExecuteChanged();
            DeleteFindingCommand.RaiseCanExecuteChanged();
            DeleteActionCommand.RaiseCanExecuteChanged();
            EditFindingCommand.RaiseCanExecuteChanged();
            EditDefectCommand.RaiseCanExecuteChanged();
            AttachRequisitionCommand.RaiseCanExecuteChanged();
            AttachWorkOrderCommand.RaiseCanExecuteChanged();
            NavigateManageActionsCommand.RaiseCanExecuteChanged();
            ManageActionsCommand.RaiseCanExecuteChanged();
            if (_viewFindingCommand != null)
            {
                ViewFindingCommand.RaiseCanExecuteChanged();
            }

            if (_reopenFindingCommand != null)
            {
                ReopenFindingCommand.RaiseCanExecuteChanged();
            }

            if (_openAttachmentCommand != null)
            {
                OpenAttachmentCommand.RaiseCanExecuteChanged();
            }

            if (AddDefectCommand != null)
            {
                AddDefectCommand.RaiseCanExecuteChanged();
            }

            if (_linkDefectCommand != null)
            {
                _linkDefectCommand.RaiseCanExecuteChanged();
            }

            if (_linkRequisitionCommand != null)
            {
                _linkRequisitionCommand.RaiseCanExecuteChanged();
            }
        }

        public bool CanDeleteFinding()
        {
            // Side effect: updates IsDeleteVisible on every evaluation. The returned value
            // additionally needs an uncleared finding, so a cleared finding shows the delete
            // button but disabled.
            IsDeleteVisible = _finding != null && _finding.Entity != null &&
                _inspection != null && !_inspection.IsDeleted &&
                 VMService.ModuleService.GetSecurityKey(@"Inspection", @"FC792529-9310-43B2-80CE-8E79E36E37DA").Permission &&
                 !string.IsNullOrEmpty(_finding.Entity.DefId) &&
                 !_inspection.Entity.DateClosed.HasValue && AreButtonsAccessible && IsVesselInManagement;
            return IsDeleteVisible && (_finding.DateCleared == null);
        }

        /// <summary>
        /// Adds the action.
        /// </summary>
        private void AddAction()
        {
            // Builds a blank action bound to the selected finding. ActionEdited runs after the
            // dialog saves, reloads the actions and may auto-clear the finding.
            if (_finding == null)
                return;

            if (Finding != null)
            {
                _selectedfindingId = Finding.DefId;
            }
            var action = new FindingActionLite
            {
                VesselId = _finding.VesselId,
                VesselName = _finding.VesselName,
                InspectionId = _finding.InspectionId,
                FindingId = _finding.DefId
            };
            var parameters = new ActionsDialogParameters(() => { var task = ActionEdited(); }, action,
            _inspection?.Entity != null && _inspection.Entity.IsRootAndDirectClauseMandatory);

            VMService.ModuleNavigationService.Inspection.NavigateToAddEditActionsView(NavigationContext, parameters);
        }

        private bool CanAddAction()
        {
            // New actions are allowed only on uncleared findings of an open, undeleted inspection.
            return _finding != null && AreButtonsAccessible && !_finding.DateCleared.HasValue && _inspection != null
                         && !_inspection.IsDeleted && !_inspection.Entity.DateClosed.HasValue && VMService.ModuleService.GetSecurityKey(@"Inspection", @"E72CFCE9-EEE6-4DEF-95C4-0B80E5EBF5AD").Permission
                         && IsVesselInManagement;
        }

        private void EditAction()
        {
            if (Finding != null)
            {
                _selectedfindingId = Finding.DefId;
            }
            // Passes the selected action object itself, so changes made in the dialog apply to
            // this instance.
            var parameters = new ActionsDialogParameters(() => { var task = ActionEdited(); }, _action,
            _inspection?.Entity != null && _inspection.Entity.IsRootAndDirectClauseMandatory);

            VMService.ModuleNavigationService.Inspection.NavigateToAddEditActionsView(NavigationContext, parameters);
        }

        private bool CanEditAction()
        {
            // An action with IsClear of 1 is not editable; it has to be uncleared through the
            // clear command first.
            return _action != null && AreButtonsAccessible && _finding != null && _action.IsClear != 1 && _inspection != null
                         && !_inspection.IsDeleted && !_inspection.Entity.DateClosed.HasValue && VMService.ModuleService.GetSecurityKey(@"Inspection", @"32D33941-290E-4F07-916D-1526F03C1139").Permission
                         && IsVesselInManagement;
        }

        /// <summary>
        /// Handler of the "Yes" button in the clear-all dialog. Every loaded action is marked
        /// cleared locally before anything is saved.
        /// </summary>
        public void ClearAllActions()
        {
            foreach (var action in Actions)
            {
                action.IsClear = 1;
            }
            var task = ClearAllFindingActionsAndRefresh();
        }

        /// <summary>
        /// Saves the finding first; since all actions are now cleared, ClearFinding stamps
        /// DateCleared. Then it saves every other action, and finally saves and reloads the
        /// selected one through CallFindingActionSave.
        /// </summary>
        private async Task ClearAllFindingActionsAndRefresh()
        {
            await ClearFinding();
            CancellationToken token = default(CancellationToken);
            try
            {
                foreach (var action in Actions.Where(x => x != _action).ToList())
                {
                    var result = await VMService.DataService.VesselServiceCoreAPI.SaveFindingAction(action, token);
                    // A save reporting no affected rows aborts the loop with an exception. The
                    // actions saved so far stay saved.
                    if (result == null || result.RecordsAffected == 0)
                    {
                        throw new Exception(@"Save Action operation failed.");
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing on cancel
            }
            await CallFindingActionSave();
        }

        /// <summary>
        /// Handler of the "No" button and of the single-action confirmation. It flips the selected
        /// action, then starts the finding and action save without awaiting it.
        /// </summary>
        public void ClearUnlcearSingleAction()
        {
            ClearUnlcearSingleAction(Action);
            ClearFindingAndRefresh();
        }

        /// <summary>
        /// Flips the byte flag: 0 becomes 1, and 1 or any other non-zero value becomes 0.
        /// </summary>
        public void ClearUnlcearSingleAction(FindingActionLite action)
        {
            var isclear = Convert.ToBoolean(action.IsClear);
            action.IsClear = Convert.ToByte(!isclear);
        }

        /// <summary>
        /// Clears the finding and refresh.
        /// </summary>
        private async Task ClearFindingAndRefresh()
        {
            await ClearFinding();
            await CallFindingActionSave();
        }

        /// <summary>
        /// Clears the action.
        /// </summary>
        private async Task ClearAction()
        {
            if (_inspection != null && _inspection.Entity != null && _inspection.Entity.IsRootAndDirectClauseMandatory && Action != null && !string.IsNullOrWhiteSpace(Action.FindingId) && Action.IsClear == 0)
            {
                bool response = false;

                // Releases the old cancellation token so that an earlier pending request does not
                // share this one.
                ReleaseCurrentCancelationToken();
                var cancellationToken = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.CheckRootAndDirectCauseExistsForFinding(Action.FindingId, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                // If the call was cancelled, response stays false, so the alert shows and nothing
                // is cleared.
                if (!response)
                {
                    VMService.DialogService.Alert(@"This finding cannot be cleared without adding at least one Direct & Root Cause.");
                    return;
                }
            }

            await ClearFindingAction();
        }

        private async Task ClearFindingAction()
        {
            try
            {
                if (Finding == null || Actions == null)
                {
                    return;
                }
                // For a finding that is already cleared, the next findings reload takes the
                // broadcast path in RefreshSideList instead of refetching.
                if (Finding.DateCleared.HasValue)
                {
                    _triggerRefresh = true;
                }
                // Clearing the most recent action by ActionDate, when there is more than one,
                // offers to clear the whole finding. For example, clearing the newest of 3 opens
                // the Yes/No dialog, while clearing an older one only asks for confirmation.
                if (Action.IsClear == 0 && Actions.Count > 1 && Action.DacId == Actions.OrderByDescending(x => x.ActionDate).Select(x => x.DacId).First())
                {
                    VMService.DialogService.Custom(new DialogParametersExtended(@"Confirm Clear All", @"Do you want the full Finding to be cleared?", @"InspectionGeometry",
                            new ButtonCommand(@"Yes", ClearAllActions),
                            new ButtonCommand(@"No", ClearUnlcearSingleAction)));
                }
                else
                {
                    // The wording follows IsClear, so the same command both clears and unclears
                    // the selected action.
                    VMService.DialogService.Confirm(IsClear ? @"Are you sure you want to unclear the action?" : @"Are you sure you want to clear the action?",
                        result =>
                        {
                            if (result == true)
                            {
                                ClearUnlcearSingleAction();
                            }
                        });
                }
            }
            catch (Exception ex)
            {
                // Logs the failure and rethrows, so the exception reaches the discarded task of
                // the command.
                VMService.LoggerService.Error(string.Format(@"An error occurred calling SaveFindingAction"), ex.Message, ex);
                throw ex;
            }
        }

        public void DeleteAction()
        {
            VMService.DialogService.Confirm(@"Are you sure you want to delete the action?", result =>
            {
                if (result == true)
                {
                    // The task is not awaited. DeleteActionDetail reports its own result.
                    var task = DeleteActionDetail();
                }
            });
        }

        /// <summary>
        /// On success, ActionEdited reloads the actions. If every remaining action is cleared, it
        /// also clears the finding. For example, deleting the only uncleared action of three leaves
        /// two cleared ones, so the finding becomes cleared.
        /// </summary>
        private async Task DeleteActionDetail()
        {
            if (_action == null)
                return;

            CancellationToken token = GetCurrentCancellationToken();

            try
            {
                var response = await VMService.DataService.VesselServiceCoreAPI.DeleteFindingAction(_action, token);

                if (response != null && response.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, @"Action deleted successfully.");
                    await ActionEdited();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, @"Action failed to delete.");
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing on cancel
            }
        }

        public bool CanDeleteAction()
        {
            // Uses the same permission key as the finding delete. It needs a saved action
            // (non-empty DacId) that is not cleared.
            return _action != null && AreButtonsAccessible && _inspection != null
                && !_inspection.IsDeleted && VMService.ModuleService.GetSecurityKey(@"Inspection", @"FC792529-9310-43B2-80CE-8E79E36E37DA").Permission
                 && !string.IsNullOrEmpty(_action.DacId) && _action.IsClear != 1 && IsVesselInManagement;
        }

        private async Task ClearFinding()
        {
            // At least one action, and none with IsClear of 0, marks the finding cleared now;
            // otherwise its cleared date is reset to null. For example, with no actions at all the
            // date becomes null.
            if (Actions.Count > 0 && !Actions.Where(x => x.IsClear == Convert.ToByte(false)).Any())
            {
                // Makes the next findings reload broadcast to the inspection listing instead of
                // refetching here.
                _triggerRefresh = true;
                Finding.DateCleared = DateTime.Now;
            }
            else
            {
                Finding.DateCleared = default(DateTime?);
            }

            // Persists the new cleared state before any action save that follows.
            await CallInspectionFindingSave();
        }

        private bool CanClearAction()
        {
            // Does not look at the action's current IsClear, so the same command stays enabled for
            // unclearing.
            return _action != null && _inspection != null
                         && !_inspection.IsDeleted && _finding != null && VMService.ModuleService.GetSecurityKey(@"Inspection", @"4A710EC0-DACF-4F9B-A3E0-A6A85801830B").Permission
                         && AreButtonsAccessible && IsVesselInManagement;
        }

        private bool CanAddDefect()
        {
            // Available only while the finding has no DwoId. CanEditDefect requires the opposite,
            // so at most one of the two is enabled.
            return _finding != null && _inspection != null
                         && !_inspection.IsDeleted && !_finding.DateCleared.HasValue && string.IsNullOrWhiteSpace(_finding.DwoId) && VMService.ModuleService.GetSecurityKey(@"Inspection", @"FD070605-7744-443C-BCDE-F066877C7BD4").Permission
                         && AreButtonsAccessible && IsVesselInManagement;
        }

        private void AddDefect()
        {
            // Opens the system area tree with this tab's ID as the parent. The constructor's
            // dictionary registration on that ID passes the user's choice to NavigateAddDefect.
            var param = new Dictionary<string, object>
            {
                { "VesselId", _finding.VesselId },
                { "VesselName", _finding.VesselName },
                { "ChangeSystemArea", false },
                { "ComponentSelectionMandatory", false },
                { "ParentId", ID },
                { "SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.TEC) }
            };

            VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, param);
        }

        private bool CanEditDefect()
        {
            return _finding != null && AreButtonsAccessible && _inspection != null
                         && !_inspection.IsDeleted && !_finding.DateCleared.HasValue && !string.IsNullOrWhiteSpace(_finding.DwoId) && VMService.ModuleService.GetSecurityKey(@"Inspection", @"FD070605-7744-443C-BCDE-F066877C7BD4").Permission
                         && IsVesselInManagement;
        }

        private void EditDefect()
        {
        }

        private void AttachRequisition()
        {
            // Opens requisition creation with an empty preview; nothing from the finding is passed
            // along.
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateCreateRequisition(new OrderPreview());
        }

        private bool CanAttachRequisition()
        {
            return _finding != null && _inspection != null
                         && !_inspection.IsDeleted && !_finding.DateCleared.HasValue && AreButtonsAccessible && IsVesselInManagement;
        }

        private void EditSelected()
        {
            // Edits the selected action when that is allowed, otherwise the finding. The finding
            // branch runs only when no action is selected.
            if (CanEditAction())
            {
                EditAction();
                // Remembers the edited action id, then drops the selection through the field
                // without a change notification, so the dialog keeps its own reference.
                _editedActionId = _action.DacId;
                _action = null;
            }
            else if (CanEditFinding() && _action == null)
            {
                EditFinding();
            }
        }

        private bool CanEditSelected()
        {
            // Checks only the shared gating; EditSelected re-checks the specific action or finding
            // rules itself.
            return AreButtonsAccessible && _inspection != null && !_inspection.IsDeleted && IsVesselInManagement;
        }

        private void RefreshOnActivated()
        {
            // Also used as the attachment dialog's save callback. The task is discarded.
            var result = CallGetInspectionFindingsByInspectionId();
        }

        /// <summary>
        /// Calls the get inspection findings by inspection identifier.
        /// </summary>
        private async Task CallGetInspectionFindingsByInspectionId()
        {
            if (_inspection == null || _inspection.Entity == null)
            {
                return;
            }

            if (Findings != null && Findings.IsDirty)
            {
                Findings.ClearIsDirty();
            }

            if (Finding != null && Finding.IsDirty)
            {
                Finding.ClearIsDirty();
            }

            if (Finding != null)
            {
                // Keeps the current selection's id so it survives the reload below.
                _selectedfindingId = Finding.DefId;
            }

            if (_triggerRefresh)
            {
                _triggerRefresh = false;
                RefreshSideList();
            }
            else
            {
                // Setting Finding to null runs FindingChanged through the handler, which only
                // removes the selection marks.
                Finding = null;
                Findings = null;
                // Any filter other than "All findings" drops the remembered id. Reselection
                // therefore happens only with key 0, where the full list is shown anyway.
                if (SelectedFilter.Key != 0)
                {
                    _selectedfindingId = null;
                }

                CancellationToken token = default(CancellationToken);
                try
                {
                    List<InspectionFindingLite> result = null;
                    if (_inspection != null && _inspection.Entity != null && !string.IsNullOrWhiteSpace(_inspection.Entity.InspectionId))
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingsByInspectionId(_inspection.Entity.InspectionId, token);
                    }

                    if (result != null)
                    {
                        // Wraps each result in a view model carrying the inspection's
                        // root-and-direct-cause flag, ordered by Order.
                        var findings = new SpecialisedObservableCollection<InspectionFindingLiteViewModel>(result
                            .Select(x => new InspectionFindingLiteViewModel(NavigationContext, x, _inspection.Entity.IsRootAndDirectClauseMandatory)).OrderBy(x => x.Order));
                        if (findings != null)
                        {
                            if (!string.IsNullOrWhiteSpace(_selectedfindingId))
                            {
                                Findings = findings;
                                // If the remembered id is not in the list, Finding stays null.
                                Finding = Findings.Where(x => x.DefId == _selectedfindingId).FirstOrDefault();
                                _selectedfindingId = null;
                                // A pending manage-actions request from Refresh opens the dialog
                                // once for the reselected finding.
                                if (_isManageActionsSelected)
                                {
                                    _isManageActionsSelected = false;
                                    NavigateManageActions();
                                }
                            }
                            else
                            {
                                switch (SelectedFilter.Key)
                                {
                                    case 0:
                                        Findings = findings;
                                        break;

                                    case 1:
                                        // Key 1 keeps cleared findings. Key 2 keeps uncleared
                                        // findings with a due date. Key 3 keeps uncleared findings
                                        // due before today. For example, an uncleared finding due
                                        // yesterday appears under both 2 and 3.
                                        Findings = new SpecialisedObservableCollection<InspectionFindingLiteViewModel>(findings.Where(x => x.DateCleared != null));
                                        break;

                                    case 2:
                                        Findings = new SpecialisedObservableCollection<InspectionFindingLiteViewModel>(findings.Where(x => x.DateDue.HasValue && x.DateCleared == null));
                                        break;

                                    case 3:
                                        Findings = new SpecialisedObservableCollection<InspectionFindingLiteViewModel>(findings.Where(x => x.DateDue != null && x.DateDue < DateTime.Today && x.DateCleared == null));
                                        break;
                                }
                            }
                            FindingCount = Findings.Count;
                        }
                    }
                    else
                    {
                        // A missing inspection id or a null service result shows an empty list
                        // with a count of 0.
                        Findings = new SpecialisedObservableCollection<InspectionFindingLiteViewModel>();
                        FindingCount = Findings.Count;
                    }
                }
                catch (OperationCanceledException)
                {
                    // Do nothing on cancel
                }
            }
        }

        /// <summary>
        /// Actions the edited.
        /// </summary>
        /// <returns></returns>
        private async Task ActionEdited()
        {
            await CallGetFindingActionsByFindingId();
            if (_finding != null && !_finding.DateCleared.HasValue && Actions != null && Actions.Count > 0
                && Actions.Count == Actions.Where(x => x.IsClear == 1).Count())
            {
                await ClearFinding();
                // ClearFinding has just set _triggerRefresh, so this call broadcasts to the
                // inspection listing rather than refetching.
                await CallGetInspectionFindingsByInspectionId();
            }
        }

        /// <summary>
        /// Calls the get finding actions by finding identifier.
        /// </summary>
        private async Task CallGetFindingActionsByFindingId()
        {
            if (Finding == null)
            {
                return;
            }
            // Remembers the selected action's id so the same action is reselected after the
            // reload.
            var selectedActionId = string.Empty;
            if (Action != null)
            {
                selectedActionId = Action.DacId;
            }

            // Clearing Action through the property also resets IsClear through the handler.
            Action = null;
            Actions = null;

            CancellationToken token = default(CancellationToken);
            try
            {
                List<FindingActionLite> result = await VMService.DataService.VesselServiceCoreAPI.GetFindingActionsByFindingId(Finding.DefId, token);
                if (result != null)
                {
                    Actions = new SpecialisedObservableCollection<FindingActionLite>(result);
                    if (Actions != null && !string.IsNullOrWhiteSpace(selectedActionId))
                    {
                        // Stays null when the remembered action no longer exists.
                        Action = Actions.Where(x => x.DacId == selectedActionId).FirstOrDefault();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing on cancel
            }
        }

        /// <summary>
        /// Fetches one action by id and returns null when the call is cancelled.
        /// </summary>
        private async Task<FindingActionLite> CallGetFindingActionByActionId(string actionId)
        {
            CancellationToken token = default(CancellationToken);
            try
            {
                FindingActionLite result = await VMService.DataService.VesselServiceCoreAPI.GetFindingActionById(actionId, token);
                return result;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Saves the selected action. A result of null or zero affected rows throws. On success it
        /// reloads actions, then findings.
        /// </summary>
        private async Task CallFindingActionSave()
        {
            CancellationToken token = default(CancellationToken);
            try
            {
                var result = await VMService.DataService.VesselServiceCoreAPI.SaveFindingAction(_action, token);

                if (result == null || result.RecordsAffected == 0)
                {
                    throw new Exception(@"Save Action operation failed.");
                }

                await CallGetFindingActionsByFindingId();
                await CallGetInspectionFindingsByInspectionId();
            }
            catch (OperationCanceledException)
            {
                // Do nothing on cancel
            }
        }

        private async Task CallInspectionFindingSave()
        {
            CancellationToken token = default(CancellationToken);
            try
            {
                // Saves the selected finding, including DateCleared and DwoId changes. A result
                // whose OperationSuccess is not true throws.
                var result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionFinding(_finding.Entity, token);

                if (result.OperationSuccess != true)
                {
                    throw new Exception(@"Save Finding operation failed.");
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Navigates the unplanned work order.
        /// </summary>
        /// <param name="selectedComponent">The selected component.</param>
        private void NavigateUnplannedWorkOrder(SearchJobMapComponentResponseViewModel selectedComponent)
        {
            // Opens a new unplanned work order in add mode (no work order id, ViewSWO false) for
            // the component chosen in the selection opened by AttachWorkOrder.
            var parameter = new Dictionary<string, object>
            {
                { "VesselId", _finding.VesselId },
                { "ComponentId", selectedComponent.ComponentId },
                { "CategoryId", selectedComponent.SystemAreaId },
                { "AddSWO", true },
                { "ViewSWO", false },
                { "WorkOrderId", null },
                { "VesselName", _finding.VesselName },
                { "ComponentListKey", null }
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameter);
        }

        /// <summary>
        /// Navigates the add defect.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            // Expects the tree reply to carry both "ComponentTreeResponse" and
            // "ComponentSelectionMandatory".
            if (parameter != null)
            {
                var componentTreeValues = parameter["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                var componentSelectionMandatory = (bool)parameter["ComponentSelectionMandatory"];
                // Navigates only when the inspection has a vessel, a component was chosen and a
                // finding is selected.
                if (_inspection != null && !string.IsNullOrWhiteSpace(_inspection.Entity.VesselId) && componentTreeValues != null && _finding != null)
                {
                    // Passes the finding's description, rank, risk category, dates and DefId, with
                    // this tab's ID as the parent. The form name is DamageFormLabel.
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(
                   NavigationContext,
                   componentTreeValues.CategoryId,
                   componentTreeValues.ComponentId,
                   _inspection.Entity.VesselId,
                   _inspection.Entity.VesselName,
                   null,
                   DamageFormLabel,
                   componentTreeValues.ParentComponentId,
                   componentSelectionMandatory,
                   _finding.Description, _finding.Rank, _finding.RankId, _finding.RiskAssessmentCategoryId, _finding.DateIssued, _finding.DateDue, _finding.DefId, ID, null);
                }
            }
        }

        private async Task DefectAdded(string parameter)
        {
            if (!string.IsNullOrWhiteSpace(parameter) && _finding != null)
            {
                // Storing the new defect id in DwoId and saving switches the finding from "add
                // defect" to "edit defect" in the can-execute checks.
                _finding.DwoId = parameter;
                await CallInspectionFindingSave();
            }
        }

        private void RefreshInspectionListing()
        {
            // Broadcasts the inspection id on "RefreshSelectedInspection" so other views can
            // refresh that inspection.
            Messenger.Default.Send(_inspection.Entity.InspectionId, "RefreshSelectedInspection");
        }

        private bool CanReopenFinding()
        {
            // Only cleared findings can be reopened, the mirror image of CanEditFinding.
            return _finding != null && _finding.DateCleared.HasValue &&
                          !_inspection.IsDeleted && VMService.ModuleService.GetSecurityKey(@"Inspection", @"2F94CCFC-83D6-4899-BED4-E33723AA5D8C").Permission
                          && AreButtonsAccessible && IsVesselInManagement;
        }

        private void ReopenFinding()
        {
            var result = ReopenfindingAsync();
        }

        private async Task ReopenfindingAsync()
        {
            if (_finding == null)
                return;
            if (Finding != null)
            {
                _selectedfindingId = Finding.DefId;
            }
            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                // Asks the service to reopen the finding. On success the list reloads, and the
                // remembered id reselects the same finding.
                var response = await VMService.DataService.VesselServiceCoreAPI.ReopenFindingAction(_finding.Entity, token);

                if (response != null && response.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, @"Finding reopened successfully.");
                    await CallGetInspectionFindingsByInspectionId();
                    RaiseCommandChanges();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, @"Finding failed to reopen.");
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing on cancel
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs whatever the outcome, so the inspection listing always refreshes.
            RefreshInspectionListing();
        }

        public override void Initialise()
        {
            _startParams = null;
            // Reads the start parameters of the current view only when they are
            // InspectionsStartParameters; otherwise they stay null.
            _startParams = NavigationContext != null && NavigationContext.CurrentView != null
                && NavigationContext.CurrentView.Parameter != null && NavigationContext.CurrentView.Parameter is InspectionsStartParameters
                ? (InspectionsStartParameters)NavigationContext.CurrentView.Parameter
                : null;
            string selectedTab = _startParams != null ? _startParams.SelectedTab : @"";
            // When the start parameters name this tab, the add-finding command is run straight
            // away.
            if (selectedTab == Title)
            {
                AddFindingCommand.Execute(null);
            }
            // Keys must match the cases in CallGetInspectionFindingsByInspectionId: 0 all, 1
            // cleared, 2 outstanding, 3 overdue.
            FindingFilters = new Dictionary<int, string>()
            {
                { 0, "All findings" },
                { 1, "Cleared" },
                { 2, "Outstanding" },
                { 3, "Overdue" },
            };
            if (_startParams != null)
            {
                // A selected id from the start parameters is reselected by the first findings
                // load.
                _selectedfindingId = _startParams.SelectedId;
            }
            base.Initialise();
        }

        /// <summary>
        /// Called with each newly chosen inspection. A null parameter empties the findings and
        /// actions and resets the count.
        /// </summary>
        public override async void Refresh(VesselInspectionItemViewModel parameter)
        {
            if (parameter == null)
            {
                FindingCount = 0;
                Findings = null;
                Actions = null;
                return;
            }

            if (!string.IsNullOrWhiteSpace(parameter.SelectedFindingId))
            {
                // Moves the requested selection into the field and clears it on the parameter, so
                // it applies to one load only.
                _selectedfindingId = parameter.SelectedFindingId;
                parameter.SelectedFindingId = null;
            }

            if (parameter.IsManageActionsSelected)
            {
                // Same one-shot handover: the manage-actions dialog opens once, after the reload
                // reselects the finding.
                _isManageActionsSelected = parameter.IsManageActionsSelected;
                parameter.IsManageActionsSelected = false;
            }

            Inspection = parameter;
            // Clearing Finding and Action drops the previous inspection's selection before the new
            // list loads.
            Finding = null;
            Action = null;
            if (_inspection != null && !string.IsNullOrWhiteSpace(_inspection.Entity.VesselName))
            {
                if (_inspection.Entity.InspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.OCIMFMarineVetting))
                {
                    IsPscVisible = true;
                    IsOMVType = false;
                    IsCausesSectionVisible = true;
                }
                else if (_inspection.Entity.InspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.OCIMFOilMajorsAudit))
                {
                    IsPscVisible = false;
                    IsOMVType = true;
                    IsCausesSectionVisible = false;
                }
                else
                {
                    IsPscVisible = false;
                    IsCausesSectionVisible = false;
                }
            }

            // A start filter is used only when it is one of the known keys. Note that _startParams
            // stays set, so the filter is reapplied on every Refresh.
            if (_startParams != null && _startParams.SelectedFindingFilter != null && FindingFilters.Any(x => x.Key == _startParams.SelectedFindingFilter))
            {
                var startFilter = FindingFilters.FirstOrDefault(x => x.Key == _startParams.SelectedFindingFilter);
                // Assigning a different filter reloads through the property-changed handler; an
                // unchanged filter needs the direct call, so the list loads exactly once.
                if (!SelectedFilter.Equals(startFilter))
                    SelectedFilter = startFilter;
                else
                    await CallGetInspectionFindingsByInspectionId();
            }
            else
            {
                // Needs FindingFilters to be filled, which Initialise does.
                if (SelectedFilter.Value != FindingFilters.First().Value)
                    SelectedFilter = FindingFilters.First();
                else
                    await CallGetInspectionFindingsByInspectionId();
            }

            // Loaded after the findings, so InspectionTypeAttributeDetail reflects the new
            // inspection's type.
            await GetInspectionTypeDetail();

            ClearActionDescription = @"This finding cannot be cleared without adding at least one Direct & Root Cause.";
            base.Refresh(parameter);
        }

        private void OpenAttachment(InspectionFindingLiteViewModel finding)
        {
            // The attachment dialog is tied to the finding's DefId. After a save, the findings
            // list is reloaded.
            var parameters = new ViewDocumentsParameters(NavigationContext)
            {
                AttachmentsParameters = GetAttachmentParameters(finding.DefId, finding.VesselId, finding.DateCleared),
                ParentId = ID,
                SourceId = finding.DefId,
                TemplateViewModel = new InspectionFindingsAttachmentViewModel(NavigationContext, finding),
                OnSaveAction = RefreshOnActivated
            };
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameters);
        }

        private AttachmentParameters GetAttachmentParameters(string sourceId, string vesselId, System.DateTime? dateCleared)
        {
            // The captured cleared date decides deletability: attachments can be deleted only
            // while the finding is uncleared.
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.Inspections,
                VesselId = vesselId,
                Category = DocumentCategory.Inspections,
                SourceId = sourceId,
                CanDeleteFunc = o => dateCleared == null,
                EtxId = @"GLAS00000192"
            };
        }

        private async Task GetDefectList()
        {
            AddIsBusy();
            // Cancels any earlier pending request before creating a fresh token for this one.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            LinkedModuleDetailRequest request = GetLinkedModuleDetailRequest(VesselModuleAssociationTable.TecDefects01, VesselModuleAssociationType.DefectToInspectionFindings);

            // Clear the list when its not null
            _defectList?.Clear();

            try
            {
                if (request != null)
                {
                    _defectList = await VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetRequisitionList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            LinkedModuleDetailRequest request = GetLinkedModuleDetailRequest(VesselModuleAssociationTable.RegOrders01, VesselModuleAssociationType.ReqToInspectionFindings);

            // Clear the list when its not null
            _requisitionList?.Clear();

            try
            {
                if (request != null)
                {
                    _requisitionList = await VMService.DataService.PurchasingDataserviceAPI.GetLinkedOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private LinkedModuleDetailRequest GetLinkedModuleDetailRequest(VesselModuleAssociationTable relatedTo, VesselModuleAssociationType associationType)
        {
            // Returns null unless there is a tab parameter with a vessel id and a selected finding
            // with a DefId. The finding is the source side of the link, marked with IsSource true.
            if (Parameter != null && _finding != null && !string.IsNullOrWhiteSpace(_finding.DefId) && !string.IsNullOrWhiteSpace(Parameter.VesselId))
            {
                return new LinkedModuleDetailRequest
                {
                    AssociationTypeId = EnumsHelper.GetKeyValue(associationType),
                    RelatedToName = EnumsHelper.GetKeyValue(relatedTo),
                    SourceId = _finding.DefId,
                    SourceName =
                        EnumsHelper.GetKeyValue(
                            VesselModuleAssociationTable.TecDefectWorkOrderFindings01),
                    VesselId = Parameter.VesselId,
                    IsSource = true
                };
            }
            return null;
        }

        private async Task GetInspectionTypeDetail()
        {
            AddIsBusy();
            // Uses a default token, so this lookup is never cancelled by the tab's token handling.
            CancellationToken token = default(CancellationToken);

            try
            {
                // Skipped when the inspection has no type id, which leaves the previous detail in
                // place.
                if (_inspection != null && _inspection.Entity != null && !string.IsNullOrWhiteSpace(_inspection.Entity.InspectionTypeId))
                {
                    InspectionTypeAttributeDetail = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeAttributes(_inspection.Entity.InspectionTypeId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            // Removes the ID-token registrations so replies meant for this tab no longer reach a
            // cleaned-up instance.
            Messenger.Default.Unregister<SearchJobMapComponentResponseViewModel>(this, ID, NavigateUnplannedWorkOrder);
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Unregister<string>(this, "NewDefectAdded", x => { var task = DefectAdded(x); });

            if (NavigationContext != null)
            {
                NavigationContext.Activated -= context_Activated;
            }

            // Detached before the properties below are nulled, so clearing Findings and
            // ContextMenu does not start reloads or command updates.
            PropertyChanged -= FindingsTabViewModel_PropertyChanged;

            if (_refreshAction != null)
            {
                _refreshAction = null;
            }
            if (_selectedFindingSource != null)
            {
                _selectedFindingSource = null;
            }
            if (_action != null)
            {
                _action = null;
            }
            if (_inspection != null)
            {
                // Cleans up the inspection view model received through Refresh before dropping the
                // reference.
                _inspection.Cleanup();
                _inspection = null;
            }
            if (_finding != null)
            {
                _finding.Cleanup();
                _finding = null;
            }
            if (Findings != null)
            {
                Findings.Cleanup();
                Findings = null;
            }
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_findingSource != null)
            {
                _findingSource.Cleanup();
                _findingSource = null;
            }
            if (ContextMenu != null)
            {
                ContextMenu.Cleanup();
                ContextMenu = null;
            }

            if (InspectionTypeAttributeDetail != null)
            {
                InspectionTypeAttributeDetail = null;
            }
            // Dropping the cached commands means any later access to their properties builds fresh
            // command instances.
            _addFindingCommand = null;
            _editFindingCommand = null;
            _attachWorkOrderCommand = null;
            _addActionCommand = null;
            _editActionCommand = null;
            _clearActionCommand = null;
            _addDefectCommand = null;
            _editDefectCommand = null;
            _attachRequisitionCommand = null;
            _selectionChangedCommand = null;
            _editSelectedCommand = null;
            _viewFindingCommand = null;
            _manageActionsCommand = null;
            _reopenFindingCommand = null;
            _openAttachmentCommand = null;
            if (_linkDefectCommand != null)
            {
                _linkDefectCommand = null;
            }
            if (_linkRequisitionCommand != null)
            {
                _linkRequisitionCommand = null;
            }

            // Empties the cached link lists before releasing them.
            if (_defectList != null)
            {
                _defectList.Clear();
                _defectList = null;
            }

            if (_requisitionList != null)
            {
                _requisitionList.Clear();
                _requisitionList = null;
            }
        }
    }
}
