/*
 * Runs a dialog that maps a spare part to an order line, either by picking an existing part from a
 * search list or by creating a new part and mapping it once it is saved. Refresh takes the order
 * line parameters, builds the search view and its part list, and subscribes to the list's events.
 * A search enables the add-new command, and a selection change loads the side details and
 * refreshes command states. Both mapping paths wrap the part in a
 * SearchSparePartResponseViewModel, send it through the MvvmLight messenger with the parent id as
 * token, and close the dialog. Context holds the child view being shown and moves from the search
 * view to the new-part view.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class HdmMapSparesDailogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set by Refresh from its parameter; supplies the ids for the search view and the
        /// messenger token used when a spare is mapped.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Data.OrderLineParameters _ordelineParametres;
        /// <summary>
        /// Starts false, becomes true when the part list reports a search, and is not reset in this
        /// class; it alone decides whether AddNewSpareCommand can run.
        /// </summary>
        private bool _isSearching;
        private HdmAddNewPartDetailsViewModel _newPartDetails;
        /// <summary>
        /// Child view model currently shown in the dialog body; CleanupObjects cleans it up along
        /// with the other children.
        /// </summary>
        private BaseViewModel _context;
        private HdmMapSparesViewModel _searchView;
        private HdmFindSpareDetailsViewModel _spareDetailsView;
        /// <summary>
        /// Read by SetTitle to choose between the search title and the add-part title.
        /// </summary>
        private bool _isAddNewPart;

        #endregion Fields

        #region Properties

        public HdmAddNewPartDetailsViewModel NewPartDetails
        {
            get { return _newPartDetails; }
            set { Set(() => NewPartDetails, ref _newPartDetails, value); }
        }

        public BaseViewModel Context
        {
            get { return _context; }
            set { Set(() => Context, ref _context, value); }
        }

        public HdmMapSparesViewModel SearchView
        {
            get { return _searchView; }
            set { Set(() => SearchView, ref _searchView, value); }
        }

        public HdmFindSpareDetailsViewModel SpareDetailsView
        {
            get { return _spareDetailsView; }
            set { Set(() => SpareDetailsView, ref _spareDetailsView, value); }
        }

        public bool IsAddNewPart
        {
            get { return _isAddNewPart; }
            set { Set(() => IsAddNewPart, ref _isAddNewPart, value); }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _mapCommand;
        /// <summary>
        /// Built on first access; CleanUpCommands nulls the backing field, so a later access builds
        /// a fresh command.
        /// </summary>
        public RelayCommand MapCommand
        {
            get
            {
                return _mapCommand
                    ?? (_mapCommand = new RelayCommand(MapSpares, CanMapSpares));
            }
        }

        private RelayCommand _addNewSpareCommand;
        public RelayCommand AddNewSpareCommand
        {
            get
            {
                return _addNewSpareCommand
                    ?? (_addNewSpareCommand = new RelayCommand(OpenAddNewSpareView, CanOpenAddNewSpare));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Only in the designer does this fill NewPartDetails and show it as Context; at run time
        /// the views are built by Initialise and Refresh.
        /// </summary>
        public HdmMapSparesDailogViewModel()
            : base("Find Spares", "Find Spare Dailog", null)
        {
            if (IsInDesignMode)
            {
                NewPartDetails = new HdmAddNewPartDetailsViewModel();
                Context = NewPartDetails;
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The side details panel starts disabled and is only enabled by EnableSideDetails when a
        /// part is selected.
        /// </summary>
        protected override void Initialise()
        {
            SpareDetailsView = new HdmFindSpareDetailsViewModel(NavigationContext, false) { IsEnabled = false };
        }

        /// <summary>
        /// A parameter that is not OrderLineParameters leaves the existing views and Context
        /// untouched.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _ordelineParametres = parameter as OrderLineParameters;

            if (_ordelineParametres != null)
            {
                InitialiseViews();

                Context = SearchView;
            }
        }

        /// <summary>
        /// Checks the backing fields rather than the properties, so raising change events never
        /// creates a command that has not been used yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapCommand != null) { _mapCommand.RaiseCanExecuteChanged(); }
            if (_addNewSpareCommand != null) { _addNewSpareCommand.RaiseCanExecuteChanged(); }
            if (_saveCommand != null) { _saveCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// NewPartDetails.Validate runs before base.Validate, so its own validation still runs even
        /// when the base check fails; a null NewPartDetails counts as valid.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;
            if (NewPartDetails != null)
            {
                isValid = NewPartDetails.Validate();
            }

            return base.Validate() && isValid;
        }

        #region Helpers

        private void InitialiseViews()
        {
            // The search view starts visible; OpenAddNewSpareView hides it when the user switches
            // to creating a part.
            SearchView = new HdmMapSparesViewModel(NavigationContext, _ordelineParametres.VesselId, _ordelineParametres.ComponentId, 
                _ordelineParametres.ParentId, _ordelineParametres.AddedPartIds)
            {
                IsVisible = true
            };

            // These three subscriptions are undone in CleanupObjects before the search view is
            // cleaned up.
            SearchView.PartList.OnPartAdded += ClosePopUp;
            SearchView.PartList.OnSearching += EnableAddPartButton;
            SearchView.OnSelectedItemsChanged += EnableSideDetails;

            // This instance is replaced by a fresh one in ShowAddNewSpares when the user opens the
            // add-part view.
            NewPartDetails = new HdmAddNewPartDetailsViewModel(NavigationContext, _ordelineParametres);
        }

        private bool CanMapSpares()
        {
            return SearchView != null && SearchView.PartList != null && SearchView.PartList.SelectedItem != null;
        }

        private void MapSpares()
        {
            // Rejects a part already on the order line: with AddedPartIds {"A","B"} and a selected
            // PartId of "B", an alert is shown and nothing is sent or closed.
            if (_ordelineParametres != null && _ordelineParametres.AddedPartIds != null &&
                _ordelineParametres.AddedPartIds.Any(partId => SearchView.PartList.SelectedItem.PartId == partId))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Selected spare is already mapped.");
            }
            else
            {
                if (SearchView != null && SearchView.PartList != null && SearchView.PartList.SelectedItem != null)
                {
                    var selectedSpare = SearchView.PartList.SelectedItem;
                    // Copies the selected list item into the response shape; several names differ
                    // between the two, such as MeasurUnit to MeasurementUnit and QuantityROB to
                    // RemainingOnBoard.
                    var spareResponse = new SearchSparePartResponseViewModel(new Contracts.Custom.PlannedMaintenance.SearchSparePartResponse()
                    {
                        VivId = selectedSpare.VesselInventoryId,
                        VesselInventoryName = selectedSpare.PartName,
                        MakerReferenceNumber = selectedSpare.MakerReferenceNumber,
                        DrawingPosition = selectedSpare.DrawingPosition,
                        PlateSheetNumber = selectedSpare.PlateSheetNumber,
                        EstimatedPrice = selectedSpare.EstimatedPrice,
                        IsCertificateRequired = selectedSpare.IsCertificateRequired,
                        IsDangerousGoods = selectedSpare.IsDangerousGoods,
                        IsCritical = selectedSpare.IsCritical,
                        MeasurementUnit = selectedSpare.MeasurUnit,
                        MinimumStock = selectedSpare.MinimunStock,
                        RemainingOnBoard = selectedSpare.QuantityROB,
                        RecommendedROB = selectedSpare.RecommendedQuantity,
                        ParId = selectedSpare.PartId,
                        OperationalMinimumStock = selectedSpare.OperationalMinimumStock
                    }, NavigationContext, true)
                    {
                        // Only this path sets HasMultipleMappedComponents; the new-part path in
                        // PartDetails_SaveExecuted leaves it at its default.
                        HasMultipleMappedComponents = selectedSpare.IsShared
                    };

                    // With MvvmLight's Messenger, only recipients registered for this type with
                    // the same ParentId token receive the message.
                    Messenger.Default.Send(spareResponse, _ordelineParametres.ParentId);
                    CloseAfterSave();
                }
            }
        }

        private bool CanOpenAddNewSpare()
        {
            return _isSearching;
        }

        /// <summary>
        /// Hides the search list and switches the title before loading starts; the load task is
        /// discarded, so the command returns before the new-part view is ready.
        /// </summary>
        private void OpenAddNewSpareView()
        {
            if (SearchView != null)
            {
                SearchView.IsVisible = false;
            }

            IsAddNewPart = true;
            SetTitle();
            _ = ShowAddNewSpares();
        }

        private void SetTitle()
        {
            Title = IsAddNewPart ? "Add New Part" : "Find Spares";
        }

        /// <summary>
        /// A new details view model is built on each call, so reopening the add-part view starts
        /// from a fresh form.
        /// </summary>
        private async Task ShowAddNewSpares()
        {
            NewPartDetails = new HdmAddNewPartDetailsViewModel(NavigationContext, _ordelineParametres);

            AddIsBusy();
            // A cancelled load is swallowed and the method carries on to wire up events and show
            // the view; the busy indicator is always removed.
            try
            {
                await NewPartDetails.Refresh();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Each edit in the new-part view re-queries command states, which is what lets
            // SaveCommand become enabled.
            NewPartDetails.ValueChanged += RaiseCommandChanges;

            // Pre-fills the new part with the name, drawing position, maker reference and plate
            // sheet values from the part list, then listens for edits and for a completed save.
            if (NewPartDetails != null && NewPartDetails.PartDetails != null && SearchView != null && SearchView.PartList != null)
            {
                NewPartDetails.PartDetails.VesselInventoryName = SearchView.PartList.PartName;
                NewPartDetails.PartDetails.DrawingPosition = SearchView.PartList.DrawingPosition;
                NewPartDetails.PartDetails.MakerReferenceNumber = SearchView.PartList.MakerReference;
                NewPartDetails.PartDetails.PlateSheetNumber = SearchView.PartList.PlateSheetNumber;
                NewPartDetails.PartDetails.PropertyChanged += NewPartDetails_PropertyChanged;
                NewPartDetails.PartDetails.SaveExecuted += PartDetails_SaveExecuted;
            }

            // Context switches to the new-part view only after its load has finished.
            Context = NewPartDetails;

            RaiseCommandChanges();
        }

        private void NewPartDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Acts only when the event reports true and the sender is a VesselInventoryViewModel; it
        /// then maps the saved part, with EstimatedCost feeding EstimatedPrice, and closes the
        /// dialog.
        /// </summary>
        private void PartDetails_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data && sender != null && _ordelineParametres != null)
            {
                var partDetails = sender as VesselInventoryViewModel;
                if (partDetails != null)
                {
                    var selectedSpare = new SearchSparePartResponseViewModel(new Contracts.Custom.PlannedMaintenance.SearchSparePartResponse
                    {
                        VivId = partDetails.VivId,
                        VesselInventoryName = partDetails.VesselInventoryName,
                        MakerReferenceNumber = partDetails.MakerReferenceNumber,
                        DrawingPosition = partDetails.DrawingPosition,
                        PlateSheetNumber = partDetails.PlateSheetNumber,
                        EstimatedPrice = partDetails.EstimatedCost,
                        IsCertificateRequired = partDetails.IsCertificateRequired,
                        IsDangerousGoods = partDetails.IsDangerousGoods,
                        IsCritical = partDetails.IsCritical,
                        MeasurementUnit = partDetails.MeasurementUnit,
                        MinimumStock = partDetails.MinimumStock,
                        RemainingOnBoard = partDetails.RemainingOnBoard,
                        RecommendedROB = partDetails.RecommendedROB,
                        ParId = partDetails.ParId,
                        OperationalMinimumStock = partDetails.OperationalMinimumStock
                    }, NavigationContext, true);

                    Messenger.Default.Send(selectedSpare, _ordelineParametres.ParentId);
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Save is possible when the part details are dirty, any stock detail is new or dirty, or
        /// the navigation context itself is dirty.
        /// </summary>
        private bool CanSave()
        {
            return (NewPartDetails != null && NewPartDetails.PartDetails != null && NewPartDetails.PartDetails.IsDirty) ||
                (NewPartDetails != null && NewPartDetails.StockDetailList != null && NewPartDetails.StockDetailList.Any(x => x.IsNew || x.IsDirty)) ||
                (NavigationContext != null && NavigationContext.IsDirty);
        }

        /// <summary>
        /// Stock details are prepared synchronously before the async save starts; mapping and
        /// closing the dialog for a new part happen in PartDetails_SaveExecuted.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                SetSave();
                _ = SavePart();
            }
        }

        private void SetSave()
        {
            if (NewPartDetails != null)
            {
                NewPartDetails.SaveStockDetails();
            }
        }

        private async Task SavePart()
        {
            // Cancellation is swallowed and the busy indicator is always removed, even when Save
            // throws something else.
            AddIsBusy();
            try
            {
                if (NewPartDetails != null)
                {
                    await NewPartDetails.Save();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs when the part list reports an added part, and closes only if CanClose allows it.
        /// </summary>
        private void ClosePopUp()
        {
            if (CanClose())
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Raises the change through the property, so the command is built here if it does not yet
        /// exist.
        /// </summary>
        private void EnableAddPartButton()
        {
            _isSearching = true;
            if (AddNewSpareCommand != null)
            {
                AddNewSpareCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// With a selected item, the side details are enabled and reloaded for that part; with an
        /// empty list or no selection they are hidden and disabled. Commands are re-queried in both
        /// cases because MapCommand depends on the selection.
        /// </summary>
        private void EnableSideDetails()
        {
            if (SpareDetailsView != null)
            {
                if (SearchView != null && SearchView.PartList != null && SearchView.PartList.Any() && SearchView.PartList.SelectedItem != null)
                {
                    SpareDetailsView.IsEnabled = true;
                    var selectedPart = new FindSpareResponseViewModel(new Contracts.Custom.PlannedMaintenance.FindSpareResponse()
                    {
                        PartId = SearchView.PartList.SelectedItem.PartId,
                        VesselInventoryId = SearchView.PartList.SelectedItem.VesselInventoryId
                    }, NavigationContext, false);
                    // The details load is not awaited, so a quick second selection can start
                    // another load before the first finishes.
                    _ = ResetSideDetails(selectedPart);
                }
                else
                {
                    SpareDetailsView.IsVisible = false;
                    SpareDetailsView.IsEnabled = false;
                }
            }
            RaiseCommandChanges();
        }

        private async Task ResetSideDetails(FindSpareResponseViewModel selectedPart)
        {
            await SpareDetailsView.RefreshDetails(selectedPart);
        }

        #endregion Helpers

        #endregion Methods

        #region Cleanup

        /// <summary>
        /// Commands are dropped first, then the child view models, and the base class is cleaned up
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            CleanUpCommands();
            CleanupObjects();

            base.Cleanup();
        }

        private void CleanUpCommands()
        {
            _mapCommand = null;
            _addNewSpareCommand = null;
            _saveCommand = null;
        }

        private void CleanupObjects()
        {
            // The search view's handlers are detached before it is cleaned up, so its part list no
            // longer calls back into this dialog.
            if (_searchView != null) 
            { 
                _searchView.PartList.OnPartAdded -= ClosePopUp;
                _searchView.PartList.OnSearching -= EnableAddPartButton;
                _searchView.OnSelectedItemsChanged -= EnableSideDetails;
                _searchView.Cleanup();
                _searchView = null;
            }
            if (_newPartDetails != null) 
            {
                _newPartDetails.Cleanup();
                _newPartDetails = null;
            }
            if (_spareDetailsView != null)
            {
                _spareDetailsView.Cleanup();
                _spareDetailsView = null;
            }
            // Context points at one of the child views set above, such as SearchView or
            // NewPartDetails.
            if (_context != null)
            {
                _context.Cleanup();
                _context = null;
            }
        }

        #endregion Cleanup
    }
}
