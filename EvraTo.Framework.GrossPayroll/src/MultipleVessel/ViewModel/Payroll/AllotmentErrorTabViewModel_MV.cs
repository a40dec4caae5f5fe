/*
 * Backs a tab that lists crew allotments flagged invalid for one pay id, with commands to resync
 * them and to open a crew member's earnings and contributions dialog. Refresh receives a
 * dictionary holding the header response and the vessel id. It caches the header's currency and
 * pay id, then starts loading the errors without waiting for them. The sync command posts the pay
 * id to the service, reports the outcome in an alert and reloads the list, so it needs Refresh to
 * have set the pay id first. Cleanup drops the commands and the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class AllotmentErrorTabViewModel_MV : TabItemViewModel
    {
        #region Private Fields

        /// <summary>
        /// Set only in Refresh and read by the navigation command, which does nothing while this is
        /// blank.
        /// </summary>
        private string _vesselId;
        private CrewAllotmentDetailsResponse _header;
        /// <summary>
        /// Copied from the header in Refresh. Both the load and the sync are skipped while it is
        /// blank.
        /// </summary>
        private string _payId;
        private string _headerCurrency;
        private SpecialisedObservableCollection<CrewInvalidAllotmentDetailViewModel> _allotmentDetailsList;

        private RelayCommand _syncAllotmentsCommand;
        private RelayCommand<CrewInvalidAllotmentDetailViewModel> _navigateToCrewContractCommand;

        #endregion

        #region Properties

        public string HeaderCurrency
        {
            get => _headerCurrency;
            set => Set(() => HeaderCurrency, ref _headerCurrency, value);
        }

        public SpecialisedObservableCollection<CrewInvalidAllotmentDetailViewModel> AllotmentDetailsList
        {
            get => _allotmentDetailsList;
            set => Set(() => AllotmentDetailsList, ref _allotmentDetailsList, value);
        }

        /// <summary>
        /// The command is created on first access and then cached. Cleanup nulls the field, so a
        /// later access would build a new command.
        /// </summary>
        public RelayCommand SyncAllotmentsCommand => _syncAllotmentsCommand
            ?? (_syncAllotmentsCommand = new RelayCommand(SyncAllotments));

        public RelayCommand<CrewInvalidAllotmentDetailViewModel> NavigateToCrewContractCommand => _navigateToCrewContractCommand
            ?? (_navigateToCrewContractCommand = new RelayCommand<CrewInvalidAllotmentDetailViewModel>(NavigateToCrewContract));

        #endregion

        #region Constructor

        /// <summary>
        /// The tab caption is fixed here, and the two flags are passed to TabItemViewModel as they
        /// are.
        /// </summary>
        public AllotmentErrorTabViewModel_MV(INavigationContext context) : base(context, "ALLOTMENTS ERROR", true, false)
        {
        }

        public AllotmentErrorTabViewModel_MV() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ALLOTMENTS ERROR", true, false)
        {
            if (IsInDesignMode)
            {
                AllotmentDetailsList = new SpecialisedObservableCollection<CrewInvalidAllotmentDetailViewModel>();
                AllotmentDetailsList.Add(new CrewInvalidAllotmentDetailViewModel(new CrewInvalidAllotmentDetail
                {
                    BNFAccountName = "test",
                    CrwSurname = "Z",
                    CrwForeName = "Y",
                    CrwMiddleNames = "X",
                }, NavigationContext));
            }
        }
        #endregion

        #region Public Overide 

        /// <summary>
        /// A null or non-dictionary parameter, or a null header, just clears the list. The
        /// dictionary must contain both the CrewDetail and VesselId keys, because the indexer
        /// throws if either is missing. The values are cast with as, so a value of the wrong type
        /// becomes null instead of raising an error.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                _header = param["CrewDetail"] as CrewAllotmentDetailsResponse;
                _vesselId = param["VesselId"] as string;
                if (_header != null)
                {
                    ClearList();
                    HeaderCurrency = _header.ClientCurr;
                    _payId = _header.PayId;
                    if (!string.IsNullOrWhiteSpace(_payId))
                    {
                        // The returned task is kept in a local and never awaited. Refresh
                        // therefore returns before the data arrives, and exceptions from the load
                        // are not observed here.
                        var task = GetAllotmentErrors();
                    }
                }
                else
                {
                    ClearList();
                }
            }
            else
            {
                ClearList();
            }
        }

        #endregion

        #region Private Methods

        private void NavigateToCrewContract(CrewInvalidAllotmentDetailViewModel selectedCrew)
        {
            if (selectedCrew != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                // These five keys, spelled as shown, make up the whole parameter set handed to the
                // dialog navigation, with RankId deliberately null.
                Dictionary<string, object> parameter = new Dictionary<string, object>();
                parameter.Add("VesselId", _vesselId);
                parameter.Add("CrweId", selectedCrew.CrwId);
                parameter.Add("SetId", selectedCrew.SetId);
                parameter.Add("ContractId", selectedCrew.Contract);
                parameter.Add("RankId", null);
                VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView_MV(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// This is async void because a RelayCommand invokes it. A cancellation returns before any
        /// alert or reload.
        /// </summary>
        private async void SyncAllotments()
        {
            if (!string.IsNullOrWhiteSpace(_payId))
            {
                string errorMessage = null;
                AddIsBusy();
                try
                {
                    errorMessage = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncInvalidAllotmentsForPayId(_payId, CreateCurrentCancelationToken());
                }
                catch (System.OperationCanceledException)
                {
                    return;
                }
                finally { RemoveIsBusy(); }
                // A blank error message counts as success, and any returned text produces the
                // failure alert. Both messages show the header's pay period.
                if (string.IsNullOrWhiteSpace(errorMessage))
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, $"Invalid allotments synced successfully for pay period {_header.PayPeriod}.");
                else
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Failure, $"Error occurred in sync process of invalid allotments for pay period {_header.PayPeriod}.");

                // Reloading after the alert shows whichever allotments are still invalid after the
                // sync.
                await GetAllotmentErrors();
            }
        }

        private void ClearList()
        {
            if (AllotmentDetailsList != null)
            {
                AllotmentDetailsList.Clear();
            }
        }




        #endregion

        #region Queue Methods

        private async Task GetAllotmentErrors()
        {
            // Clearing first means a cancelled or failed call leaves an empty list, not stale rows
            // from the previous pay id.
            ClearList();
            List<CrewInvalidAllotmentDetail> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewInvalidAllotment(_payId, CreateCurrentCancelationToken());
            }
            catch (System.OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }

            if (result != null && result.Any())
            {
                // A new collection instance replaces the old one, and every row is built with
                // false as the third constructor argument.
                AllotmentDetailsList = new SpecialisedObservableCollection<CrewInvalidAllotmentDetailViewModel>(result.Select(x => new CrewInvalidAllotmentDetailViewModel(x, NavigationContext, false)));
            }


        }





        #endregion


        /// <summary>
        /// The commands are nulled first, then the list is cleaned up and nulled, and base.Cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            _syncAllotmentsCommand = null;
            _navigateToCrewContractCommand = null;
            if (AllotmentDetailsList != null)
            {
                AllotmentDetailsList.Cleanup();
                AllotmentDetailsList = null;
            }
            base.Cleanup();
        }
    }
}
