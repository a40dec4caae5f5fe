/*
 * Runs the spare-mapping dialog for an order line: it searches existing spares, maps a selected
 * one, or creates and saves a new spare and maps that instead. Refresh receives the
 * OrderLineParameters and builds the search view and part-details view, and Context decides which
 * one is shown. Search-list events drive the side details panel and the add-new-spare command.
 * Both the map path and the save path publish a SearchSparePartResponseViewModel through the MVVM
 * Light Messenger, using the parent id as the token, and then close the dialog. Cleanup unhooks
 * those event handlers and releases every child view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LinkSpare;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    /// <summary>
    /// Dialog view model that switches between searching for a spare and adding a new one, and
    /// reports the chosen part to listeners registered under the parent id.
    /// </summary>
    class MapSparesDailogViewModel : BaseNavigationViewModel
    {
        #region Fields

       
        /// <summary>
        /// Set by Refresh and read by every later step. It supplies the vessel, component and
        /// parent ids and the ids of parts already added.
        /// </summary>
        private OrderLineParameters _ordelineParametres;
        /// <summary>
        /// Starts false and becomes true on the first search event. After that it stays true for
        /// this instance and gates AddNewSpareCommand.
        /// </summary>
        private bool _isSearching;
        private AddNewPartDetailsViewModel _newPartDetails;
        /// <summary>
        /// The view model currently shown in the dialog body. It is SearchView after Refresh and
        /// NewPartDetails once the add-new path has loaded.
        /// </summary>
        private BaseViewModel _context;
        private MapSparesViewModel _searchView;
        private FindSpareDetailsViewModel _spareDetailsView;

        /// <summary>
        /// True once the user has switched to the add-new-spare path. SetDialogTitle reads it to
        /// choose the title.
        /// </summary>
        private bool _isAddNewPart;
        

        #endregion

        #region Properties                 

        public AddNewPartDetailsViewModel NewPartDetails
        {
            get
            {
                return _newPartDetails;
            }
            set
            {
                this.Set(() => NewPartDetails, ref _newPartDetails, value);
            }
        }
        public BaseViewModel Context
        {
            get
            {
                return _context;
            }
            set
            {
                this.Set(() => Context, ref _context, value);
            }
        }

        public MapSparesViewModel SearchView
        {
            get
            {
                return _searchView;
            }
            set
            {
                this.Set(() => SearchView, ref _searchView, value);
            }
        }
        public FindSpareDetailsViewModel SpareDetailsView
        {
            get
            {
                return _spareDetailsView;
            }
            set
            {
                this.Set(() => SpareDetailsView, ref _spareDetailsView, value);
            }
        }
        public bool IsAddNewPart
        {
            get
            {
                return _isAddNewPart;
            }
            set
            {
                this.Set(() => IsAddNewPart, ref _isAddNewPart, value);
            }
        }
        #endregion

        #region Commands

        private RelayCommand _mapCommand;
        public RelayCommand MapCommand
        {
            get
            {
                // Built on first access and then reused. CanMapSpares is only re-checked when
                // RaiseCommandChanges runs, for example after a selection change.
                return _mapCommand ?? (_mapCommand = new RelayCommand(MapSpares, CanMapSpares));
            }
        }

        private RelayCommand _addNewSpareCommand;
        public RelayCommand AddNewSpareCommand
        {
            get
            {
                // Enabled only after a search has run and the user holds the module permission
                // checked in CanOpenAddNewSpare.
                return _addNewSpareCommand ?? (_addNewSpareCommand = new RelayCommand(OpenAddNewSpareView, CanOpenAddNewSpare));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constuctor

        /// <summary>
        /// Starts with the search title. SetDialogTitle later switches it between "Find Spares" and
        /// "Add New Spare".
        /// </summary>
        public MapSparesDailogViewModel()
            : base("Find Spares", "Find Spare Dailog", null)
        {
            if (IsInDesignMode)
            {

            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The side details panel is created once here and starts disabled. EnableSideDetails
        /// enables and fills it when a part is selected.
        /// </summary>
        protected override void Initialise()
        {
            SpareDetailsView = new FindSpareDetailsViewModel(NavigationContext, false);
            SpareDetailsView.IsEnabled = false;
        }

        /// <summary>
        /// Anything that is not an OrderLineParameters is ignored and the current views stay as
        /// they are. A valid parameter rebuilds both child views and shows the search view.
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
        /// Each command is created lazily, so one that has never been bound is still null and is
        /// skipped. Raising CanExecuteChanged makes the bound buttons re-query CanMapSpares,
        /// CanOpenAddNewSpare and CanSave.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapCommand != null)
            {
                _mapCommand.RaiseCanExecuteChanged();
            }
            if (_addNewSpareCommand != null)
            {
                _addNewSpareCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #region Context Methods

        private void InitialiseViews()
        {
            // The search view is limited to the order line's vessel and component, and it receives
            // the ids of parts already added.
            SearchView = new MapSparesViewModel(
                              NavigationContext,
                              _ordelineParametres.VesselId,
                              _ordelineParametres.ComponentId,
                              _ordelineParametres.ParentId,
                              _ordelineParametres.AddedPartIds);
            SearchView.IsVisible = true;
            // These three subscriptions are removed again in CleanupObjects. Adding a part closes
            // the popup, a search enables the add button, and a selection change refreshes the
            // side panel.
            SearchView.PartList.OnPartAdded += new Action(ClosePopUp);
            SearchView.PartList.OnSearching += new Action(EnableAddPartButton);
            SearchView.OnSelectedItemsChanged += new Action(EnableSideDetails);


            // A details view is prepared here as well, but ShowAddNewSpares replaces it with a
            // fresh instance when the add-new path opens.
            NewPartDetails = new AddNewPartDetailsViewModel(NavigationContext, _ordelineParametres);
        }



        //Map Spares Commands
        private bool CanMapSpares()
        {
            // Requires a search list with a selected row. Every link in that chain is null-checked
            // because the views only exist after Refresh.
            return SearchView != null && SearchView.PartList != null && SearchView.PartList.SelectedItem != null;
        }
        private void MapSpares()
        {
            // A part whose id is already in AddedPartIds is refused with a warning and nothing is
            // sent. For example, if AddedPartIds holds the selected PartId, the dialog stays open.
            if (_ordelineParametres != null && _ordelineParametres.AddedPartIds != null && _ordelineParametres.AddedPartIds.Any(partId => SearchView.PartList.SelectedItem.PartId == partId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected spare is already mapped.");
                return;
            }

            if (SearchView != null && SearchView.PartList != null && SearchView.PartList.SelectedItem != null)
            {
                var selectedPart = SearchView.PartList.SelectedItem;
                // Copies the selected search row into the response shape the listener expects,
                // field by field. The final constructor argument is passed as true.
                var mappedPart = new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    VivId = selectedPart.VesselInventoryId,
                    VesselInventoryName = selectedPart.PartName,
                    MakerReferenceNumber = selectedPart.MakerReferenceNumber,
                    DrawingPosition = selectedPart.DrawingPosition,
                    PlateSheetNumber = selectedPart.PlateSheetNumber,
                    EstimatedPrice = selectedPart.EstimatedPrice,
                    IsCertificateRequired = selectedPart.IsCertificateRequired,
                    IsDangerousGoods = selectedPart.IsDangerousGoods,
                    IsCritical = selectedPart.IsCritical,
                    MeasurementUnit = selectedPart.MeasurUnit,
                    MinimumStock = selectedPart.MinimunStock,
                    RemainingOnBoard = selectedPart.QuantityROB,
                    RecommendedROB = selectedPart.RecommendedQuantity,
                    ParId = selectedPart.PartId,
                    OperationalMinimumStock = selectedPart.OperationalMinimumStock,
                    OperationalImpactName = selectedPart.OperationImpactName,
                    OperationalImpactDesc = selectedPart.OperationImpactDesc,
                }, NavigationContext, true)
                {
                    // Carries the row's IsShared flag across, so the receiver can tell that the
                    // spare is also mapped to other components.
                    HasMultipleMappedComponents = selectedPart.IsShared,
                };

                // The MVVM Light Messenger delivers this only to recipients registered with the
                // same ParentId token, so just the matching parent screen receives the mapped
                // part.
                Messenger.Default.Send<SearchSparePartResponseViewModel>(mappedPart, _ordelineParametres.ParentId);
                CloseAfterSave();
            }
        }
        private bool CanOpenAddNewSpare()
        {
            // Both conditions must hold: a search has run, and the planned-maintenance module
            // grants the permission stored under this security key.
            return _isSearching && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FDF45A03-CE48-434F-8642-060F4A87C871").Permission;
        }
        /// <summary>
        /// Hides the search list before switching, then starts loading the new-part view without
        /// awaiting it. The dialog title therefore changes before the details have finished
        /// loading.
        /// </summary>
        private void OpenAddNewSpareView()
        {
            if(SearchView!=null)
            {
                SearchView.IsVisible = false; 
            }
          
            IsAddNewPart = true;
            SetDialogTitle();
            _ = ShowAddNewSpares();
        }

        private void SetDialogTitle()
        {

            if (IsAddNewPart)
            {
                Title = "Add New Spare";
            }
            else
            {
                Title = "Find Spares";
            }

        }

        /// <summary>
        /// Creates a new details view, loads it under the busy indicator, and pre-fills it from the
        /// search. Only then does it make the view the dialog content.
        /// </summary>
        private async Task ShowAddNewSpares()
        {
            NewPartDetails = new AddNewPartDetailsViewModel(NavigationContext, _ordelineParametres);

            AddIsBusy();
            try
            {
                await NewPartDetails.Refresh();
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy indicator is removed even if the refresh throws. A cancelled refresh is
                // swallowed, and the method carries on to show the view.
                RemoveIsBusy();
            }

            // Any value change in the new part re-evaluates the commands, so the Save button
            // follows the form state.
            NewPartDetails.ValueChanged += new Action(RaiseCommandChanges);

            if (NewPartDetails != null && NewPartDetails.PartDetails != null && SearchView != null && SearchView.PartList != null)
            {
                // Carries over the name, drawing position, maker reference and plate sheet from
                // the search fields, so the user does not retype them.
                NewPartDetails.PartDetails.VesselInventoryName = SearchView.PartList.PartName;
                NewPartDetails.PartDetails.DrawingPosition = SearchView.PartList.DrawingPosition;
                NewPartDetails.PartDetails.MakerReferenceNumber = SearchView.PartList.MakerReference;
                NewPartDetails.PartDetails.PlateSheetNumber = SearchView.PartList.PlateSheetNumber;
                NewPartDetails.PartDetails.PropertyChanged += NewPartDetails_PropertyChanged;
                // The save result arrives through this event rather than as a return value from
                // SavePart.
                NewPartDetails.PartDetails.SaveExecuted += PartDetails_SaveExecuted;
            }

            Context = NewPartDetails;
        }
        private void NewPartDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArg)
        {
            // Each property edit on the part re-checks CanSave.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Acts only on a successful save (Data is true) whose sender is a
        /// VesselInventoryViewModel. A failed save or any other sender leaves the dialog open.
        /// </summary>
        private void PartDetails_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data && sender != null && _ordelineParametres != null)
            {
                VesselInventoryViewModel savedSpare = sender as VesselInventoryViewModel;
                if (savedSpare != null)
                {
                    // Builds the same response shape as MapSpares from the saved inventory record.
                    // Unlike MapSpares, it sets neither the operational impact name and
                    // description nor HasMultipleMappedComponents.
                    var savedPart = new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                    {
                        VivId = savedSpare.VivId,
                        VesselInventoryName = savedSpare.VesselInventoryName,
                        MakerReferenceNumber = savedSpare.MakerReferenceNumber,
                        DrawingPosition = savedSpare.DrawingPosition,
                        PlateSheetNumber = savedSpare.PlateSheetNumber,
                        EstimatedPrice = savedSpare.EstimatedCost,
                        IsCertificateRequired = savedSpare.IsCertificateRequired,
                        IsDangerousGoods = savedSpare.IsDangerousGoods,
                        IsCritical = savedSpare.IsCritical,
                        MeasurementUnit = savedSpare.MeasurementUnit,
                        MinimumStock = savedSpare.MinimumStock,
                        RemainingOnBoard = savedSpare.RemainingOnBoard,
                        RecommendedROB = savedSpare.RecommendedROB,
                        ParId = savedSpare.ParId,
                        OperationalMinimumStock = savedSpare.OperationalMinimumStock
                    }, NavigationContext, true);

                    // Uses the same ParentId token as MapSpares, so one listener handles parts
                    // that were mapped and parts that were newly created.
                    Messenger.Default.Send<SearchSparePartResponseViewModel>(savedPart, _ordelineParametres.ParentId);
                    CloseAfterSave();
                }
            }
        }

        //Save Commands
        private bool CanSave()
        {
            // Save is enabled by any of three conditions: the part form is dirty, any stock
            // location row is new or dirty, or the navigation context is dirty. For example, a
            // clean form with one newly added location row still enables Save.
            return (NewPartDetails != null && NewPartDetails.PartDetails != null && NewPartDetails.PartDetails.IsDirty)
                || (NewPartDetails != null && NewPartDetails.GeneralTab != null && NewPartDetails.GeneralTab.StockDetailList != null && NewPartDetails.GeneralTab.StockDetailList.Any(x => x.IsNew || x.IsDirty))
                || NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// Runs as async void from the command. The location list on the entity is created when
        /// missing, so the stock rows can be appended before validation.
        /// </summary>
        private async void Save()
        {
            if (NewPartDetails != null)
            {
                if (NewPartDetails.PartDetails != null)
                {
                    if (NewPartDetails.PartDetails.Entity != null)
                    {
                        if (NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails == null)
                        {
                            NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails = new List<VesselInventoryLocation>();
                        }

                        if (NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails != null
                            && NewPartDetails.GeneralTab != null
                            && NewPartDetails.GeneralTab.StockDetailList != null
                            && NewPartDetails.GeneralTab.StockDetailList.Any())
                        {
                            // Only rows without a PilId are added, which keeps locations that
                            // already have one from being added twice. This runs on every Save
                            // click, including when Validate then fails, so rows already in the
                            // list are skipped.
                            NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails.AddRange(NewPartDetails.GeneralTab.StockDetailList.Where(x => string.IsNullOrWhiteSpace(x.PilId) && !NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails.Contains(x.Entity)).Select(x => x.Entity).ToList());
                        }
                    }

                    // Validation decides whether anything is saved. When it fails, the rows
                    // already appended above stay on the entity.
                    if (NewPartDetails != null && NewPartDetails.Validate())
                    {
                        // SavePart is awaited, so an exception other than cancellation is raised
                        // back on the UI context; the result comes back through the SaveExecuted
                        // event handled in PartDetails_SaveExecuted.
                        await SavePart();
                    }
                }
            }
        }
        /// <summary>
        /// Shows the busy indicator for the duration of the save. A cancellation is swallowed and
        /// the indicator is always removed.
        /// </summary>
        private async Task SavePart()
        {
            AddIsBusy();
            try
            {
                await NewPartDetails.PartDetails.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        //Common Commands
        private void ClosePopUp()
        {
            // Closing depends on CanClose, so a part-added event does not close the dialog when
            // that check refuses.
            if (CanClose())
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Called on every search. Only the first call changes the flag, but each call re-queries
        /// the add command.
        /// </summary>
        private void EnableAddPartButton()
        {
            _isSearching = true;

            if (AddNewSpareCommand != null)
                AddNewSpareCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// With a selected row, the side panel is enabled and loads that part's details without
        /// awaiting them. With no rows or no selection, the panel is hidden and disabled.
        /// </summary>
        private void EnableSideDetails()
        {
            if (SpareDetailsView != null)
            {
                if (SearchView != null && SearchView.PartList != null && SearchView.PartList.Any() && SearchView.PartList.SelectedItem != null)
                {
                    SpareDetailsView.IsEnabled = true;

                    // Only the part id and inventory id are passed, which is all the side panel
                    // needs in order to load its own details.
                    var findSpareResponse = new FindSpareResponseViewModel(new FindSpareResponse()
                    {
                        PartId = SearchView.PartList.SelectedItem.PartId,
                        VesselInventoryId = SearchView.PartList.SelectedItem.VesselInventoryId,
                    }, NavigationContext, false);
                    _ = ResetSideDetails(findSpareResponse);
                }
                else
                {
                    SpareDetailsView.IsVisible = false;
                    SpareDetailsView.IsEnabled = false;
                }
            }

            // Runs in both branches so that MapCommand follows the current selection.
            RaiseCommandChanges();
        }

        private async Task ResetSideDetails(FindSpareResponseViewModel selectedPart)
        {
            await SpareDetailsView.RefreshDetails(selectedPart);
        }
        /// <summary>
        /// Cleanups this instance- object references created
        /// </summary>
        public override void Cleanup()
        {
            // Commands are cleared first, then the child view models are cleaned up and released,
            // and the base cleanup runs last.
            CleanUpCommands();
            CleanupObjects();
            base.Cleanup();
        }
        /// <summary>
        /// Cleans up Command references created
        /// </summary>
        private void CleanUpCommands()
        {
            _mapCommand = null;
            _addNewSpareCommand = null;
            _saveCommand = null;
        }

        /// <summary>
        /// Cleans up_ object reference created
        /// </summary>
        private void CleanupObjects()
        {
            if (_searchView != null)
            {
                // Removing a new Action built from the same method works because delegate equality
                // compares the target and the method.
                _searchView.PartList.OnPartAdded -= new Action(ClosePopUp);
                _searchView.PartList.OnSearching -= new Action(EnableAddPartButton);
                _searchView.OnSelectedItemsChanged -= new Action(EnableSideDetails);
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

            // Context holds one of the views released above, so it is cleaned up and cleared as
            // well.
            if (_context != null)
            {
                _context.Cleanup();
                _context = null;
            }
        }
        #endregion
        #endregion
    }
}
