/*
 * Drives a fund-request screen for crew allotments. Refresh takes a dictionary holding a summary
 * request and a list of allotment rows. It loads the header from the gross payroll service, wraps
 * each row into FundRequestList, gives every row its pay-center total and selects all rows. Split
 * mode lets whole pay-center groups be selected or unselected, which resets their totals. The
 * create command turns selected rows with a nonzero group total into one request per pay center,
 * sends them, reports the outcome, broadcasts the returned ids on the messenger and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using Unity;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Resource.Utility;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class RequestFundPaycenterNavigationViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by Refresh from the "AllotmentHeader" entry; FundRequest does nothing while it is
        /// null and takes ClientId from it.
        /// </summary>
        private AllotmentSummaryRequest _fetchHeaderRequest;

        private List<string> _selectedPayCenterList = new List<string>();

        /// <summary>
        /// Commands are built lazily by their getters, so RaiseCommandChanges must skip the ones
        /// still null, and Cleanup nulls them so a later getter builds fresh instances.
        /// </summary>
        private RelayCommand _createFundRequestCommand;

        private RelayCommand<string> _selectionChangeCommand;

        private RelayCommand<string> _unSelectionChangeCommand;

        private RelayCommand _splitFundRequestCommand;

        #region Public Properties

        /// <summary>
        /// Used to bind Crew Allotment Details
        /// </summary>
        private CrewAllotmentDetailsResponseViewModel _crewAllotmentHeader;
        /// <summary>
        /// Replaced by GetHeaderDetails after the old instance is cleaned up; FundRequest reads
        /// PayId and ClientName from it, and Refresh passes its ChartHeaderId to the collection and
        /// to each row wrapper.
        /// </summary>
        public CrewAllotmentDetailsResponseViewModel CrewAllotmentHeader
        {
            get
            {
                return _crewAllotmentHeader;
            }
            set
            {
                Set(() => CrewAllotmentHeader, ref _crewAllotmentHeader, value);
            }
        }


        /// <summary>
        /// Binds Company details (Id + Name)
        /// </summary>
        private string _coyDetails;
        /// <summary>
        /// Built as id, a spaced dash, then name, so company id 12 named Alpha shows as "12 -
        /// Alpha".
        /// </summary>
        public string CoyDetails
        {
            get
            {
                return _coyDetails;
            }
            set
            {
                Set(() => CoyDetails, ref _coyDetails, value);
            }
        }

        /// <summary>
        /// Binds the Fund Request list
        /// </summary>
        private FundRequestCollectionViewModel _fundRequestList;
        /// <summary>
        /// Rebuilt on every Refresh; both commands can execute only while it holds at least one
        /// row.
        /// </summary>
        public FundRequestCollectionViewModel FundRequestList
        {
            get
            {
                return _fundRequestList;
            }
            set
            {
                Set(() => FundRequestList, ref _fundRequestList, value);
            }
        }

        /// <summary>
        /// Binds the Split mode enabled property
        /// </summary>
        private bool _isSplitMode;
        /// <summary>
        /// False after Refresh and true once SplitFundRequests runs; SelectionChanged and
        /// UnSelectionChanged change nothing while it is false.
        /// </summary>
        public bool IsSplitMode
        {
            get
            {
                return _isSplitMode;
            }
            set
            {
                Set(() => IsSplitMode, ref _isSplitMode, value);
            }
        }

        /// <summary>
        /// CanExecute only checks that the list is non-empty; FundRequest itself applies the
        /// stricter checks on header, request and selection.
        /// </summary>
        public RelayCommand CreateFundRequestCommand
        {
            get
            {
                return _createFundRequestCommand ?? (_createFundRequestCommand = new RelayCommand(FundRequest, CanFundRequest));
            }
        }

        public RelayCommand<string> SelectionChangeCommand
        {
            get
            {
                return _selectionChangeCommand ?? (_selectionChangeCommand = new RelayCommand<string>(SelectionChanged));
            }
        }

        public RelayCommand<string> UnSelectionChangeCommand
        {
            get
            {
                return _unSelectionChangeCommand ?? (_unSelectionChangeCommand = new RelayCommand<string>(UnSelectionChanged));
            }
        }

        public RelayCommand SplitFundRequestCommand
        {
            get
            {
                return _splitFundRequestCommand ?? (_splitFundRequestCommand = new RelayCommand(SplitFundRequests, CanSplitFundRequests));
            }
        }

        #endregion


        public RequestFundPaycenterNavigationViewModel_MV() : base("Request Fund", "Request Fund", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// To Get the CrewAllotment header Details
        /// </summary>
        private async Task GetHeaderDetails(AllotmentSummaryRequest request)
        {
            // The busy counter is raised before the call and lowered in finally, so the indicator
            // clears whether the call succeeds, is cancelled or throws; a cancellation is
            // swallowed and leaves data null.
            AddIsBusy();
            CrewAllotmentDetailsResponse data = null;
            try
            {
                data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentHeaderDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The old header is cleaned up and cleared even when no new data arrived, so a
            // cancelled load leaves CrewAllotmentHeader null and FundRequest then does nothing.
            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }

            if (data != null)
            {
                CrewAllotmentHeader = new CrewAllotmentDetailsResponseViewModel(data, NavigationContext, false);
                CoyDetails = CrewAllotmentHeader.AccountingCompanyId + " - " + CrewAllotmentHeader.AccountingCompanyName;
            }
        }

        /// <summary>
        /// Create Fund Requests
        /// </summary>
        private async void FundRequest()
        {
            // Without a request, header, list and at least one selected row whose pay-center total
            // is nonzero, the method returns with no message.
            if (FundRequestList != null && _fetchHeaderRequest != null && CrewAllotmentHeader != null &&
            FundRequestList.Any(item => item.IsRowSelected == true && item.TotalPayCenterFundRequestAmount != 0))
            {
                // Rows are filtered by the group total, not by their own TransactionValue, so a
                // selected row in a pay center whose total was reset to zero is left out.
                var requestedAllotments = FundRequestList.Where(item => item.IsRowSelected == true && item.TotalPayCenterFundRequestAmount != 0).ToList();
                List<FundRequestDetail> fundRequests = new List<FundRequestDetail>();

                // One FundRequestDetail is built per pay center: three selected rows, two in
                // center A and one in B, give two requests, the first carrying two allotment
                // entries.
                List<IGrouping<string, CrewPostAllotmentWrapperViewModel>> allotmentsByPayCenter = requestedAllotments.GroupBy(req => req.CrewPayCenter).ToList();
                foreach (IGrouping<string, CrewPostAllotmentWrapperViewModel> groupRequest in allotmentsByPayCenter)
                {
                    // PtaId is sent as AllotmentId and AccId as AccountCode; PayId, ClientId and
                    // ClientName are the same for every request.
                    fundRequests.Add(new FundRequestDetail
                    {
                        PayId = CrewAllotmentHeader.PayId,
                        ClientId = _fetchHeaderRequest.ClientId,
                        ClientName = CrewAllotmentHeader.ClientName,
                        AllotmentsDetails = groupRequest == null || !groupRequest.Any() ? null :
                        groupRequest.Select(item => new FundRequestAllotmentDetails { CenterId = item.CenterId, CenterName = item.CenterName, AllotmentId = item.PtaId, AccountCode = item.AccId }).ToList()
                    });
                }
                // Only sends when some request carries allotments; otherwise an error alert is
                // shown and the screen stays open.
                if (fundRequests.Any(x => x.AllotmentsDetails != null && x.AllotmentsDetails.Any()))
                {
                    CreateInvoiceProcessResponse response = null;
                    AddIsBusy();
                    try
                    {
                        // A cancelled call is swallowed and leaves response null, which ends in
                        // the failure alert below.
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.CreateFundRequestsProcess(fundRequests, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Success means at least one id was returned; a non-empty Message is still
                    // shown as an error after the success alert.
                    if (response != null && response.ResponseIdList != null && response.ResponseIdList.Any())
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, $"Fund request invoice creation started.");
                        //Invoice created message sending for refreshing the correct rows.
                        Messenger.Default.Send(response.ResponseIdList, "RefreshOnCreateFundRequestToken");
                        if (!String.IsNullOrEmpty(response.Message))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, $"{response.Message}");
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Fund request invoice creation failed.");
                    }
                    // Runs after both the success and the failure alert.
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Select atleast one allotment for creating a fund request.");
                }
            }
        }

        /// <summary>
        /// Bool to check whether the Fund request can be made
        /// </summary>
        private bool CanFundRequest()
        {
            return FundRequestList != null && FundRequestList.Any();
        }

        /// <summary>
        /// Logic for centerbased check
        /// </summary>
        /// <param name="centerName"></param>
        private void SelectionChanged(string centerName)
        {
            // Acts only in split mode, for a pay center that has rows and where none of them has
            // IsChildChanged set. Every row of that center is selected and gets the center's sum
            // of TransactionValue with null as zero: rows of 100, null and 50 each get 150.
            if (IsSplitMode == true && FundRequestList != null && !FundRequestList.Any(req => req.CrewPayCenter == centerName && req.IsChildChanged == true)
            && FundRequestList.Any(req => req.CrewPayCenter == centerName))
            {
                decimal totalAmount = FundRequestList.Where(req => req.CrewPayCenter == centerName).Sum(x => x.TransactionValue ?? 0);
                FundRequestList.Where(req => req.CrewPayCenter == centerName).ToList().ForEach(item =>
                {
                    item.ChangeIsRowSelected(true);
                    item.ChangePayCenterGroupSelected(true);
                    item.IsChildChanged = false;
                    item.TotalPayCenterFundRequestAmount = totalAmount;
                });
                // Raised so views bound to the list re-read it after the group change.
                RaisePropertyChanged(() => FundRequestList);
            }
            // Runs even when the guard skipped the change, so command states are always
            // re-evaluated.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Mirrors SelectionChanged under the same guard, but unselects every row of the center and
        /// sets its total to zero, which makes FundRequest leave those rows out.
        /// </summary>
        private void UnSelectionChanged(string centerName)
        {
            if (IsSplitMode == true && FundRequestList != null && !FundRequestList.Any(req => req.CrewPayCenter == centerName && req.IsChildChanged == true)
            && FundRequestList.Any(req => req.CrewPayCenter == centerName))
            {
                FundRequestList.Where(req => req.CrewPayCenter == centerName).ToList().ForEach(item =>
                {
                    item.ChangeIsRowSelected(false);
                    item.ChangePayCenterGroupSelected(false);
                    item.IsChildChanged = false;
                    item.TotalPayCenterFundRequestAmount = 0.00m;
                });
            }
            RaiseCommandChanges();
        }

        private bool CanSplitFundRequests()
        {
            return FundRequestList != null && FundRequestList.Any();
        }

        /// <summary>
        /// Turns on split mode. A row whose group flag is unset gets it set; a row whose flag is
        /// already set is marked row-selected. After Refresh every flag is set, so the first split
        /// re-selects every row.
        /// </summary>
        private void SplitFundRequests()
        {
            IsSplitMode = true;

            if (FundRequestList != null && FundRequestList.Any())
            {
                FundRequestList.ToList().ForEach(item =>
                {
                    if (!item.IsPayCenterGroupSelected)
                    {
                        item.ChangePayCenterGroupSelected(true);
                    }
                    else
                    {
                        item.ChangeIsRowSelected(true);
                    }
                });

            }

            RaisePropertyChanged(() => FundRequestList);
        }

        private void OnSelectionChangedMethod(CrewPostAllotmentWrapperViewModel entity)
        {
            if (entity != null && IsSplitMode == true && FundRequestList != null && FundRequestList.Any(req => req.CrewPayCenter == entity.CrewPayCenter))
            {
                if (entity.IsRowSelected == true)
                {
                    FundRequestList.Where(req => req.CrewPayCenter == entity.CrewPayCenter).ToList().ForEach(item =>
                    {
                        item.TotalPayCenterFundRequestAmount = item.TotalPayCenterFundRequestAmount + (entity.TransactionValue ?? 0);
                    });
                    if (FundRequestList.Where(req => req.CrewPayCenter == entity.CrewPayCenter).All(req => req.IsRowSelected == true))
                    {
                        FundRequestList.Where(req => req.CrewPayCenter == entity.CrewPayCenter).ToList().ForEach(item =>
                        {
                            item.ChangePayCenterGroupSelected(true);
                            item.IsChildChanged = false;
                        });
                    }
                }
                if (entity.IsRowSelected == false)
                {
                    FundRequestList.Where(req => req.CrewPayCenter == entity.CrewPayCenter).ToList().ForEach(item =>
                    {
                        item.ChangePayCenterGroupSelected(false);
                        item.IsChildChanged = false;
                        item.TotalPayCenterFundRequestAmount = item.TotalPayCenterFundRequestAmount - (entity.TransactionValue ?? 0);
                    });
                }
            }
        }

        #region Override Methods

        protected override async void Refresh(object parameter)
        {
            List<CrewPostAllotmentDetailsViewModel> CrewPostAllotmentList = null;
            // Any parameter that is not a dictionary leaves all state unchanged.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> dictionaryparameter = parameter as Dictionary<string, object>;
                // Both keys must be present, or the indexer throws KeyNotFoundException. The
                // header is loaded before the list is built because its ChartHeaderId goes to the
                // collection and to every wrapper.
                _fetchHeaderRequest = dictionaryparameter["AllotmentHeader"] as AllotmentSummaryRequest;
                if (_fetchHeaderRequest != null)
                {
                    await GetHeaderDetails(_fetchHeaderRequest);
                }
                // The entry must be a List of CrewPostAllotmentDetailsViewModel; otherwise the
                // cast yields null and the Select below throws ArgumentNullException.
                CrewPostAllotmentList = dictionaryparameter["CrewPostAllotmentList"] as List<CrewPostAllotmentDetailsViewModel>;

                FundRequestList = new FundRequestCollectionViewModel(NavigationContext, CrewAllotmentHeader?.ChartHeaderId);
                // Each row's values are copied into a new CrewPostAllotmentDetails before
                // wrapping, so the wrappers hold their own detail objects rather than the incoming
                // view models.
                FundRequestList.AddRange(CrewPostAllotmentList.Select(x => new CrewPostAllotmentWrapperViewModel(new CrewPostAllotmentDetails
                {
                    AccId = x.AccId,
                    AccountCode = x.AccountCode,
                    AccountDesc = x.AccountDesc,
                    AllotmentCreatedDate = x.AllotmentCreatedDate,
                    AllotmenType = x.AllotmenType,
                    BeneficiaryAccountName = x.BeneficiaryAccountName,
                    BeneficiaryAccountNumber = x.BeneficiaryAccountNumber,
                    BeneficiaryBankName = x.BeneficiaryBankName,
                    CalId = x.CalId,
                    CrewFirstName = x.CrewFirstName,
                    CrewLastName = x.CrewLastName,
                    CrewMiddleName = x.CrewMiddleName,
                    CrewNationality = x.CrewNationality,
                    CrewRank = x.CrewRank,
                    CrewRankCategory = x.CrewRankCategory,
                    BnfCurrency = x.BnfCurrency,
                    InvoiceStatus = x.InvoiceStatus,
                    IsInvoiceCreated = x.IsInvoiceCreated,
                    IsPaid = x.IsPaid,
                    PtaId = x.PtaId,
                    TransactionValue = x.TransactionValue,
                    CenterId = x.CenterId,
                    CenterName = x.CenterName,
                    PlpId = x.PlpId,
                    WageCurrency = x.WageCurrency,
                }, NavigationContext, CrewAllotmentHeader?.ChartHeaderId, null, false)));

                if (FundRequestList != null && FundRequestList.Any())
                {
                    // Subscribed only after the rows are added, so any change to the selected
                    // items then re-evaluates the commands.
                    FundRequestList.OnSelectedItemsChanged += RaiseCommandChanges;

                    // To get Group wise Total fund request
                    List<IGrouping<string, CrewPostAllotmentWrapperViewModel>> crewPayCenterGroup = FundRequestList.GroupBy(req => req.CrewPayCenter).ToList();
                    foreach (var groupRequest in crewPayCenterGroup)
                    {
                        decimal totalAmount = groupRequest.Select(x => x.TransactionValue ?? 0).Sum();
                        FundRequestList.Where(x => x.CrewPayCenter == groupRequest.Key).ToList().ForEach(item => item.TotalPayCenterFundRequestAmount = totalAmount);
                    }

                    //Selecting all rows
                    FundRequestList.ToList().ForEach(item =>
                    {
                        item.ChangePayCenterGroupSelected(true);
                        item.ChangeIsRowSelected(true);
                    });
                }
                // A refresh always leaves split mode, even if SplitFundRequests had run on the
                // earlier data.
                IsSplitMode = false;
                RaiseCommandChanges();
            }

        }

        /// <summary>
        /// Only commands a binding has already built are notified; the base class then raises its
        /// own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_createFundRequestCommand != null)
            {
                _createFundRequestCommand.RaiseCanExecuteChanged();
            }
            if (_splitFundRequestCommand != null)
            {
                _splitFundRequestCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Commands are dropped so their getters rebuild them, and the header and list are cleaned
        /// up and cleared before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _splitFundRequestCommand = null;
            _createFundRequestCommand = null;

            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }
            if (FundRequestList != null)
            {
                FundRequestList.Cleanup();
                FundRequestList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
