/*
 * Drives a dialog for adding or editing one invoice schedule rate detail. Refresh loads the
 * unit-of-measure and currency lists in parallel and reads its inputs from a parameter dictionary.
 * It then builds the account and auxiliary lookups, wraps a field-by-field copy of the incoming
 * detail, and seeds the lookups and the rate-type choice from that copy. Lookup selections and the
 * currency choice write straight into RateDetails. Picking a rate type rewrites the attribute
 * flags and resets or locks the rate, multiplier, currency and recharge fields. Save checks
 * validation and account clashes, posts the entity to the accounts service, broadcasts the wrapper
 * on two messenger tokens and closes.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Helpers;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

    /// <summary>
    /// Holds the dialog state from Refresh to Save. Cleanup nulls the lookups, lists and
    /// RateDetails, so members that dereference them must not run after it.
    /// </summary>
    public class AddRateScheduleDetailDialogViewModel : BaseNavigationViewModel
    {
        private List<UnitOfMeasureMain> _uomList;
        private UnitOfMeasureMain _uomSelected;
        /// <summary>
        /// The editable detail the view binds to. Every lookup callback writes into it, and Save
        /// sends its Entity.
        /// </summary>
        private AddRateForRechargeDetailViewModel _ratedDetails;

        private InvoiceScheduleRateDetailsAttribute? _rateDetailTypeSelected;
        private bool _isCurrencyReadOnly;

        private List<InvoiceScheduleRateDetailsAttribute> _rateDetailTypeList;

        /// <summary>
        /// These read-only flags are set together by OnRateDetailSelectionChanged for each rate
        /// type. The receivable flag instead depends only on whether the dialog is in add or edit
        /// mode.
        /// </summary>
        private bool _isRechargeAccountReadonly;
        private bool _isItemRateReadOnly;
        private bool _isItemMultiplierReadOnly;
        private bool _isReceivableAccountReadOnly;

        private ChartDetailAccountLookupControlViewModel _receivableAccountLookup;
        private ChartDetailAccountLookupControlViewModel _rechargeAccountLookup;
        private AuxiliaryListLookupControlViewModel _rankLookup;
        private ChartDetailAccountLookupControlViewModel _payableAccountLookup;
        private List<Lookup> _currencyList;
        private Lookup _currencyTypeSelected;
        private bool _isRankAuxReadOnly;
        /// <summary>
        /// Wrapper around the copy built in Refresh; it stays null when no detail is passed in.
        /// SetScheduleRateType and OnRateDetailSelectionChanged read the attribute definitions and
        /// Attribute from it, and Save broadcasts it.
        /// </summary>
        private InvoiceSchRateDetailsWrapperViewModel _rateScheduleDetail;
        /// <summary>
        /// Copied into every account lookup filter and every preset account selection.
        /// BindLookControls reads it, so it must be set before that call.
        /// </summary>
        private string _chartHeaderId;
        /// <summary>
        /// Taken from the IsNew input. It picks the title, whether the receivable account is
        /// locked, whether a receivable change triggers the Rank check and currency copy, and it is
        /// sent with the save request.
        /// </summary>
        private bool _isNew;
        private string _baseCurrency;
        /// <summary>
        /// Company id passed to the Rank and HfmC3 lookups and to every auxiliary search request.
        /// </summary>
        private string _coyId;
        private List<TableAttribute> _attributeDefinitionsForInvSRDetails;
        private AuxiliaryListLookupControlViewModel _hfmC3Lookup;
        /// <summary>
        /// Set in Refresh when editing, so the first HfmC3 check after the recharge account is
        /// preset keeps the HfmC3 selection loaded from the record. CheckIfHfmc3AuxExists clears it
        /// after one run, and clearing or blanking the recharge account clears it too.
        /// </summary>
        private bool _setIntialAux;
        private RelayCommand _saveCommand;

        public List<UnitOfMeasureMain> UOMList
        {
            get { return _uomList; }
            set { Set(() => UOMList, ref _uomList, value); }
        }

        /// <summary>
        /// Writes through only when Set reports a real change. The unit's description, not its id,
        /// is copied into RateDetails.LineItemUom, and a null selection clears that field, so
        /// RateDetails must already exist.
        /// </summary>
        public UnitOfMeasureMain UOMSelected
        {
            get { return _uomSelected; }
            set
            {
                if (Set(() => UOMSelected, ref _uomSelected, value))
                {
                    if (_uomSelected != null)
                    {
                        RateDetails.LineItemUom = _uomSelected.UnitOfMeasureDesciption;
                    }
                    else
                    {
                        RateDetails.LineItemUom = null;
                    }
                }
            }
        }

        public AddRateForRechargeDetailViewModel RateDetails
        {
            get => _ratedDetails;
            set { Set(() => RateDetails, ref _ratedDetails, value); }
        }

        /// <summary>
        /// Each real change runs OnRateDetailSelectionChanged, which rewrites the attribute flags
        /// and resets dependent fields. Assigning the current value again does nothing, because Set
        /// reports no change.
        /// </summary>
        public InvoiceScheduleRateDetailsAttribute? RateDetailTypeSelected
        {
            get => _rateDetailTypeSelected;
            set
            {
                if (Set(() => RateDetailTypeSelected, ref _rateDetailTypeSelected, value))
                {
                    OnRateDetailSelectionChanged(RateDetailTypeSelected);
                }
            }
        }

        public bool IsCurrencyReadOnly
        {
            get => _isCurrencyReadOnly;
            set { Set(() => IsCurrencyReadOnly, ref _isCurrencyReadOnly, value); }
        }

        public List<InvoiceScheduleRateDetailsAttribute> RateDetailTypeList
        {
            get => _rateDetailTypeList;
            set { Set(() => RateDetailTypeList, ref _rateDetailTypeList, value); }
        }

        public bool IsRechargeAccountReadonly
        {
            get => _isRechargeAccountReadonly;
            set { Set(() => IsRechargeAccountReadonly, ref _isRechargeAccountReadonly, value); }
        }

        public bool IsItemRateReadOnly
        {
            get => _isItemRateReadOnly;
            set { Set(() => IsItemRateReadOnly, ref _isItemRateReadOnly, value); }
        }

        public bool IsItemMultiplierReadOnly
        {
            get => _isItemMultiplierReadOnly;
            set { Set(() => IsItemMultiplierReadOnly, ref _isItemMultiplierReadOnly, value); }
        }

        public bool IsReceivableAccountReadOnly
        {
            get => _isReceivableAccountReadOnly;
            set { Set(() => IsReceivableAccountReadOnly, ref _isReceivableAccountReadOnly, value); }
        }

        public ChartDetailAccountLookupControlViewModel ReceivableAccountLookup
        {
            get
            {
                return _receivableAccountLookup;
            }
            set
            {
                Set(() => ReceivableAccountLookup, ref _receivableAccountLookup, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel RechargeAccountLookup
        {
            get
            {
                return _rechargeAccountLookup;
            }
            set
            {
                Set(() => RechargeAccountLookup, ref _rechargeAccountLookup, value);
            }
        }

        public AuxiliaryListLookupControlViewModel RankLookup
        {
            get
            {
                return _rankLookup;
            }
            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel PayableAccountLookup
        {
            get
            {
                return _payableAccountLookup;
            }
            set
            {
                Set(() => PayableAccountLookup, ref _payableAccountLookup, value);
            }
        }
       
        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        /// <summary>
        /// A new currency copies its Identifier into RateDetails.CurId. Setting null leaves CurId
        /// as it was, because OnCurrencyChangedSelection ignores null.
        /// </summary>
        public Lookup CurrencyTypeSelected
        {
            get
            {
                return _currencyTypeSelected;
            }
            set
            {
                if (Set(() => CurrencyTypeSelected, ref _currencyTypeSelected, value))
                {
                    OnCurrencyChangedSelection(CurrencyTypeSelected);
                }
            }
        }

        public bool IsRankAuxReadOnly
        {
            get => _isRankAuxReadOnly;
            set { Set(() => IsRankAuxReadOnly, ref _isRankAuxReadOnly, value); }
        }

        public AuxiliaryListLookupControlViewModel HfmC3Lookup
        {
            get
            {
                return _hfmC3Lookup;
            }
            set
            {
                Set(() => HfmC3Lookup, ref _hfmC3Lookup, value);
            }
        }

        /// <summary>
        /// Created on first read. CanSave is re-queried whenever RaiseCommandChanges runs, and
        /// every RateDetails property change calls that.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        /// <summary>
        /// Passes nulls to the base. Outside the designer nothing is set up here and Refresh does
        /// all the loading; in design mode sample currency and rate values are filled in for the
        /// view.
        /// </summary>
        public AddRateScheduleDetailDialogViewModel() :base(null,null,null)
        {
            if (base.IsInDesignMode)
            {
                this.CurrencyList = new List<Lookup>()
                {
                    new Lookup
                    {
                        Identifier = "USD"
                    }
                };

                this.RateDetails = new AddRateForRechargeDetailViewModel(this.NavigationContext, new InvoiceScheduleRateDetailsMain(), new List<TableAttribute>(),true);
                
                this.RateDetails.LineItemRateMultiplier = 100;
                this.RateDetails.Rate = 50;
                this.RateDetails.RcAccId = "562563";
                this.RateDetails.ApAccId = "989566";
                this.RateDetails.ArAccId = "786456";
                this.RateDetails.CurId = "USD";
            }
        }

        /// <summary>
        /// Runs when the dialog is shown. Both lists are awaited first so SetUOM can find the
        /// stored unit. It then reads the inputs, builds the lookups, seeds the selections, and
        /// hooks change tracking before calling SetStartMarkDirty and the base Refresh.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // One token is shared by both loads. On cancellation each load swallows the exception:
            // UOMList keeps its previous value and CurrencyList becomes null.
            var token = this.CreateCurrentCancelationToken();

           await Task.WhenAll(
                    GetUnitOfMeasureListList(token),
                    GetCurrencies(token)
                );

            // Without a dictionary, every input keeps its current value (false or null on the
            // first run), so the dialog titles itself for editing. With a dictionary, every key
            // read below must be present and hold the cast type, or the indexer or the cast
            // throws; note the key "Coy Id" contains a space.
            var inputParameter = parameter as Dictionary<string, object>;
            InvoiceScheduleRateDetailsMain rateScheduleDetail = null;
            InvoiceScheduleRateDetailsMain newRateScheduleDetail = null;

            string invScheduleRateId = null;

            if (inputParameter != null)
            {
                rateScheduleDetail = (InvoiceScheduleRateDetailsMain)inputParameter["RateScheduleDetail"];
                _chartHeaderId = (string)inputParameter["ChartHeaderId"];
                _baseCurrency = (string)inputParameter["BaseCurrency"];
                _isNew = (bool)inputParameter["IsNew"];
                invScheduleRateId = (string)inputParameter["InvScheduleRateId"];
                _coyId = (string)inputParameter["Coy Id"];
                _attributeDefinitionsForInvSRDetails = (List<TableAttribute>)inputParameter["attributeDefinitionsForInvSRDetails"];
            }

            if (_isNew)
            {
                Title = "Add Rate Detail";
            }
            else
            {
                Title = "Edit Rate Detail";
                // Editing: the first HfmC3 check after the recharge account is preset must keep
                // the stored HfmC3 selection.
                _setIntialAux = true;
            }

            // Lookups are built after the inputs are read, because their filters copy
            // _chartHeaderId, _baseCurrency and _coyId. On a first Refresh RateDetails is still
            // null here, so the payable filter gets a null CurrencyId.
            BindLookControls();

            // The incoming detail is copied field by field into a new object, so the assignments
            // below do not touch the caller's instance. Only the fields listed here are carried
            // over, and both wrappers are built over this one copy.
            if (rateScheduleDetail != null)
            {
                newRateScheduleDetail = new InvoiceScheduleRateDetailsMain();
                newRateScheduleDetail.ApAccId = rateScheduleDetail.ApAccId;
                newRateScheduleDetail.ArAccId = rateScheduleDetail.ArAccId;
                newRateScheduleDetail.Attribute = rateScheduleDetail.Attribute;
                newRateScheduleDetail.AuxDescription = rateScheduleDetail.AuxDescription;
                newRateScheduleDetail.AuxShortCode = rateScheduleDetail.AuxShortCode;
                newRateScheduleDetail.CurId = rateScheduleDetail.CurId;
                newRateScheduleDetail.IndRank = rateScheduleDetail.IndRank;
                newRateScheduleDetail.IsrHfmc3 = rateScheduleDetail.IsrHfmc3;
                newRateScheduleDetail.IsrId = rateScheduleDetail.IsrId;
                newRateScheduleDetail.LineItemRate = rateScheduleDetail.LineItemRate;
                newRateScheduleDetail.LineItemRateMx = rateScheduleDetail.LineItemRateMx;
                newRateScheduleDetail.LineItemUom = rateScheduleDetail.LineItemUom;
                newRateScheduleDetail.RcAccId = rateScheduleDetail.RcAccId;
                newRateScheduleDetail.UOMID = rateScheduleDetail.UOMID;
                newRateScheduleDetail.Rowguid = rateScheduleDetail.Rowguid;
                _rateScheduleDetail = new InvoiceSchRateDetailsWrapperViewModel(newRateScheduleDetail, this.NavigationContext,_attributeDefinitionsForInvSRDetails,false);
            }


            // When the copy has no IsrId, the InvScheduleRateId input is used in its place.
            RateDetails = new AddRateForRechargeDetailViewModel(this.NavigationContext, newRateScheduleDetail,_attributeDefinitionsForInvSRDetails,false);
            if (String.IsNullOrEmpty(RateDetails.IsrId))
            {
                RateDetails.IsrId = invScheduleRateId;
            }
            // HfmC3 and, after seeding, Rank start locked. CheckIfHfmc3AuxExists and
            // CheckIfRankAuxExists unlock them only when the account's auxiliary flags allow it.
            RateDetails.IsHFMC3AuxReadOnly = true;
            // Seeding can set RateDetailTypeSelected, which runs OnRateDetailSelectionChanged and
            // can zero the rate fields before the change handler is attached.
            SetRateScheduleDetails();
            IsRankAuxReadOnly = true;
            // Subscribed after seeding, so the seeding assignments do not re-evaluate SaveCommand;
            // every later edit does.
            RateDetails.PropertyChanged += RateDetails_PropertyChanged;
            RateDetails.SetStartMarkDirty();
            base.Refresh(parameter);
        }

        private void RateDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Maps the stored attribute value to one dropdown choice by testing flags in a fixed
        /// priority: Earnings, then VatCalc, Recoverable and Precoding. If several are set, the
        /// first one found wins; if none is set, the selection is left alone. It does nothing when
        /// there is no wrapper or no definitions.
        /// </summary>
        private void SetScheduleRateType(int attribute)
        {
            if (_rateScheduleDetail != null)
            {
                if (_rateScheduleDetail.AttributeDefinitionsForInvSRDetails != null)
                {
                    var attributeManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(_rateScheduleDetail.AttributeDefinitionsForInvSRDetails, attribute);

                    if (attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Earnings))
                    {
                        RateDetailTypeSelected = InvoiceScheduleRateDetailsAttribute.Earnings;
                    }
                    else if (attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.VatCalc))
                    {
                        RateDetailTypeSelected = InvoiceScheduleRateDetailsAttribute.VatCalc;
                    }
                    else if (attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Recoverable))
                    {
                        RateDetailTypeSelected = InvoiceScheduleRateDetailsAttribute.Recoverable;
                    }
                    else if (attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Precoding))
                    {
                        RateDetailTypeSelected = InvoiceScheduleRateDetailsAttribute.Precoding;
                    }
                }
            }
        }



        /// <summary>
        /// Selects the first UOMList entry whose UnitOfMeasureId equals the wrapper's UOMID. The
        /// argument only gates the search, and a blank value skips it. No match, or a list that is
        /// not loaded, leaves UOMSelected unchanged.
        /// </summary>
        private void SetUOM(string uom)
        {
            if (!string.IsNullOrWhiteSpace(uom))
            {
                if (this.UOMList != null && this.UOMList.Where(x => x.UnitOfMeasureId == this._rateScheduleDetail.UOMID).Any())
                {
                    this.UOMSelected = this.UOMList
                                            .Where(x => x.UnitOfMeasureId == this._rateScheduleDetail.UOMID)
                                            .First();
                }
            }
        }

        /// <summary>
        /// Edit mode restores the rate type and the unit and locks the receivable account; add mode
        /// leaves it editable. Each lookup is then preset from the stored detail, the rate-type
        /// list is filled, and Earnings is picked when no type is stored.
        /// </summary>
        private void SetRateScheduleDetails()
        {
            if (!this._isNew)
            {
                SetScheduleRateType(_rateScheduleDetail.Attribute);
                SetUOM(_rateScheduleDetail.UOMID);
                IsReceivableAccountReadOnly = true;
            }
            else
            {
                IsReceivableAccountReadOnly = false;
            }

            if (RateDetails != null)
            {
                if (ReceivableAccountLookup != null)
                {
                    // Each account preset carries only the stored account id and the chart header;
                    // no other account data is fetched here.
                    ReceivableAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                    {
                        AccountId = _rateScheduleDetail.ArAccId,
                        ChartHeaderId = _chartHeaderId,
                    }, this.NavigationContext);
                }

                if (RechargeAccountLookup != null)
                {
                    RechargeAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                    {
                        AccountId = _rateScheduleDetail.RcAccId,
                        ChartHeaderId = _chartHeaderId,
                    }, this.NavigationContext);
                }

                if (PayableAccountLookup != null)
                {
                    PayableAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                    {
                        AccountId = _rateScheduleDetail.ApAccId,
                        ChartHeaderId = _chartHeaderId,
                    }, this.NavigationContext);
                }

                // Auxiliary presets carry only the stored short code and the auxiliary kind.
                if (RankLookup != null)
                {
                    RankLookup.SelectedItem = new AuxiliaryListLookupWrapper(
                        new AuxiliaryResponse()
                        {
                            ShortCode = _rateScheduleDetail.IndRank,
                            
                        },
                        Auxiliary.Rank
                    );
                }

                if (HfmC3Lookup != null)
                {
                    HfmC3Lookup.SelectedItem = new AuxiliaryListLookupWrapper(
                           new AuxiliaryResponse()
                           {
                               ShortCode = _rateScheduleDetail.IsrHfmc3,
                           },
                           Auxiliary.Hfmc3
                       );
                }
            }

            // The order of this list sets the dropdown order; Empty is never offered.
            RateDetailTypeList = new List<InvoiceScheduleRateDetailsAttribute>()
            {
                InvoiceScheduleRateDetailsAttribute.Earnings,
                InvoiceScheduleRateDetailsAttribute.VatCalc,
                InvoiceScheduleRateDetailsAttribute.Recoverable,
                InvoiceScheduleRateDetailsAttribute.Precoding,
            };

            // A zero attribute means no type flag is stored, so Earnings is chosen. When a wrapper
            // with definitions exists, that runs the Earnings branch: rate and multiplier go to 0
            // and CurId to null.
            if (this.RateDetails.Entity.Attribute == 0)
            {
                RateDetailTypeSelected = InvoiceScheduleRateDetailsAttribute.Earnings;
            }
        }

        /// <summary>
        /// The busy count is raised for the call and always released in finally. Cancellation is
        /// swallowed and leaves UOMList unchanged; any other exception propagates to Refresh.
        /// </summary>
        private async Task GetUnitOfMeasureListList(CancellationToken cancellationToken)
        {
            this.AddIsBusy();
            try
            {
                this.UOMList = await this.VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Creates new lookups on each call. The recharge and receivable filters require debtor
        /// accounts; the payable filter instead narrows by currency. All three share the chart
        /// header, posting type, active-only and security settings.
        /// </summary>
        public void BindLookControls()
        {
            this.RechargeAccountLookup = new ChartDetailAccountLookupControlViewModel(base.NavigationContext, new Action<ChartAccountDetailResponseViewModel>(this.RechargeAccountCodeLookupSelectedItemChanged), "Sales Invoicing");

            // RestrictControlAccounts and RestrictRetEarningsAccounts are the negation of the
            // matching module security key's Permission, or false when the key is not found. For
            // example, Permission true gives false (no restriction) and Permission false gives
            // true. Each key is looked up twice per flag.
            this.RechargeAccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _chartHeaderId,
                ChdPosting = EnumsHelper.GetKeyValue(AccountType.The_0),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                IsDebtorAccountRequired = true,
                IsZPDiscarded = true,
                RestrictControlAccounts = base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003")!= null ? !base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                RestrictRetEarningsAccounts = base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null ? !base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false,

            };

            this.PayableAccountLookup = new ChartDetailAccountLookupControlViewModel(base.NavigationContext, new Action<ChartAccountDetailResponseViewModel>(this.PayableAccountCodeLookupSelectedItemChanged), "Sales Invoicing");

            // The payable filter adds BaseCurrencyId and RateDetails.CurId, read once here; later
            // currency changes do not update this filter.
            this.PayableAccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _chartHeaderId,
                ChdPosting = EnumsHelper.GetKeyValue(AccountType.The_0),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                BaseCurrencyId = _baseCurrency,
                CurrencyId = RateDetails == null ? null : RateDetails.CurId,
                IsZPDiscarded = true,
                RestrictControlAccounts = base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null ? !base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                RestrictRetEarningsAccounts = base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null ? !base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false,
            };

            this.ReceivableAccountLookup = new ChartDetailAccountLookupControlViewModel(base.NavigationContext, new Action<ChartAccountDetailResponseViewModel>(this.ReceivableAccountCodeLookupSelectedItemChanged), "Sales Invoicing");

            this.ReceivableAccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _chartHeaderId,
                ChdPosting = EnumsHelper.GetKeyValue(AccountType.The_0),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                IsDebtorAccountRequired = true,
                IsZPDiscarded = true,
                RestrictControlAccounts = base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null ? !base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                RestrictRetEarningsAccounts = base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null ? !base.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false

            };

            // Rank and HfmC3 lookups are scoped to _coyId. Their callbacks copy the chosen short
            // code into RateDetails.
            this.RankLookup = new AuxiliaryListLookupControlViewModel(
                base.NavigationContext,
                null,
                Auxiliary.Rank,
                _coyId,
                new Action<Auxiliary,AuxiliaryListLookupWrapper>(this.RankAuxLookupSelectedItemChanged), false);

            this.HfmC3Lookup = new AuxiliaryListLookupControlViewModel(
                base.NavigationContext,
                null,
                Auxiliary.Hfmc3,
                _coyId,
                new Action<Auxiliary, AuxiliaryListLookupWrapper>(Hfmc3AuxLookupSelectedItemChanged), false);

        }

        /// <summary>
        /// Awaited alongside the unit load. Each entry is re-created with the same Identifier and a
        /// display Description of Identifier, " - ", Description: USD with the description US
        /// Dollar becomes "USD - US Dollar". An empty, null or cancelled result sets CurrencyList
        /// to null.
        /// </summary>
        public async Task GetCurrencies(CancellationToken cancellationToken)
        {
            List<Lookup> lookups = null;
            this.AddIsBusy();
            try
            {
                lookups = (await this.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(cancellationToken));
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (lookups != null && lookups.Any())
            {
                CurrencyList = lookups.Select(l => new Lookup()
                {
                    Identifier = l.Identifier,
                    Description = l.Identifier + " - " + l.Description
                }).ToList();
            }
            else
            {
                CurrencyList = null;
            }

        }

        /// <summary>
        /// Copies the account id. A non-blank id then starts an auxiliary check that locks or
        /// unlocks HfmC3. A blank or cleared selection skips the check and drops the edit-mode
        /// guard, so the next check clears the HfmC3 selection.
        /// </summary>
        private void RechargeAccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                RateDetails.RcAccId = selectedItem.AccountId;

                if (!string.IsNullOrWhiteSpace(selectedItem.AccountId))
                {
                    this.CheckIfHfmc3AuxExists(selectedItem.AccountId);
                }
                else
                {
                    this._setIntialAux = false;
                }
            }
            else
            {
                RateDetails.RcAccId = null;
                this._setIntialAux = false;
            }
        }

        /// <summary>
        /// Only mirrors the account id; unlike the other account callbacks it starts no auxiliary
        /// check.
        /// </summary>
        private void PayableAccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                RateDetails.ApAccId = selectedItem.AccountId;
            }
            else
            {
                RateDetails.ApAccId = null;
            }
        }

        /// <summary>
        /// Always records the id. Only in add mode does a non-blank id start the Rank check. For a
        /// Recoverable type the account's chart currency then replaces CurId: chart currency EUR
        /// turns CurId USD into EUR, and an empty chart currency keeps USD.
        /// </summary>
        private void ReceivableAccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                this.RateDetails.ArAccId = selectedItem.AccountId;

                if (!string.IsNullOrWhiteSpace(selectedItem.AccountId) && _isNew)
                {
                    this.CheckIfRankAuxExists(selectedItem.AccountId);

                }

                if (this._isNew)
                {
                    if (this.RateDetailTypeSelected == InvoiceScheduleRateDetailsAttribute.Recoverable)
                    {
                        this.RateDetails.CurId = string.IsNullOrEmpty(selectedItem.ChartCurrencyId) ? this.RateDetails.CurId : selectedItem.ChartCurrencyId;
                    }
                }
            }
            else
            {
                RateDetails.ArAccId = null;
            }
        }

        private void OnCurrencyChangedSelection(Lookup currencyTypeSelected)
        {
            if (currencyTypeSelected != null)
            {
                RateDetails.CurId = currencyTypeSelected.Identifier;
            }
        }

        /// <summary>
        /// Save is enabled only when a navigation context exists and reports itself dirty. This is
        /// re-evaluated through RaiseCommandChanges.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// The checks run in order: entity validation, then receivable against payable, then
        /// recharge against payable. The first failure stops with a message, so ApAccId A1 with
        /// both ArAccId and RcAccId A1 shows only the receivable message.
        /// </summary>
        private async void Save()
        {
            if (RateDetails.Validate())
            {
                if (RateDetails.ApAccId == RateDetails.ArAccId)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Receivable Account cannot be same as Payable Account.");
                }
                else if (RateDetails.ApAccId == RateDetails.RcAccId)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Recovery Account cannot be same as Payable Account.");
                }
                else
                {
                    // The current token is released and replaced before the service call, and the
                    // new token goes with the request.
                    base.ReleaseCurrentCancelationToken();
                    var token = base.CreateCurrentCancelationToken();

                    this.AddIsBusy();

                    List<string> errors = null;

                    try
                    {
                        errors = await this.VMService.DataService.AccountsServiceCoreAPI.SaveInvScheduleRateDetails(new SaveInvScheduleRateDetailRequest()
                        {
                            ScheduleRateDetail = this.RateDetails.Entity,
                            IsNewScheduleRateDetail = this._isNew
                        }, token);

                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    // A non-null empty list means success. A cancelled call leaves errors null,
                    // which shows no message and keeps the dialog open. Otherwise the service
                    // errors are shown one per line.
                    if (errors != null && !errors.Any())
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, "Rate schedule detail saved successfully.");
                        // Both tokens receive the wrapper from Refresh. When no detail was passed
                        // in, that wrapper is null, and null is what gets sent.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<InvoiceSchRateDetailsWrapperViewModel>(this._rateScheduleDetail, "Add Update Rate Schedule Recharge and Precoding Token");
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<InvoiceSchRateDetailsWrapperViewModel>(this._rateScheduleDetail, "Add Update Rate Schedule Detail Token");
                        this.CloseAfterSave();
                    }
                    else
                    {
                        if (errors != null)
                            this.VMService.DialogService.AlertOnUI(MessageType.Error, string.Join("\n", errors).Trim());
                    }
                }
            }

        }

        /// <summary>
        /// Replaces the current cancellation token before the service call and returns null if the
        /// call is cancelled. Both auxiliary checks then skip their flag updates.
        /// </summary>
        private async Task<ApplicableAccountAuxiliaries> GetAuxByAccountCode(AuxiliarySearchRequest auxRequest)
        {
            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();

            ApplicableAccountAuxiliaries accountAuxFlags = null;

            this.AddIsBusy();
            try
            {
                accountAuxFlags = await this.VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token);
            }
            catch (OperationCanceledException)
            {
                // Do not do anything, this means we cancellation token has cancel it.
            }
            finally
            {
                this.RemoveIsBusy();
            }

           return accountAuxFlags;
        }

        /// <summary>
        /// Ignores its arguments and reads the lookup's current SelectedItem. When there is no
        /// selection, IndRank is set to null.
        /// </summary>
        private void RankAuxLookupSelectedItemChanged(Auxiliary arg1, AuxiliaryListLookupWrapper arg2)
        {
            if (RateDetails != null && RankLookup != null && RankLookup.SelectedItem != null)
            {
                RateDetails.IndRank = RankLookup.SelectedItem.Entity.ShortCode;
            }
            else
            {
                RateDetails.IndRank = null;
            }
        }

        /// <summary>
        /// Runs without being awaited by its caller. Rank becomes editable only when the account's
        /// Aux8 flag is true, and a null flag locks it; for example, Aux8 false sets
        /// IsRankAuxReadOnly to true. A null or cancelled response leaves the lock as it was.
        /// </summary>
        private async void CheckIfRankAuxExists(string accountId)
        {
            var auxRequest = new AuxiliarySearchRequest();
            auxRequest.AccountId = accountId;
            auxRequest.AccountingCompanyId = _coyId;

            var accountAuxFlags = await this.GetAuxByAccountCode(auxRequest);

            if (accountAuxFlags != null)
            {
                if (accountAuxFlags.Aux8 != null)
                {
                    IsRankAuxReadOnly = !accountAuxFlags.Aux8.Value;
                }
                else
                {
                    IsRankAuxReadOnly = true;
                }

                if (!this._isNew)
                {
                    IsRankAuxReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Reads the lookup's current SelectedItem rather than its arguments; no selection sets
        /// IsrHfmc3 to null.
        /// </summary>
        private void Hfmc3AuxLookupSelectedItemChanged(Auxiliary arg1, AuxiliaryListLookupWrapper arg2)
        {
            if (RateDetails != null && HfmC3Lookup != null && HfmC3Lookup.SelectedItem != null)
            {
                RateDetails.IsrHfmc3 = HfmC3Lookup.SelectedItem.Entity.ShortCode;
            }
            else
            {
                RateDetails.IsrHfmc3 = null;
            }
        }

        /// <summary>
        /// Runs without being awaited by its caller. HfmC3 unlocks when the account's Hfmc3 flag is
        /// true and locks otherwise. When the flag is present and this is not the first check after
        /// loading an edited detail, the current HfmC3 selection is cleared, so a new recharge
        /// account needs a new HfmC3 choice.
        /// </summary>
        private async void CheckIfHfmc3AuxExists(string accountId)
        {
            var auxRequest = new AuxiliarySearchRequest();
            auxRequest.AccountId = accountId;
            auxRequest.AccountingCompanyId = _coyId;

            var accountAuxFlags = await this.GetAuxByAccountCode(auxRequest);

            if (accountAuxFlags != null)
            {
                if (accountAuxFlags.Hfmc3 != null)
                {
                    RateDetails.IsHFMC3AuxReadOnly = !accountAuxFlags.Hfmc3.Value;
                    if (!_setIntialAux)
                    {
                        HfmC3Lookup.SelectedItem = null;
                    }
                }
                else
                {
                    RateDetails.IsHFMC3AuxReadOnly = true;
                }
            }

            // Cleared whatever the response, including null or cancelled, so only the very first
            // check can keep the loaded HfmC3.
            _setIntialAux = false;
        }

        /// <summary>
        /// Re-queries SaveCommand only if it has already been created, then defers to the base.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
                this._saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is refused while any load or save still holds the busy count.
        /// </summary>
        public override bool CanClose()
        {
            return this.IsBusy == false && base.CanClose();
        }

        /// <summary>
        /// AddValidation runs on every change. With a wrapper, definitions and a non-null type, the
        /// chosen flag is set and the other three are cleared before dependent fields reset.
        /// VatCalc zeroes and locks rate, multiplier, currency, recharge and HfmC3. Precoding
        /// clears currency and rate but leaves multiplier and recharge editable. Earnings zeroes
        /// rate and multiplier and clears currency. Recoverable zeroes only the multiplier and
        /// unlocks currency and rate.
        /// </summary>
        private void OnRateDetailSelectionChanged(InvoiceScheduleRateDetailsAttribute? selectedRateDetailType)
        {
            RateDetails.AddValidation();

            if (_rateScheduleDetail != null)
            {
                if (_rateScheduleDetail.AttributeDefinitionsForInvSRDetails != null)
                {
                    if (selectedRateDetailType != null)
                    {
                        // The manager starts from the wrapper's stored Attribute value, then
                        // AssignAttribute writes the result to RateDetails.
                        var attributeManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(_rateScheduleDetail.AttributeDefinitionsForInvSRDetails, _rateScheduleDetail.Attribute);

                        if (selectedRateDetailType == InvoiceScheduleRateDetailsAttribute.VatCalc)
                        {
                            this.AssignAttribute(
                                attributeManager,
                                InvoiceScheduleRateDetailsAttribute.VatCalc,
                                InvoiceScheduleRateDetailsAttribute.Recoverable,
                                InvoiceScheduleRateDetailsAttribute.Precoding,
                                InvoiceScheduleRateDetailsAttribute.Earnings
                                );

                            // VatCalc carries no rate, multiplier, recharge account or currency,
                            // so these are cleared before their fields lock.
                            RateDetails.Rate = 0;
                            RateDetails.LineItemRateMultiplier = 0;
                            RateDetails.RcAccId = null;

                            this.RateDetails.CurId = null;
                            this.RechargeAccountLookup.SelectedItem = null;
                            this.HfmC3Lookup.SelectedItem = null;

                            IsCurrencyReadOnly = true;
                            IsItemMultiplierReadOnly = true;
                            IsItemRateReadOnly = true;
                            IsRechargeAccountReadonly = true;
                            RateDetails.IsHFMC3AuxReadOnly = true;
                        }
                        else if (selectedRateDetailType == InvoiceScheduleRateDetailsAttribute.Precoding)
                        {
                            this.AssignAttribute(
                                attributeManager,
                                InvoiceScheduleRateDetailsAttribute.Precoding,
                                InvoiceScheduleRateDetailsAttribute.Recoverable,
                                InvoiceScheduleRateDetailsAttribute.VatCalc,
                                InvoiceScheduleRateDetailsAttribute.Earnings
                                );
                            // Precoding keeps the multiplier and recharge account editable but
                            // clears currency and rate.
                            this.RateDetails.CurId = null;
                            RateDetails.Rate = 0;
                            IsCurrencyReadOnly = true;
                            IsItemMultiplierReadOnly = false;
                            IsItemRateReadOnly = true;
                            IsRechargeAccountReadonly = false;
                        }
                        else if (selectedRateDetailType == InvoiceScheduleRateDetailsAttribute.Earnings)
                        {
                            this.AssignAttribute(
                                attributeManager,
                                InvoiceScheduleRateDetailsAttribute.Earnings,
                                InvoiceScheduleRateDetailsAttribute.Recoverable,
                                InvoiceScheduleRateDetailsAttribute.VatCalc,
                                InvoiceScheduleRateDetailsAttribute.Precoding
                                );

                            // Earnings clears all amounts and the currency, leaving only the
                            // recharge account editable.
                            RateDetails.LineItemRateMultiplier = 0;
                            RateDetails.Rate = 0;
                            IsCurrencyReadOnly = true;
                            IsItemMultiplierReadOnly = true;
                            IsItemRateReadOnly = true;
                            IsRechargeAccountReadonly = false;
                            this.RateDetails.CurId = null;
                        }
                        else if (selectedRateDetailType == InvoiceScheduleRateDetailsAttribute.Recoverable)
                        {
                            this.AssignAttribute(
                                attributeManager,
                                InvoiceScheduleRateDetailsAttribute.Recoverable,
                                InvoiceScheduleRateDetailsAttribute.Precoding,
                                InvoiceScheduleRateDetailsAttribute.VatCalc,
                                InvoiceScheduleRateDetailsAttribute.Earnings
                                );

                            // Recoverable keeps the rate and currency editable, so only the
                            // multiplier is zeroed.
                            RateDetails.LineItemRateMultiplier = 0;
                            IsCurrencyReadOnly = false;
                            IsItemMultiplierReadOnly = true;
                            IsItemRateReadOnly = false;
                            IsRechargeAccountReadonly = false;
                        }
                        // Raised once after all fields change, so bindings on RateDetails refresh
                        // together.
                        RaisePropertyChanged(() => RateDetails);
                    }
                }
            }
        }

        /// <summary>
        /// Adds Empty and the chosen flag, removes the other three, and writes the manager's
        /// resulting value back as an int. Callers pass the chosen type first; the three to remove
        /// may come in any order.
        /// </summary>
        private void AssignAttribute(
            AttributeManager<InvoiceScheduleRateDetailsAttribute> attributeManager,
            InvoiceScheduleRateDetailsAttribute addAttribute1,
            InvoiceScheduleRateDetailsAttribute removeAttribute1,
            InvoiceScheduleRateDetailsAttribute removeAttribute2,
            InvoiceScheduleRateDetailsAttribute removeAttribute3
            )
        {
            attributeManager.AddAttribute(InvoiceScheduleRateDetailsAttribute.Empty);
            attributeManager.AddAttribute(addAttribute1);
            attributeManager.RemoveAttribute(removeAttribute1);
            attributeManager.RemoveAttribute(removeAttribute2);
            attributeManager.RemoveAttribute(removeAttribute3);

            RateDetails.Attribute = (int)attributeManager.CurrentAttributeValue;
        }

        /// <summary>
        /// Releases child view models and lists, assigning the backing fields directly so no change
        /// notifications fire, then calls the base. The Rank lookup gets CleanupItems, while the
        /// other lookups get Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_ratedDetails != null)
            {
                _ratedDetails.Cleanup();
                _ratedDetails = null;
            }

            if (_rateDetailTypeList != null)
            {
                _rateDetailTypeList.Clear();
                _rateDetailTypeList = null;
            }

            if (_rateScheduleDetail != null)
            {
                _rateScheduleDetail.Cleanup();
                _rateScheduleDetail = null;
            }

            if (_receivableAccountLookup != null)
            {
                _receivableAccountLookup.Cleanup();
                _receivableAccountLookup = null;
            }

            if (_payableAccountLookup != null)
            {
                _payableAccountLookup.Cleanup();
                _payableAccountLookup = null;
            }

            if (_rechargeAccountLookup != null)
            {
                _rechargeAccountLookup.Cleanup();
                _rechargeAccountLookup = null;
            }

            _currencyTypeSelected = null;

            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            if (_rankLookup != null)
            {
                _rankLookup.CleanupItems();
                _rankLookup = null;
            }

            if (_hfmC3Lookup != null)
            {
                _hfmC3Lookup.Cleanup();
                _hfmC3Lookup = null;
            }

            _rateDetailTypeSelected = null;

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
