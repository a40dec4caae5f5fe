/*
 * Backs a search dialog for hotel defects. Refresh reads the vessel and parent ids from the
 * navigation parameter, creates the result collection once, and starts loading the vessel's cabins
 * for the cabin picker. The user's filters are a passenger name and a cabin, whose ComponentId
 * becomes the suite id. They are held here and copied onto the result collection only when the
 * search command runs, which then refreshes it. Clear empties the filters without searching again,
 * and Cleanup releases the lookup, the results and the commands.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SearchDefects
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// </summary>
    public class SearchDefectsDialogViewModel : BaseNavigationViewModel
    {
        #region Commands
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        #endregion

        #region Fields
        private string _vesselId;
        private string _parentId;
        private string _suiteId;
        private HdmSearchCollectionViewModel _hotelDefects;
        private string _passengerName;
        private List<HDMComponentDetailResponse> _cabinLookup;
        /// <summary>
        /// Bound cabin choice; its ComponentId is mirrored into _suiteId by the setter below.
        /// </summary>
        private HDMComponentDetailResponse _selectedCabin;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets the HotelDefects.
        /// </summary>
        public HdmSearchCollectionViewModel HotelDefects
        {
            get
            {
                return _hotelDefects;
            }
            set
            {
                Set(() => HotelDefects, ref _hotelDefects, value);
            }
        }

        /// <summary>
        /// Gets the PassengerName.
        /// </summary>
        public string PassengerName
        {
            get
            {
                return _passengerName;
            }
            set
            {
                Set(() => PassengerName, ref _passengerName, value);
            }
        }

        /// <summary>
        /// Gets the CabinLookup.
        /// </summary>
        public List<HDMComponentDetailResponse> CabinLookup
        {
            get
            {
                return _cabinLookup;
            }
            set
            {
                Set(() => CabinLookup, ref _cabinLookup, value);
            }
        }

        /// <summary>
        /// Gets the SelectedCabin.
        /// </summary>
        public HDMComponentDetailResponse SelectedCabin
        {
            get
            {
                return _selectedCabin;
            }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // cabin again does not recompute the suite id.
                if (Set(() => SelectedCabin, ref _selectedCabin, value))
                {
                    OnSelectedCabinChanged();
                }
            }
        }

        /// <summary>
        /// Gets the SearchCommand.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Created lazily on first binding; Cleanup nulls the field, so a later read would
                // build a fresh command.
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        /// <summary>
        /// Gets the ClearCommand.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand
                    ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SearchDefectsDialogViewModel class.
        /// </summary>
        public SearchDefectsDialogViewModel()
            : base("Search Hotel Defect", "Search Hotel Defect dialog view", null)
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// The ids must be extracted first because both the result collection and the cabin request
        /// are built from _vesselId.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseDefectList();
            // The cabin load is started but not awaited, so Refresh returns before CabinLookup is
            // filled and the view updates when the property is set.
            var taskCabin = GetCabinList();
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }

        private void InitialiseDefectList()
        {
            // The collection is built only once, so later Refresh calls keep the vessel and parent
            // ids it was created with.
            if (_hotelDefects == null)
            {
                HotelDefects = new HdmSearchCollectionViewModel(NavigationContext, _vesselId,_parentId);
            }
        }

        private async Task GetCabinList()
        {
            // The previous token is released before a fresh one is created and handed to the cabin
            // request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves CabinLookup unchanged; any other exception
                // ends up in the unawaited task started by Refresh.
                CabinLookup = await VMService.DataService.VesselHDMService.GetCabins(new HDMComponentDetailRequest() { VesselId = _vesselId }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or failure, so every AddIsBusy here is matched by
                // exactly one RemoveIsBusy.
                RemoveIsBusy();
            }
        }

        private void OnSelectedCabinChanged()
        {
            // Clearing the cabin also clears the suite filter; for example, after Clear the next
            // search sends a null SuiteId.
            _suiteId = SelectedCabin != null ? SelectedCabin.ComponentId : null;
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> paramDic = parameter as Dictionary<string, object>;

                if (paramDic != null)
                {
                    // Both keys must be present, because the dictionary indexer throws when either
                    // is missing; a parameter of any other type leaves the previous ids in place.
                    _vesselId = Convert.ToString(paramDic["VesselId"]);
                    _parentId = Convert.ToString(paramDic["ParentId"]);
                }
            }
        }

        private bool CanSearch()
        {
            return true;
        }

        /// <summary>
        /// Filters are pushed onto the collection only here, so editing the name or cabin has no
        /// effect until the command runs; before the first Refresh the collection is null and
        /// nothing happens.
        /// </summary>
        private void Search()
        {
            if (_hotelDefects != null)
            {
                _hotelDefects.PassengerName = PassengerName;
                _hotelDefects.SuiteId = _suiteId;
                _hotelDefects.Refresh();
            }
        }

        private bool CanClear()
        {
            return true;
        }

        private void Clear()
        {
            // Results stay as they are; only the inputs are reset, and the suite id follows
            // through the SelectedCabin setter.
            PassengerName = null;
            SelectedCabin = null;
        }
        public override void Cleanup()
        {
            if (_cabinLookup != null)
            {
                _cabinLookup.Clear();
                _cabinLookup = null;
            }
            if (_selectedCabin != null)
            {
                _selectedCabin = null;
            }
            if (_hotelDefects != null)
            {
                _hotelDefects.Cleanup();
                _hotelDefects = null;
            }
            // Setting the fields directly avoids change notifications during teardown; the
            // commands are dropped so they no longer hold delegates to this instance.
            _searchCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }
        #endregion Methods
    }
}
