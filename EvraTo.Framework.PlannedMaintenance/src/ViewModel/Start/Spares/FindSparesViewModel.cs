/*
 * Drives a find-spare screen in which the user fills in search fields, runs a search into a
 * scrolling results list, and then either picks a result or asks for a new spare built from the
 * typed fields. The choice is broadcast through the MvvmLight Messenger under "NewSpareToken" or
 * "DuplicateSpareToken", and the view then closes if CanClose allows it. Refresh reads the vessel
 * id, builds the context menu from the details view created in Initialise, and starts loading
 * measurement units without waiting for them. Property setters and selection changes call
 * RaiseCommandChanges so the enabled state of the commands follows the input.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class FindSparesViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the Refresh parameter and copied into every search request; it stays null if
        /// Refresh receives no dictionary.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set by SearchSpares and not reset by ClearSearch, so AddNewCommand stays enabled after
        /// the first search.
        /// </summary>
        private bool _hasSearchedOnce;

        /// <summary>
        /// Measurement units handed to the results collection's constructor; null until
        /// GetMeasurementUnits finishes.
        /// </summary>
        private List<Lookup> _unitList;
        public List<Lookup> UnitList { get { return _unitList; } set { Set(() => UnitList, ref _unitList, value); } }

        #region NAV TO DETAILS
        private FindSpareDetailsViewModel _spareDetailsView;
        public FindSpareDetailsViewModel SpareDetailsView { get { return _spareDetailsView; } set { Set(() => SpareDetailsView, ref _spareDetailsView, value); } }
        #endregion

        #region SEARCH PARAMETERS
        private string _partName;
        public string PartName
        {
            get { return _partName; }
            set
            {
                if (Set(() => PartName, ref _partName, value))
                {
                    // The flag follows whether PartName has visible text, so a PartName of "  "
                    // sets it to false.
                    this.CanSearchAllText = !string.IsNullOrWhiteSpace(PartName);
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Defaults to true, so searches use SpareSource.Vessel until the user switches to
        /// SpareSource.ShipSure.
        /// </summary>
        private bool _isSearchFromVessel = true;
        public bool IsSearchFromVessel
        {
            get { return _isSearchFromVessel; }
            set { Set(() => IsSearchFromVessel, ref _isSearchFromVessel, value); }
        }

        private string _makersReferenceNumber;
        public string MakersReferenceNumber
        {
            get { return _makersReferenceNumber; }
            set
            {
                if (Set(() => MakersReferenceNumber, ref _makersReferenceNumber, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        private string _drawingPosition;
        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set
            {
                if (Set(() => DrawingPosition, ref _drawingPosition, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        private string _plateSheetNumber;
        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set
            {
                if (Set(() => PlateSheetNumber, ref _plateSheetNumber, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        private bool _canSearchAllText;
        public bool CanSearchAllText
        {
            get { return _canSearchAllText; }
            set { Set(() => CanSearchAllText, ref _canSearchAllText, value); }
        }

        private bool _isSearchAllText;
        public bool IsSearchAllText
        {
            get { return _isSearchAllText; }
            set
            {
                if (Set(() => IsSearchAllText, ref _isSearchAllText, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }
        #endregion

        private DuplicateSparesResultScrollCollectionViewModel _sparesList;
        public DuplicateSparesResultScrollCollectionViewModel SparesList { get { return _sparesList; } set { Set(() => SparesList, ref _sparesList, value); } }

        private List<MenuItem> _contextMenu;
        /// <summary>
        /// There is no setter, so Refresh replaces the field and raises the change notification
        /// itself.
        /// </summary>
        public List<MenuItem> ContextMenu { get { return _contextMenu; } }

        #region COMMANDS
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Each command is created on first read, which is why RaiseCommandChanges checks the
            // backing fields for null first.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchSpares, CanSearch)); }
        }

        private RelayCommand _addNewCommand;
        public RelayCommand AddNewCommand
        {
            get { return _addNewCommand ?? (_addNewCommand = new RelayCommand(LoadNewSpare, CanLoadNewSpare)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            // There is no can-execute predicate, so Clear is always enabled.
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch)); }
        }

        private RelayCommand _loadCommand;
        public RelayCommand LoadCommand
        {
            get { return _loadCommand ?? (_loadCommand = new RelayCommand(LoadSpare, CanLoadSpare)); }
        }
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Only design mode fills in sample values; runtime setup happens in Initialise and
        /// Refresh.
        /// </summary>
        public FindSparesViewModel() : base("Find Spare", "Find Spare", null)
        {
            if (IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.PartName = "Cylinder Units";
                this.MakersReferenceNumber = "AHKS789";
                this.PlateSheetNumber = "UYUIO09";
                this.DrawingPosition = "FRESGHJ878";
                this.SparesList = new DuplicateSparesResultScrollCollectionViewModel(context, new List<Lookup>() { });
            }
        }
        #endregion

        protected override void Initialise()
        {
            // The details view has to exist before Refresh, because InitialiseContextMenu reads
            // its ShowDetailsMenu.
            this.SpareDetailsView = new FindSpareDetailsViewModel(this.NavigationContext, false);
        }

        protected override void Refresh(object parameter) 
        {
            // Any parameter that is not a dictionary is ignored. When it is a dictionary, the
            // "VesselId" key must be present or the indexer throws KeyNotFoundException.
            Dictionary<string, object> paraDetails = parameter as Dictionary<string, object>;
            if (paraDetails != null) 
            {
                 _vesselId = Convert.ToString(paraDetails["VesselId"]);
            }

            _contextMenu = this.InitialiseContextMenu();
            this.RaisePropertyChanged(() => this.ContextMenu);

            // The task is not awaited, so Refresh returns while the units are still loading and
            // SparesList may still be null when the user searches.
            var unitTask = GetMeasurementUnits(); //we need results of this before we can create the list in the other async method.
        }

        #region Measurement Units
        private List<MenuItem> InitialiseContextMenu()
        {
            // Only the first entry of the details menu is used; if that menu is empty, the list
            // holds a single null item.
            return new List<MenuItem>()
            {
               this.SpareDetailsView.ShowDetailsMenu.ToList().FirstOrDefault()
            };
        }

        private async Task GetMeasurementUnits()
        {
            this.AddIsBusy();

            this.ReleaseCurrentCancelationToken();
            // The token is passed to the unit request so the load can be cancelled.
            CancellationToken cancelationToken = this.CreateCurrentCancelationToken();

            try
            {
                this.UnitList = await this.VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelationToken);
            }
            catch (OperationCanceledException ocex)
            {
                // On cancellation the method returns before the results list is built, and the
                // finally block still runs.
                return;
            }
            finally
            {
                // Pairs with AddIsBusy on every exit path, including cancellation and other
                // exceptions.
                this.RemoveIsBusy();
            }

            //now we now units we can create our list for search results
            this.SparesList = new DuplicateSparesResultScrollCollectionViewModel(this.NavigationContext, UnitList);
            // The subscription lets a change of selection re-evaluate LoadCommand. Cleanup removes
            // it.
            this.SparesList.SelectedItemChanged += this.RaiseCommandChanges;
        }
        #endregion

        private void LoadNewSpare()
        {
            // The new spare comes from the typed search fields, not from any selected result.
            FindSpareResponseViewModel model = new FindSpareResponseViewModel(new FindSpareResponse()
            {
                PartName = PartName,
                MakerReferenceNumber = MakersReferenceNumber,
                PlateSheetNumber = PlateSheetNumber,
                DrawingPosition = DrawingPosition
            }, 
            NavigationContext);

            //let listeners know we want a new spare
            Messenger.Default.Send<FindSpareResponseViewModel>(model, "NewSpareToken");

            //close this as no further choice can be made!
            if (this.CanClose())
            {
                // The message has already been sent at this point even if CanClose refuses and the
                // view stays open.
                this.CloseAfterSave();
            }
        }

        private void ClearSearch()
        {
            // Each setter raises command changes. IsSearchFromVessel, the results and
            // _hasSearchedOnce are left unchanged.
            this.PartName = null;
            this.MakersReferenceNumber = null;
            this.PlateSheetNumber = null;
            this.DrawingPosition = null;
        }

        private bool CanSearch()
        {
            // Enabled when any of part name, maker reference or drawing position has text, or when
            // a plate sheet number does. For example, only DrawingPosition "A" gives true, but
            // SearchSpares then shows its alert.
            return !(string.IsNullOrWhiteSpace(PartName) && string.IsNullOrWhiteSpace(MakersReferenceNumber) && string.IsNullOrWhiteSpace(DrawingPosition)) || !string.IsNullOrWhiteSpace(PlateSheetNumber);
        }

        private bool CanLoadNewSpare()
        {
            return this._hasSearchedOnce;
        }

        private bool CanLoadSpare()
        {
            return (SparesList != null && SparesList.SelectedItem != null);
        }

        private void SearchSpares()
        {
            // This check is stricter than CanSearch, because it requires a part name or a maker
            // reference number.
            if (string.IsNullOrWhiteSpace(MakersReferenceNumber) && string.IsNullOrWhiteSpace(PartName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Please enter either Part Name or Maker Reference Number.");
                return;
            }

            SearchPartRequest request = null;

                // The request carries part name, maker reference, drawing position, vessel id and
                // the source chosen by IsSearchFromVessel.
                request = new SearchPartRequest()
                {
                    PartName = PartName,
                    MakerReferenceNumber = MakersReferenceNumber,
                    DrawingPosition = this.DrawingPosition,
                    VesselId = _vesselId,
                    Source = this.IsSearchFromVessel ? SpareSource.Vessel : SpareSource.ShipSure
                };

            //we refresh the content of the collection
            if (SparesList is null)
            {
                // Covers a search made before the unit load has finished; UnitList may still be
                // null here.
                this.SparesList = new DuplicateSparesResultScrollCollectionViewModel(this.NavigationContext, UnitList);
                this.SparesList.SelectedItemChanged += this.RaiseCommandChanges;
            }
            this.SparesList.RefreshSearchResult(request);

            _hasSearchedOnce = true;
            // After the flag is set, this enables AddNewCommand.
            RaiseCommandChanges();
        }

        //load selected spare and close
        private void LoadSpare()
        {
            // A result with a non-blank VesselInventoryId is already in vessel inventory and is
            // sent as a duplicate; any other selection is sent as a new spare.
            if (this.SparesList.SelectedItem != null && !string.IsNullOrWhiteSpace(this.SparesList.SelectedItem.VesselInventoryId))
            {//spare selected is already a duplicate, tell whoever is listening
                Messenger.Default.Send<FindSpareResponseViewModel>(this.SparesList.SelectedItem, "DuplicateSpareToken");
            }
            else
            {
                Messenger.Default.Send<FindSpareResponseViewModel>(this.SparesList.SelectedItem, "NewSpareToken");
            }

            //now we are done with this tasty view, lets close.
            if (this.CanClose())
            {
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// ClearCommand is not refreshed because it has no predicate to re-evaluate.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._searchCommand != null)
                this._searchCommand.RaiseCanExecuteChanged();

            if (this._addNewCommand != null)
                this._addNewCommand.RaiseCanExecuteChanged();

            if (this._loadCommand != null)
                this._loadCommand.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {

            if (this._searchCommand != null)
                this._searchCommand = null;

            if (this._addNewCommand != null)
                this._addNewCommand = null;

            if (this._clearCommand != null)
                this._clearCommand = null;

            if (this._loadCommand != null)
                this._loadCommand = null;

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (this.SparesList != null)
            {
                // Unsubscribing first keeps selection events from the list being torn down out of
                // RaiseCommandChanges.
                this.SparesList.SelectedItemChanged -= this.RaiseCommandChanges;
                this.SparesList.CleanupItems();
                this.SparesList.Clear();
                this.SparesList.Cleanup();
                this.SparesList = null;
            }

            if (this.SpareDetailsView != null)
            {
                this.SpareDetailsView.Cleanup();
                this.SpareDetailsView = null;
            }

            // The base cleanup runs last, after this view model's own commands, menu and child
            // view models are released.
            base.Cleanup();
        }
    }
}
