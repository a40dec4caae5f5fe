/*
 * Lets a user assign one account code, plus any auxiliary codes that account requires, to a batch
 * of selected non-PO invoices in a single update. Refresh reads the selected invoices from a
 * parameter dictionary and starts GetCoyChhIdAsync, which resolves the chart header for the
 * company and then builds the account lookup. Picking an account runs
 * AccountLookupControl_SelectedItemChanged, which calls GetAuxCodeDetails to load the account's
 * auxiliary flags and rebuild the seven auxiliary lookups; their callbacks write the matching Id
 * properties. Save checks the validation rules, in which each auxiliary is mandatory only when its
 * flag is true, and then sends one request covering every selected invoice. The save button
 * follows NavigationContext.IsDirty, so setters and callbacks call AddIsDirty, and AccountId also
 * calls RaiseCommandChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Threading;
using EvraTo.Framework.Common.Model.Finance;



namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    /// <summary>
    /// Holds the dialog's state. NavigationContext and ValidationRules are used here without being
    /// declared in this class, so they come from the base class.
    /// </summary>
    public class MultiAllocateAccountDialogViewModel : BaseNavigationViewModel
    {
        #region fields
        /// <summary>
        /// Holds the same list object that the caller put in the parameter dictionary, because
        /// Refresh casts it and does not copy it. Cleanup's Clear therefore empties the caller's
        /// list as well.
        /// </summary>
        private List<NonPOInvoiceForApprovalViewModel> _selectedInvoices;
        private ChartDetailAccountLookupControlViewModel _accountLookupControl;
        /// <summary>
        /// Stays null until an account has been looked up successfully. While it is null, every
        /// auxiliary validation rule passes.
        /// </summary>
        private ApplicableAccountAuxiliariesViewModel _applicableAuxFlags;
        /// <summary>
        /// Each of the seven auxiliary lookups is rebuilt in GetAuxCodeDetails whenever an account
        /// is chosen, and is released in CleanupAuxillaries when the account is cleared.
        /// </summary>
        private AuxiliaryListLookupControlViewModel _insuranceClaimAuxLookup;
        private AuxiliaryListLookupControlViewModel _seasonalAuxLookup;
        private AuxiliaryListLookupControlViewModel _nationalityAuxLookup;
        private AuxiliaryListLookupControlViewModel _rankAuxLookup;
        private AuxiliaryListLookupControlViewModel _vesselAuxLookup;
        private AuxiliaryListLookupControlViewModel _general1AuxLookup;
        private AuxiliaryListLookupControlViewModel _general3AuxLookup;
        #endregion

        #region commands

        #endregion
        public List<NonPOInvoiceForApprovalViewModel> SelectedInvoices
        {
            get { return _selectedInvoices; }
            // MvvmLight's Set assigns the field and raises PropertyChanged only when the new value
            // differs from the old one.
            set { Set(() => SelectedInvoices, ref _selectedInvoices, value); }
        }
        /// <summary>
        /// Stays null until GetCoyChhIdAsync finds a chart header identifier.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set { Set(() => AccountLookupControl, ref _accountLookupControl, value); }
        }

        /// <summary>
        /// Replaced, not updated, for each account looked up. The validation rules read it every
        /// time they run.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set { Set(() => ApplicableAuxFlags, ref _applicableAuxFlags, value); }
        }

        public AuxiliaryListLookupControlViewModel InsuranceClaimAuxLookup
        {
            get { return _insuranceClaimAuxLookup; }
            set { Set(() => InsuranceClaimAuxLookup, ref _insuranceClaimAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel SeasonalAuxLookup
        {
            get { return _seasonalAuxLookup; }
            set { Set(() => SeasonalAuxLookup, ref _seasonalAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel NationalityAuxLookup
        {
            get { return _nationalityAuxLookup; }
            set { Set(() => NationalityAuxLookup, ref _nationalityAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel RankAuxLookup
        {
            get { return _rankAuxLookup; }
            set { Set(() => RankAuxLookup, ref _rankAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel VesselAuxLookup
        {
            get { return _vesselAuxLookup; }
            set { Set(() => VesselAuxLookup, ref _vesselAuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel General1AuxLookup
        {
            get { return _general1AuxLookup; }
            set { Set(() => General1AuxLookup, ref _general1AuxLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel General3AuxLookup
        {
            get { return _general3AuxLookup; }
            set { Set(() => General3AuxLookup, ref _general3AuxLookup, value); }
        }


        /// <summary>
        /// Set only from Refresh and only when the list is non-empty.
        /// </summary>
        private int _selectedInvoicesCount;
        /// <summary>
        /// Taken from the first selected invoice only. SaveAsync still sends each invoice's own
        /// company, but the chart header and auxiliary lookups use this single value.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// SaveAsync reads this field directly as the account code to send.
        /// </summary>
        private string _accountId;
        private string _claimsId;
        private string _seasonalId;
        private string _nationalityId;
        private string _crewRankId;
        private string _vesselManagementId;
        private string _general1Id;
        private string _general3Id;
        private string _invoiceNumber;
        /// <summary>
        /// Chart header identifier for the company. It stays null if the fetch returns nothing or
        /// is cancelled, and then no account lookup is built.
        /// </summary>
        private string _chhId;
        /// <summary>
        /// Created lazily by the SaveCommand getter.
        /// </summary>
        private RelayCommand _saveCommand;
        #region propeties
        public int SelectedInvoicesCount
        {
            get { return _selectedInvoicesCount; }

            set
            {
                Set(() => SelectedInvoicesCount, ref _selectedInvoicesCount, value);
            }
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }

            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }

        public string AccountId
        {
            get { return _accountId; }

            set
            {
                // Set returns true only on a real change. Only then is the dialog marked dirty and
                // CanSave re-queried, so assigning the same account twice does nothing.
                if (Set(() => AccountId, ref _accountId, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public string ClaimsId
        {
            get { return _claimsId; }

            set
            {
                // The auxiliary Id setters do not mark the dialog dirty themselves. Their lookup
                // callbacks call AddIsDirty after assigning them.
                Set(() => ClaimsId, ref _claimsId, value);
            }
        }

        public string SeasonalId
        {
            get { return _seasonalId; }

            set
            {
                Set(() => SeasonalId, ref _seasonalId, value);
            }
        }

        public string NationalityId
        {
            get { return _nationalityId; }

            set
            {
                Set(() => NationalityId, ref _nationalityId, value);
            }
        }


        public string CrewRankId
        {
            get { return _crewRankId; }

            set
            {
                Set(() => CrewRankId, ref _crewRankId, value);
            }
        }

        public string VesselManagementId
        {
            get { return _vesselManagementId; }

            set
            {
                Set(() => VesselManagementId, ref _vesselManagementId, value);
            }
        }

        public string General1Id
        {
            get { return _general1Id; }

            set
            {
                Set(() => General1Id, ref _general1Id, value);
            }
        }

        public string General3Id
        {
            get { return _general3Id; }

            set
            {
                Set(() => General3Id, ref _general3Id, value);
            }
        }


        #region Commands
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read and then reused, binding Save and the CanSave predicate.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        public string InvoiceNumber
        {
            get { return _invoiceNumber; }

            set
            {
                Set(() => InvoiceNumber, ref _invoiceNumber, value);
            }
        }
        #endregion

        /// <summary>
        /// The validation rules are registered once here and are evaluated whenever Validate runs.
        /// </summary>
        public MultiAllocateAccountDialogViewModel() : base("Multi Allocate Account", "Multi Allocate Account")
        {
            AddValidationRules();
        }
        #region private  methods

        protected override void Refresh(object parameter)
        {

            // Any parameter that is not a dictionary skips straight to the chart header fetch,
            // leaving the earlier invoice state as it was.
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                // If the key is absent, the previously held SelectedInvoices are kept.
                if (parameters.ContainsKey("SelectedInvoices"))
                {
                    SelectedInvoices = (List<NonPOInvoiceForApprovalViewModel>)parameters["SelectedInvoices"];
                }

                // An empty list leaves SelectedInvoicesCount and AccountingCompanyId at their
                // earlier values. For example, a list of three invoices sets the count to 3 and
                // takes the company of the first one.
                if (SelectedInvoices != null && SelectedInvoices.Any())
                {
                    SelectedInvoicesCount = SelectedInvoices.Count();
                    AccountingCompanyId = SelectedInvoices.Select(x => x.AccountingCompanyId).FirstOrDefault();
                }

                // A single selected invoice shows its own number. With two or more invoices,
                // InvoiceNumber is set to null.
                if (SelectedInvoices != null && SelectedInvoices.Count == 1)
                {
                    InvoiceNumber = SelectedInvoices.FirstOrDefault().Entity.InvoiceNumber;
                }
                else
                {
                    InvoiceNumber = null;
                }
            }


           // This task is not awaited, so Refresh returns before the account lookup exists. It
           // also runs when no dictionary was passed, and AccountingCompanyId may still be null
           // then.
           var task= GetCoyChhIdAsync(CreateCurrentCancelationToken());
        }
        /// <summary>
        /// Makes the UI re-run CanSave. The null check covers the case where SaveCommand has never
        /// been read.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Callback handed to the account lookup when it is constructed. AccountId has to be
        /// assigned first because GetAuxCodeDetails reads it.
        /// </summary>
        private void AccountLookupControl_SelectedItemChanged(EvraTo.Framework.Common.Module.ViewModelBase.ChartAccountDetailResponseViewModel selectedAccountCode)
        {

            AccountId = selectedAccountCode?.AccountId;
            // Clearing the account also tears down the auxiliary lookups and resets their Ids, so
            // none of them are left behind for the next account.
            if (selectedAccountCode == null)
            {
                CleanupAuxillaries();
                AccountId = null;
                RaiseCommandChanges();
            }
            else
            {
                // Started without awaiting. The auxiliary lookups appear once the flags have been
                // fetched.
                var task = GetAuxCodeDetails();
            }
            RaiseCommandChanges();

        }

        /// <summary>
        /// Does nothing unless both the account and the company are non-blank. The current
        /// cancellation token is released and a new one created before the call.
        /// </summary>
        private async Task GetAuxCodeDetails()
        {
            if (!string.IsNullOrWhiteSpace(AccountId) && !string.IsNullOrWhiteSpace(AccountingCompanyId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
                    auxRequest.AccountId = AccountId;
                    auxRequest.AccountingCompanyId = AccountingCompanyId;
                    // Asks the accounts service which auxiliaries apply to this account within the
                    // company.
                    var accountAuxFlagsEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token);
                    ApplicableAuxFlags = new ApplicableAccountAuxiliariesViewModel(accountAuxFlagsEntity, NavigationContext, false);
                }
                catch (OperationCanceledException)
                {
                }

                // These are cleared before the lookups are rebuilt, so auxiliary codes chosen for
                // the previous account are not sent with the new one.
                ClaimsId = null;
                NationalityId = null;
                VesselManagementId = null;
                General1Id = null;
                General3Id = null;
                SeasonalId = null;
                CrewRankId = null;

                // Each lookup starts with no selection, is scoped to the company, and reports
                // changes through its own callback.
                InsuranceClaimAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Claims, AccountingCompanyId, AuxiliaryListLookupControlViewModelClaimsChanged);
                SeasonalAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Seasonal, AccountingCompanyId, AuxiliaryListLookupControlViewModelSeasonalChanged);
                NationalityAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Nationality, AccountingCompanyId, AuxiliaryListLookupControlViewModelNationalityChanged);
                RankAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Rank, AccountingCompanyId, AuxiliaryListLookupControlViewModelRankChanged);
                VesselAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Vessel, AccountingCompanyId, AuxiliaryListLookupControlViewModelVesselChanged);
                General1AuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.General1, AccountingCompanyId, AuxiliaryListLookupControlViewModelGeneral1Changed);
                General3AuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.General3, AccountingCompanyId, AuxiliaryListLookupControlViewModelGeneral3Changed);
            }
        }

        /// <summary>
        /// Stores the identifier of the chosen entry's entity. It stores null when the wrapper or
        /// its entity is null, and then marks the dialog dirty.
        /// </summary>
        private void AuxiliaryListLookupControlViewModelGeneral3Changed(Auxiliary auxType, AuxiliaryListLookupWrapper general3Id)
        {
            if (general3Id != null)
            {
                General3Id = (general3Id != null && general3Id.Entity != null) ? general3Id.Entity.Identifier : null;
            }
            else
            {
                General3Id = null;
            }

            AddIsDirty();
        }

        /// <summary>
        /// Same pattern as the General3 callback, feeding General1Id and its mandatory rule.
        /// </summary>
        private void AuxiliaryListLookupControlViewModelGeneral1Changed(Auxiliary auxType, AuxiliaryListLookupWrapper general1Id)
        {
            if (general1Id != null)
            {
                General1Id = (general1Id != null && general1Id.Entity != null) ? general1Id.Entity.Identifier : null;
            }
            else
            {
                General1Id = null;
            }

            AddIsDirty();
        }

        /// <summary>
        /// Feeds VesselManagementId. The vessel lookup is the only one whose target property name
        /// differs from the lookup's own name.
        /// </summary>
        private void AuxiliaryListLookupControlViewModelVesselChanged(Auxiliary auxType, AuxiliaryListLookupWrapper vesselId)
        {
            if (vesselId != null)
            {
                VesselManagementId = (vesselId != null && vesselId.Entity != null) ? vesselId.Entity.Identifier : null;
            }
            else
            {
                VesselManagementId = null;
            }
            AddIsDirty();
        }

        /// <summary>
        /// Feeds CrewRankId, which the Rank rule checks.
        /// </summary>
        private void AuxiliaryListLookupControlViewModelRankChanged(Auxiliary auxType, AuxiliaryListLookupWrapper rankId)
        {
            if (rankId != null)
            {
                CrewRankId = (rankId != null && rankId.Entity != null) ? rankId.Entity.Identifier : null;
            }
            else
            {
                CrewRankId = null;
            }

            AddIsDirty();
        }

        /// <summary>
        /// Feeds NationalityId in the same way.
        /// </summary>
        private void AuxiliaryListLookupControlViewModelNationalityChanged(Auxiliary auxType, AuxiliaryListLookupWrapper nationalityId)
        {
            if (nationalityId != null)
            {
                NationalityId = (nationalityId != null && nationalityId.Entity != null) ? nationalityId.Entity.Identifier : null;
            }
            else
            {
                NationalityId = null;
            }

            AddIsDirty();
        }

        /// <summary>
        /// Feeds SeasonalId in the same way.
        /// </summary>
        private void AuxiliaryListLookupControlViewModelSeasonalChanged(Auxiliary auxType, AuxiliaryListLookupWrapper seasonalId)
        {
            if (seasonalId != null)
            {
                SeasonalId = (seasonalId != null && seasonalId.Entity != null) ? seasonalId.Entity.Identifier : null;
            }
            else
            {
                SeasonalId = null;
            }
            AddIsDirty();
        }

        /// <summary>
        /// Feeds ClaimsId, which the insurance claim rule checks.
        /// </summary>
        private void AuxiliaryListLookupControlViewModelClaimsChanged(Auxiliary auxType, AuxiliaryListLookupWrapper claimsId)
        {
            if (claimsId != null)
            {
                ClaimsId = (claimsId != null && claimsId.Entity != null) ? claimsId.Entity.Identifier : null;
            }
            else
            {
                ClaimsId = null;
            }
            AddIsDirty();
        }

        /// <summary>
        /// Each rule is keyed by a property name and returns an error message or null. An auxiliary
        /// is required only when its flag is exactly true; a null or false flag makes it optional.
        /// For example, AuxRank true with CrewRankId blank gives "Rank is mandatory.".
        /// </summary>
        private void AddValidationRules()
        {
            // A blank account fails first. The multi-currency check applies only when the lookup
            // exists and has a selected item; otherwise only emptiness is checked.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => AccountId), () =>
            {
                if (string.IsNullOrWhiteSpace(AccountId))
                {
                    return "Account code is mandatory.";
                }
                else if (AccountLookupControl != null && AccountLookupControl.SelectedItem != null && AccountLookupControl.SelectedItem.ChartCurrencyType != ChartDetailCurrencyType.MultiCurrency)
                {
                    return "Only Multi-Currency Account Code is allowed.";
                }
                return null;
            });

            // Checking for null before comparing with true means a missing flag counts as not
            // required.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => ClaimsId), () =>
            {
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxClaims != null && ApplicableAuxFlags.AuxClaims == true && string.IsNullOrWhiteSpace(ClaimsId))
                {
                    return "Insurance claim is mandatory.";
                }

                return null;
            });

            // Same shape as the claims rule, using AuxRank and CrewRankId.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => CrewRankId), () =>
            {
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxRank != null && ApplicableAuxFlags.AuxRank == true && string.IsNullOrWhiteSpace(CrewRankId))
                {
                    return "Rank is mandatory.";
                }

                return null;
            });

            // Same shape, using AuxGeneral1 and General1Id.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => General1Id), () =>
            {
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxGeneral1 != null && ApplicableAuxFlags.AuxGeneral1 == true && string.IsNullOrWhiteSpace(General1Id))
                {
                    return "General 1 is mandatory.";
                }

                return null;
            });

            // Same shape, using AuxGeneral3 and General3Id.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => General3Id), () =>
            {
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxGeneral3 != null && ApplicableAuxFlags.AuxGeneral3 == true && string.IsNullOrWhiteSpace(General3Id))
                {
                    return "General 3 is mandatory.";
                }

                return null;
            });

            // Same shape, using AuxNationality and NationalityId.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => NationalityId), () =>
            {
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxNationality != null && ApplicableAuxFlags.AuxNationality == true && string.IsNullOrWhiteSpace(NationalityId))
                {
                    return "Nationality is mandatory.";
                }

                return null;
            });

            // Same shape, using AuxSeasonal and SeasonalId.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => SeasonalId), () =>
            {
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxSeasonal != null && ApplicableAuxFlags.AuxSeasonal == true && string.IsNullOrWhiteSpace(SeasonalId))
                {
                    return "Seasonal is mandatory.";
                }

                return null;
            });

            // Same shape, using AuxVessel and VesselManagementId.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => VesselManagementId), () =>
            {
                if (ApplicableAuxFlags != null && ApplicableAuxFlags.AuxVessel != null && ApplicableAuxFlags.AuxVessel == true && string.IsNullOrWhiteSpace(VesselManagementId))
                {
                    return "Vessel aux is mandatory.";
                }

                return null;
            });
        }

        /// <summary>
        /// The busy indicator covers only the service call, and finally turns it off on success,
        /// cancellation or error. A cancelled call is swallowed and leaves _chhId as it was.
        /// </summary>
        private async Task GetCoyChhIdAsync(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                // Looks up the chart header for AccountingCompanyId, which comes from the first
                // selected invoice.
                var details = await VMService.DataService.AccountsServiceCoreAPI.GetChartHeaderForAccCompany(new GetChartHeaderForAccCompanyRequest() { AccountingCompanyId = AccountingCompanyId }, token);
                if (details != null)
                {
                    _chhId = details.Identifier;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The account lookup is built only after busy is cleared and only when a chart header
            // identifier is known. Each successful call assigns a new lookup.
            if (!string.IsNullOrWhiteSpace(_chhId))
            {

                // populate the account code lookup
                AccountLookupControl = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountLookupControl_SelectedItemChanged, "EDIT");
                // Limits the account list to this chart header and to posting, non-paying, active
                // accounts.
                AccountLookupControl.Filter = new ChartAccountDetailRequest() { ChartHeaderId = _chhId, ChdPosting = AccountType.Posting.GetKeyValue(), IsPayingAccount = false, FetchOnlyActiveAccounts = true };

            }
        }
        /// <summary>
        /// Runs the registered validation rules first. SaveAsync is started only when they all
        /// pass, and it is not awaited.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                var task = SaveAsync();
            }
        }
        /// <summary>
        /// Builds one request that applies a single account code and auxiliary set to every
        /// selected invoice. Each invoice is identified by its company and voucher number.
        /// </summary>
        private async Task SaveAsync()
        {
            bool response = false;
            ReleaseCurrentCancelationToken();
            // The previous token is released first, so this save runs under the token current
            // after that release.
            CancellationToken token = GetCurrentCancellationToken();
            MultiAllocateAccountRequest request = new MultiAllocateAccountRequest();
            List<InvoiceHdrReq> invoiceHdrReqList = new List<InvoiceHdrReq>();
            foreach (var invVM in SelectedInvoices)
            {
                InvoiceHdrReq invoiceHdrReq = new InvoiceHdrReq();
                invoiceHdrReq.AccountingCompanyId = invVM.AccountingCompanyId;
                invoiceHdrReq.VoucherNumber = invVM.InvoiceVoucherNumber;
                invoiceHdrReqList.Add(invoiceHdrReq);
            }
            request.InvoiceHdrRequest = invoiceHdrReqList;
            // Reads the backing field, which holds the same value as AccountId.
            request.AccountCode = _accountId;
            request.AuxClaims = ClaimsId;
            request.AuxSeasonal = SeasonalId;
            request.AuxNationality = NationalityId;
            request.AuxRank = CrewRankId;
            request.AuxGeneral1 = General1Id;
            request.AuxGeneral3 = General3Id;
            request.AuxVessel = VesselManagementId;
            // From here the dialog stays busy until the update call finishes or throws.
            this.AddIsBusy();
            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.UpdateMultiAllocateAccount(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            //success msg
            if (response)
            {
                // Broadcasts an AddItem change with an empty invoice view model, tagged with the
                // navigation context ID or an empty string. The dialog then closes before the
                // success alert is shown.
                Messenger.Default.Send(new EntityChangedMessage<NonPOInvoiceForApprovalViewModel>(new NonPOInvoiceForApprovalViewModel(), ChangeTypes.AddItem, NavigationContext != null ? NavigationContext.ID : string.Empty));
                CloseAfterSave();
                VMService.DialogService.Alert("Account code changed successfully.");
            }
            else
            {
                // Also reached when the service returns false, not only when the call is
                // cancelled.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to update invoice details.");
            }
        }

        /// <summary>
        /// Save is enabled only while a navigation context exists and is dirty. Without a context
        /// it stays disabled.
        /// </summary>
        private bool CanSave()
        {
            if (NavigationContext != null)
            {
                return NavigationContext.IsDirty;
            }

            return false;
        }

        /// <summary>
        /// Releases each auxiliary lookup through its fields, bypassing the property setters, so no
        /// PropertyChanged is raised for the lookups. The Id resets below do go through the
        /// setters.
        /// </summary>
        private void CleanupAuxillaries()
        {
            if (_insuranceClaimAuxLookup != null)
            {
                _insuranceClaimAuxLookup.Cleanup();
                _insuranceClaimAuxLookup = null;
            }

            if (_seasonalAuxLookup != null)
            {
                _seasonalAuxLookup.Cleanup();
                _seasonalAuxLookup = null;
            }

            if (_nationalityAuxLookup != null)
            {
                _nationalityAuxLookup.Cleanup();
                _nationalityAuxLookup = null;
            }

            if (_rankAuxLookup != null)
            {
                _rankAuxLookup.Cleanup();
                _rankAuxLookup = null;
            }

            if (_vesselAuxLookup != null)
            {
                _vesselAuxLookup.Cleanup();
                _vesselAuxLookup = null;
            }

            if (_general1AuxLookup != null)
            {
                _general1AuxLookup.Cleanup();
                _general1AuxLookup = null;
            }

            if (_general3AuxLookup != null)
            {
                _general3AuxLookup.Cleanup();
                _general3AuxLookup = null;
            }
            ClaimsId = null;
            NationalityId = null;
            VesselManagementId = null;
            General1Id = null;
            General3Id = null;
            SeasonalId = null;
            CrewRankId = null;
        }

        /// <summary>
        /// Releases the account lookup, empties the shared invoice list, drops the flags and
        /// command, and tears down the auxiliary lookups before the base cleanup. Reading
        /// SaveCommand afterwards would create a fresh command.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountLookupControl != null)
            {
                _accountLookupControl.Cleanup();
                _accountLookupControl = null;
            }

            if (_selectedInvoices != null)
            {
                _selectedInvoices.Clear();
                _selectedInvoices = null;
            }

            if (_applicableAuxFlags != null)
            {
                _applicableAuxFlags = null;
            }

            _saveCommand = null;

            CleanupAuxillaries();

            base.Cleanup();
        }
        #endregion

    }
}
