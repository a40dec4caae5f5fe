/*
 * Drives a dialog for adding or editing a fleet: the user moves vessels between an available list
 * and a mapped list, then saves the fleet details together with the management ids of the mapped
 * vessels. RefreshAsync must run first, since it reads the caller's parameters, builds both vessel
 * lists, links them to each other and, in edit mode, loads the existing fleet. Both lists, the
 * fleet detail and this view model each keep their own dirty flag, and any one of them enables
 * saving. Busy marks are added before each service call or list refresh and removed when it ends,
 * and closing is blocked while any are held.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet.PayrollFleetAddEdit;
using EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.Security.ViewModel.Fleet.FundRequesAddEdit
{
    public class AddEditFundRequestFleetViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the "Action" entry of the RefreshAsync parameter; it runs only after
        /// a successful save, once the dialog has been closed.
        /// </summary>
        private Action _refreshParent;

        /// <summary>
        /// Read from the "FleetType" entry; Management hides the management columns, and Manager
        /// triggers a second fleet lookup after saving.
        /// </summary>
        private FleetType? _fleetType;
        private bool _isManagementColumnsHidden;
        public bool IsManagementColumnsHidden
        {
            get { return _isManagementColumnsHidden; }
            set { Set(() => IsManagementColumnsHidden, ref _isManagementColumnsHidden, value); }
        }
        private FleetDetailViewModel _existingPayrollFleetDetail;
        public FleetDetailViewModel ExistingPayrollFleetDetail
        {
            get { return _existingPayrollFleetDetail; }
            set { Set(() => ExistingPayrollFleetDetail, ref _existingPayrollFleetDetail, value); }
        }

        private AvailableFRFleetVesselCollectionViewModel _availableVesselList;
        public AvailableFRFleetVesselCollectionViewModel AvailableVesselList
        {
            get { return _availableVesselList; }
            set { Set(() => AvailableVesselList, ref _availableVesselList, value); }
        }

        private MappedFRFleetVesselCollectionViewModel _mappedVesselList;
        public MappedFRFleetVesselCollectionViewModel MappedVesselList
        {
            get { return _mappedVesselList; }
            set { Set(() => MappedVesselList, ref _mappedVesselList, value); }
        }

        private bool _isEditMode;
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { Set(() => IsEditMode, ref _isEditMode, value); }
        }

        private RelayCommand<IEnumerable> _addMappingVesselCommand;
        public RelayCommand<IEnumerable> AddMappingVesselCommand
        {
            get { return _addMappingVesselCommand ?? (_addMappingVesselCommand = new RelayCommand<IEnumerable>(AddMappingVessel, CanAddMappingVessel)); }
        }

        private RelayCommand<IEnumerable> _removeMappingVesselCommand;
        public RelayCommand<IEnumerable> RemoveMappingVesselCommand
        {
            get { return _removeMappingVesselCommand ?? (_removeMappingVesselCommand = new RelayCommand<IEnumerable>(RemoveMappingVessel, CanRemoveMappingVessel)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public AddEditFundRequestFleetViewModel()
            : base(string.Empty, string.Empty, null)
        {

        }

        /// <summary>
        /// Enabled only while the available list exists, is not refreshing and has at least one
        /// selected vessel item; the command parameter itself is not checked.
        /// </summary>
        private bool CanAddMappingVessel(IEnumerable parameter)
        {
            return AvailableVesselList != null &&
                   !AvailableVesselList.IsBusy &&
                   AvailableVesselList.SelectedItems != null &&
                   AvailableVesselList.SelectedItems.OfType<ScrollableManagementVesselDetailViewModel>().Any();
        }
        /// <summary>
        /// Passes the selected items into the mapped list and marks the dialog dirty, which enables
        /// Save through OnIsDirtyChanged.
        /// </summary>
        private void AddMappingVessel(IEnumerable selectedParts)
        {
            if (MappedVesselList != null)
            {
                MappedVesselList.MapItems(selectedParts);
                AddIsDirty();
            }
        }

        /// <summary>
        /// Mirrors CanAddMappingVessel but looks at the mapped list's selection.
        /// </summary>
        private bool CanRemoveMappingVessel(IEnumerable selectedParts)
        {
            return MappedVesselList != null &&
                   !MappedVesselList.IsBusy &&
                   MappedVesselList.SelectedItems != null &&
                   MappedVesselList.SelectedItems.OfType<ScrollableManagementVesselDetailViewModel>().Any();
        }
        /// <summary>
        /// Moving vessels back is done by mapping them into the available list.
        /// </summary>
        private void RemoveMappingVessel(IEnumerable selectedParts)
        {
            if (AvailableVesselList != null)
            {
                AvailableVesselList.MapItems(selectedParts);
                AddIsDirty();
            }
        }

        /// <summary>
        /// Save is enabled if this view model, the fleet detail or either list reports changes; for
        /// example, moving one vessel sets IsDirty here and on the lists involved.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty ||
                   (ExistingPayrollFleetDetail != null && ExistingPayrollFleetDetail.IsDirty) ||
                   (AvailableVesselList != null && AvailableVesselList.IsDirty) ||
                   (MappedVesselList != null && MappedVesselList.IsDirty);
        }
        /// <summary>
        /// SaveFleet is started but not awaited, so this command returns right away while the
        /// service call runs.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                var saveTask = SaveFleet();
            }
        }

        /// <summary>
        /// Sends the fleet detail and the mapped vessel ids in one request; result stays false if
        /// the call is cancelled, so a cancelled save shows the failure alert.
        /// </summary>
        private async Task SaveFleet()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so an earlier pending
            // call on this view model is cancelled by this save.
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();

            bool result = false;
            List<string> requestList = new List<string>();
            // Each mapped item contributes its entity's VesselManagementId; an empty mapped list
            // cannot reach here because Validate rejects it.
            requestList.AddRange(MappedVesselList.Select(x => x.Entity.VesselManagementId).ToList());

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.SaveFleetDetails(new SaveFleetDetailsRequest()
                {
                    FleetDetail = ExistingPayrollFleetDetail.Entity,
                    VesselManagementIds = requestList
                }, cancelationToken);
            }
            catch (OperationCanceledException e)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
       
            
            
            // On success the dialog closes before the parent refresh runs, so the parent reloads
            // after this view has closed.
            if (result)
            {
                // For Manager fleets the active Manager fleets with the saved name are fetched
                // using the token created above.
                if (_fleetType == FleetType.Manager)
                {
                    List<FleetDetail> fltDet = null;
                    AddIsBusy();
                    try
                    {
                         fltDet = await VMService.DataService.VesselServiceCoreAPI.GetFleetList(new FleetSearchRequest()
                        {
                            FleetName = ExistingPayrollFleetDetail.Entity.FleetName,
                            FleetType = FleetType.Manager,
                            IsActive = true
                        }, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException e)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                VMService.DialogService.AlertOnUI(MessageType.Success, "Fleet saved successfully.");
                CloseAfterSave();
                if (_refreshParent != null)
                {
                    _refreshParent();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Fleet saved failed.");
            }
        }

        /// <summary>
        /// Runs when either list finishes refreshing; it removes the busy mark added before that
        /// refresh and re-evaluates the commands, since new items may change what can be mapped.
        /// </summary>
        private void OnLoadVessels()
        {
            RemoveIsBusy();
            RaiseCommandChanges();
        }

        /// <summary>
        /// On close every dirty flag is cleared so no pending-change state remains after the dialog
        /// is dismissed.
        /// </summary>
        private void AddEditTechnicalFleetViewModel_Closed(object sender, EventArgs e)
        {
            if (AvailableVesselList != null)
                AvailableVesselList.ClearIsDirty();
            if (MappedVesselList != null)
                MappedVesselList.ClearIsDirty();
            if (ExistingPayrollFleetDetail != null)
                ExistingPayrollFleetDetail.ClearIsDirty();
            ClearIsDirty();
        }

        /// <summary>
        /// Reports every problem at once: the non-short-circuit &amp; runs base validation and
        /// fleet detail validation even after the mapping check fails, so all their messages appear
        /// together.
        /// </summary>
        public override bool Validate()
        {
            var isMappingValid = true;

            // A missing list and an empty list are treated alike and give one error alert.
            if (MappedVesselList == null || (MappedVesselList != null && !MappedVesselList.Any()))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one vessel should be mapped.");
                isMappingValid = false;
            }

            // A missing fleet detail makes validation fail without calling its Validate.
            return base.Validate() & isMappingValid &
                   (ExistingPayrollFleetDetail != null && ExistingPayrollFleetDetail.Validate());
        }

        /// <summary>
        /// Expects a dictionary with "SelectedId", "Action" and "FleetType"; a blank or whitespace
        /// id means add mode, anything else loads that fleet for editing. A null parameter leaves
        /// the view unchanged.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var inputParam = parameter as Dictionary<string, object>;
                var selectedId = inputParam["SelectedId"].ToString();

                _refreshParent = (Action)inputParam["Action"];
                _fleetType = inputParam["FleetType"] as Nullable<FleetType>;
                IsManagementColumnsHidden = (_fleetType == FleetType.Management);

                if (!string.IsNullOrWhiteSpace(selectedId))
                {
                    Title = "Edit Fleet";
                    Description = "Edit Fleet";
                    IsEditMode = true;
                }
                else
                {
                    Title = "Add Fleet";
                    Description = "Add Fleet";
                    // In add mode a new active fleet of the chosen type is created at once; in
                    // edit mode the detail is built only after the service returns it.
                    ExistingPayrollFleetDetail = new FleetDetailViewModel(new FleetDetail() { IsActive = true, FleetType = _fleetType }, NavigationContext);
                    ExistingPayrollFleetDetail.PropertyChanged += ExistingPayrollFleetDetailOnPropertyChanged;
                }

                AvailableVesselList = new AvailableFRFleetVesselCollectionViewModel(NavigationContext , _fleetType);
                MappedVesselList = new MappedFRFleetVesselCollectionViewModel(NavigationContext);
                if (AvailableVesselList != null && MappedVesselList != null)
                {

                    // Cross-wiring: when one list raises TransferItemsAction, the other list's
                    // UnMapselectedItems runs, and selection changes or finished refreshes on
                    // either list update the commands and busy state here.
                    AvailableVesselList.TransferItemsAction += MappedVesselList.UnMapselectedItems;
                    MappedVesselList.TransferItemsAction += AvailableVesselList.UnMapselectedItems;
                    MappedVesselList.OnSelectedItemsChange += RaiseCommandChanges;
                    AvailableVesselList.OnSelectedItemsChange += RaiseCommandChanges;
                    MappedVesselList.OnRefreshComplete += OnLoadVessels;
                    AvailableVesselList.OnRefreshComplete += OnLoadVessels;
                }

                // This busy mark covers the load as a whole and is removed at the end of the
                // method; each list refresh below adds its own mark, which OnLoadVessels removes.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();

                if (!string.IsNullOrWhiteSpace(selectedId))
                {
                    FleetDetail fleetDetail = null;
                    try
                    {
                        // A cancelled lookup leaves fleetDetail null, so neither list is
                        // refreshed; other errors remove the busy mark before being rethrown so
                        // the view is not left busy.
                        fleetDetail = await VMService.DataService.VesselServiceCoreAPI.GetFleetDetailById(selectedId, cancelationToken);
                    }
                    catch (OperationCanceledException e)
                    {

                    }
                    catch (Exception)
                    {
                        RemoveIsBusy();
                        throw;
                    }

                    if (fleetDetail != null)
                    {
                        // The fleet identifier must be set on both lists before they refresh,
                        // because that is what scopes the available and mapped vessels to this
                        // fleet.
                        ExistingPayrollFleetDetail = new FleetDetailViewModel(fleetDetail, NavigationContext);
                        ExistingPayrollFleetDetail.PropertyChanged += ExistingPayrollFleetDetailOnPropertyChanged;
                        AddIsBusy();
                        AvailableVesselList.SetProperties(ExistingPayrollFleetDetail.FleetIdentifier);
                        AvailableVesselList.Refresh();
                        MappedVesselList.SetFleetId(ExistingPayrollFleetDetail.FleetIdentifier);
                        MappedVesselList.SetFleetType(ExistingPayrollFleetDetail.FleetType);
                        // Two separate busy marks are added because both lists refresh and each
                        // completion runs OnLoadVessels once.
                        AddIsBusy();
                        MappedVesselList.Refresh();
                    }
                }
                else
                {
                    // In add mode only the available list is loaded; the mapped list starts empty.
                    AddIsBusy();
                    AvailableVesselList.SetProperties();
                    AvailableVesselList.Refresh();
                }

                // Subscribed here rather than in the constructor, so the close handler exists only
                // once a load has started; Cleanup removes it.
                Closed += AddEditTechnicalFleetViewModel_Closed;
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Edits to the fleet detail change its dirty state and validity, so Save's enabled state
        /// is re-evaluated.
        /// </summary>
        private void ExistingPayrollFleetDetailOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Checks the backing fields instead of the getters so that raising changes never creates
        /// commands that have not been bound yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            if (_addMappingVesselCommand != null)
                AddMappingVesselCommand.RaiseCanExecuteChanged();
            if (_removeMappingVesselCommand != null)
                RemoveMappingVesselCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is refused while any busy mark is held, such as during a save or list load.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Handlers are removed before each child's Cleanup and before the references are cleared,
        /// so the lists and fleet detail hold no delegates back into this view model.
        /// </summary>
        public override void Cleanup()
        {
            if (ExistingPayrollFleetDetail != null)
            {
                ExistingPayrollFleetDetail.PropertyChanged -= ExistingPayrollFleetDetailOnPropertyChanged;
                ExistingPayrollFleetDetail.Cleanup();
                ExistingPayrollFleetDetail = null;
            }
            if (AvailableVesselList != null)
            {
                AvailableVesselList.TransferItemsAction -= MappedVesselList.UnMapselectedItems;
                AvailableVesselList.OnRefreshComplete -= OnLoadVessels;
                AvailableVesselList.OnSelectedItemsChange -= RaiseCommandChanges;
                AvailableVesselList.Cleanup();
            }
            if (MappedVesselList != null)
            {
                MappedVesselList.TransferItemsAction -= AvailableVesselList.UnMapselectedItems;
                MappedVesselList.OnRefreshComplete -= OnLoadVessels;
                MappedVesselList.OnSelectedItemsChange -= RaiseCommandChanges;
                MappedVesselList.Cleanup();
            }
            _refreshParent = null;
            MappedVesselList = null;
            AvailableVesselList = null;
            _saveCommand = null;
            _addMappingVesselCommand = null;
            _removeMappingVesselCommand = null;

            Closed -= AddEditTechnicalFleetViewModel_Closed;
            base.Cleanup();
        }
    }
}
