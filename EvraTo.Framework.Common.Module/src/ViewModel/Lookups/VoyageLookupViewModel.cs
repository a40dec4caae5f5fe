using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Services.Default;
using System.Reflection;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Helper;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// V3 Voyages Lookup View Model.
    /// </summary>
    public partial class VoyageLookupViewModel : BaseNavigationViewModel
    {
        #region Property(ies)
        /// <summary>
        /// Action Raised On Selected Voagage
        /// </summary>
        public Action<Framework.Common.Module.ViewModelBase.VoyageSearchResponseViewModel> OnSelectetalteFenChange;

        /// <summary>
        /// Vessel Id
        /// </summary>
        private string _vesselId;

        private string _parentId;

        private INavigationContext _parentNavigationContext;

        private bool _recordContainingSearchText;

        /// <summary>
        /// Indicator to determine if the search is initialized from Sea Passage
        /// </summary>
        private bool _isSeaPassage;

		private DateTime? _dateFrom;

		private DateTime? _dateTo;

		private string _searchText;

        private VoyageLookupPreviewViewModel _voyageList;

        private string _voyageNumber;

		/// <summary>
		/// Gets or sets the master context menu
		/// </summary>
		private SpecialisedObservableCollection<MenuItem> _masterContextMenu;

        /// <summary>
        /// Asks the search for the voyages of advance port planning.
        /// </summary>
        public bool IsAdvancePortPlanning { get; set; }

        public bool IsSeaPassage
        {
            get
            {
                return _isSeaPassage;
            }
            set
            {
                if (Set(() => IsSeaPassage, ref _isSeaPassage, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        
        public DateTime? DateFrom 
        {
            get
            {
                return _dateFrom;
            }
            set
            {
                if (Set(() => DateFrom, ref _dateFrom, value))
                {
                    RaiseCommandChanges();
                }
            } 
        }

        public DateTime? DateTo
        {
            get
            {
                return _dateTo;
            }
            set
            {
                if (Set(() => DateTo, ref _dateTo, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

		public VoyageLookupPreviewViewModel VoyageList
		{
			get 
			{
				return _voyageList;
			}
			set
			{
				Set(() => VoyageList, ref _voyageList, value);
			}
		}

        public string VoyageNumber
        {
            get
            {
                return _voyageNumber;
            }
            set
            {
                if (Set(() => VoyageNumber, ref _voyageNumber, value))
                {
                    RaiseCommandChanges();
                }
            }

        }

		/// <summary>
		/// Gets or sets the master context menu
		/// </summary>
		public SpecialisedObservableCollection<MenuItem> MasterContextMenu
		{
			get
			{
				return _masterContextMenu;
			}
			set
			{
				Set(() => MasterContextMenu, ref _masterContextMenu, value);
			}
		}
        #endregion

        #region Command(s)
        private RelayCommand _clearCommand;
		public RelayCommand ClearCommand
		{
			get
			{
				return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
			}
		}

		private RelayCommand _searchCommand;
		public RelayCommand SearchCommand
		{
			get
			{
				return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
			}
		}

		private RelayCommand _selectCommand;
		public RelayCommand SelectCommand
		{
			get
			{
				return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
			}
		}

		private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(AdtalteFen, CanAdtalteFen));
            }
        }

		private RelayCommand _viewCommand;
		/// <summary>
		/// Gets the view command
		/// </summary>
		public RelayCommand ViewCommand
		{
			get
			{
				return _viewCommand ?? (_viewCommand = new RelayCommand(ViewVoyage, CanViewVoyage));
			}
		}

        #endregion

        public VoyageLookupViewModel() : base("Voyage Lookup", "Voyage Lookup")
        {
            if(this.IsInDesignMode)
            {
                HookContext(NavigationContext.DesignContext());
                VoyageList = new VoyageLookupPreviewViewModel(NavigationContext);
                VoyageList.Add(new VoyageSearchResponseViewModel(new VoyageSearchResponse() 
                {
                    ShipVoyageNumber = "1345",
                    StartPortName = "India",
                    EndPortName = "China",
                    VoyageBeginning = new DateTime(2018, 1, 10),
                    VoyageEnd = new DateTime(2018, 1, 12)
                }, NavigationContext));
            }
        }

        protected override void Initialise()
        {
			MasterContextMenu = new SpecialisedObservableCollection<MenuItem>();
			MasterContextMenu.Add(new MenuItem { Label = "View Voyage", Command = ViewCommand, Icon = new ResourceIcon("ViewGeometry") });

			// Initialise the voyage list
            if (null == VoyageList)
            {
                VoyageList = new VoyageLookupPreviewViewModel(NavigationContext);
                VoyageList.CollectionRangeChanged += VoyageList_CollectionRangeChanged;
            }

            // Handle voyage selections
            VoyageList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        /// <summary>
        /// Capture voyage search(s) to set the VesselID
        /// </summary>
        /// <param name="sender">the sender of the request</param>
        /// <param name="e">the request information</param>
        private void VoyageList_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<VoyageSearchResponseViewModel> e)
        {
            if (e.NewItems != null)
            {
                foreach(VoyageSearchResponseViewModel item in e.NewItems)
                {
					item.VesselID = _vesselId;
                }
            }
		}

        /// <summary>
        /// Refreshes the view model for the given parameter, a dictionary(string, object) is expected and a search is performed with it
        /// </summary>
        /// <param name="parameter">the dictionary(string, object) to extract the required preferences from</param>
        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> navigationParameters)
            {
				// The vessel id is captured before Search so the request and the items added by
				// the collection handler carry the same vessel.
				_vesselId = navigationParameters.ContainsKey("VesselId") ? Convert.ToString(navigationParameters["VesselId"]) : null;
				// SelectetalteFenChange is read without a key check, so a parameter dictionary
				// lacking it throws KeyNotFoundException before any search runs; every other key
				// falls back to null or false.
				this.OnSelectetalteFenChange = (Action<Framework.Common.Module.ViewModelBase.VoyageSearchResponseViewModel>)navigationParameters["SelectetalteFenChange"];
				this.IsSeaPassage = navigationParameters.ContainsKey("IsFormSeaPassage") ? (bool)navigationParameters["IsFormSeaPassage"] : false;
                this.IsAdvancePortPlanning = navigationParameters.ContainsKey("IsAdvancePortPlanning") ? (bool)navigationParameters["IsAdvancePortPlanning"] : false;
                this._parentId = navigationParameters.ContainsKey("ParentId") ? Convert.ToString(navigationParameters["ParentId"]) : null;
				_parentNavigationContext = navigationParameters.ContainsKey("ParentNavigationContext") ? navigationParameters["ParentNavigationContext"] as INavigationContext : null;
				_recordContainingSearchText = navigationParameters.ContainsKey("RecordContainingSearchText") ? (bool)navigationParameters["RecordContainingSearchText"] : false;
				// Search is called directly rather than through SearchCommand, so it runs even
				// when CanSearch would be false (no voyage number and not a sea passage).
				Search();
            }
        }

		/// <summary>
		/// Raises the can execute changes of the commands
		/// </summary>
		public override void RaiseCommandChanges()
		{
            if (SelectCommand != null)
            {
			    SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
			    SearchCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommand != null)
            {
			    ClearCommand.RaiseCanExecuteChanged();
            }
			if (ViewCommand != null)
			{
				ViewCommand.RaiseCanExecuteChanged();
			}

			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Determines if the user can view voyage
		/// </summary>
		/// <returns>true if the user can view voyage</returns>
		private bool CanViewVoyage()
		{
			// Viewing also needs a vessel id, because navigation passes it along; selecting does
			// not (see CanSelect).
			return VoyageList != null && VoyageList.SelectedItem != null && !String.IsNullOrWhiteSpace(_vesselId);
		}

		/// <summary>
		/// Navigates the user to the selected voyage
		/// </summary>
		private void ViewVoyage()
		{
			VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext, new VoyageListParameter
			{
				VesselId = _vesselId,
				ParentId = _parentId,
				VoyageId = VoyageList.SelectedItem.VoyageId,
			});
		}

		/// <summary>
		/// Determines if we can clear search
		/// </summary>
		/// <returns>whether we can clear search</returns>
		private bool CanClear()
        {
			// Clearing is enabled when any one of voyage number, date from or date to is set, and
			// disabled only when all three are empty.
			return !(String.IsNullOrWhiteSpace(VoyageNumber) && !DateFrom.HasValue && !DateTo.HasValue);
        }

		/// <summary>
		/// Clears the search
		/// </summary>
		private void Clear()
		{
            VoyageNumber = null;
			DateTo = null;
			DateFrom = null;
        }

		/// <summary>
		/// Determines whether or not a user can add a voyage
		/// </summary>
		/// <returns>whether or not a user can add a voyage</returns>
		private bool CanAdtalteFen()
		{
            // Permission is looked up on every CanExecute query rather than being cached.
            var status = VMService.ModuleService.GetSecurityKey("VoyageReporting", "AF271EA5-CB98-42FF-BF81-2994D52FCBD3");
            return status.Permission;            
		}

		/// <summary>
		/// Navigate user to add a voyage
		/// </summary>
		private void AdtalteFen()
		{
			// Adding needs both a vessel id and the caller's navigation context, since the editor
			// opens in the parent context and this dialog then closes; otherwise nothing happens.
			if (!String.IsNullOrWhiteSpace(_vesselId) && _parentNavigationContext != null)
			{
				base.VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(this._parentNavigationContext, new VoyageListParameter { VesselId = _vesselId, ParentId = _parentId, CanEditView = true });
				Close();
			}
		}

		/// <summary>
		/// Determines whether or not a search can be performed
		/// </summary>
		/// <returns>whether or not a search can be performed</returns>
		private bool CanSearch()
        {
            // A sea passage search is allowed with no voyage number; otherwise a non-empty number
            // is needed, and whitespace alone counts as one.
            return IsSeaPassage || !String.IsNullOrEmpty(VoyageNumber);
        }

		/// <summary>
		/// Performs a search
		/// </summary>
		private void Search()
		{
		    VoyageSearchRequest request = new VoyageSearchRequest
		                                             {
          													VesselId = _vesselId,
                                                         ShipVoyageNumber = this.VoyageNumber,
													     DateFrom = DateFrom,
													     DateTo = DateTo,
												         IsAdvancePortPlanning = IsAdvancePortPlanning                                                         
		                                             };
		    // The contains-text flag is copied before the search so the list applies it to this
		    // request.
		    this.VoyageList.RecordContainingSearchText = _recordContainingSearchText;

            VoyageList.Search(request);
            // A new result set changes whether an item is selected, so command states are
            // refreshed.
            this.RaiseCommandChanges();
		}

		/// <summary>
		/// whether or not the component can be actioned by the user
		/// </summary>
		/// <returns>whether or not the component can be actioned by the user</returns>
		private bool CanSelect()
		{
			return VoyageList != null && VoyageList.SelectedItem != null;
		}

		/// <summary>
		/// Instructs the component to return the selected item to a given consumer
		/// </summary>
		private void OnSelected()
		{
			// The dialog closes even with no selection or no consumer; the consumer is simply not
			// called.
			if (CanSelect())
			{
				if (OnSelectetalteFenChange != null)
				{
					// Notify the consumer about the change.
					OnSelectetalteFenChange(VoyageList.SelectedItem);
				}
			}

			RaiseCommandChanges();

			Close();
		}

		/// <summary>
		/// Performs the cleanup.
		/// </summary>
		public override void Cleanup()
		{
			if (MasterContextMenu != null)
			{
				MasterContextMenu.Cleanup();
				MasterContextMenu = null;
			}
			if (OnSelectetalteFenChange != null)
			{
				OnSelectetalteFenChange = null;
			}
			if (VoyageList != null)
			{
				VoyageList.Cleanup();
				VoyageList = null;
			}
			if (_viewCommand != null)
			{
				_viewCommand = null;
			}
			if (_clearCommand != null)
			{
				_clearCommand = null;
			}
			if (_searchCommand != null)
			{
				_searchCommand = null;
			}
			if (_selectCommand != null)
			{
				_selectCommand = null;
			}
			if (_addCommand != null)
			{
				_addCommand = null;
			}

			base.Cleanup();
		}

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }
    }
}
