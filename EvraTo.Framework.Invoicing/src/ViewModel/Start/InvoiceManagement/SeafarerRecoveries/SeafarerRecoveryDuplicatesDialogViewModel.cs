/*
 * Shows the potential duplicates of one seafarer recovery line. The dialog view model takes that
 * line from a parameter dictionary, builds a display name from the seafarer's names and creates a
 * paged collection keyed by the line's id. The collection requests pages of 1000 from the finance
 * API and wraps each result in a row view model. Cleaning up the dialog also cleans up the
 * collection, which first switches its AutoPage off.
 */
using EvraTo.DataServices.Shared;
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// Pages through the duplicates of the recovery id given at construction. AutoPage is turned on
    /// in the constructor and off again in Cleanup.
    /// </summary>
    public class SeafarerRecoveryDuplicatesCollectionViewModel : BaseScrollCollection<SeafarerRecoveryDuplicatesResponseViewModel>
	{
		private string _selectedSeafarerRecoveryId;
		public SeafarerRecoveryDuplicatesCollectionViewModel(INavigationContext navigationContext, string selectedSeafarerRecoveryId)
			: base(navigationContext, false)
		{
			AutoPage = true;
			_selectedSeafarerRecoveryId = selectedSeafarerRecoveryId;
		}
		

		/// <summary>
		/// Sets PageSize to 1000 on the incoming request, whatever the caller set, and sends it
		/// with the recovery id. A cancelled call, a null response and an empty list all return
		/// EmptyResult. Otherwise the paging figures are passed through unchanged from the
		/// response.
		/// </summary>
		protected override async Task<ScrollResult<List<SeafarerRecoveryDuplicatesResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
		{
			PagedResponse<List<SeafarerRecoveryDuplicatesResponse>> data = null;

			request.PageSize = 1000;
			var SearchRequest = new SeafarerRecoveryDuplicatesRequest()
			{
				PagedRequest = request,
				SeafarerRecoveryId = _selectedSeafarerRecoveryId
			};

			AddIsBusy();
			try
			{
				data = await VMService.DataService.SSFinanceAPI.FetchSeafarerRecoveryDuplicateDetails(SearchRequest, token);
			}
			catch (OperationCanceledException) { }
			finally { RemoveIsBusy(); }

			if (data != null && data.Result != null && data.Result.Any())
			{
				var vms = data.Result.Select(x => new SeafarerRecoveryDuplicatesResponseViewModel(x, NavigationContext)).ToList();
				return new ScrollResult<List<SeafarerRecoveryDuplicatesResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
			}

			return ScrollResult<List<SeafarerRecoveryDuplicatesResponseViewModel>>.EmptyResult();
		}	

		/// <summary>
		/// AutoPage is switched off before the base cleanup runs.
		/// </summary>
		public override void Cleanup()
		{
			AutoPage = false;
			base.Cleanup();
		}
	}

    public class SeafarerRecoveryDuplicatesDialogViewModel : BaseNavigationViewModel
    {
        private string _selectedSeafarerName;
        private SeafarerRecoveryDuplicatesCollectionViewModel _duplicateSeafarerRecoveriesList;

        /// <summary>
        /// The line whose duplicates are shown, taken from the Entity key.
        /// </summary>
        private EntSeafarerRecoveriesDetailsResponse _selectedSeafarerRecovery;
        public string SelectedSeafarerName
        {
            get => _selectedSeafarerName;
            set => Set(() => SelectedSeafarerName, ref _selectedSeafarerName, value);
        }

        public SeafarerRecoveryDuplicatesCollectionViewModel DuplicateSeafarerRecoveriesList
        {
            get => _duplicateSeafarerRecoveriesList;
            set => Set(() => DuplicateSeafarerRecoveriesList, ref _duplicateSeafarerRecoveriesList, value);
        }

        public EntSeafarerRecoveriesDetailsResponse SelectedSeafarerRecovery
        {
            get => _selectedSeafarerRecovery;
            set => Set(() => SelectedSeafarerRecovery, ref _selectedSeafarerRecovery, value);
        }

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters));

        private string _invoiceStatusDesc;
        public string InvoiceStatusDesc
        {
            get => _invoiceStatusDesc;
            set => Set(() => InvoiceStatusDesc, ref _invoiceStatusDesc, value);
        }
        public SeafarerRecoveryDuplicatesDialogViewModel()
              : base("Potential Duplicates", "Potential Duplicates")
        {

        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is System.Collections.Generic.Dictionary<string, Object>) //In case a dictionary has been passed
            {
                var paramDict = parameter as System.Collections.Generic.Dictionary<string, Object>;
                {
                    // The name and the duplicates collection are rebuilt only when an Entity is
                    // supplied; otherwise the earlier ones stay.
                    if (paramDict.ContainsKey("Entity") && paramDict["Entity"] != null)
                    {
                        SelectedSeafarerRecovery = paramDict["Entity"] as EntSeafarerRecoveriesDetailsResponse;

                        // Example: last name "L" and first name "F" give "L, F". A last name alone
                        // gives "L, " with the trailing separator, and a first name alone gives
                        // "F".
                        SelectedSeafarerName = string.Empty;
                        if (!string.IsNullOrWhiteSpace(SelectedSeafarerRecovery.SeafarerLastName))
                        {
                            SelectedSeafarerName = SelectedSeafarerName + SelectedSeafarerRecovery.SeafarerLastName + ", ";
                        }

                        if (!string.IsNullOrWhiteSpace(SelectedSeafarerRecovery.SeafarerFirstName))
                        {
                            SelectedSeafarerName = SelectedSeafarerName + SelectedSeafarerRecovery.SeafarerFirstName;
                        }

                        // Refresh on the new collection starts loading its first page for the
                        // selected line's id.
                        DuplicateSeafarerRecoveriesList = new SeafarerRecoveryDuplicatesCollectionViewModel(NavigationContext, SelectedSeafarerRecovery.SeafarerRecoveryId);
                        DuplicateSeafarerRecoveriesList.Refresh();
                    }
                    // Read on its own, so it updates even when no Entity is passed.
                    if (paramDict.ContainsKey("InvoiceStatusDesc") && paramDict["InvoiceStatusDesc"] != null)
                    {
                        InvoiceStatusDesc = paramDict["InvoiceStatusDesc"].ToString();
                    }
                }
            }

            base.Refresh(parameter);
        }
        /// <summary>
        /// Suspends filter notifications while each column's filters are cleared, then resumes them
        /// once at the end.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var item in dataGrid.Columns)
                {
                    item.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }
        /// <summary>
        /// The collection is cleaned up before it is dropped, which switches its AutoPage off.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedSeafarerRecovery != null)
            {
                _selectedSeafarerRecovery = null;
            }
            if (_duplicateSeafarerRecoveriesList != null)
            {
                _duplicateSeafarerRecoveriesList.Cleanup();
                _duplicateSeafarerRecoveriesList = null;
            }

            _clearFilterCommand = null;

            base.Cleanup();
        }

    }
}
