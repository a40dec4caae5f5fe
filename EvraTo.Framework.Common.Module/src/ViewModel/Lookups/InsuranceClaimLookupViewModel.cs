/*
 * Drives the full-screen insurance-claim lookup opened for one vessel. Refresh reads the vessel id
 * and a selection callback from the navigation parameter, loads the claim-type choices, and only
 * then builds the InsuranceClaimLookupPreviewViewModel list that holds the results. Search copies
 * the chosen claim type and claim number into that list's request and refreshes it. Select passes
 * the list's selected item to the callback and closes the screen. Both commands depend on the list
 * existing, and Cleanup detaches from the list and drops it along with the commands, the type list
 * and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Common.General;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Contracts.Custom.Insurance;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class InsuranceClaimLookupViewModel : BaseNavigationViewModel
    {
        #region Declaration

        /// <summary>
        /// Set from the "ActionToBePerformed" navigation parameter and invoked with the chosen
        /// claim when Select runs.
        /// </summary>
        public Action<LinkedInsuranceClaimResponseViewModel> SelectedItemChanged;
        private string _vesselId;
        private bool _isInitialLoad;
        private List<InsuranceType> _claimTypesList;
        private InsuranceClaimLookupPreviewViewModel _insuranceClaimsList;
        private string _claimType;
        private string _claimNumber;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        private static InsuranceClaimLookupViewModel _instance;

        #endregion Declaration
        #region Properties

        /// <summary>
        /// Gets the shared instance that the view binds to when it is created outside navigation.
        /// </summary>
        public static InsuranceClaimLookupViewModel Instance
        {
            get { return _instance ?? (_instance = new InsuranceClaimLookupViewModel()); }
        }

        public bool IsInitialLoad
        {
            get => _isInitialLoad;
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        public List<InsuranceType> ClaimTypesList
        {
            get => _claimTypesList;
            set
            {
                Set(() => ClaimTypesList, ref _claimTypesList, value);
            }
        }

        public InsuranceClaimLookupPreviewViewModel InsuranceClaimsList
        {
            get => _insuranceClaimsList;
            set
            {
                Set(() => InsuranceClaimsList, ref _insuranceClaimsList, value);
            }
        }

        public string ClaimType
        {
            get => _claimType;
            set
            {
                // Set returns true only when the value actually changes, so Search availability is
                // re-evaluated only then.
                if (Set(() => ClaimType, ref _claimType, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string ClaimNumber
        {
            get => _claimNumber;
            set
            {
                if (Set(() => ClaimNumber, ref _claimNumber, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first access; Cleanup nulls the field, so a later read builds a new
                // command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        #endregion Prperties
        #region Constructor

        public InsuranceClaimLookupViewModel() : base("Link Insurance Claim", "Link Insurance Claim", null)
        {
            if (IsInDesignMode)
            {

            }
        }

        #endregion Constructor

        /// <summary>
        /// Because this is async void, the claim types are awaited before the list is created.
        /// Until that finishes, InsuranceClaimsList is null and CanSearch and CanSelect both report
        /// false.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            await GetClaimTypeAsync();

            InsuranceClaimsList = new InsuranceClaimLookupPreviewViewModel(NavigationContext, _vesselId);
            // This handler is removed again in Cleanup before the list is cleaned up.
            InsuranceClaimsList.OnSelectedItemChange += OnSelectedItemChanged;
            InsuranceClaimsList.Refresh();
        }

        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            // Expects a Dictionary<string, object> holding both "VesselId" and
            // "ActionToBePerformed"; a missing key makes the indexer throw. A null parameter
            // leaves the previous vessel id and callback in place.
            if (parameter != null)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                _vesselId = param["VesselId"] as string;
                // The as cast yields null when the stored value is not an
                // Action<LinkedInsuranceClaimResponseViewModel>, and OnSelected then treats this
                // as having no callback.
                SelectedItemChanged = param["ActionToBePerformed"] as Action<LinkedInsuranceClaimResponseViewModel>;
            }

        }

        private bool CanSearch()
        {
            // Either filter is enough. For example, an empty ClaimType with ClaimNumber "12"
            // enables Search, while both empty disables it.
            return InsuranceClaimsList != null && (!string.IsNullOrEmpty(ClaimType) || !string.IsNullOrEmpty(ClaimNumber));
        }

        private void Search()
        {
            AddIsBusy();
            // The first search clears IsInitialLoad; later searches leave it false.
            if (IsInitialLoad)
                IsInitialLoad = false;

            InsuranceClaimsList.SearchRequest.ClaimType = ClaimType;
            InsuranceClaimsList.SearchRequest.ClaimNumber = ClaimNumber;
            InsuranceClaimsList.Refresh();
            RemoveIsBusy();
        }

        private async Task GetClaimTypeAsync()
        {
            // The previous token is released and a fresh one is taken, so this load runs under its
            // own cancellation token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<InsuranceType> claimTypes = null;
            AddIsBusy();
            try
            {
                claimTypes = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceTypeLookup(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call, a null response and an empty response all produce an empty list,
            // so ClaimTypesList is not null after this method finishes.
            if (claimTypes != null && claimTypes.Any())
            {
                ClaimTypesList = claimTypes;
            }
            else
            {
                ClaimTypesList = new List<InsuranceType>();
            }
        }

        #region Command

        private bool CanSelect()
        {
            return InsuranceClaimsList != null && InsuranceClaimsList.SelectedItem != null;
        }

        private void OnSelected()
        {

            // The callback runs only when an item is selected and a callback was supplied, but the
            // screen closes in every case.
            if (CanSelect())
            {

                if (SelectedItemChanged != null && InsuranceClaimsList != null)
                {
                    SelectedItemChanged(InsuranceClaimsList.SelectedItem);
                }
            }
            RaiseCommandChanges();
            Close();
        }

        #endregion Command

        public override void Cleanup()
        {
            if (_claimTypesList != null)
            {
                _claimTypesList.Clear();
                _claimTypesList = null;
            }
            SelectedItemChanged = null;
            if (InsuranceClaimsList != null)
            {
                // Unsubscribing before Cleanup keeps the list from calling back into this view
                // model after it is torn down.
                InsuranceClaimsList.OnSelectedItemChange -= OnSelectedItemChanged;
                InsuranceClaimsList.Cleanup();
                InsuranceClaimsList = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_selectCommand != null)
            {
                _selectCommand = null;
            }
            base.Cleanup();
        }
    }
}
