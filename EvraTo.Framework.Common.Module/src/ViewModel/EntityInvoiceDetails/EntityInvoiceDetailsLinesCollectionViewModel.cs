/*
 * Backs a scrolling, auto-paged list of invoice detail lines for one company id and voucher,
 * wrapping each fetched record in a line view model. GetItems is the page loader the base
 * collection calls, passing the paging request plus a request object built once in the
 * constructor. Choosing a line through OpenRechargeRecoveryCommand either resolves the line's
 * recharge company type and loads that company's name, or opens the recovery lines view. The
 * recharge lookup reads the company-type list set up in the constructor, and Cleanup empties that
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public class EntityInvoiceDetailsLinesCollectionViewModel : Common.ViewModel.BaseScrollCollection<EntityInvoiceDetailLinesWrapperViewModel>
    {
        #region Private Variables

        private string _coyId;
        private string _voucherNo;
        private string _jrnType;
        /// <summary>
        /// Built once in the constructors and reused for every page request, so it carries the same
        /// company id and voucher on each call.
        /// </summary>
        private InvoiceDetReq _request;


        /// <summary>
        /// Checked in list order by RechargeRecovery, so the first entry whose metadata type code
        /// matches wins.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypeList;

        private string _rechargeCompanyName;
        private string _selectedCompanyType;
        /// <summary>
        /// Only set by the four-argument constructor; otherwise selection changes notify no one.
        /// </summary>
        private Action _raiseCommandChanges;
        private RelayCommand<EntityInvoiceDetailLinesWrapperViewModel> _openRechargeRecoveryCommand;
        private CompanyEntityDetails _companyResult = null;
        #endregion

        #region Public Properties
        public string RechargeCompanyName
        {
            get { return _rechargeCompanyName; }
            set
            {
                _rechargeCompanyName = value;
                RaisePropertyChanged(() => RechargeCompanyName);
            }
        }

        public string SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                _selectedCompanyType = value;
                RaisePropertyChanged(() => SelectedCompanyType);
            }
        }
        #endregion

        #region Commands

        public RelayCommand<EntityInvoiceDetailLinesWrapperViewModel> OpenRechargeRecoveryCommand
        {
            // Created lazily on first read; Cleanup nulls the field, so a later read builds a new
            // command.
            get { return _openRechargeRecoveryCommand ?? (_openRechargeRecoveryCommand = new RelayCommand<EntityInvoiceDetailLinesWrapperViewModel>(RechargeRecovery)); }
        }
        #endregion

        #region Constructor

        public EntityInvoiceDetailsLinesCollectionViewModel(INavigationContext context, string coyId, string voucherNo)
            : base(context, false)
        {
            _coyId = coyId;
            _voucherNo = voucherNo;

            _request = new InvoiceDetReq
            {
                CoyId = _coyId,
                Voucher = voucherNo
            };
            // Lets the base collection request further pages on its own as the list scrolls.
            AutoPage = true;
            _companyTypeList = new List<CompanyTypeEnum>
            {
                CompanyTypeEnum.br,
                CompanyTypeEnum.cl,
                CompanyTypeEnum.fl
            };

        }

        public EntityInvoiceDetailsLinesCollectionViewModel(INavigationContext context, string coyId, string voucherNo, Action raiseCommandChanges)
            : base(context, false)
        {
            _coyId = coyId;
            _voucherNo = voucherNo;

            _request = new InvoiceDetReq
            {
                CoyId = _coyId,
                Voucher = voucherNo
            };
            AutoPage = true;
            _companyTypeList = new List<CompanyTypeEnum>
            {
                CompanyTypeEnum.br,
                CompanyTypeEnum.cl,
                CompanyTypeEnum.fl
            };

            _raiseCommandChanges = raiseCommandChanges;
        }

        /// <summary>
        /// Chains to the three-argument constructor, so the request already exists here and only
        /// gains the IsForAR flag; the journal type is passed to every wrapped line.
        /// </summary>
        public EntityInvoiceDetailsLinesCollectionViewModel(INavigationContext context, string coyId, string voucherNo, string jrnType)
           : this(context, coyId, voucherNo)
        {
            if (_request != null)
            {
                _request.IsForAR = true;
            }
            else
            {
                _request = new InvoiceDetReq
                {
                    CoyId = _coyId,
                    Voucher = voucherNo,
                    IsForAR=true
                   
                };

            }
            _jrnType = jrnType;

        }
        #endregion

        protected override async Task<ScrollResult<List<EntityInvoiceDetailLinesWrapperViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            try
            {
                // With a blank company id or voucher no service call is made and an empty page is
                // returned.
                if (_request != null && !String.IsNullOrWhiteSpace(_request.CoyId) &&
                    !String.IsNullOrWhiteSpace(_request.Voucher))
                {
                    var accounts = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceDetailsPaged(new CorePagedRequest<InvoiceDetReq>(request, _request),token);

                    if (accounts != null && accounts.Result != null)
                    {
                        // Each record is wrapped with the navigation context and journal type, and
                        // the paging figures from the response are passed through unchanged.
                        var items = accounts.Result.Select(x => new EntityInvoiceDetailLinesWrapperViewModel(x, NavigationContext, _jrnType)).ToList();
                        return new ScrollResult<List<EntityInvoiceDetailLinesWrapperViewModel>>(items, accounts.TotalPages, accounts.TotalRecords, accounts.PageSize, accounts.PageNumber);
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            // Reached on cancellation, a null response or a null result list; exceptions other
            // than cancellation are not caught here.
            return ScrollResult<List<EntityInvoiceDetailLinesWrapperViewModel>>.EmptyResult();
        }


        /// <summary>
        /// Async void, as required by the command's handler; exceptions from GetCompany surface on
        /// the caller's synchronization context rather than to the command.
        /// </summary>
        private async void RechargeRecovery(EntityInvoiceDetailLinesWrapperViewModel selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // Both recharge code and type must be non-blank; a line with only one of them
                // falls through to the recovery-lines check.
                if (!String.IsNullOrWhiteSpace(selectedItem.Entity.RechargeCode) && !String.IsNullOrWhiteSpace(selectedItem.Entity.RechargeType))
                {
                    foreach (var companyType in _companyTypeList)
                    {
                        var code = companyType.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>();
                        // If no type code matches, SelectedCompanyType keeps whatever value it had
                        // from an earlier selection.
                        if (code != null && String.Equals(code.TypeCode, selectedItem.Entity.RechargeType))
                        {
                            SelectedCompanyType = companyType.GetDescription<CompanyTypeEnum>();
                            break;
                        }
                    }

                    // The recharge code is used as the company id to look up.
                    await GetCompany(selectedItem.Entity.RechargeCode);
                
                }
                else if (selectedItem.Entity.HasRecoveryLines)
                {
                    VMService.ModuleNavigationService.Common.NavigateEntityRecoveryLinesView(NavigationContext, selectedItem.Entity.IndId, selectedItem.Entity);
                }
            }
        }
        private async Task GetCompany(string companyId)
        {
            // Replaces the current token so a newer lookup supersedes an earlier one still in
            // flight.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Cleared before the call so the previous company's name is not shown during the load.
            RechargeCompanyName = null;

            AddIsBusy();
            try
            {
                _companyResult = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId,token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or failure, keeping the busy count balanced with
                // AddIsBusy.
                RemoveIsBusy();
            }
            // The name is only filled in when a company record came back.
            if (_companyResult != null)
            {
                RechargeCompanyName = _companyResult.CmpName;
            }
        }

        public override void Cleanup()
        {
            // Null-checked because Cleanup may run more than once; after it, RechargeRecovery
            // would fail on the nulled list.
            if(_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }
            _companyResult = null;
            _openRechargeRecoveryCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Invokes the owner's callback before the base handling, so the owner can refresh its
        /// command states on every selection change.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
            base.OnSelectedItemChanged();
        }

        public string CoyId
        {
            get { return _coyId; }
            // Updates only the field and notifies; the request built in the constructor keeps the
            // company id it was created with.
            set
            {
                _coyId = value;
                RaisePropertyChanged(() => CoyId);
            }
        }
    }
}
