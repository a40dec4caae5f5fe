/*
 * Drives an add-or-edit dialog for a fleet. It loads or creates a fleet detail, fills an
 * available-vessel list and a mapped-vessel list, lets the user move selected vessels between
 * them, and saves the fleet with the mapped vessels' management ids. RefreshAsync must run first:
 * it reads the dialog parameter, builds both list view models, cross-wires their transfer actions,
 * and hooks their selection and refresh-complete events into command re-evaluation and busy
 * release. Dirty flags from this object, the fleet detail and both lists together decide whether
 * saving is allowed, and closing clears all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Security.ViewModel.Fleet.PostFixtureAddEdit
{
    public class AddEditPostFixtureFleetViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Callback taken from the "Action" parameter entry; it is invoked after a successful save
        /// and cleared in Cleanup.
        /// </summary>
        private Action _refreshParent;

        /// <summary>
        /// Taken from the "FleetType" parameter entry and given to the available-vessel list and to
        /// a newly created fleet detail; an edited fleet's mapped list gets the loaded detail's
        /// type instead.
        /// </summary>
        private FleetType? _fleetType;

        private bool _isManagementColumnsHidden;
        
        public bool IsManagementColumnsHidden
        {
            get { return _isManagementColumnsHidden; }
            set { Set(() => IsManagementColumnsHidden, ref _isManagementColumnsHidden, value); }
        }

        private FleetDetailViewModel _existingPFFleetDetail;
        
        public FleetDetailViewModel ExistingPFFleetDetail
        {
            get { return _existingPFFleetDetail; }
            set { Set(() => ExistingPFFleetDetail, ref _existingPFFleetDetail, value); }
        }

        private AvailablePFFleetVesselCollectionViewModel _availableVesselList;
        
        public AvailablePFFleetVesselCollectionViewModel AvailableVesselList
        {
            get { return _availableVesselList; }
            set { Set(() => AvailableVesselList, ref _availableVesselList, value); }
        }

        private MappedPFFleetVesselCollectionViewModel _mappedVesselList;
        
        public MappedPFFleetVesselCollectionViewModel MappedVesselList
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

        #endregion


        #region Commands

        private RelayCommand<IEnumerable> _addMappingVesselCommand;
        
        public RelayCommand<IEnumerable> AddMappingVesselCommand
        {
            get
            {
                // Commands are created lazily on first read; RaiseCommandChanges checks the
                // backing fields so it never creates one just to raise its event.
                return _addMappingVesselCommand ?? (_addMappingVesselCommand = new RelayCommand<IEnumerable>(
                    AddMappingVessel,
                    CanAddMappingVessel));
            }
        }

        private RelayCommand<IEnumerable> _removeMappingVesselCommand;
        
        public RelayCommand<IEnumerable> RemoveMappingVesselCommand
        {
            get
            {
                return _removeMappingVesselCommand ?? (_removeMappingVesselCommand = new RelayCommand<IEnumerable>(
                    RemoveMappingVessel,
                    CanRemoveMappingVessel));
            }
        }

        private RelayCommand _saveCommand;
        
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                    Save,
                    CanSave));
            }
        }

        #endregion

        public AddEditPostFixtureFleetViewModel()
            : base("", "")
        {
        }

        #region Command Methods
        
        /// <summary>
        /// The command parameter is ignored. Enablement depends only on the available list not
        /// being busy and having at least one selected item of the vessel detail type, so
        /// selections of other types leave the command disabled.
        /// </summary>
        private bool CanAddMappingVessel(IEnumerable parameter)
        {
            return (AvailableVesselList != null &&
                    !(AvailableVesselList.IsBusy) &&
                    AvailableVesselList.SelectedItems != null &&
                    AvailableVesselList.SelectedItems.OfType<ScrollableManagementVesselDetailViewModel>().Any());
        }

        /// <summary>
        /// The target list does the work: adding calls MapItems on the mapped list with the
        /// selected items. Marking this object dirty is what lets Save become enabled.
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
            return (MappedVesselList != null &&
                    !(MappedVesselList.IsBusy) &&
                    MappedVesselList.SelectedItems != null &&
                    MappedVesselList.SelectedItems.OfType<ScrollableManagementVesselDetailViewModel>().Any());
        }

        /// <summary>
        /// Mirror of AddMappingVessel: removing maps the selected items into the available list.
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
        /// Any one of four dirty flags enables Save. For example, editing only a field of the fleet
        /// detail sets its flag and enables Save even if no vessel moved.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty ||
                   (ExistingPFFleetDetail != null && ExistingPFFleetDetail.IsDirty) ||
                   (AvailableVesselList != null && AvailableVesselList.IsDirty) ||
                   (MappedVesselList != null && MappedVesselList.IsDirty);
        }

        /// <summary>
        /// Validation runs synchronously and the save task is started and discarded, so its outcome
        /// is reported only through the alerts inside SaveFleet.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                var _ = SaveFleet();
            }
        }

        private async Task SaveFleet()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();

            var result = false;
            var requestList = new List<string>();
            // The request carries only the VesselManagementId of each item currently in the mapped
            // list; an empty list cannot reach here because Validate rejects it before SaveFleet
            // is called.
            requestList.AddRange(MappedVesselList.Select(x => x.Entity.VesselManagementId).ToList());
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.SaveFleetDetails(
                    new SaveFleetDetailsRequest
                    {
                        FleetDetail = ExistingPFFleetDetail.Entity,
                        VesselManagementIds = requestList
                    }, cancelationToken);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }

            // Any exception, cancellation included, leaves result false, so the else branch shows
            // the error alert and releases the busy mark.
            if (result)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Fleet saved successfully.");

                // The busy mark is cleared before closing, since CanClose returns false while
                // IsBusy is set.
                RemoveIsBusy();
                CloseAfterSave();

                _refreshParent?.Invoke();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Fleet saved failed.");
                RemoveIsBusy();
            }
        }

        #endregion
        
        #region Data Methods
        
        /// <summary>
        /// Handler for each list's OnRefreshComplete. It releases one of the busy marks added
        /// before that list's Refresh in RefreshAsync and re-evaluates the commands, whose
        /// enablement depends on the lists not being busy.
        /// </summary>
        private void OnLoadVessels()
        {
            RemoveIsBusy();
            RaiseCommandChanges();
        }
        
        /// <summary>
        /// On close, every dirty flag that feeds CanSave is cleared, children first, so none of
        /// them still reports changes afterwards.
        /// </summary>
        private void AddEditTechnicalFleetViewModel_Closed(object sender, EventArgs e)
        {
            if (AvailableVesselList != null)
            {
                AvailableVesselList.ClearIsDirty();
            }

            if (MappedVesselList != null)
            {
                MappedVesselList.ClearIsDirty();
            }

            if (ExistingPFFleetDetail != null)
            {
                ExistingPFFleetDetail.ClearIsDirty();
            }

            ClearIsDirty();
        }

        #endregion

        #region Validation

        /// <summary>
        /// The single &amp; operators do not short-circuit, so base validation and the fleet
        /// detail's own Validate still run even when the mapped-list check has already failed. A
        /// null fleet detail makes the result false without calling anything.
        /// </summary>
        public override bool Validate()
        {
            var result = true;

            if (MappedVesselList == null ||
                (MappedVesselList != null && !MappedVesselList.Any()))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "At least one vessel should be mapped.");
                result = false;
            }
            
            return
                base.Validate() &
                result &
                (ExistingPFFleetDetail != null && ExistingPFFleetDetail.Validate());
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with keys "SelectedId", "Action" and
        /// "FleetType"; a null parameter does nothing. A non-blank SelectedId selects edit mode,
        /// and a blank one selects add mode.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var parameterDetails = parameter as Dictionary<string, object>;
                var selectedId = parameterDetails["SelectedId"].ToString();

                this._refreshParent = (Action)parameterDetails["Action"];
                // The "as FleetType?" cast yields null when the entry holds something other than a
                // FleetType, leaving the fleet type unset.
                this._fleetType = parameterDetails["FleetType"] as FleetType?;

                IsManagementColumnsHidden = false;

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

                    var newFleetDetail = new FleetDetail
                    {
                        IsActive = true,
                        FleetType = _fleetType
                    };

                    // In add mode the fleet detail exists at once; in edit mode it is created only
                    // after the fetch below returns a fleet.
                    ExistingPFFleetDetail = new FleetDetailViewModel(newFleetDetail, NavigationContext);
                    ExistingPFFleetDetail.PropertyChanged += ExistingPayrollFleetDetailOnPropertyChanged;
                }

                AvailableVesselList = new AvailablePFFleetVesselCollectionViewModel(NavigationContext, _fleetType);
                MappedVesselList = new MappedPFFleetVesselCollectionViewModel(NavigationContext);

                if (AvailableVesselList != null && MappedVesselList != null)
                {
                    // The two lists are cross-wired: each list's TransferItemsAction calls the
                    // other list's UnMapselectedItems. Both lists also report selection changes
                    // and refresh completion back here.
                    AvailableVesselList.TransferItemsAction += MappedVesselList.UnMapselectedItems;
                    MappedVesselList.TransferItemsAction += AvailableVesselList.UnMapselectedItems;

                    MappedVesselList.OnSelectedItemsChange += RaiseCommandChanges;
                    AvailableVesselList.OnSelectedItemsChange += RaiseCommandChanges;
                    MappedVesselList.OnRefreshComplete += OnLoadVessels;
                    AvailableVesselList.OnRefreshComplete += OnLoadVessels;
                }
                
                // Busy marks balance by count. In edit mode, three AddIsBusy calls (this one and
                // two below) are matched by the final RemoveIsBusy plus one OnLoadVessels per list
                // refresh. In add mode, two calls are matched by the final one plus the available
                // list's refresh.
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();

                if (!string.IsNullOrWhiteSpace(selectedId)) 
                {
                    FleetDetail fleetDto = null;
                    try
                    {
                        // Only OperationCanceledException is caught. On cancellation fleetDto
                        // stays null, so no fleet detail is created and neither list is refreshed.
                        fleetDto = await VMService.DataService.VesselServiceCoreAPI.GetFleetDetailById(selectedId,
                            cancelationToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    if (fleetDto != null)
                    {
                        ExistingPFFleetDetail = new FleetDetailViewModel(fleetDto, NavigationContext);
                        ExistingPFFleetDetail.PropertyChanged += ExistingPayrollFleetDetailOnPropertyChanged;

                        AddIsBusy();

                        // Both lists are scoped to the loaded fleet's FleetIdentifier; the mapped
                        // list also gets the loaded FleetType rather than the parameter's.
                        AvailableVesselList.SetProperties(ExistingPFFleetDetail.FleetIdentifier);
                        AvailableVesselList.Refresh();

                        MappedVesselList.SetFleetId(ExistingPFFleetDetail.FleetIdentifier);
                        MappedVesselList.SetFleetType(ExistingPFFleetDetail.FleetType);
                        AddIsBusy();
                        MappedVesselList.Refresh();
                    }
                }
                else
                {
                    AddIsBusy();
                    // A new fleet has no identifier, so only the available list is refreshed, with
                    // null properties; the mapped list is not refreshed.
                    AvailableVesselList.SetProperties(null);
                    AvailableVesselList.Refresh();
                }

                Closed += AddEditTechnicalFleetViewModel_Closed;
                
                RemoveIsBusy();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Any property change on the fleet detail, not only dirty-state changes, re-evaluates
        /// command enablement.
        /// </summary>
        private void ExistingPayrollFleetDetailOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Standard Methods

        /// <summary>
        /// Dirty changes on this object re-run CanSave through RaiseCommandChanges.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();

            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (_addMappingVesselCommand != null)
            {
                AddMappingVesselCommand.RaiseCanExecuteChanged();
            }

            if (_removeMappingVesselCommand != null)
            {
                RemoveMappingVesselCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is refused while any busy mark is outstanding, for example during loading or
        /// saving.
        /// </summary>
        public override bool CanClose()
        {
            return (!IsBusy);
        }


        /// <summary>
        /// Handlers are removed before the children are cleaned up. Both lists are nulled only
        /// after both unhook blocks, because each block references the other list's
        /// UnMapselectedItems.
        /// </summary>
        public override void Cleanup()
        {
            if (ExistingPFFleetDetail != null)
            {
                ExistingPFFleetDetail.PropertyChanged -= ExistingPayrollFleetDetailOnPropertyChanged;
                ExistingPFFleetDetail.Cleanup();
                ExistingPFFleetDetail = null;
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

            // With the backing fields nulled, RaiseCommandChanges skips these commands; reading a
            // command property afterwards would build a new one.
            _saveCommand = null;
            _addMappingVesselCommand = null;
            _removeMappingVesselCommand = null;

            Closed -= AddEditTechnicalFleetViewModel_Closed;

            base.Cleanup();
        }

        #endregion
    }
}
