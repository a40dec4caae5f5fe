/*
 * Shows the consumables mapped to one lube oil grade for a vessel and lets the user unmap them one
 * at a time. RefreshAsync unpacks a navigation parameter into vessel and ptr ids, view mode, an
 * unmap callback and a shared grade object, which becomes the consumable list and SelectedGrade;
 * it then loads the vessel header. Selecting an item in the list re-evaluates the unmap command,
 * whose action runs a confirmation, then the service call, then local removal, and finally the
 * callback. The dialog closes once the list is empty, and Cleanup releases child view models and
 * commands.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Module.ViewModel.LubeOil;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil
{
    public class LubeOilMappedConsumablesDialogViewModel : BaseNavigationViewModel
    {
        #region Parameters

        /// <summary>
        /// Supplied by the navigation parameter and called with the VivId of each consumable
        /// removed from the list, so the opener can update its own data.
        /// </summary>
        Action<string> _onUnmapConsumableAction;
        /// <summary>
        /// Used for the header lookup, both navigations and the unmap request's VesId. When it is
        /// blank, no unmap request is sent.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Passed through unchanged to the component and spare navigation calls.
        /// </summary>
        string _ptrId;

        #endregion

        #region Observable Properties

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Replaced whenever a shared object of a recognised grade type arrives. Its selection hook
        /// drives re-evaluation of the unmap command.
        /// </summary>
        private SpecialisedObservableCollection<GradeConsumableDetailViewModel> _mappedConsumablesCollection;

        public SpecialisedObservableCollection<GradeConsumableDetailViewModel> MappedConsumablesCollection
        {
            get { return _mappedConsumablesCollection; }
            set { Set(() => MappedConsumablesCollection, ref _mappedConsumablesCollection, value); }
        }

        /// <summary>
        /// Built from either shared object shape, so it always has the response view model type.
        /// </summary>
        private LubeOilGradeDetailsResponseViewModel _selectedGrade;

        public LubeOilGradeDetailsResponseViewModel SelectedGrade
        {
            get { return _selectedGrade; }
            set { Set(() => SelectedGrade, ref _selectedGrade, value); }
        }

        /// <summary>
        /// Read by SetTitle to choose between the read-only and unmap titles.
        /// </summary>
        private bool _isViewMode;

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        #endregion

        #region Actions

        private RelayCommand _navigateComponentDetailCommand;

        public RelayCommand NavigateComponentDetailCommand
        {
            // Created lazily on first access; Cleanup nulls the field, so a later access builds a
            // fresh command.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(this.NavigateComponentDetails)); }
        }

        private RelayCommand<GradeConsumableDetailViewModel> _navigateSpareCommand;

        public RelayCommand<GradeConsumableDetailViewModel> NavigateSpareCommand
        {
            get { return _navigateSpareCommand ?? (_navigateSpareCommand = new RelayCommand<GradeConsumableDetailViewModel>(this.NavigateSpare)); }
        }

        private RelayCommand _unmapConsumablesCommand;

        public RelayCommand UnmapConsumablesCommand
        {
            // Enablement comes from CanUnmapConsumables, refreshed through RaiseCommandChanges
            // when the selection changes.
            get { return _unmapConsumablesCommand ?? (_unmapConsumablesCommand = new RelayCommand(this.UnmapConsumablesConfirm, this.CanUnmapConsumables)); }
        }

        #endregion

        #region Constructor

        public LubeOilMappedConsumablesDialogViewModel() : base(null, null, null)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// A null parameter leaves all state and the title as they were.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // A parameter of another type becomes null here and is ignored, but the title and
                // header still refresh using the previously stored fields.
                ExtractParameter(parameter as PMSNavigationParameter);
                // Must run after ExtractParameter, because it reads the IsViewMode value set
                // there.
                SetTitle();
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();
                    await GetVesselHeaderDetail();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Runs on success, cancellation or other failure, so every AddIsBusy is paired
                    // with one removal.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Only the unmap command has an enablement check; if that command was never requested, its
        /// field is null and nothing is raised.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if(this._unmapConsumablesCommand != null)
            {
                this._unmapConsumablesCommand.RaiseCanExecuteChanged();
            }
        }

        private void ExtractParameter(PMSNavigationParameter param)
        {
            if (param != null)
            {
                _vesselId = param.VesselId;
                _ptrId = param.PtrId;
                IsViewMode = param.IsInViewMode;
                TransformSharedObject(param.SharedObject);
                _onUnmapConsumableAction = param.OnUnmapConsumableAction;
            }
        }

        /// <summary>
        /// Accepts two shapes of grade data; any other type leaves the list and grade untouched.
        /// </summary>
        private void TransformSharedObject(object sharedObject)
        {
            if (sharedObject != null)
            {
                if (sharedObject is LubeOilGradeDetailsResponse)
                {
                    var actualObj = (sharedObject as LubeOilGradeDetailsResponse);
                    this.MappedConsumablesCollection = new SpecialisedObservableCollection<GradeConsumableDetailViewModel>(actualObj.MappedConsumables.Select(x => new GradeConsumableDetailViewModel(x, this.NavigationContext)));
                    // Hooks selection changes so the unmap button enables as soon as a row is
                    // chosen.
                    this.MappedConsumablesCollection.OnSelectedItemChanged = new Action<GradeConsumableDetailViewModel>(OnSelectedItemChanged);
                    this.SelectedGrade = new LubeOilGradeDetailsResponseViewModel(actualObj, this.NavigationContext);
                }
                else if (sharedObject is LubeOilComponentGradeDetail)
                {
                    var actualObj = (sharedObject as LubeOilComponentGradeDetail);
                    this.MappedConsumablesCollection = new SpecialisedObservableCollection<GradeConsumableDetailViewModel>(actualObj.MappedConsumables.Select(x => new GradeConsumableDetailViewModel(x, this.NavigationContext)));
                    this.MappedConsumablesCollection.OnSelectedItemChanged = new Action<GradeConsumableDetailViewModel>(OnSelectedItemChanged);
                    // Copies six identifying fields into a new response so both shapes share one
                    // view model type; other response fields keep their defaults.
                    this.SelectedGrade = new LubeOilGradeDetailsResponseViewModel(new LubeOilGradeDetailsResponse
                    {
                        GrdId = actualObj.GrdId,
                        ObrandId = actualObj.ObrandId,
                        OilGradeId = actualObj.OilGradeId,
                        OilManufacturer = actualObj.OilManufacturer,
                        Grade = actualObj.Grade,
                        OilBrand = actualObj.OilBrand
                    }, this.NavigationContext);
                }
            }
        }

        /// <summary>
        /// Clearing the selection (null) does not re-raise, so the command keeps its last evaluated
        /// state until a non-null item is selected.
        /// </summary>
        private void OnSelectedItemChanged(GradeConsumableDetailViewModel selectedItem)
        {
            if(selectedItem != null)
            {
                RaiseCommandChanges();
            }
        }

        private void SetTitle()
        {
            if (this.IsViewMode)
            {
                this.Title = "Mapped Consumables";
            }
            else
            {
                this.Title = "Unmap Consumables";
            }
        }

        /// <summary>
        /// The header view model is created once and reused; its vessel id is reassigned before
        /// every refresh so it follows the latest parameter.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// Does nothing without a vessel id. The menu text falls back to null when the header or
        /// its vessel detail is not yet loaded.
        /// </summary>
        private void NavigateComponentDetails()
        {
            if (_vesselId != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, null, _ptrId, null
                    , new UserMenuItem
                    {
                        Identifier = _vesselId,
                        DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null
                    }, null, true, false, false, null, false);
            }
        }

        /// <summary>
        /// Needs a non-blank VivId to identify the spare; the menu item is tagged as working spares
        /// for the target view.
        /// </summary>
        private void NavigateSpare(GradeConsumableDetailViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VivId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(this.NavigationContext,
                  new UserMenuItem
                  {
                      Identifier = _vesselId,
                      DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null,
                      UserMenuItemType = UserMenuItemType.VesselDetail_WorkingSpares
                  }, selectedItem.VivId, _ptrId, null, true
                );
            }
        }

        /// <summary>
        /// Example: with two items and none selected this returns false; selecting an item whose
        /// VivId is whitespace also returns false.
        /// </summary>
        private bool CanUnmapConsumables()
        {
            return this.MappedConsumablesCollection != null && this.MappedConsumablesCollection.Any() && this.MappedConsumablesCollection.SelectedItem != null && !string.IsNullOrWhiteSpace(this.MappedConsumablesCollection.SelectedItem.VivId);
        }

        private void UnmapConsumablesConfirm()
        {
            // The callback receives a nullable bool; only an explicit true proceeds, while false
            // or null does nothing.
            VMService.DialogService.Confirm("Are you sure you want to unmap the selected consumable?", obj =>
            {
                if (obj.HasValue && obj.Value)
                {
                    // Started without awaiting, so the confirm callback returns immediately while
                    // the unmap runs.
                    _ = UnmapConsumables();
                }
            });
        }

        private async Task UnmapConsumables()
        {
            // Re-checks the current selection, since it can change between enablement and
            // confirmation.
            if (!string.IsNullOrWhiteSpace(this.MappedConsumablesCollection.SelectedItem.VivId))
            {
                AddIsBusy();
                // Captured before the await so the removal and callback use the same id even if
                // the selection moves during the call.
                var vivId = this.MappedConsumablesCollection.SelectedItem.VivId;
                var request = new RemoveConsumableGradeMappingRequest()
                {
                    VesId = _vesselId,
                    VivIds = new List<string> { vivId }
                };
                UpdateResponse<bool> response = null;
                try
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // When the vessel id is blank the service is not called and response stays
                    // null.
                    if (request != null && !string.IsNullOrWhiteSpace(request.VesId) && request.VivIds != null && request.VivIds.Any())
                    {
                        response = await VMService.DataService.VesselPMSService.RemoveConsumableGradeMapping(
                        request, token);
                    }                    
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                
                // The success alert appears only when the service returns Result true; other
                // outcomes show no message here.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Consumable unmapped successfully.");
                }
                // Removal and callback follow the call whatever the response, including after
                // cancellation. Example: with three items, unmapping one leaves two and the dialog
                // stays open; unmapping the last empties the list and closes it.
                this.MappedConsumablesCollection.RemoveAll(x => x.VivId == vivId);
                if (_onUnmapConsumableAction != null)
                {
                    _onUnmapConsumableAction(vivId);
                }
                if(!this.MappedConsumablesCollection.Any())
                {
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Backing fields are cleared directly instead of through Set, so no property change
        /// notifications are raised while tearing down before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_mappedConsumablesCollection != null)
            {
                _mappedConsumablesCollection.Cleanup();
                _mappedConsumablesCollection = null;
            }

            if (_selectedGrade != null)
            {
                _selectedGrade.Cleanup();
                _selectedGrade = null;
            }

            _navigateComponentDetailCommand = null;
            _navigateSpareCommand = null;
            _onUnmapConsumableAction = null;
            _unmapConsumablesCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
