/*
 * Wraps an accounting company preview entity for display. It derives titles, management type text,
 * a status indicator and status text from the entity's vessel management list and status id, and
 * holds dates and flags that callers set. Two async loaders fetch the company's additional detail
 * by AccountingCompanyId and copy selected values onto this object through AssignValues.
 * ShowCoyDetails fills ParentChildCoyList from a separate hierarchy call and sets IsChildCoy to
 * match. The derived properties have no setters that notify, so RaiseProperties must be called
 * after the entity or its status changes. Cleanup releases the detail view model and hierarchy
 * list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Adds computed display properties and loaders for company detail and hierarchy on top of the
    /// preview view model; most settable properties notify through Set.
    /// </summary>
    public class AccountingCompanyPreviewWrapperViewModel : AccountingCompanyPreviewViewModel
    {
        #region Members

        private String _childCoyId;
        private String _selectedVoucher;
        /// <summary>
        /// Public field filled from the optional voucher argument of the entity constructor; it
        /// does not raise change notification.
        /// </summary>
        public string VoucherNumber;
        /// <summary>
        /// Public field filled from the isNegativeAmount constructor argument, false by default; it
        /// does not notify.
        /// </summary>
        public bool IsNegativeAmount;

        private Object _parameterFromAP;

        /// <summary>
        /// Cache for VesselId; it is rewritten only when the entity and its vessel management list
        /// are both non-null.
        /// </summary>
        private string _vesselID;
        private DateTime? _accLastCrwTAccrual;
        private DateTime? _accLastCrwWAccrual;
        private DateTime? _accLastCashAccrual;
        private DateTime? _accLastDisbAccrual;
        private DateTime? _accLastSDryAccrual;
        private DateTime? _accLastInvAccrual;
        private String _statusDisplayDate;
        private DateTime? _vesselManagementStartDate;
        private DateTime? _vesPurchManagementStartDate;
        private DateTime? _financialYearStart;
        private DateTime? _financialYearEnd;
        private KPI _accountingCompanyManagement;
        private String _functionalCurrency;
        //Cutoffdate
        private DateTime? _salesLedgerCutoffDate;
        /// <summary>
        /// These public fields are plain flags and values set by callers; nothing in this class
        /// reads them.
        /// </summary>
        public bool IsFromElectronicPaymentBatchProcess;
        public string PayrunNumber;
        public bool NavigateToEntityInvoiceManagementDetails;
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        private string _paymentMtehod;
        private bool _isFromVessel;
        public bool IsFromElectronicPaymentBatchStatus;
        /// <summary>
        /// Created on the first ShowCoyDetails call and reused afterwards; Cleanup releases it.
        /// </summary>
        private SpecialisedObservableCollection<AccCompanyHierarchyResponse> _parentChildCoyList;
        private bool _isChildCoy;

        #endregion Members

        #region Properties

        public string ChildCoyId
        {
            get
            {
                return _childCoyId;
            }
            set
            {
                this.Set(() => ChildCoyId, ref _childCoyId, value);
            }
        }

        public String SelectedVoucher
        {
            get
            {
                return _selectedVoucher;
            }
            set
            {
                this.Set(() => SelectedVoucher, ref _selectedVoucher, value);
            }
        }


        /// <summary>
        /// Contains the parameter coming from AP, if not null we must not trigger an AP action
        /// </summary>
        public Object ParameterFromAP
        {
            get
            {
                return _parameterFromAP;
            }
            set
            {
                this.Set(() => ParameterFromAP, ref _parameterFromAP, value);
            }
        }

        /// <summary>
        /// Retrieve the Vessel id for the Accounting Company being edited, it is null if we are in a Multi Account Company
        /// </summary>
        public String VesselId
        {
            // Reads the entity each time it is asked; when the entity or its list is null the
            // previously cached value is returned, which is null until a successful read.
            get
            {
                if (Entity != null && Entity.VesselManagements != null)
                {
                    // A multi-vessel company has no single vessel, so the cache is cleared rather
                    // than taking the first entry.
                    if (Entity.IsMultiVesselCompany)
                    {
                        _vesselID = null;
                    }
                    else
                    {
                        // Takes the first management entry's vessel; an empty list gives null
                        // through the null-conditional.
                        _vesselID = Entity.VesselManagements.FirstOrDefault()?.VesselId;
                    }
                }
                return _vesselID;
            }
        }

        /// <summary>
        /// Returns the last date crew working salary was accrued on
        /// </summary>
        public DateTime? AccLastCrwTAccrual
        {
            get
            {
                return _accLastCrwTAccrual;
            }

            set
            {
                this.Set(() => AccLastCrwTAccrual, ref _accLastCrwTAccrual, value);
            }
        }

        /// <summary>
        /// Returns the last date crew wages was accrued on
        /// </summary>
        public DateTime? AccLastCrwWAccrual
        {
            get
            {
                return _accLastCrwWAccrual;
            }

            set
            {
                this.Set(() => AccLastCrwWAccrual, ref _accLastCrwWAccrual, value);
            }
        }

        /// <summary>
        /// Returns the last date cash advance was accrued on
        /// </summary>
        public DateTime? AccLastCashAccrual
        {
            get
            {
                return _accLastCashAccrual;
            }

            set
            {
                this.Set(() => AccLastCashAccrual, ref _accLastCashAccrual, value);
            }
        }

        /// <summary>
        /// Returns the last date disbursment advance was accrued on
        /// </summary>
        public DateTime? AccLastDisbAccrual
        {
            get
            {
                return _accLastDisbAccrual;
            }

            set
            {
                this.Set(() => AccLastDisbAccrual, ref _accLastDisbAccrual, value);
            }
        }

        /// <summary>
        /// Returns the last date supplier deposit advance was accrued on
        /// </summary>
        public DateTime? AccLastSDryAccrual
        {
            get
            {
                return _accLastSDryAccrual;
            }

            set
            {
                this.Set(() => AccLastSDryAccrual, ref _accLastSDryAccrual, value);
            }
        }

        /// <summary>
        /// Returns the last date invoice was accrued on
        /// </summary>
        public DateTime? AccLastInvAccrual
        {
            get
            {
                return _accLastInvAccrual;
            }

            set
            {
                this.Set(() => AccLastInvAccrual, ref _accLastInvAccrual, value);
            }
        }

        /// <summary>
        /// Returns the Last Backup Date
        /// </summary>
        public String StatusDisplayDate
        {
            get
            {
                return _statusDisplayDate;
            }

            set
            {
                this.Set(() => StatusDisplayDate, ref _statusDisplayDate, value);
            }
        }

        /// <summary>
        /// Returns the Vessel Management Start Date
        /// </summary>
        public DateTime? VesselManagementStartDate
        {
            get
            {
                return _vesselManagementStartDate;
            }

            set
            {
                this.Set(() => VesselManagementStartDate, ref _vesselManagementStartDate, value);
            }
        }

        /// <summary>
        /// Returns the Vessel Purchase Management Start Date
        /// </summary>
        public DateTime? VesPurchManagementStartDate
        {
            get
            {
                return _vesPurchManagementStartDate;
            }

            set
            {
                this.Set(() => VesPurchManagementStartDate, ref _vesPurchManagementStartDate, value);
            }
        }

        private bool _isCoyInactive;

        /// <summary>
        /// Whether the accounting company is inactive
        /// </summary>
        public bool IsCoyInactive
        {
            get
            {
                return _isCoyInactive;
            }

            set
            {
                this.Set(() => IsCoyInactive, ref _isCoyInactive, value);
            }
        }

        /// <summary>
        /// Financial Year Start
        /// </summary>
        public DateTime? FinancialYearStart
        {
            get
            {
                return _financialYearStart;
            }

            set
            {
                this.Set(ref _financialYearStart, value);
            }
        }

        /// <summary>
        /// Financial Year End
        /// </summary>
        public DateTime? FinancialYearEnd
        {
            get
            {
                return _financialYearEnd;
            }
            set
            {
                this.Set(ref _financialYearEnd, value);
            }
        }

        /// <summary>
        /// Accounting Company Title
        /// </summary>
        public String AccountingCompanyTitle
        {
            // Yields "Multi vessel" for a multi-vessel company, the entity's VesselName for a
            // single-vessel company with at least one management entry, and an empty string
            // otherwise, including when the list is empty or null.
            get
            {
                if (Entity != null && Entity.VesselManagements != null)
                {
                    // If it's multi-vessel company , it's title will "multi vessel"                   
                    if (Entity.IsMultiVesselCompany)
                    {
                        return "Multi vessel";
                    }
                    else
                    {
                        if (Entity.VesselManagements.Any())
                            return Entity.VesselName;
                    }
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Management Type Description
        /// </summary>
        public String ManagementTypeDescription
        {
            // With two or more distinct descriptions they are joined one per line, so entries
            // described "Full Management" and "Crew Management" give two lines; with one distinct
            // description the first entry's text is returned; an empty list gives an empty string.
            get
            {
                if (Entity != null && Entity.VesselManagements != null)
                {
                    String[] distinctMgmtDesrs = GetManagementDescriptions();
                    if (distinctMgmtDesrs.Length > 1)
                    {
                        return String.Join("\n", distinctMgmtDesrs);
                    }

                    if (Entity.VesselManagements.Any())
                        return Entity.VesselManagements[0].ManagementTypeDescription;
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Groups the entity's vessel management entries by description and keeps each key once, in
        /// first-seen order; callers check the entity and its list for null before calling.
        /// </summary>
        private String[] GetManagementDescriptions()
        {
            var distinctMgmtDescrs = (Entity.VesselManagements.GroupBy(vm => vm.ManagementTypeDescription).Select(grp => grp.Key)).ToArray();
            return distinctMgmtDescrs;
        }

        /// <summary>
        /// MAC [Multi] / FMC [Full] 
        /// </summary>
        public String ManagementTypeShortName
        {
            // Gives "M" when the entries have more than one distinct description, "C" when the
            // single description contains "Crew" (a case-sensitive check), and otherwise the first
            // letter in upper case, so "Full Management" gives "F".
            get
            {
                if (Entity != null && Entity.VesselManagements != null)
                {
                    String[] distinctMgmtDesrs = GetManagementDescriptions();
                    if (distinctMgmtDesrs.Length > 1)
                    {
                        return "M";
                    }

                    if (distinctMgmtDesrs.Any())
                    {
                        if (Entity.VesselManagements[0].ManagementTypeDescription.Contains("Crew"))
                        {
                            return "C";
                        }
                        return Entity.VesselManagements[0].ManagementTypeDescription.Substring(0, 1).ToUpper();
                    }
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// For OrangeRed=> Deactivated;for Red=>Laid Off;for Green => active for Orange=>LTU for Blue=>PC
        /// </summary>
        public KPI AccountingCompanyManagement
        {
            // Computed on every read by comparing AccountingCompanyStatusId with the key values of
            // four statuses; any other id, null included, falls through to Dormant.
            get
            {
                if (AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Active))
                {
                    return KPI.Active;
                }
                else if (AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Deactivate))
                {
                    return KPI.Inactive;
                }
                else if (AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.LayOff))
                {
                    return KPI.LaidOff;
                }
                else if (AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Sold))
                {
                    return KPI.Sold;
                }
                return KPI.Dormant;
            }

            // Stores into the backing field, which the getter does not read.
            private set
            {
                this.Set(ref _accountingCompanyManagement, value);
            }
        }


        /// <summary>
        /// Accounting Company Display
        /// </summary>
        public String AccountingCompanyDisplay
        {
            // With a title the result is the id and title joined by " - ", for example an id and
            // "Multi vessel"; without a title only the id is returned.
            get
            {
                if (!string.IsNullOrEmpty(AccountingCompanyTitle))
                    return string.Format("{0} - {1}", AccountingCompanyId, AccountingCompanyTitle);
                else
                    return this.AccountingCompanyId;
            }
        }

        /// <summary>
        /// Accounting Company status
        /// </summary>
        public String StatusId
        {
            // Turns the status key value into the matching AccountingCompanyDisplayStatus member
            // name, parses it back into the enum and returns that member's description; a null or
            // empty status id gives an empty string.
            get
            {
                if (!string.IsNullOrEmpty(AccountingCompanyStatusId))
                    return EnumsHelper.GetDescription((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), AccountingCompanyStatusId)));
                else
                    return "";
            }
        }

        /// <summary>
        /// Accounting Company's functional currency
        /// </summary>
        public String FunctionalCurrency
        {
            get
            {
                return _functionalCurrency;
            }
            set
            {
                this.Set(() => FunctionalCurrency, ref _functionalCurrency, value);
            }
        }

        /// <summary>
        /// Returns able record cut off date to create it
        /// </summary>
        public DateTime? SalesLedgerCutoffDate
        {
            get
            {
                return _salesLedgerCutoffDate;
            }

            set
            {
                this.Set(() => SalesLedgerCutoffDate, ref _salesLedgerCutoffDate, value);
            }
        }

        /// <summary>
        ///  Accounting Company Code and Name 
        /// </summary>
        public string CoyAndCoyNameDisplay
        {
            // The name is trimmed before joining, so trailing spaces do not reach the display; a
            // name of only spaces is not empty, so it still gives the id followed by " - ".
            get
            {
                if (!string.IsNullOrEmpty(AccountingCompanyName))
                    return string.Format("{0} - {1}", AccountingCompanyId, AccountingCompanyName.Trim());
                else
                    return this.AccountingCompanyId;
            }
        }

        /// <summary>
        /// Account Company Detail Class
        /// </summary>
        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get
            {
                return _accountingCompanyDetail;
            }

            set
            {
                this.Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value);
            }
        }


        /// <summary>
        /// PaymentMethod
        /// </summary>
        public string PaymentMtehod
        {
            get
            {
                return _paymentMtehod;
            }
            set
            {
                this.Set(() => PaymentMtehod, ref _paymentMtehod, value);
            }
        }

        /// <summary>
        /// IsFromVessel
        /// </summary>
        public bool IsFromVessel
        {
            get
            {
                return _isFromVessel;
            }
            set
            {
                this.Set(() => IsFromVessel, ref _isFromVessel, value);
            }
        }

        /// <summary>
        /// Parent Child Coy List
        /// </summary>
        public SpecialisedObservableCollection<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get
            {
                return _parentChildCoyList;
            }

            set
            {
                this.Set(() => ParentChildCoyList, ref _parentChildCoyList, value);
            }
        }
        /// <summary>
        /// IsChild Coy
        /// </summary>
        public bool IsChildCoy
        {
            get
            {
                return _isChildCoy;
            }
            set
            {
                this.Set(() => IsChildCoy, ref _isChildCoy, value);
            }
        }

        #endregion Properties

        #region ctor

        /// <summary>
        /// Initializes a new instance of the AccountingCompanyPreviewWrapperViewModel class
        /// </summary>
        public AccountingCompanyPreviewWrapperViewModel(AccountingCompanyPreview entity, INavigationContext context, string voucher = null, bool isNegativeAmount = false)
            : base(entity, context, false)
        {
            VoucherNumber = voucher;
            IsNegativeAmount = isNegativeAmount;

        }
        /// <summary>
        /// Builds a fixed entity with one full-management vessel entry, a vessel name and a status
        /// id, so every computed property returns a non-empty value without any service call.
        /// </summary>
        public AccountingCompanyPreviewWrapperViewModel()
        {
            Entity = new AccountingCompanyPreview();
            Entity.VesselManagements = new List<VesManagementDetail>();
            Entity.VesselManagements.Add(new VesManagementDetail()
            {
                AccountingCompanyId = "TQAH",
                ManagementId = "GLAS00000003",
                ManagementTypeDescription = "Full Management",
            });

            Entity.VesselName = "TQAHA";
            Entity.IsMultiVesselCompany = false;
            Entity.AccountingCompanyStatusId = "GLAS00000003";
            Entity.AccountingCompanyId = "TQAH";
            Entity.AccountingCompanyStatusDescription = "Active";
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Raises change notification for computed properties that cannot notify by themselves;
        /// call this after replacing the entity or changing its status so that bound views refresh.
        /// </summary>
        public void RaiseProperties()
        {
            RaisePropertyChanged(() => StatusId);
            RaisePropertyChanged(() => ManagementTypeDescription);
            RaisePropertyChanged(() => AccountingCompanyManagement);
            RaisePropertyChanged(() => AccountingCompanyStatusDescription);
        }

        /// <summary>
        /// Get AccountCompany Additonal Info
        /// </summary>
        /// <returns></returns>
        public async Task GetAccountCompanyAdditionalInfo()
        {
            // Increments the shared busy indicator; the matching RemoveIsBusy sits in the finally
            // block so the indicator is cleared even when the call throws.
            AddIsBusy();
            AccountingCompanyDetail newEntity = null;
            try
            {
                // Fetches detail for the current AccountingCompanyId using the view model's
                // current cancellation token.
                newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(AccountingCompanyId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // no action
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the busy count has dropped, so the values are copied once the indicator
            // is already cleared.
            AssignValues(newEntity);
        }

        /// <summary>
        /// Get AccountCompany Additonal Info Without Busy
        /// </summary>
        /// <returns></returns>
        public async Task GetAccountCompanyAdditionalInfoWithoutBusy()
        {
            // Same fetch as GetAccountCompanyAdditionalInfo but without touching the busy
            // indicator, for callers that manage busy state themselves or need none.
            AccountingCompanyDetail newEntity = null;
            try
            {
                newEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(AccountingCompanyId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // no action
            }
            finally
            {
            }
            // Reached with null after a cancellation, in which case nothing is assigned.
            AssignValues(newEntity);
        }

        /// <summary>
        /// Copies the fetched detail onto this object; a null detail leaves every current value in
        /// place.
        /// </summary>
        private void AssignValues(AccountingCompanyDetail newEntity)
        {
            if (newEntity != null)
            {
                // A new detail view model replaces the current one each time a detail arrives.
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(newEntity, NavigationContext, false);
                // Writes the inherited purchase-ledger cut-off date and both management start
                // dates from the same response so they stay consistent with each other.
                PurchaseLedgerCutOffDate = newEntity.PurchaseLedgerCutOffDate;
                VesselManagementStartDate = newEntity.ManagementStartDate;
                VesPurchManagementStartDate = newEntity.PurchMgmtStartDate;
                // For any company type other than Base the service's IsInactive flag decides; for
                // a Base company the flag is true only when the current status id equals the
                // Inactive display status key value.
                IsCoyInactive = newEntity.AccountingCompanyType != EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType.Base ? newEntity.IsInactive : AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyDisplayStatus.Inactive);
            }
        }
    
       
        /// <summary>
        /// Calculate Least Credit Note Date
        /// PO Allowed Least Date
        /// </summary>
        public bool CalculateValidations(DateTime postdate, DateTime leastAgentADVSelectableDate, DateTime poAllowedDate)
        {
            // Accepts a half-open range: with the lower bound on day 1 and the upper bound on day
            // 10, a post date on day 1 returns true and one on day 10 returns false; if the upper
            // bound is not after the lower one the result is always false.
            if (postdate >= leastAgentADVSelectableDate && postdate < poAllowedDate)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Show Coy Title Details
        /// </summary>
        public async Task ShowCoyDetails(string coyId, CancellationToken cancellationToken)
        {
            // Reuses the existing collection and clears it with Reset so bindings keep the same
            // instance; only the first call creates it.
            if (ParentChildCoyList != null)
            {
                ParentChildCoyList.Reset();
            }
            else
            {
                ParentChildCoyList = new SpecialisedObservableCollection<AccCompanyHierarchyResponse>(NavigationContext);
            }
            // Starts as an empty list so a cancelled request leaves a value that the check below
            // treats as no hierarchy.
            List<AccCompanyHierarchyResponse> response = new List<AccCompanyHierarchyResponse>();
            // Busy state is tracked on the collection itself rather than on this view model, and
            // it is cleared in the finally block.
            ParentChildCoyList.AddIsBusy();
            try
            {
                // Requests the hierarchy for the given company id, passing false as the second
                // argument and the caller's cancellation token.
                response = await VMService.DataService.SSFinanceAPI.GetAccCompanyHierarchyDetail(coyId, false, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                //no action
            }
            finally
            {
                ParentChildCoyList.RemoveIsBusy();
            }
            // Any returned rows mark this company as part of a hierarchy; a null, empty or
            // cancelled response sets IsChildCoy to false and leaves the list empty.
            if (response != null && response.Any())
            {
                IsChildCoy = true;
                ParentChildCoyList.AddRange(response);
            }
            else
            {
                IsChildCoy = false;
            }
            if (ParentChildCoyList != null && ParentChildCoyList.Any())
            {
                // Builds each row's display text from its company id and vessel name, so a row
                // with id A1 and vessel Sea gives "A1 - Sea".
                ParentChildCoyList.ForEach(item => item.DisplayText = item.CoyId + " - " + item.VesselName);
            }
        }

        #endregion
        /// <summary>
        /// Cleans up the owned detail view model and hierarchy list and nulls the fields before the
        /// base cleanup runs, so nothing here is used after release.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountingCompanyDetail != null)
            {
                _accountingCompanyDetail.Cleanup();
                _accountingCompanyDetail = null;
            }
            if (_parentChildCoyList != null)
            {
                _parentChildCoyList.Cleanup();
                _parentChildCoyList = null;
            }
            base.Cleanup();
        }
    }
}
