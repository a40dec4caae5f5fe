/*
 * Loads a vessel's e-permit hierarchy into a checkable list and, on proceed, either opens the
 * detail page for creating one e-permit or returns the ticked parent ids to the caller's callback.
 * RefreshAsync reads the navigation parameter, fetches the list under a fresh cancellation token,
 * then re-ticks previously chosen types, and this order matters because the fetch needs the vessel
 * id and pre-selection needs the loaded list. Each list item reports tick changes to
 * OnSelectedTypeChanged, which in single-select mode disables the other items and re-evaluates
 * whether ProceedToAddCommand can run.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit
{
    /// <summary>
    /// ViewModel class to add vessel e-permit.
    /// </summary>
    public class AddVesselEPermitViewModel : BaseNavigationViewModel
    {
        #region Datamembers

        /// <summary>
        /// Callback used in map mode; it receives the EpmParentId of every ticked item.
        /// </summary>
        private Action<List<string>> _onSaveAction;
        private string _vesselId;
        /// <summary>
        /// Not used here beyond being passed on to the detail page in create mode.
        /// </summary>
        private Action<Common.Model.Marine.VesselEPermit.LinkedEPermitDetails> _addLinkedEPermitItemAction;
        /// <summary>
        /// When false, ticking one item disables all unticked items, so only one can be chosen.
        /// </summary>
        private bool _isMultiSelectEnabled;
        /// <summary>
        /// Parent ids that were chosen earlier; they are matched against each item's EpmParentId
        /// once the list has loaded.
        /// </summary>
        private List<string> _selectedPermitTypes;
        /// <summary>
        /// Copied into the hierarchy request as FetchPermitAuthority.
        /// </summary>
        private bool _fetchPermitAuthority;
        private SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel> _vesselEPermits;
        private bool _isInViewMode;
        private bool _isCreateEPermit;
        /// <summary>
        /// Both commands are created lazily on first access and set back to null in Cleanup.
        /// </summary>
        private RelayCommand _proceedToAddCommand;
        private RelayCommand<VesselEPermitHierarchyResponseViewModel> _selectTypeCommand;

        #endregion Datamembers

        #region Properties

        /// <summary>
        /// Gets or sets the vessel e-permits.
        /// </summary>
        public SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel> VesselEPermits
        {
            get { return _vesselEPermits; }
            set { Set(() => VesselEPermits, ref _vesselEPermits, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is view mode.
        /// </summary>
        /// <value>
        /// true if this instance is view mode; otherwise, false.
        /// </value>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        /// <summary>
        ///   <para>Gets and sets the IsCreateEPermit.</para>
        /// </summary>
        /// <value>
        ///   <para>The IsCreateEPermit.</para>
        /// </value>
        public bool IsCreateEPermit
        {
            get { return _isCreateEPermit; }
            set { Set(() => IsCreateEPermit, ref _isCreateEPermit, value); }
        }
        #endregion Properties

        #region Commands

        /// <summary>
        /// Gets the proceed to add command.
        /// </summary>
        public RelayCommand ProceedToAddCommand => _proceedToAddCommand ?? (_proceedToAddCommand = new RelayCommand(ProceedToAdd, CanProceedToAdd));

        /// <summary>
        /// Gets the select type command.
        /// </summary>
        public RelayCommand<VesselEPermitHierarchyResponseViewModel> SelectTypeCommand => _selectTypeCommand ?? (_selectTypeCommand = new RelayCommand<VesselEPermitHierarchyResponseViewModel>(SelectType));

        #endregion Commands

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddVesselEPermitViewModel"/> class.
        /// </summary>
        public AddVesselEPermitViewModel() : base("Create E-Permit", "Create E-Permit")
        {
        }
        #endregion Constructor

        /// <summary>
        /// Parameters must be extracted first because the request uses _vesselId and
        /// _fetchPermitAuthority, and SetSelectedPermitTypes needs VesselEPermits to be populated.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetVesselEPermitHierarchyAsync();
            SetSelectedPermitTypes();
        }

        public override void RaiseCommandChanges()
        {
            // The null check avoids creating the command just to raise a change for it.
            if (_proceedToAddCommand != null)
            {
                ProceedToAddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Private Methods

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves all fields unchanged, but the title is still
            // recomputed from the current _isCreateEPermit.
            if (parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter pmsNavigationParameter = parameter as PMSNavigationParameter;

                if (pmsNavigationParameter != null)
                {
                    _vesselId = pmsNavigationParameter.VesselId;
                    _addLinkedEPermitItemAction = pmsNavigationParameter.AddLinkedEPermitItemAction;
                    IsCreateEPermit = pmsNavigationParameter.IsCreateEPermit;
                    _isMultiSelectEnabled = pmsNavigationParameter.IsMultiSelectEnabled;
                    _onSaveAction = pmsNavigationParameter.OnEpermitsSelected;
                    _selectedPermitTypes = pmsNavigationParameter.SelectedPermitTypes;
                    IsInViewMode = pmsNavigationParameter.IsInViewMode;
                    _fetchPermitAuthority = pmsNavigationParameter.FetchPermitAuthority;
                }
            }
            // Reads the backing field that the IsCreateEPermit setter above has just written.
            Title = _isCreateEPermit ? "Create E-Permit" : "Map E-Permit Template";
        }

        /// <summary>
        /// Function to check if permit type can be added.
        /// </summary>
        /// <returns><c>true</c> if [permit type can be added]; otherwise, <c>false</c>.</returns>
        private bool CanProceedToAdd()
        {
            // Proceeding is allowed only when the list exists and at least one item is ticked.
            return _vesselEPermits != null && _vesselEPermits.Any(type => type.IsChecked);
        }

        /// <summary>
        /// Proceed To Add
        /// </summary>
        private void ProceedToAdd()
        {
            if (_isCreateEPermit)
            {
                // Create mode uses only the first ticked item, even if more are ticked.
                VesselEPermitHierarchyResponse selectedPermitType = GetSelectedPermitType();
                // An item without an EpmId shows an error and keeps this page open instead of
                // navigating.
                if (selectedPermitType is not null && !string.IsNullOrWhiteSpace(selectedPermitType.EpmId))
                {
                    PMSNavigationParameter navigationParameter = new PMSNavigationParameter()
                    {
                        ePermitHierarchyResponse = selectedPermitType,
                        VesselId = _vesselId,
                        AddLinkedEPermitItemAction = _addLinkedEPermitItemAction,
                        EpmParentId = selectedPermitType.EpmParentId
                    };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDetail(navigationParameter);
                    // The page closes only after the navigation to the detail page has been
                    // requested.
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "There are no Version mapped to the Selected E-permit.");
                }
            }
            else
            {
                // In map mode, if there is no callback or nothing is ticked, nothing happens and
                // the page stays open.
                if (_onSaveAction != null && _vesselEPermits != null && _vesselEPermits.Any(type => type.IsChecked))
                {
                    // The result is not de-duplicated, so two ticked items with parent id "P1"
                    // produce ["P1", "P1"].
                    List<string> types = _vesselEPermits.Where(type => type.IsChecked).Select(type => type.EpmParentId).ToList();
                    _onSaveAction(types);
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Get Selected Permit Type
        /// </summary>
        private VesselEPermitHierarchyResponse GetSelectedPermitType()
        {
            // Copies the ticked item's entity fields into a new response, so the detail page does
            // not share the instance held by the list.
            VesselEPermitHierarchyResponse type = _vesselEPermits?.FirstOrDefault(type => type.IsChecked)?.Entity;
            if (type is not null)
            {
                return new VesselEPermitHierarchyResponse()
                {
                    EpmId = type.EpmId,
                    EpmName = type.EpmName,
                    EpmDescription = type.EpmDescription,
                    VesselId = type.VesselId,
                    EpmParentId = type.EpmParentId,
                    EpmParentName = type.EpmParentName,
                    Version = type.Version,
                    MappedFormsCount = type.MappedFormsCount
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to get vessel e-permit hierarchical data from DB.
        /// </summary>
        private async Task GetVesselEPermitHierarchyAsync()
        {
            // The busy flag is raised before the request and removed in the finally block, so an
            // exception cannot leave it raised.
            AddIsBusy();
            // The previous token is released before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            VesselEPermitHierarchyRequest request = new VesselEPermitHierarchyRequest()
            {
                VesselId = _vesselId,
                FetchPermitAuthority = _fetchPermitAuthority
            };

            // Stays null if the request is cancelled, which leads to the empty-collection branch
            // below.
            List<VesselEPermitHierarchyResponse> permitTypes = null;
            try
            {
                permitTypes = await VMService.DataService.VesselJSAService.GetVesselEPermitHierarchy(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result still produces an empty collection rather than null, so
            // CanProceedToAdd returns false instead of failing.
            if(permitTypes != null && permitTypes.Any())
            {
                // IsInViewMode was already set from the parameter, so in view mode every item is
                // created disabled, and each item's tick changes are routed to
                // OnSelectedTypeChanged.
                VesselEPermits = new SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel>(NavigationContext, permitTypes.Select(x => new VesselEPermitHierarchyResponseViewModel(x, NavigationContext)
                {
                    IsCheckedChanged = OnSelectedTypeChanged,
                    IsEnabled = !IsInViewMode,
                }));
            }
            else
            {
                VesselEPermits = new SpecialisedObservableCollection<VesselEPermitHierarchyResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Method executes on selected type change.
        /// </summary>
        private void OnSelectedTypeChanged()
        {
            // In multi-select mode, or with an empty list, item enabling is left unchanged, but
            // command state is still refreshed below.
            if (_vesselEPermits != null && _vesselEPermits.Any() && !_isMultiSelectEnabled)
            {
                if (_vesselEPermits.Any(type => type.IsChecked))
                {
                    // For example, with three items and the second ticked, the first and third
                    // become disabled; unticking the second then re-enables all three.
                    _vesselEPermits.Where(type => !type.IsChecked).ToList().ForEach(type => type.IsEnabled = false);
                }
                else
                {
                    _vesselEPermits.ToList().ForEach(type => type.IsEnabled = true);
                }
            }

            // Re-evaluates CanProceedToAdd after every tick change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Toggles the item's tick state and ignores the call when the item is null or the page is
        /// in view mode.
        /// </summary>
        private void SelectType(VesselEPermitHierarchyResponseViewModel type)
        {
            if (type is not null && !_isInViewMode)
            {
                type.IsChecked = !type.IsChecked;
            }
        }

        /// <summary>
        /// set selected permit types.
        /// </summary>
        private void SetSelectedPermitTypes()
        {
            // With no stored selection or an empty list, the default tick states are left alone.
            if (_selectedPermitTypes != null && _selectedPermitTypes.Any() && _vesselEPermits != null && _vesselEPermits.Any())
            {
                // Every item is overwritten by membership: for a stored list ["P1"] and items with
                // parent ids P1 and P2, the first is ticked and the second unticked, and every
                // item sharing P1 is ticked.
                _vesselEPermits.ForEach(x => x.IsChecked = (_selectedPermitTypes.Any(y => y == x.EpmParentId)));
            }
        }

        /// <summary>
        ///   <para>Cleanup the model.</para>
        /// </summary>
        public override void Cleanup()
        {
            // Releases the item view models and the stored selection before the base cleanup runs.
            if (_vesselEPermits != null)
            {
                _vesselEPermits.Cleanup();
                _vesselEPermits = null;
            }

            if (_selectedPermitTypes != null)
            {
                _selectedPermitTypes.Clear();
                _selectedPermitTypes = null;
            }

            // Nulling the commands means a later access creates fresh instances through the lazy
            // getters.
            _proceedToAddCommand = null;
            _selectTypeCommand = null;
            _onSaveAction = null;

            base.Cleanup();
        }
        #endregion Private Methods
    }
}
