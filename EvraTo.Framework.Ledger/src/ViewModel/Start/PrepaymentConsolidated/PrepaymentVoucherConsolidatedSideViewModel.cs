/*
 * Loads the GL vouchers mapped to one consolidated prepayment line and opens a chosen voucher in a
 * read-only ledger view. Refresh records the company id and calls GetVoucherDetails. That method
 * first asks for the mapped GL voucher numbers, then asks for their details into TempVoucherList
 * when there are any. The voucher command is enabled once TempVoucherList exists. Running it loads
 * the company record and its preview info for the stored company id, then opens the ledger. Every
 * data service call here raises the busy counter around its await and treats cancellation as no
 * result.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PrepaymentConsolidated
{
    public class PrepaymentVoucherConsolidatedSideViewModel : BaseDetailsViewModel<ConsolidatedPrepaymentLineDetailResponseViewModel>
    {
        #region Properties

        /// <summary>
        /// Voucher details for the current line. The field stays null until the first load
        /// finishes, and CanNavigateToViewVoucher decides on that alone.
        /// </summary>
        private List<PrepaymentGLVoucherDetailsResponse> _tempVoucherList;
        private PrepaymentGLVoucherDetailsResponse _selectedVoucher;
        private bool _isFilterSortingAllowed;
        /// <summary>
        /// Company used for ledger navigation. Each Refresh sets it to the line's LineCoyId when
        /// present, otherwise to its CoyId.
        /// </summary>
        private string _coyId;


        public List<PrepaymentGLVoucherDetailsResponse> TempVoucherList {
            get => _tempVoucherList;
            set => Set(() => TempVoucherList, ref _tempVoucherList, value);
        }

        public PrepaymentGLVoucherDetailsResponse SelectedVoucher {
            get => _selectedVoucher;
            set => Set(() => SelectedVoucher, ref _selectedVoucher, value);
        }

        public bool IsFilterSortingAllowed {
            get => _isFilterSortingAllowed;
            set => Set(() => IsFilterSortingAllowed, ref _isFilterSortingAllowed, value);
        }

        #endregion

        #region Commands

        private RelayCommand<PrepaymentGLVoucherDetailsResponse> _navigateViewVoucherCommand;
        public RelayCommand<PrepaymentGLVoucherDetailsResponse> NavigateViewVoucherCommand {
            get => _navigateViewVoucherCommand ?? (_navigateViewVoucherCommand = new RelayCommand<PrepaymentGLVoucherDetailsResponse>(NavigateToViewVoucher, CanNavigateToViewVoucher));
        }

        #endregion

        #region Ctor

        public PrepaymentVoucherConsolidatedSideViewModel(INavigationContext context) : base(context) { }

        #endregion

        #region Methods    

        /// <summary>
        /// The command is enabled whenever the voucher list exists, even when it is empty. The
        /// clicked voucher is not looked at here; NavigateToViewVoucher drops a null one.
        /// </summary>
        private bool CanNavigateToViewVoucher(PrepaymentGLVoucherDetailsResponse selectedVoucher) {
            return (TempVoucherList != null) ? true : false;
        }
        private void NavigateToViewVoucher(PrepaymentGLVoucherDetailsResponse selectedVoucher) {
            if (selectedVoucher != null) {               
                NavigateToLedger(selectedVoucher);
            }           
        }

        /// <summary>
        /// The method is async void, so it runs detached from the command that starts it. The two
        /// company lookups are awaited one after the other, and each takes its own cancellation
        /// token.
        /// </summary>
        private async void NavigateToLedger(PrepaymentGLVoucherDetailsResponse selectedVoucher) {
            if (selectedVoucher != null) {
                var viewOnlyLedgerView = new LedgerCustomEntity();

                viewOnlyLedgerView.VoucherNo = selectedVoucher.VoucherNo;
                viewOnlyLedgerView.CallingView = MainGridMenu.SearchForVoucher;
                viewOnlyLedgerView.TransactionDate = selectedVoucher.TransDate;

                // The lookup returns null when canceled. In that case AccoutingCompanyDetails
                // stays unset and the ledger is not opened below.
                var accCompEntity = await GetAccountingCompanyDetailsAsync(this._coyId);

                var accCompPreviewList = await GetAccountCompanyAdditionalInfo(new EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanySearchRequest {
                    AccountingCompanyId = this._coyId
                });

                // A null or empty preview result gives a blank preview, whose id is then filled
                // from _coyId, so even a missing preview carries the company id.
                var accCompPreview = (accCompPreviewList != null && accCompPreviewList.Any()) ? accCompPreviewList.FirstOrDefault() : new AccountingCompanyPreview { };
                if (string.IsNullOrEmpty(accCompPreview.AccountingCompanyId)) {
                    accCompPreview.AccountingCompanyId = this._coyId;
                }

                if (accCompEntity != null) {
                    viewOnlyLedgerView.AccoutingCompanyDetails = accCompEntity;
                }

                if (accCompPreview != null) {
                    viewOnlyLedgerView.AccCompPreview = accCompPreview;
                }

                // The helper turns JournalTypeId into a JournalType member name, and Enum.Parse
                // converts that name to the enum value.
                viewOnlyLedgerView.EntryType = (JournalType)Enum.Parse(typeof(JournalType), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedVoucher.JournalTypeId));

                // The view key joins the voucher number, company id and calling view. For example,
                // "V1" + "C01" + "SearchForVoucher" gives "V1C01SearchForVoucher".
                if (viewOnlyLedgerView != null && viewOnlyLedgerView.AccoutingCompanyDetails != null) {
                    //there could be instances when same voucher & company created in ledger and cashmgmt both. Hence appending CallingView as well.
                    VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(viewOnlyLedgerView, viewOnlyLedgerView.VoucherNo + viewOnlyLedgerView.AccoutingCompanyDetails.CoyId + viewOnlyLedgerView.CallingView.ToString());
                }
            }
        }

        /// <summary>
        /// Fetches the full company record. It yields null if the request is canceled; other
        /// exceptions reach the caller after the busy counter is released.
        /// </summary>
        private async Task<AccCompanyDetail> GetAccountingCompanyDetailsAsync(string accountingCompanyId) {
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            AddIsBusy();
            try {
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accountingCompanyId, token);
                return result;
            } catch (OperationCanceledException) {
                //Do nothing when task is canceled.
            } finally {
                RemoveIsBusy();
            }

            return null;
        }

        /// <summary>
        /// Queries the active companies by role, filtered to one company id, and copies them into a
        /// new list. The result is never null: it is empty when nothing is found or the request is
        /// canceled.
        /// </summary>
        private async Task<List<AccountingCompanyPreview>> GetAccountCompanyAdditionalInfo(AccountingCompanySearchRequest request) {
            var response = new List<AccountingCompanyPreview>();

            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            AddIsBusy();
            try {
                #region Request

                var userMenuItem = new UserMenuItem {
                    UserMenuItemType = UserMenuItemType.AdminAccountingCompany,
                    DisplayText = null,
                    Identifier = request.AccountingCompanyId
                };

                // Default paging values are sent alongside the search request.
                var req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(
                    new EvraTo.DataServices.Shared.Contracts.PagedRequest { },
                    new GetActiveAccCompanyByRolePagedRequest() {
                        MenuItem = userMenuItem,
                        SearchRequest = request
                    });

                #endregion

                var details = await VMService.DataService.AccountsServiceCoreAPI.GetActiveAccCompanyByRolePaged(req, token);

                if (details != null && details.Result != null && details.Result.Any()) response = details.Result.Select(x => x).ToList();

            } catch (OperationCanceledException) {
                //Do nothing when task is canceled.
            } finally {
                RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Filter and sort start off on every refresh and are turned on again only once a voucher
        /// list has loaded. The flag is written through its field, so no change notification is
        /// raised. The incoming token is not passed on, because GetVoucherDetails creates its own.
        /// </summary>
        protected override async Task Refresh(ConsolidatedPrepaymentLineDetailResponseViewModel entity, System.Threading.CancellationToken token) {
            _isFilterSortingAllowed = false;
            if (entity != null) {
                this._coyId = (entity.LineCoyId != null) ? entity.LineCoyId : entity.CoyId;
                    await GetVoucherDetails(entity); 
            }
        }

        /// <summary>
        /// Two steps share one cancellation token. The first gets the mapped GL voucher numbers by
        /// IndId. The second gets their details for the line's account code, AstId, CoyId,
        /// LineCoyId and voucher number. A line without CoyId skips both steps and leaves
        /// TempVoucherList untouched.
        /// </summary>
        private async Task GetVoucherDetails(ConsolidatedPrepaymentLineDetailResponseViewModel selectedItem) {
            if (selectedItem != null && !string.IsNullOrEmpty(selectedItem.CoyId)) {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();
                List<string> voucherList = new List<string>();
                try {
                    voucherList = await VMService.DataService.AccountsServiceCoreAPI.GetMappedPrepaymentGLVoucher(new MappedPrepaymentGLVoucherRequest {
                        IndId = selectedItem.IndId
                    }, cancelToken);
                } catch (System.OperationCanceledException) {
                    //Do nothing when task is canceled.
                } finally {
                    RemoveIsBusy();
                }

                // A canceled or empty first step leaves voucherList as the empty list created
                // above, so the details call is skipped.
                if (voucherList != null && voucherList.Count > 0) {
                    AddIsBusy();
                    try {
                        TempVoucherList = await VMService.DataService.AccountsServiceCoreAPI.GetPrepaymentGLVoucherDetails(new PrepaymentGLVoucherDetailsRequest {
                            AccId = selectedItem.AccountCode,
                            AstId = selectedItem.AstId,
                            CoyId = selectedItem.CoyId,
                            GlVoucherNo = voucherList,
                            LineCoyId = selectedItem.LineCoyId,
                            VoucherNo = selectedItem.VoucherNumber
                        }, cancelToken);
                    } catch (System.OperationCanceledException) {
                        //Do nothing when task is canceled.
                    } finally {
                        RemoveIsBusy();
                    }
                }

                // A null result becomes an empty list, so bindings see a list and the voucher
                // command is enabled. Any non-null result, even an empty one, allows filter and
                // sort.
                if (TempVoucherList == null) {
                    TempVoucherList = new List<PrepaymentGLVoucherDetailsResponse>();
                }
                else {
                    _isFilterSortingAllowed = true;
                }
            }
        }

        /// <summary>
        /// Empties the list in place. The instance stays, so the voucher command remains enabled.
        /// </summary>
        protected override void Reset() {
            if (TempVoucherList != null) {
                TempVoucherList.Clear();
            }
        }

        /// <summary>
        /// Drops the list through the backing field, so no change notification is raised, then lets
        /// the base class clean up.
        /// </summary>
        public override void Cleanup() {
            if (_tempVoucherList != null) {
                _tempVoucherList.Clear();
                _tempVoucherList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
