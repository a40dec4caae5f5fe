/*
 * View model for an add-or-edit fleet screen. It reads a parameter dictionary, then either loads
 * an existing fleet or starts a blank one, and fills two vessel lists, available and mapped, that
 * move selected vessels between each other. Vessel moves, edits to the fleet detail and selection
 * changes all run RaiseCommandChanges, which re-evaluates Save, Add and Remove. Save validates,
 * then sends the fleet detail and the mapped vessel management ids to one of three service calls
 * chosen by fleet type. Cleanup detaches the same handlers that RefreshAsync attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit;

namespace EvraTo.Framework.Security.ViewModel.Fleet.PayrollFleetAddEdit
{
    public class AddEditPayrollFleetViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Taken from the caller's "Action" entry; invoked only after a successful save, and
        /// cleared in Cleanup.
        /// </summary>
        private System.Action _refreshParent;
        /// <summary>
        /// Nullable value from the "FleetType" entry. It picks the save call and whether management
        /// columns are hidden. Null, or any value other than AccountsFleet or TechnicalFleet, falls
        /// through to SavePayrollFleet.
        /// </summary>
        private DataServices.Shared.Enumerations.Common.FleetType? _fleetType;
        private bool _isManagementColumnsHidden;
        private FleetDetailViewModel _existingPayrollFleetDetail;
        private AvailablePayrollFleetVesselCollectionViewModel _availableVesselList;
        private MappedPayrollFleetVesselCollectionViewModel _mappedVesselList;
        private bool _isEditMode;
        private RelayCommand<IEnumerable> _addMappingVesselCommand;
        private RelayCommand<IEnumerable> _removeMappingVesselCommand;
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Set in RefreshAsync to true only for AccountsFleet.
        /// </summary>
        public bool IsManagementColumnsHidden
        {
            get => _isManagementColumnsHidden;
            set => Set(() => IsManagementColumnsHidden, ref _isManagementColumnsHidden, value);
        }

        public FleetDetailViewModel ExistingPayrollFleetDetail
        {
            get => _existingPayrollFleetDetail;
            set => Set(() => ExistingPayrollFleetDetail, ref _existingPayrollFleetDetail, value);
        }

        public AvailablePayrollFleetVesselCollectionViewModel AvailableVesselList
        {
            get => _availableVesselList;
            set => Set(() => AvailableVesselList, ref _availableVesselList, value);
        }

        public MappedPayrollFleetVesselCollectionViewModel MappedVesselList
        {
            get => _mappedVesselList;
            set => Set(() => MappedVesselList, ref _mappedVesselList, value);
        }

        public bool IsEditMode
        {
            get => _isEditMode;
            set => Set(() => IsEditMode, ref _isEditMode, value);
        }

        /// <summary>
        /// Created on first access. The command parameter is forwarded to MapItems, but the enable
        /// check reads the available list's own SelectedItems.
        /// </summary>
        public RelayCommand<IEnumerable> AddMappingVesselCommand
        {
            get
            {
                return _addMappingVesselCommand ?? (_addMappingVesselCommand =
                           new RelayCommand<IEnumerable>(AddMappingVessel, CanAddMappingVessel));
            }
        }

        public RelayCommand<IEnumerable> RemoveMappingVesselCommand
        {
            get
            {
                return _removeMappingVesselCommand ?? (_removeMappingVesselCommand =
                           new RelayCommand<IEnumerable>(RemoveMappingVessel, CanRemoveMappingVessel));
            }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region Constructor

        public AddEditPayrollFleetViewModel() : base("", "", null)
        {

        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Enabled only when the available list exists, is not loading, and has at least one
        /// selected ScrollableManagementVesselDetailViewModel. Selected items of other types do not
        /// count toward enabling.
        /// </summary>
        private bool CanAddMappingVessel(IEnumerable parameter)
        {
            return AvailableVesselList != null && !AvailableVesselList.IsBusy
                                               && AvailableVesselList.SelectedItems != null
                                               && AvailableVesselList.SelectedItems.OfType<ScrollableManagementVesselDetailViewModel>().Any();
        }

        /// <summary>
        /// Only the mapped list is called here; the two lists are also linked through
        /// TransferItemsAction in RefreshAsync. AddIsDirty marks the screen dirty, which makes
        /// CanSave true.
        /// </summary>
        private void AddMappingVessel(IEnumerable selectedParts)
        {
            if (MappedVesselList != null)
            {
                MappedVesselList.MapItems(selectedParts);
                AddIsDirty();
            }
        }

        private bool CanRemoveMappingVessel(IEnumerable selectedParts)
        {
            return MappedVesselList != null && !MappedVesselList.IsBusy
                                             && MappedVesselList.SelectedItems != null
                                             && MappedVesselList.SelectedItems.OfType<ScrollableManagementVesselDetailViewModel>().Any();
        }

        /// <summary>
        /// Mirror of AddMappingVessel: removing from the mapped list means mapping the items back
        /// into the available list.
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
        /// Any one of the four dirty flags enables saving. This means a change that touches only a
        /// vessel list still counts.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty ||
                   (ExistingPayrollFleetDetail != null && ExistingPayrollFleetDetail.IsDirty) ||
                   (AvailableVesselList != null && AvailableVesselList.IsDirty) ||
                   (MappedVesselList != null && MappedVesselList.IsDirty);
        }

        /// <summary>
        /// SaveFleet is not awaited, so Save returns at SaveFleet's first await. Validation shows
        /// its own alerts and stops the save when it fails.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                SaveFleet();
            }
        }

        /// <summary>
        /// Marks the screen busy, then releases the current cancellation token and creates a fresh
        /// one for this request. All three branches send the same mapped id list; for example,
        /// three mapped vessels yield a three-element VesselManagementIds.
        /// </summary>
        private async Task SaveFleet()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();

            var result = false;
            var requestList = new List<string>();
            // Validate has already required a non-null, non-empty mapped list before this point.
            requestList.AddRange(MappedVesselList.Select(x => x.Entity.VesselManagementId).ToList());

            // Both catch blocks leave result false, so a cancelled or failed call ends in the
            // failure alert instead of propagating.
            try
            {
                if (_fleetType == DataServices.Shared.Enumerations.Common.FleetType.AccountsFleet)
                {
                    // Accounts fleets have their department forced to NotApplicable before they
                    // are sent.
                    ExistingPayrollFleetDetail.Entity.DepartmentId = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Common.Departments.NotApplicable);
                    result = await VMService.DataService.VesselServiceCoreAPI.SaveAccountsFleet(
                        new Common.Model.VesselSharedService.SaveAccountsFleetRequest()
                        {
                            FleetDetail = ExistingPayrollFleetDetail.Entity,
                            VesselManagementIds = requestList
                        }, cancelationToken);
                }
                else if (_fleetType == DataServices.Shared.Enumerations.Common.FleetType.TechnicalFleet)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.SaveFleetDetails(
                        new Common.Model.VesselSharedService.SaveFleetDetailsRequest()
                        {
                            FleetDetail = ExistingPayrollFleetDetail.Entity,
                            VesselManagementIds = requestList
                        }, cancelationToken);
                }
                else
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.SavePayrollFleet(
                        new Common.Model.VesselSharedService.SavePayrollFleetRequest()
                        {
                            FleetDetail = ExistingPayrollFleetDetail.Entity,
                            VesselManagementIds = requestList
                        }, cancelationToken);
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }

            // CanClose returns !IsBusy, so the busy state is cleared before CloseAfterSave.
            if (result)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Fleet saved successfully.");
                RemoveIsBusy();
                CloseAfterSave();

                // The parent callback runs after the close, and only on success.
                _refreshParent?.Invoke();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Fleet saved failed.");
                RemoveIsBusy();
            }
        }
        #endregion

        #region Load

        /// <summary>
        /// A null parameter does nothing. The parameter must be a Dictionary&lt;string, object&gt;
        /// with the keys SelectedId, Action and FleetType. Any other type makes paraDict null and
        /// the indexer throws, and a missing key throws KeyNotFoundException.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                #region Load Parameter

                var paraDict = parameter as Dictionary<string, object>;
                // A null SelectedId value throws on ToString. An empty or whitespace id selects
                // add mode.
                var id = paraDict["SelectedId"].ToString();

                _refreshParent = (System.Action)paraDict["Action"];
                // The 'as' cast yields null when the entry is not a FleetType.
                _fleetType = paraDict["FleetType"] as DataServices.Shared.Enumerations.Common.FleetType?;
                IsManagementColumnsHidden = _fleetType == DataServices.Shared.Enumerations.Common.FleetType.AccountsFleet;

                if (!string.IsNullOrWhiteSpace(id))
                {
                    Title = "Edit Fleet";
                    Description = "Edit Fleet";
                    IsEditMode = true;
                }
                else
                {
                    Title = "Add Fleet";
                    Description = "Add Fleet";
                    // In add mode the detail is created at once, active and stamped with the fleet
                    // type. In edit mode it is created only after the fleet loads.
                    ExistingPayrollFleetDetail = new FleetDetailViewModel(new Contracts.Custom.Security.FleetDetail() { IsActive = true, FleetType = _fleetType }, NavigationContext);
                    ExistingPayrollFleetDetail.PropertyChanged += ExistingPayrollFleetDetailOnPropertyChanged;
                }

                AvailableVesselList = new AvailablePayrollFleetVesselCollectionViewModel(NavigationContext, _fleetType);
                MappedVesselList = new MappedPayrollFleetVesselCollectionViewModel(NavigationContext);


                if (AvailableVesselList != null && MappedVesselList != null)
                {
                    // Each list's TransferItemsAction is handled by the other list's
                    // UnMapselectedItems, which links the two lists both ways.
                    AvailableVesselList.TransferItemsAction += MappedVesselList.UnMapselectedItems;

                    MappedVesselList.TransferItemsAction += AvailableVesselList.UnMapselectedItems;

                    MappedVesselList.OnSelectedItemsChange += RaiseCommandChanges;
                    AvailableVesselList.OnSelectedItemsChange += RaiseCommandChanges;

                    // OnLoadVessels is the completion hook that balances the AddIsBusy made before
                    // each Refresh.
                    MappedVesselList.OnRefreshComplete += OnLoadVessels;
                    AvailableVesselList.OnRefreshComplete += OnLoadVessels;
                }
                #endregion

                // This AddIsBusy is balanced by the RemoveIsBusy after loading.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();
                if (!String.IsNullOrWhiteSpace(id))
                {
                    Contracts.Custom.Security.FleetDetail data = null;
                    try
                    {
                        // Only cancellation is caught here; any other exception from the lookup
                        // propagates out of RefreshAsync.
                        data = await VMService.DataService.VesselServiceCoreAPI.GetFleetDetailById(id, cancelationToken);
                    }
                    catch (OperationCanceledException) { }

                    // When data is null, for example after cancellation, no detail is created and
                    // neither list refreshes. Validate then fails because
                    // ExistingPayrollFleetDetail is null.
                    if (data != null)
                    {
                        ExistingPayrollFleetDetail = new FleetDetailViewModel(data, NavigationContext);
                        ExistingPayrollFleetDetail.PropertyChanged += ExistingPayrollFleetDetailOnPropertyChanged;

                        // Two AddIsBusy calls cover the two Refresh calls below. Each list's
                        // OnRefreshComplete later calls RemoveIsBusy through OnLoadVessels.
                        // Traced: the outer call plus these two give three; the final RemoveIsBusy
                        // and both completions bring it back to zero.
                        AddIsBusy();
                        AddIsBusy();
                        AvailableVesselList.SetProperties(ExistingPayrollFleetDetail.FleetIdentifier);
                        AvailableVesselList.Refresh();
                        MappedVesselList.SetFleetId(ExistingPayrollFleetDetail.FleetIdentifier);
                        // The mapped list is given both the fleet id and the fleet type before it
                        // refreshes.
                        MappedVesselList.SetFleetType(ExistingPayrollFleetDetail.FleetType);
                        MappedVesselList.Refresh();
                    }
                    data = null;
                }
                else
                {
                    // In add mode only the available list loads, with a null fleet id, so a single
                    // AddIsBusy covers it. The mapped list starts empty and is never refreshed.
                    AddIsBusy();
                    AvailableVesselList.SetProperties(null);
                    AvailableVesselList.Refresh();
                }


                Closed += AddEditTechnicalFleetViewModel_Closed;
                RemoveIsBusy();
            }
        }
        #endregion

        #region Callback Methods

        /// <summary>
        /// Ends one pending list load and re-evaluates the commands, since both IsBusy checks and
        /// selections feed CanExecute.
        /// </summary>
        private void OnLoadVessels()
        {
            RemoveIsBusy();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clearing every dirty flag on close turns CanSave false.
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
        /// The non-short-circuit &amp; runs base.Validate and the detail's Validate even when
        /// another check fails, so all their messages can appear. A null fleet detail makes the
        /// result false.
        /// </summary>
        public override bool Validate()
        {
            bool hasMappedVessel = true;
            if (MappedVesselList == null || (MappedVesselList != null && !(MappedVesselList.Any())))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "At least one vessel should be mapped.");
                hasMappedVessel = false;
            }

            return base.Validate() & hasMappedVessel & (ExistingPayrollFleetDetail != null && ExistingPayrollFleetDetail.Validate());
        }
        private void ExistingPayrollFleetDetailOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// CanSave reads IsDirty, so every dirty change re-raises the command states.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// The backing fields are checked so that commands not yet requested are not created
        /// through their getters.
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

        #endregion

        #region Cleanup

        /// <summary>
        /// Closing is refused while a load or save holds the screen busy.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// The detail is unhooked and disposed first. The lists are set to null only after both are
        /// unhooked, because each unhook reads the other list's UnMapselectedItems. The commands
        /// are nulled so their getters would build new ones.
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

        #endregion
    }
}
