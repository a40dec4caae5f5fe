/*
 * Backs a dialog in which the actions for a landed component are edited and then handed back, not
 * saved, to the screen that opened it. RefreshAsync copies a LandingFormNavigationParameter into
 * private fields and bindable properties, builds the child ReceiveComponentActionViewModel once,
 * and then loads the vessel header for the vessel id it received. Property changes on the child
 * re-evaluate UpdateCommand, which is enabled while either this view model or the child is dirty.
 * Running it sends the child's entity through the MVVM Light messenger under the parent id and
 * closes the dialog. Cleanup detaches the child's handler and releases both child view models.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ManageAction
{
    /// <summary>
    /// It represents the manage component action dialog view model.
    /// </summary>
    public class ManageComponentActionDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Used as the MVVM Light messenger token in Update, so only recipients registered under
        /// this id receive the edited actions.
        /// </summary>
        private string _parentId;

        private string _vesselId;
        /// <summary>
        /// Actions passed in by the caller; when this is null, InitialiseActions starts the child
        /// view model without an existing entity.
        /// </summary>
        private ReceiveComponentAction _componentActions;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ReceiveComponentActionViewModel _actions;

        private string _componentName;
        private string _componentClassCode;
        private DateTime? _componentWarrantyDate;
        private string _componentModel;
        private string _componentMaker;
        private string _componentPosition;
        private bool _isComponentActive;
        private string _landingFormReferenceNumber;
        private string _landingReason;
        private bool _isViewMode;
        /// <summary>
        /// Both commands are created lazily by their properties and set back to null in Cleanup, so
        /// a later access builds a fresh command.
        /// </summary>
        private RelayCommand _updateCommand;
        private RelayCommand _navigateComponentListingCommand;

        #region Declaration

        /// <summary>
        /// Gets/sets VesselHeaderDetail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            // Set, from MVVM Light, stores the value and raises PropertyChanged only when it
            // differs from the current one; the other properties below follow the same pattern.
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Gets/sets an instance of the <seealso cref="ReceiveComponentActionViewModel"/>.
        /// </summary>
        public ReceiveComponentActionViewModel Actions
        {
            get => _actions;
            set => Set(() => Actions, ref _actions, value);
        }

        /// <summary>
        /// Gets/sets the component name.
        /// </summary>
        public string ComponentName
        {
            get => _componentName;
            set => Set(() => ComponentName, ref _componentName, value);
        }

        /// <summary>
        /// Gets/sets the component class code.
        /// </summary>
        public string ComponentClassCode
        {
            get => _componentClassCode;
            set => Set(() => ComponentClassCode, ref _componentClassCode, value);
        }

        /// <summary>
        /// Gets/sets the component warranty date.
        /// </summary>
        public DateTime? ComponentWarrantyDate
        {
            get => _componentWarrantyDate;
            set => Set(() => ComponentWarrantyDate, ref _componentWarrantyDate, value);
        }

        /// <summary>
        /// Gets/sets the component Model.
        /// </summary>
        public string ComponentModel
        {
            get => _componentModel;
            set => Set(() => ComponentModel, ref _componentModel, value);
        }

        /// <summary>
        /// Gets/sets the compoenent maker.
        /// </summary>
        public string ComponentMaker
        {
            get => _componentMaker;
            set => Set(() => ComponentMaker, ref _componentMaker, value);
        }

        /// <summary>
        /// Gets/sets the Component Position
        /// </summary>
        public string ComponentPosition
        {
            get => _componentPosition;
            set => Set(() => ComponentPosition, ref _componentPosition, value);
        }

        /// <summary>
        /// Gets/sets the IsComponentActive.
        /// </summary>
        public bool IsComponentActive
        {
            get => _isComponentActive;
            set => Set(() => IsComponentActive, ref _isComponentActive, value);
        }

        /// <summary>
        /// Gets/sets the LandingFormReferenceNumber.
        /// </summary>
        public string LandingFormReferenceNumber
        {
            get => _landingFormReferenceNumber;
            set => Set(() => LandingFormReferenceNumber, ref _landingFormReferenceNumber, value);
        }

        /// <summary>
        /// Gets/sets LandingReason.
        /// </summary>
        public string LandingReason
        {
            get => _landingReason;
            set => Set(() => LandingReason, ref _landingReason, value);
        }

        /// <summary>
        /// Gets/sets the IsViewMode
        /// </summary>
        public bool IsViewMode
        {
            get => _isViewMode;
            // Copied from the parameter's IsInViewMode; no method in this class reads it.
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

        /// <summary>
        /// Command that updates it.
        /// </summary>
        public RelayCommand UpdateCommand => _updateCommand ??= new RelayCommand(Update, CanUpdate);

        /// <summary>
        /// Command that navigates Component Listing page.
        /// </summary>
        public RelayCommand NavigateComponentListingCommand => _navigateComponentListingCommand ??= new RelayCommand(NavigateComponentListing);
        #endregion

        /// <summary>
        /// Initialises a new instance of <see cref="ManageComponentActionDialogViewModel"/> class.
        /// </summary>
        public ManageComponentActionDialogViewModel() : base("Manage Action", "Manage Action Dialog")
        {
            // Sample values so the dialog shows content in a designer; none of this runs at run
            // time.
            if (IsInDesignMode)
            {
                Actions = new ReceiveComponentActionViewModel();

                ComponentName = "Main Engine";
                LandingFormReferenceNumber = "O/110/23";
                LandingReason = "Calibration";
            }
        }

        /// <summary>
        /// Refreshes Manage Component Action.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters must be extracted first, because InitialiseActions reads
            // _componentActions and GetVesselHeaderDetail reads _vesselId, and both are filled
            // here.
            ExtractParameters(parameter);
            InitialiseActions();

            await GetVesselHeaderDetail();
        }

        /// <summary>
        /// Raises commands changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Checks the field rather than the property so that raising changes does not create
            // the command before the view has asked for it.
            if (_updateCommand != null)
            {
                _updateCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Extracts navigation parameter.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, leaving every field and property with its
            // previous value.
            if (parameter is LandingFormNavigationParameter)
            {
                var parameters = (LandingFormNavigationParameter)parameter;
                if (parameters != null)
                {
                    _vesselId = parameters.VesselId;
                    _parentId = parameters.ParentId;
                    _componentActions = parameters.ComponentAction;
                    LandingFormReferenceNumber = parameters.LandingFormReferenceNumber;
                    LandingReason = parameters.LandingReason;
                    ComponentClassCode = parameters.ComponentClassCode;
                    ComponentMaker = parameters.ComponentMaker;
                    ComponentModel = parameters.ComponentModel;
                    ComponentName = parameters.ComponentName;
                    ComponentPosition = parameters.ComponentPosition;
                    ComponentWarrantyDate = parameters.ComponentWarrantyDate;
                    IsComponentActive = parameters.IsComponentActive;
                    IsViewMode = parameters.IsInViewMode;
                }
            }
        }

        /// <summary>
        /// Initialises actions.
        /// </summary>
        private void InitialiseActions()
        {
            // The child is built only on the first refresh; later refreshes keep it, with any
            // edits already made in it, and do not subscribe a second handler.
            if (_actions == null)
            {
                if (_componentActions != null)
                {
                    Actions = new ReceiveComponentActionViewModel(_componentActions, NavigationContext);
                }
                else
                {
                    Actions = new ReceiveComponentActionViewModel(NavigationContext);
                }

                // Every property change on the child re-evaluates CanUpdate, which is how edits
                // made in the child enable the update button.
                _actions.PropertyChanged += OnPropertyChanged;
            }
        }

        /// <summary>
        /// Raises on property changes
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Subscribed only to the child's PropertyChanged; the event arguments are ignored, so
            // a change to any child property refreshes command state.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises on IsReceiveSameEquipmentChanged
        /// </summary>
        private void OnIsReceiveSameEquipmentChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Returns true if its able to update else returns false.
        /// </summary>
        private bool CanUpdate()
        {
            // True when this view model has been marked dirty or the child has; for example, a
            // single edited field in the child is enough to enable the command.
            return IsDirty || (_actions != null && _actions.IsDirty);
        }

        /// <summary>
        /// Sends corrective action model.
        /// </summary>
        private void Update()
        {
            // The second argument is the messenger token, so the entity reaches only recipients
            // registered for ReceiveComponentAction with this parent id; the dialog then closes
            // without any service call.
            Messenger.Default.Send<ReceiveComponentAction>(_actions.Entity, _parentId);

            CloseAfterSave();
        }

        /// <summary>
        /// Gets vessel header detail
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused; its vessel id is set on every
            // refresh before RefreshDetail loads it, with the busy counter raised for the
            // duration.
            VesselHeaderDetail ??= new VesselHeaderDetailViewModel(NavigationContext, ID);

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Navigates to the component listing page.
        /// </summary>
        private void NavigateComponentListing()
        {
            // The display text falls back to null when the header has not been created or its
            // VesselDetail has not been loaded.
            var userMenuItem = new UserMenuItem
            {
                Identifier = _vesselId,
                DisplayText = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail?.Name : null,
                UserMenuItemType = UserMenuItemType.ComponentListingPageMarine,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponent(userMenuItem);
        }

        /// <summary>
        /// Cleans up local managed/unmanaged variables
        /// </summary>
        public override void Cleanup()
        {
            // The header and the child are cleaned up and set to null so the dialog keeps no
            // references to them afterwards.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_actions != null)
            {
                // The handler is removed before the child is cleaned up so the released child no
                // longer calls back into this dialog.
                _actions.PropertyChanged -= OnPropertyChanged;
                _actions.Cleanup();
                _actions = null;
            }

            _updateCommand = null;
            _navigateComponentListingCommand = null;
            base.Cleanup();
        }
    }
}
