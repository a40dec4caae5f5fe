/*
 * Loads one crew member's service payroll entries for the current pay period, puts a synthetic
 * "Transaction Summary" row in front of them, and drives a single detail view model from whichever
 * row is selected. Refresh fetches the entries, rebuilds the list, decides whether accumulators
 * may be edited and restores the earlier selection. Each accepted selection pushes client, period,
 * crew and the row into the detail view model and starts its own refresh. A save in the detail
 * view model calls back into OnRefresh, which discards that detail view model and reloads.
 * Initialize, PayRollPeriodItem and CrewDetail must all be set before Refresh, because Refresh
 * adds to the list and reads both properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Framework.Resource.Enumerations.Resources.Common;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewMultiServicesSummaryListViewModel_MV : BaseViewModel
    {
        /// <summary>
        /// Set by Refresh and copied into the detail view model on each selection; it is false once
        /// any entry is pending authorization or authorized.
        /// </summary>
        bool canUserPerformAddEditAccumulatorsForSummary;

        #region Properties

        #region Masters

        /// <summary>
        /// Remembers the PPC id of the last accepted row, so Refresh can select the same entry
        /// again among the newly built row objects.
        /// </summary>
        string _previouslySelectedCrewServicePPCId;
        public string PreviouslySelectedCrewServicePPCId
        {
            get
            {
                return _previouslySelectedCrewServicePPCId;
            }
            set
            {
                Set(() => PreviouslySelectedCrewServicePPCId, ref _previouslySelectedCrewServicePPCId, value);
            }
        }


        PayrollCrewSummaryResponseViewModel _crewDetail;
        public PayrollCrewSummaryResponseViewModel CrewDetail
        {
            get
            {
                return _crewDetail;
            }
            set
            {
                Set(() => CrewDetail, ref _crewDetail, value);
            }
        }

        PayrollPeriodHeaderViewModel _payRollPeriodItem;
        public PayrollPeriodHeaderViewModel PayRollPeriodItem
        {
            get
            {
                return _payRollPeriodItem;
            }
            set
            {
                Set(() => PayRollPeriodItem, ref _payRollPeriodItem, value);
            }
        }
          

        ClientSetUpResponseViewModel _clientDetail;
        public ClientSetUpResponseViewModel ClientDetail
        {
            get
            {
                return _clientDetail;
            }
            set
            {
                Set(() => ClientDetail, ref _clientDetail, value);
            }
        }

        #endregion Masters


        SpecialisedObservableCollection<CrewMultiServicePayrollDetailViewModel> _crewServiceDetailsList;
        public SpecialisedObservableCollection<CrewMultiServicePayrollDetailViewModel> CrewServiceDetailsList
        {
            get
            {
                return _crewServiceDetailsList;
            }
            set
            {
                Set(() => CrewServiceDetailsList, ref _crewServiceDetailsList, value);
            }
        }

        CrewMultiServicePayrollDetailViewModel _selectedCrewService;
        public CrewMultiServicePayrollDetailViewModel SelectedCrewService
        {
            get
            {
                return _selectedCrewService;
            }
            set
            {
                // While the navigation context is dirty, a non-null selection is refused: a
                // warning is shown and the old item is raised again. Null is always accepted, and
                // OnSelectedItemChanged ignores it.
                if (value != null && NavigationContext != null && NavigationContext.IsDirty)
                {
                    onSelectedCrewServiceChanging();
                }
                else if (Set(() => SelectedCrewService, ref _selectedCrewService, value))
                {
                    OnSelectedItemChanged();

                }
            }
        }


        CrewTransactionDetailViewModel _selectedCrewServiceDetails;
        public CrewTransactionDetailViewModel SelectedCrewServiceDetails
        {
            get
            {
                return _selectedCrewServiceDetails;
            }
            set
            {
                Set(() => SelectedCrewServiceDetails, ref _selectedCrewServiceDetails, value);
            }
        }

        bool _isDirectEmploymentClient;
        public bool IsDirectEmploymentClient
        {
            get
            {
                return _isDirectEmploymentClient;
            }
            set
            {
                Set(() => IsDirectEmploymentClient, ref _isDirectEmploymentClient, value);
            }
        }


        #endregion Properties

        #region Commands

        GalaSoft.MvvmLight.Command.RelayCommand _refreshCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand RefreshCommand
        {
            get
            {
                return this._refreshCommand ?? (this._refreshCommand = new GalaSoft.MvvmLight.Command.RelayCommand(this.OnRefresh));
            }
        }
        #endregion Commands



        #region Constructor

        public CrewMultiServicesSummaryListViewModel_MV(INavigationContext context) : base(context)
        {

        }

        /// <summary>
        /// The field is nulled for 100 ms and then restored and raised, so bindings that already
        /// moved to the refused row read the earlier item again.
        /// </summary>
        async void onSelectedCrewServiceChanging()
        {
            ShowSaveOrCancelMessage();

            var tempItem = _selectedCrewService;
            _selectedCrewService = null;

            await Task.Delay(100);

            this._selectedCrewService = tempItem;

            RaisePropertyChanged(() => SelectedCrewService);
        }

        /// <summary>
        /// The flag is ignored; every save from the detail view model reloads the whole list.
        /// </summary>
        void AfterCRewSummaryAddEditSave(bool isStatusChnageRequired)
        {
            OnRefresh();
        }

        /// <summary>
        /// Edit rights on the old detail view model are switched off, its items are cleaned up and
        /// it is dropped. The next selection that Refresh makes then builds a new one. The returned
        /// task is not awaited, so this method returns before the data arrives.
        /// </summary>
        void OnRefresh()
        {
            {
                if (SelectedCrewServiceDetails != null)
                {
                    SelectedCrewServiceDetails.CanUserPerformAddEditAccumulatorsForSummary = false;
                    SelectedCrewServiceDetails.CleanUpItems();
                    SelectedCrewServiceDetails = null;
                }

                Task refreshTask = Refresh();
            }
        }

        void ShowSaveOrCancelMessage()
        {
            VMService.DialogService.AlertOnUI(MessageType.Warning, "The current record has un-saved changes! Please Save or Cancel to proceed.");
        }

        /// <summary>
        /// An existing detail view model is reused and a missing one is created. Both paths pass
        /// the same four values, and the edit flag and employment flag are applied again on every
        /// selection. The detail refresh is started without being awaited.
        /// </summary>
        void OnSelectedItemChanged()
        {
            if (SelectedCrewService != null)
            {
                this.PreviouslySelectedCrewServicePPCId = SelectedCrewService.PPC_ID;

                if (SelectedCrewServiceDetails == null)
                {
                    SelectedCrewServiceDetails = new CrewTransactionDetailViewModel(this.NavigationContext, AfterCRewSummaryAddEditSave)
                    {
                        ClientDetail = this.ClientDetail,
                        PayRollPeriodItem = this.PayRollPeriodItem,
                        CrewDetail = this.CrewDetail,
                        ServicePayrollDetail = this.SelectedCrewService
                    };
                }
                else
                {
                    SelectedCrewServiceDetails.ClientDetail = this.ClientDetail;
                    SelectedCrewServiceDetails.PayRollPeriodItem = this.PayRollPeriodItem;
                    SelectedCrewServiceDetails.CrewDetail = this.CrewDetail;
                    SelectedCrewServiceDetails.ServicePayrollDetail = this.SelectedCrewService;
                }
                SelectedCrewServiceDetails.CanUserPerformAddEditAccumulatorsForSummary = this.canUserPerformAddEditAccumulatorsForSummary;
                SelectedCrewServiceDetails.IsDirectEmploymentClient = IsDirectEmploymentClient;
                var t =    SelectedCrewServiceDetails.RefershCrewServiceSummaryDetails();
            }
        }
        #endregion Constructor


        /// <summary>
        /// Creates the empty list that Refresh adds to, and an initial detail view model.
        /// </summary>
        public void Initialize()
        {
            CrewServiceDetailsList = new SpecialisedObservableCollection<CrewMultiServicePayrollDetailViewModel>();
            SelectedCrewServiceDetails = new CrewTransactionDetailViewModel(NavigationContext, AfterCRewSummaryAddEditSave);
        }

        /// <summary>
        /// The previous cancellation token is released before a new one is made for this request. A
        /// cancelled or empty fetch leaves servicesDetailsList null or empty, so the current list
        /// and selection stay as they were.
        /// </summary>
        public async Task Refresh()
        {
            List<CrewMultiServicePayrollDetail> servicesDetailsList = null;


            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                servicesDetailsList = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewMultiServicePayrollDetail(new SearchCrewMultiServicePayrollDetailRequest()
                {
                    PayId = PayRollPeriodItem.PayId,
                    CrewId = CrewDetail.CrewId,
                    IsDirectEmploymentClient = IsDirectEmploymentClient
                }, token);
            }
            catch (OperationCanceledException)
            { } //Do nothing
            finally
            {
                RemoveIsBusy();
            }

            if (servicesDetailsList != null && servicesDetailsList.Any())
            {
                if (CrewServiceDetailsList != null && CrewServiceDetailsList.Any())
                {
                    this.CrewServiceDetailsList.Clear();
                }

                // Each entry's PayrollStatusId is matched to a PayrollStatus member by key value.
                // For example, with three entries where one is Authorized, the flag becomes false;
                // with no pending or authorized entry it stays true. An id with no matching member
                // yields the enum's default value.
                canUserPerformAddEditAccumulatorsForSummary = !servicesDetailsList.Any(y => EnumsHelper.GetValues<PayrollStatus>().FirstOrDefault(x => EnumsHelper.GetKeyValue(x) == y.PayrollStatusId) == PayrollStatus.PendingForAuthorization
            || EnumsHelper.GetValues<PayrollStatus>().FirstOrDefault(x => EnumsHelper.GetKeyValue(x) == y.PayrollStatusId) == PayrollStatus.Authorized);

                // The summary row wraps an empty contract object and always sits at index 0, so
                // any fallback to FirstOrDefault selects it.
                this.CrewServiceDetailsList.Add(new CrewMultiServicePayrollDetailViewModel(new CrewMultiServicePayrollDetail(), NavigationContext, false)
                {
                    PayrollStatusDescription = "Transaction Summary",
                    IsSummaryType = true
                });
                CrewServiceDetailsList.AddRange(servicesDetailsList.Select(x => new CrewMultiServicePayrollDetailViewModel(x, NavigationContext, false)).ToList());

                if (string.IsNullOrEmpty(this.PreviouslySelectedCrewServicePPCId))
                {
                    SelectedCrewService = CrewServiceDetailsList.FirstOrDefault();
                }
                else
                {
                    // If the remembered id is no longer in the list, for example after a service
                    // entry is removed, the selection falls back to the summary row.
                    SelectedCrewService = CrewServiceDetailsList.FirstOrDefault(x => x.PPC_ID == this.PreviouslySelectedCrewServicePPCId) != null ? CrewServiceDetailsList.FirstOrDefault(x => x.PPC_ID == this.PreviouslySelectedCrewServicePPCId) : CrewServiceDetailsList.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// The owned master objects, the detail view model and the list are each cleaned up and
        /// then cleared. Clearing SelectedCrewService passes null through its setter, which always
        /// accepts null.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewDetail != null)
            {
                CrewDetail.Cleanup();
                CrewDetail = null;
            }
            if (PayRollPeriodItem != null)
            {
                PayRollPeriodItem.Cleanup();
                PayRollPeriodItem = null;
            }
            if (ClientDetail != null)
            {
                ClientDetail.Cleanup();
                ClientDetail = null;
            }

            if (SelectedCrewServiceDetails != null)
            {
                SelectedCrewServiceDetails.Cleanup();
                SelectedCrewServiceDetails = null;
            }
            if (CrewServiceDetailsList != null)
            {
                CrewServiceDetailsList.Cleanup();
                CrewServiceDetailsList = null;
            }
            if (SelectedCrewService != null)
            {
                SelectedCrewService.Cleanup();
                SelectedCrewService = null;
            }

            _refreshCommand = null;
            base.Cleanup();
        }
    }
}
