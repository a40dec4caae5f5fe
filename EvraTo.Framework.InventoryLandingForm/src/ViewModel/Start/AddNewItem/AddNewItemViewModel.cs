/*
 * Lets the user enter new landing items in an editable grid and hands the new or changed ones back
 * to the screen that opened it. RefreshAsync reads the vessel, parent and landing type ids from
 * the navigation parameter, loads the landing reasons for that type, then builds the item
 * collection, so a collection created on first refresh already has its ids. The collection fires
 * LandingItemAddedOrUpdated when an item is created, updated or changes a property, and that
 * re-evaluates whether AddCommand can run. AddItems sends the new or dirty items through the
 * default messenger on a token built from the parent id, then closes the view.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.AddNewItem
{
    public class AddNewItemViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Copied from the navigation parameter in RefreshAsync; they stay as they were when the
        /// parameter is not a LandingFormNavigationParameter.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private string _landingFormTypeId;

        /// <summary>
        /// Gives a grid row's combo box the names it offers for the bound item.
        /// </summary>
        public static readonly System.Windows.Data.IValueConverter InventoryItemLocationNameConverter = new InventoryItemLocationNameConverter();
        #region Properties
        private NewLandingItemEditableCollection _landingItems;

        public NewLandingItemEditableCollection LandingItems
        {
            get { return _landingItems; }
            set
            {
                Set(() => LandingItems, ref _landingItems, value);
            }
        }


        private List<MaintenanceAttributeLookup> _landingReasons;
        public List<MaintenanceAttributeLookup> LandingReasons
        {
            get { return _landingReasons; }
            set { Set(() => LandingReasons, ref _landingReasons, value); }
        }

        #endregion

        #region Commands
        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // Created lazily on first binding; CanAddItems is re-evaluated each time
                // RaiseCommandChanges runs.
                return _addCommand ?? (_addCommand = new RelayCommand(AddItems, CanAddItems));
            }
        }
        #endregion

        #region Constructor


        public AddNewItemViewModel() : base("Add New Item", "Add New Item")
        {
            if(IsInDesignMode)
            {

            }
        }
        #endregion

        #region Public methods

        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            // Awaited first, so the reasons are loaded before the item collection is built.
            await GetReasonsForLanding();
            InitialiseLandingItems();

        }

        public override void RaiseCommandChanges()
        {
            // The field is read directly because the command may not exist yet if nothing has
            // bound to it.
            if (_addCommand != null)
                _addCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion


        #region Private Methods

        private void ExtractNavigationParameters(object parameters)
        {
            LandingFormNavigationParameter navParameter = parameters as LandingFormNavigationParameter;
            if(navParameter != null)
            {
                _vesselId = navParameter.VesselId;
                _parentId = navParameter.ParentId;
                _landingFormTypeId = navParameter.LandingTypeId;
            }
        }

        private async Task GetReasonsForLanding()
        {
            AddIsBusy();
            // Swaps in a fresh token for this load before the service call observes it.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Limits the lookup to landing reasons, with the landing form type id as the second
            // search parameter.
            MaintenanceAttributeRequest request = new MaintenanceAttributeRequest()
            {
                LookupCode = MaintenanceAttributeLookupCode.LandingReason,
                MlaParam2 = _landingFormTypeId
            };

            try
            {
                // On cancellation LandingReasons keeps its previous value, and the busy count is
                // released in finally either way.
                LandingReasons = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void InitialiseLandingItems()
        {
            // Built only on the first refresh; later refreshes reuse it with the vessel and type
            // ids it was created with.
            if(LandingItems == null)
            {
                LandingItems = new NewLandingItemEditableCollection(NavigationContext, _vesselId , _landingFormTypeId);
            }
            LandingItems.LandingItemAddedOrUpdated += RaiseCommandChanges;
        }

        private bool CanAddItems()
        {
            // Enabled only when at least one row is new or edited; for example, a grid holding
            // only untouched loaded rows keeps Add disabled.
            return _landingItems != null && _landingItems.Any(x => x.IsNew || x.IsDirty);
        }

        private void AddItems()
        {
            if (_landingItems != null && _landingItems.Any())
            {
                // The query is deferred, so ToList below takes the snapshot that is actually sent.
                var filteredItems = _landingItems.Where(x => x.IsNew || x.IsDirty);
                if (filteredItems != null && filteredItems.Any())
                {
                    // The token joins the parent id and a fixed suffix, so with parent id "P1"
                    // only a listener registered for "P1AddNewLandingItem" gets the list.
                    Messenger.Default.Send(filteredItems.ToList(), _parentId + "AddNewLandingItem");
                }
            }
            // Runs even when nothing was sent, so the view closes whenever Add is pressed.
            CloseAfterSave();
        }
        #endregion

        #region Cleanup
        

        public override void Cleanup()
        {
            if (_landingReasons != null)
            {
                _landingReasons.Clear();
                _landingReasons = null;
            }

            _addCommand = null;
            base.Cleanup();
        }
        #endregion

    }

    /// <summary>
    /// Holds the editable grid rows for the add screen and reports every creation, update or
    /// property change through LandingItemAddedOrUpdated.
    /// </summary>
    public class NewLandingItemEditableCollection : BaseEditableCollection<LandingFormItemDetailViewModel>
    {
        /// <summary>
        /// Set by the owning view model to its RaiseCommandChanges; cleared in Cleanup.
        /// </summary>
        public Action LandingItemAddedOrUpdated;
        private string _vesselId;
        private string _landingFormTypeId;
        public NewLandingItemEditableCollection(Common.Services.INavigationContext navigationContext, string vesselId , string landingFormTypeId) : base(navigationContext)
        {
            _vesselId = vesselId;
            _landingFormTypeId = landingFormTypeId;
        }
        public NewLandingItemEditableCollection() :base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if(IsInDesignMode)
            {
                
            }
        }
        /// <summary>
        /// Loads nothing from a service; it only returns a completed task carrying a blank item.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult(new LandingFormItemDetailViewModel());
        }

        protected override void UpdateItem(LandingFormItemDetailViewModel item)
        {
            RaiseLandingItemAddedOrUpdatedAction();
            base.UpdateItem(item);
        }

        /// <summary>
        /// New rows are marked as manual entries for the vessel; for calibration landings
        /// ReturnBackToVessel is forced on and its control is disabled.
        /// </summary>
        public override object Create()
        {
            LandingFormItemDetailViewModel viewModel = new LandingFormItemDetailViewModel(NavigationContext, false)
            {
                VesId =  _vesselId,
                MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.ManualEntry),
                SourceDescription = EnumsHelper.GetDescription(LandingItemSource.ManualEntry),
                ReturnBackToVessel = _landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration),
                IsReturnedToVesselDisabled = _landingFormTypeId == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration)
            };
            // Every property change on the row re-checks the owner's commands, so editing a field
            // can enable Add.
            viewModel.PropertyChanged += (object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs) =>
            {
                RaiseLandingItemAddedOrUpdatedAction();
            };
            viewModel.SetStartMarkDirty();
            // Raised after the row is configured so the Add command sees the new row.
            RaiseLandingItemAddedOrUpdatedAction();
            return viewModel;
        }

        protected override bool ValidateItem(LandingFormItemDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // A non-null item is judged only by its own Validate; the base check is used just
                // for a null item.
                return item.Validate();
            }
            return base.ValidateItem(item, oldValues);
        }

        void RaiseLandingItemAddedOrUpdatedAction()
        {
            if (LandingItemAddedOrUpdated != null)
                LandingItemAddedOrUpdated();
        }

        /// <summary>
        /// Dropping the action releases the owning view model's handler.
        /// </summary>
        public override void Cleanup()
        {
            LandingItemAddedOrUpdated = null;
            base.Cleanup();
        }
    }
}
