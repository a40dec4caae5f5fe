/*
 * Drives the PF voyage lookup screen. Refresh reads the caller's parameter dictionary, stores the
 * CoyId, the selection callback and the record-containing flag, and runs a first search at once.
 * Each search builds a VoyageCodeMaintainerRequest from the code and date fields and hands it to
 * VoyageList, which loads the rows; every row added to the list is given the current CoyId.
 * Editing VoyageCode, StartDate or EndDate re-evaluates the Clear, Search and Select commands.
 * SelectCommand passes the selected row to the callback and closes the screen, and Cleanup unhooks
 * the list and drops the callback and commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Lookups;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;



namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class PFVoyageLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the "SelectetalteFenChange" entry in Refresh and called with the chosen row by
        /// OnSelected.
        /// </summary>
        public Action<VoyageSearchResponseViewModel> OnSelectetalteFenChange;
        private bool _recordContainingSearchText;

        private DateTime? _startdate;
        public DateTime? StartDate
        {
            get { return _startdate; }
            set
            {

                // Set returns true only when the value actually changes, so command states are
                // re-checked only on a real edit.
                if (Set(() => StartDate, ref _startdate, value))
                    RaiseCommandChanges();
            }
        }

        private DateTime? _endDate;
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                if (Set(() => EndDate, ref _endDate, value))
                    RaiseCommandChanges();
            }
        }

        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (Set(() => SearchText, ref _searchText, value))
                    RaiseCommandChanges();
            }
        }

        private string _coyId;
        private VoyageLookupPreviewViewModel _voyageList;
        public VoyageLookupPreviewViewModel VoyageList
        {
            get { return _voyageList; }
            set
            {
                Set(() => VoyageList, ref _voyageList, value);
            }
        }
       

        private string _voyageCode;
        public string VoyageCode
        {
            get { return _voyageCode; }
            set
            {
                if (Set(() => VoyageCode, ref _voyageCode, value))
                    RaiseCommandChanges();
            }
        }


        #region Clear Command
        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                // Created on first read and cached. Cleanup nulls the field, so a later read
                // builds a new command.
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }
        #endregion

        #region Search Command
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        #endregion

        #region Select Command
        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }
        #endregion

        public PFVoyageLookupViewModel() : base("Voyage Lookup", "Voyage Lookup", null)
        {
            // Design time only: the view gets a design context and one sample row. At run time
            // VoyageList is created in Initialise.
            if (IsInDesignMode)
            {
                HookContext(Services.Default.NavigationContext.DesignContext());
                VoyageList = new VoyageLookupPreviewViewModel(NavigationContext);
                
                VoyageList.Add(new VoyageSearchResponseViewModel(new VoyageSearchResponse()
                {
                    VoyageBeginning = new DateTime(2018, 01, 10),
                    VoyageEnd = new DateTime(2018, 01, 12),
                }, NavigationContext));
            }
        }
        protected override void Initialise()
        {
            // Search dereferences VoyageList, so a list must exist before Refresh triggers the
            // first search.
            if (VoyageList == null)
            {
                VoyageList = new VoyageLookupPreviewViewModel(NavigationContext);
                VoyageList.CollectionRangeChanged += VoyageList_CollectionRangeChanged;
            }

            VoyageList.OnSelectedItemChange += OnSelectedItemChanged;
        }
        private void VoyageList_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<VoyageSearchResponseViewModel> e)
        {
            // Stamps the lookup's CoyId on every row a page adds, e.g. after scrolling loads page
            // 2, so those rows carry the same CoyId the request used.
            if (e.NewItems != null)
            {
                foreach(VoyageSearchResponseViewModel newItem in e.NewItems)
                {
                    newItem.CoyId = _coyId;
                }
            }
        }
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                // CoyId and RecordContainingSearchText are optional and fall back to null and
                // false, but "SelectetalteFenChange" is read by indexer and must be present.
                _coyId = parameters.ContainsKey("CoyId") ? Convert.ToString(parameters["CoyId"]) : null;
                OnSelectetalteFenChange = (Action<VoyageSearchResponseViewModel>)parameters["SelectetalteFenChange"];
                // The value must be a boxed bool; any other type fails the unboxing cast.
                _recordContainingSearchText = parameters.ContainsKey("RecordContainingSearchText")? (bool)parameters["RecordContainingSearchText"]: false;
                // Runs straight away without checking CanSearch, so the first request is sent even
                // when no code or dates are set.
                Search();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Reading these properties creates the commands if needed, so every null check passes
            // and all three commands are re-evaluated.
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();

            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            if (ClearCommand != null)
                ClearCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        private bool CanClear()
        {
            // True when any filter is set, e.g. EndDate alone gives true. False only when the code
            // is blank and both dates are empty.
            return !(string.IsNullOrWhiteSpace(VoyageCode) && !StartDate.HasValue && !EndDate.HasValue);
        }

        private void Clear()
        {
            VoyageCode = null;
            StartDate = null;
            EndDate = null;
        }

        private bool CanSearch()
        { 
            // Needs a non-empty code or both dates: StartDate alone gives false, while a start and
            // end date with no code gives true. Whitespace counts as a code here, unlike in
            // CanClear.
            return (!string.IsNullOrEmpty(VoyageCode) || (StartDate.HasValue && EndDate.HasValue));
        }

        private void Search()
        {
            // IsForPostFixture and RecordContainingSearchText are set on the list before each
            // search. The request carries the CoyId from Refresh plus the current code and dates,
            // any of which may be null.
            VoyageList.IsForPostFixture = true;
            VoyageCodeMaintainerRequest request = new VoyageCodeMaintainerRequest();
               request.CoyId = _coyId;
               request.VoyCode = VoyageCode;
               request.StartDate = StartDate;
               request.EndDate = EndDate;
            VoyageList.RecordContainingSearchText = _recordContainingSearchText;
            VoyageList.Search(request);
            RaiseCommandChanges();
        }


        private bool CanSelect()
        {
            return (VoyageList != null && VoyageList.SelectedItem != null);
        }
        private void OnSelected()
        {
            if (CanSelect())
            {
                // The callback is optional. The screen closes whether or not a callback was given
                // or a row was selected.
                if (OnSelectetalteFenChange != null)
                    OnSelectetalteFenChange(VoyageList.SelectedItem);
            }
            RaiseCommandChanges();
            Close();
        }



        public override void Cleanup()
        {
            if (OnSelectetalteFenChange != null)
            {
                OnSelectetalteFenChange = null;
            }
            if (VoyageList != null)
            {
                // Unhooks the handler before cleaning up and clearing the list, so the list's
                // selection events no longer reach this view model.
                VoyageList.OnSelectedItemChange -= OnSelectedItemChanged;
                VoyageList.Cleanup();
                VoyageList = null;
            }
           
            if (_clearCommand != null)
                _clearCommand = null;
            if (_searchCommand != null)
                _searchCommand = null;

            if (_selectCommand != null)
                _selectCommand = null;

            base.Cleanup();
        }

    }
}
