/*
 * Finds a spare part for an order line and sends it back, or creates a new part and sends or saves
 * it. Refresh takes OrderLineParameters, builds the search view and the part editor, and opens
 * either the search or the add-new-part mode. Events from the search view drive the dialog's
 * state: a search unlocks Add New Spare, a selection fills the side panel and enables Map, and an
 * added part closes the dialog. Map, the editor's save handler and a final Save all build a
 * SearchSparePartResponseViewModel and broadcast it through the messenger with the order line's
 * ParentId as the token, then close. The parameters stored by Refresh are the shared state that
 * every one of these paths reads.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Threading;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Events;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonMapSpareNavigationViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        #region VARIABLES

        /// <summary>
        /// Holds the parameters from the latest Refresh, and is null when that refresh received any
        /// other type. Map, Save and the save handler read its ParentId, AddedPartIds,
        /// OnPartSelected and IsFinalSave.
        /// </summary>
        private OrderLineParameters _ordelineParameters;
        /// <summary>
        /// Only EnableAddPartButton sets this, and only to true, so once a search has run it stays
        /// set for the rest of the dialog's life and CanOpenAddNewSpare no longer blocks on it.
        /// </summary>
        private bool _isSearching;
        private CommonAddNewPartDetailViewModel _newPartDetails;
        /// <summary>
        /// Holds the view model shown as the dialog's content. Refresh sets it to SearchView in
        /// search mode, and CleanupObjects cleans it up with the other views.
        /// </summary>
        BaseViewModel _context;
        CommonMapSpareViewModel _searchView;


        CommonFindSpareDetailsViewModel _spareDetailsView;
        bool _isAddNewPart;

        /// <summary>
        /// The commands are created on first access. RaiseCommandChanges only re-queries the
        /// commands that already exist, so it never creates one.
        /// </summary>
        RelayCommand _mapCommand;
        RelayCommand _addNewSpareCommand;
        RelayCommand _saveCommand;

        #endregion

        #region Command
        #endregion

        #region PUBLIC PROPERTIES
        #region Map Command
        public RelayCommand MapCommand
        {
            get
            {
                // CanMapSpares is queried again whenever RaiseCommandChanges runs, which
                // EnableSideDetails triggers after each selection change in the search list.
                return _mapCommand ?? (_mapCommand = new RelayCommand(
                    MapSpares,
                    CanMapSpares));
            }
        }
        #endregion
        #region Add New Spare Command
        public RelayCommand AddNewSpareCommand
        {
            get
            {
                // CanOpenAddNewSpare is queried again by EnableAddPartButton after a search starts
                // and by RaiseCommandChanges.
                return _addNewSpareCommand ?? (_addNewSpareCommand = new RelayCommand(
                    OpenAddNewSpareView,
                    CanOpenAddNewSpare));
            }
        }
        #endregion


        #region Save Command
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave only checks that something is dirty. Save then runs validation before it
                // carries any data forward.
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                    Save,
                    CanSave));
            }
        }
        #endregion
        #endregion
        #region CTOR
        /// <summary>
        /// This passes the initial title. SetDialogTitle later switches Title between the search
        /// title and the add-new-spare title.
        /// </summary>
        public CommonMapSpareNavigationViewModel()
            : base("Find Spares", "Find Spare Dailog")
        {
            if (IsInDesignMode)
            {

                #region Test Data

                #endregion Test Data

            }
        }
        #endregion
        #region PROTECTED METHOD(S)


        protected override void Initialise()
        {
            // The side panel is built only once, here. Refresh rebuilds the search view and the
            // part editor but keeps this panel.
            SpareDetailsView = new CommonFindSpareDetailsViewModel(NavigationContext, false);
            // The panel stays disabled until EnableSideDetails sees a selected part.
            SpareDetailsView.IsEnabled = false;
        }

        /// <summary>
        /// Any parameter other than OrderLineParameters leaves the views uninitialised and the
        /// dialog empty.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _ordelineParameters = parameter as OrderLineParameters;

            if (_ordelineParameters != null)
            {
                // The views are rebuilt on each refresh, and event handlers are attached to the
                // new SearchView.
                InitialiseViews();

                // In add mode the search view is hidden and the title changes, and Context is not
                // pointed at SearchView on this path.
                if (_ordelineParameters.IsShowAddNewPartView)
                {
                    OpenAddNewSpareView();
                }

                else
                {
                    Context = SearchView;
                }
            }
        }


        /// <summary>
        /// Each command is re-queried before the base class runs its own refresh of command state.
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
        #endregion
        #region PRIVATE METHOD(S)

        private void InitialiseViews()
        {

            // AddedPartIds is passed down so that spares already on the order line can be
            // recognised.
            SearchView = new CommonMapSpareViewModel(NavigationContext, _ordelineParameters.VesselId, _ordelineParameters.ComponentId, _ordelineParameters.ParentId, _ordelineParameters.AddedPartIds)
            {
                IsVisible = true
            };
            // ClosePopUp runs when a part is added from the list, EnableAddPartButton when a
            // search starts, and EnableSideDetails on each selection change. CleanupObjects
            // detaches these same three handlers.
            SearchView.PartList.OnPartAdded += ClosePopUp;
            SearchView.PartList.OnSearching += EnableAddPartButton;
            SearchView.OnSelectedItemsChanged += EnableSideDetails;
            // The part editor is built even when the dialog opens in search mode. This lets Save
            // work after the user switches to add mode later.
            NewPartDetails = new CommonAddNewPartDetailViewModel(NavigationContext, _ordelineParameters);
        }

        /// <summary>
        /// Map is enabled only while a part is selected in the search list.
        /// </summary>
        private bool CanMapSpares()
        {
            return SearchView != null && SearchView.PartList != null && SearchView.PartList.SelectedItem != null;
        }

        private void MapSpares()
        {
            // This reads SearchView.PartList.SelectedItem before the null checks below, so it
            // relies on the command's CanExecute having ensured a selection.
            if (_ordelineParameters != null && _ordelineParameters.AddedPartIds != null && _ordelineParameters.AddedPartIds.Any(partId => SearchView.PartList.SelectedItem.PartId == partId))
            {
                // For example, if AddedPartIds holds the selected PartId, only this alert shows,
                // nothing is sent and the dialog stays open.
                VMService.DialogService.AlertOnUI(MessageType.Information, "Selected spare is already mapped.");
                return;
            }
            else if (SearchView != null && SearchView.PartList != null && SearchView.PartList.SelectedItem != null)
            {
                var selectedSpare = SearchView.PartList.SelectedItem;

                // The grid row is copied field by field, and some names differ between the two
                // sides (PartName to VesselInventoryName, QuantityROB to RemainingOnBoard,
                // RecommendedQuantity to RecommendedROB, MeasurUnit to MeasurementUnit). A field
                // added on either side has to be mapped here by hand.
                var spare = new SearchSparePartResponseViewModel(new SearchSparePartResponse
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

                }, NavigationContext, true);
                // IsShared is not part of the response object, so it is copied onto the view model
                // after construction.
                spare.HasMultipleMappedComponents = selectedSpare.IsShared;
                // The spare is broadcast using the order line's ParentId as the messenger token,
                // so only recipients registered with that token receive it. The optional callback
                // is invoked as well.
                Messenger.Default.Send(spare, _ordelineParameters.ParentId);
                // The callback gets the same spare instance that was just sent through the
                // messenger.
                if (_ordelineParameters.OnPartSelected != null)
                {
                    _ordelineParameters.OnPartSelected.Invoke(spare);
                }
                // The dialog closes only after both notifications, and this path does not ask
                // CanClose.
                CloseAfterSave();


            }
        }

        /// <summary>
        /// The permission lookup runs on every CanExecute query, not just once.
        /// </summary>
        private bool CanOpenAddNewSpare()
        {
            // Adding a spare needs two things: a search must have run, and the user must hold the
            // permission under this security key.
            return _isSearching && VMService.ModuleService.GetSecurityKey(null, "FDF45A03-CE48-434F-8642-060F4A87C871").Permission;
        }

        /// <summary>
        /// IsAddNewPart has to be set before SetDialogTitle runs, because the title is read from
        /// that flag.
        /// </summary>
        private void OpenAddNewSpareView()
        {
            if (SearchView != null)
            {
                SearchView.IsVisible = false;
            }
            IsAddNewPart = true;
            SetDialogTitle();
            ShowAddNewSpares();
        }

        /// <summary>
        /// The title follows IsAddNewPart, so this needs to run again after every change to the
        /// flag.
        /// </summary>
        private void SetDialogTitle()
        {
            if (this.IsAddNewPart)
            {
                this.Title = "Add New Spare";
            }
            else
            {
                this.Title = "Find Spares";
            }
        }

        private async Task ShowAddNewSpares()
        {
        }

        /// <summary>
        /// Handles a successful save from the part editor. It sends the saved part as a spare to
        /// the order line in the same way Map does, but only when the event data is true.
        /// </summary>
        void PartDetails_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // All four checks must pass. When Data is false the handler does nothing and the
            // dialog stays open.
            if (eventArgs != null && eventArgs.Data && sender != null && _ordelineParameters != null)
            {
                // A sender of any other type is ignored without any notice.
                var partDetails = sender as VesselInventoryViewModel;
                if (partDetails != null)
                {
                    // Unlike MapSpares, this copies the stock locations from the entity. It copies
                    // no mapped components and does not set HasMultipleMappedComponents.
                    var spare = new SearchSparePartResponseViewModel(new SearchSparePartResponse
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
                        OperationalMinimumStock = partDetails.OperationalMinimumStock,
                        VesselInventoryLocationDetails = partDetails.Entity != null ? partDetails.Entity.VesselInventoryLocationDetails : null
                    }, NavigationContext, true);
                    Messenger.Default.Send(spare, _ordelineParameters.ParentId);
                    if (_ordelineParameters.OnPartSelected != null)
                    {
                        _ordelineParameters.OnPartSelected.Invoke(spare);
                    }
                    CloseAfterSave();
                }
            }
        }

        #region SAVE PART
        /// <summary>
        /// Save stays enabled if any of these is true: the part is dirty, any stock row is new or
        /// dirty, or the navigation context is dirty.
        /// </summary>
        private bool CanSave()
        {
            // Each of the three clauses is true when its object is missing or clean. For example,
            // a null NewPartDetails together with a clean navigation context disables Save.
            if ((NewPartDetails == null || NewPartDetails.PartDetails == null || !NewPartDetails.PartDetails.IsDirty)
               && (NewPartDetails == null || NewPartDetails.GeneralTab == null
               || NewPartDetails.GeneralTab.StockDetailList == null
               || !NewPartDetails.GeneralTab.StockDetailList.Any(x => x.IsNew || x.IsDirty))
               && (NavigationContext == null || !NavigationContext.IsDirty))
                return false;
            return true;
        }

        /// <summary>
        /// When validation fails, nothing is carried forward, sent or saved, and the editor stays
        /// open so the user can correct it.
        /// </summary>
        private async void Save()
        {
            if (NewPartDetails != null && NewPartDetails.Validate())
            {

                #region Carry forward the updated data
                // Only stock rows without a PilId, which are rows not yet stored, are appended to
                // the entity's locations. Rows already in the entity's locations are not added again.
                if (NewPartDetails.PartDetails != null)
                {
                    if (NewPartDetails.PartDetails.Entity != null)
                    {
                        if (NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails == null)
                        {
                            // A null location list is replaced with an empty one so the AddRange
                            // below has a list to add to.
                            NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails = new List<VesselInventoryLocation>();
                        }
                        if (NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails != null && NewPartDetails.GeneralTab != null && NewPartDetails.GeneralTab.StockDetailList != null && NewPartDetails.GeneralTab.StockDetailList.Any())
                        {
                            // For example, with three stock rows where one has a PilId and two do
                            // not, the first Save appends the two rows without one. A second Save
                            // appends none, because Contains, using the entity type's equality,
                            // finds both already in the list.
                            NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails.AddRange(NewPartDetails.GeneralTab.StockDetailList.Where(x => string.IsNullOrWhiteSpace(x.PilId) && !NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails.Contains(x.Entity)).Select(x => x.Entity).ToList());
                        }
                    }
                    if (NewPartDetails != null)
                    {
                        if (NewPartDetails.PartDetails.Entity != null)
                        {
                            if (NewPartDetails.PartDetails.Entity.MappedComponents == null)
                            {
                                // A null list is replaced with an empty one for the same reason as
                                // the location list above.
                                NewPartDetails.PartDetails.Entity.MappedComponents = new List<VesselInventoryEquip>();
                            }
                            // Only mapped components with no VaiId that are not flagged deleted
                            // are carried forward. This line reads GeneralTab without a null
                            // check.
                            if (NewPartDetails.PartDetails.Entity.MappedComponents != null && NewPartDetails.GeneralTab.MappedComponentsList != null && NewPartDetails.GeneralTab.MappedComponentsList.Any())
                            {
                                NewPartDetails.PartDetails.Entity.MappedComponents.AddRange(NewPartDetails.GeneralTab.MappedComponentsList.Where(x => string.IsNullOrWhiteSpace(x.VaiId) && !x.Deleted && !NewPartDetails.PartDetails.Entity.MappedComponents.Contains(x.Entity)).Select(x => x.Entity).ToList());
                            }
                        }

                        // When IsFinalSave is set, nothing is persisted here: the unsaved spare,
                        // with its components and locations, goes to the order line and the dialog
                        // closes. Otherwise the part is saved.
                        if (_ordelineParameters != null && _ordelineParameters.IsFinalSave)
                        {

                            // Unlike Map and the save handler, this path does not invoke
                            // OnPartSelected, so only messenger recipients registered with the
                            // ParentId token receive the spare.
                            var spare = new SearchSparePartResponseViewModel(new SearchSparePartResponse
                            {
                                VivId = NewPartDetails.PartDetails.VivId,
                                VesselInventoryName = NewPartDetails.PartDetails.VesselInventoryName,
                                MakerReferenceNumber = NewPartDetails.PartDetails.MakerReferenceNumber,
                                DrawingPosition = NewPartDetails.PartDetails.DrawingPosition,
                                PlateSheetNumber = NewPartDetails.PartDetails.PlateSheetNumber,
                                EstimatedPrice = NewPartDetails.PartDetails.EstimatedCost,
                                IsCertificateRequired = NewPartDetails.PartDetails.IsCertificateRequired,
                                IsDangerousGoods = NewPartDetails.PartDetails.IsDangerousGoods,
                                IsCritical = NewPartDetails.PartDetails.IsCritical,
                                MeasurementUnit = NewPartDetails.PartDetails.MeasurementUnit,
                                MinimumStock = NewPartDetails.PartDetails.MinimumStock,
                                RemainingOnBoard = NewPartDetails.PartDetails.RemainingOnBoard,
                                RecommendedROB = NewPartDetails.PartDetails.RecommendedROB,
                                ParId = NewPartDetails.PartDetails.ParId,
                                OperationalMinimumStock = NewPartDetails.PartDetails.OperationalMinimumStock,
                                MappedComponents = NewPartDetails.PartDetails.Entity.MappedComponents,
                                VesselInventoryLocationDetails = NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails
                            }, NavigationContext, true);
                            Messenger.Default.Send(spare, _ordelineParameters.ParentId);
                            CloseAfterSave();
                        }
                        else
                        {
                            // SavePart is awaited, so an exception other than cancellation is
                            // raised back on the UI context.
                            await SavePart();
                        }
                    }
                }


                #endregion

            }
        }

        /// <summary>
        /// The busy count is increased here and the finally block always decreases it, even when
        /// the save throws. Cancellation is swallowed. SavePart neither sends the part nor closes
        /// the dialog.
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
        #endregion

        /// <summary>
        /// Unlike Map and Save, this path asks CanClose first, so a refusal keeps the dialog open.
        /// </summary>
        void ClosePopUp()
        {
            if (CanClose())
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// The first search unlocks Add New Spare. The command is re-queried so the button reflects
        /// the change.
        /// </summary>
        void EnableAddPartButton()
        {
            _isSearching = true;
            if (AddNewSpareCommand != null)
            {
                AddNewSpareCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The side panel follows the search selection. An empty list or no selection hides and
        /// disables it.
        /// </summary>
        void EnableSideDetails()
        {
            if (SpareDetailsView != null)
            {
                if (SearchView != null && SearchView.PartList != null && SearchView.PartList.Any() && SearchView.PartList.SelectedItem != null)
                {
                    SpareDetailsView.IsEnabled = true;
                    // The side panel receives only the two ids of the selected part.
                    var selectedPart = new FindSpareResponseViewModel(new FindSpareResponse
                    {
                        PartId = SearchView.PartList.SelectedItem.PartId,
                        VesselInventoryId = SearchView.PartList.SelectedItem.VesselInventoryId
                    }, NavigationContext, false);
                    // The returned task is not awaited, so commands are re-queried below before
                    // the details have finished loading.
                    ResetSideDetails(selectedPart);
                }
                else
                {
                    SpareDetailsView.IsVisible = false;
                    SpareDetailsView.IsEnabled = false;
                }
            }
            // This runs even when there is no side panel, so MapCommand still follows the current
            // selection.
            RaiseCommandChanges();
        }

        private async Task ResetSideDetails(FindSpareResponseViewModel selectedPart)
        {
            // RefreshDetails is called on the panel built in Initialise. EnableSideDetails checks
            // that the panel exists before calling this method.
            await SpareDetailsView.RefreshDetails(selectedPart);
        }

        /// <summary>
        /// Handlers are detached from the search view before it is cleaned up, so it holds no
        /// references back to this dialog.
        /// </summary>
        void CleanupObjects()
        {
            // Backing fields are read and nulled directly, so clearing them raises no
            // PropertyChanged. PartList must not be null here, just as in InitialiseViews where
            // the handlers were attached.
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
            if (_context != null)
            {
                _context.Cleanup();
                _context = null;
            }
        }

        #endregion

        public CommonAddNewPartDetailViewModel NewPartDetails
        {
            get { return _newPartDetails; }
            set
            {
                _newPartDetails = value;
                // This raises PropertyChanged on every assignment, even when the same instance is
                // set again.
                RaisePropertyChanged(() => NewPartDetails);
            }
        }

        public BaseViewModel Context
        {
            get { return _context; }
            // Set raises PropertyChanged only when the reference actually changes, unlike the
            // NewPartDetails setter above.
            set { Set(() => Context, ref _context, value); }
        }

        public bool IsAddNewPart
        {
            get { return _isAddNewPart; }
            // Changing this flag does not update the title by itself. SetDialogTitle has to be
            // called afterwards.
            set { Set(() => IsAddNewPart, ref _isAddNewPart, value); }
        }

        public CommonMapSpareViewModel SearchView
        {
            get { return _searchView; }
            set { Set(() => SearchView, ref _searchView, value); }
        }

        public CommonFindSpareDetailsViewModel SpareDetailsView
        {
            get { return _spareDetailsView; }
            set { Set(() => SpareDetailsView, ref _spareDetailsView, value); }
        }
    }
}
