/*
 * Wraps one purchase-order invoice line so a screen can bind to it, edit the quantity, amount and
 * text to invoice, and assign the line an account with its auxiliary codes. The Basic Properties
 * write through to the wrapped Entity. The private fields hold screen-only state such as lookups,
 * currency, flags and the cached chart header. An account chosen through the account lookup or the
 * tax-code list goes to AccountCode_SelectionChanged. That method checks currency, clears old
 * auxes, loads the account's required-aux flags and the chart header, then decides whether a
 * delivery line is a recharge. Aux lookups report through AuxValueChanged, which keeps the aux
 * ids, AuxiliaryDetail and AuxiliaryCount in step.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Resource.Messages;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Resource.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using System.ComponentModel;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityPOInvoiceOrderLineDetailViewModel : BaseEntityWrapper<EntityPOInvoiceOrderLineDetail>
    {
        /// <summary>
        /// Set only at the end of the longest constructor. While true, choosing an account leaves
        /// InvoiceText as the user entered it instead of copying the account description.
        /// </summary>
        private bool _isEditComp = false;
        /// <summary>
        /// A null value means the aux list has not been loaded yet. GetAuxiliaryListByIedId and
        /// GetAuxiliaryList use that to fetch at most once.
        /// </summary>
        private List<Lookup> _auxiliaryList;
        private bool _isFullyInvoiced;
        private bool _isSelected;
        /// <summary>
        /// The required-aux flags for the current account. Null means none are loaded, and then the
        /// aux checks treat every aux as optional.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableFlags;
        private string _accountingCompanyId;
        /// <summary>
        /// Chart header id for the accounting company. It is fetched on demand by
        /// ViewRechargeRecover and passed to the recovery dialog.
        /// </summary>
        private string _chhId;
        /// <summary>
        /// The order type captured at construction. The validation rules, CalculateInvoiceAmount,
        /// FillAmountAndQuantity and UpdateFullyInvoiced compare this value, not the OrderTypeId
        /// property, against the Quote and ServiceOrder keys.
        /// </summary>
        private string _orderTypeId;
        private List<CompanyTypeEnum> _companyTypeList;
        private string _rechargeCompanyName;
        private string _selectedCompanyType;
        /// <summary>
        /// Holds the entity of whichever aux lookup changed most recently. AuxValueChanged
        /// overwrites it for every aux type, and sets it to null when a lookup is cleared.
        /// </summary>
        public AuxiliaryResponse AuxEntity;
        /// <summary>
        /// Cached chart header, loaded once for delivery lines.
        /// AssignRechargeOrRecoveryToDeliveyrLine compares AccountCode against the header's
        /// recharge accounts.
        /// </summary>
        private ChartHeader _chartHeader;
        /// <summary>
        /// When true, the missing-recharge-company rule in AddValidation never reports an error.
        /// </summary>
        public bool IsFromPopup;
        /// <summary>
        /// The invoice currency. Both the tax-code check and the account check compare it against
        /// the chosen account's currency.
        /// </summary>
        private string _currency;
        /// <summary>
        /// This field and the aux id fields after it mirror the short codes written into
        /// AuxiliaryDetail by AuxValueChanged. AddValidationForTaxOrDelivery validates these
        /// copies.
        /// </summary>
        private string _entityVesselId;
        private string _expenseId;
        private string _aux7Id;
        private string _aux8Id;
        private string _groupId;
        private string _departmentId;
        private string _projectAuxId;
        private string _employeeId;
        private string _aux9Id;
        private string _hfmC1;
        private string _hfmC3;
        /// <summary>
        /// One lookup per aux type. InitializeAllAuxCodeLookUp creates all of them, and each
        /// reports its selection to AuxValueChanged.
        /// </summary>
        private AuxiliaryListLookupControlViewModel _entityVesselLookup;
        private AuxiliaryListLookupControlViewModel _expenseAuxLookup;
        private AuxiliaryListLookupControlViewModel _aux7Lookup;
        private AuxiliaryListLookupControlViewModel _aux8Lookup;
        private AuxiliaryListLookupControlViewModel _groupLookup;
        private AuxiliaryListLookupControlViewModel _departmentLookup;
        private AuxiliaryListLookupControlViewModel _projectLookup;
        private AuxiliaryListLookupControlViewModel _employeeLookup;
        private AuxiliaryListLookupControlViewModel _aux9Lookup;
        private AuxiliaryListLookupControlViewModel _hfmC1Lookup;
        private AuxiliaryListLookupControlViewModel _hfmC3Lookup;
        /// <summary>
        /// Created by InitialiseAccountLookup. Its Filter also supplies the chart header id that
        /// GetChartHeaderDetailsAsync fetches.
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountCodeLookup;
        private SpecialisedObservableCollection<Lookup> _taxCodeList;
        /// <summary>
        /// Set to true by SetTaxCodeList. After that, AccountCode_SelectionChanged skips its own
        /// currency check because the tax-code handler has already checked currency.
        /// </summary>
        private bool _isForTax;
        /// <summary>
        /// Exposed only through the read-only AuxiliaryCount property. The two Update methods
        /// change it directly and then raise the change themselves.
        /// </summary>
        private int _auxiliaryCount;
        /// <summary>
        /// The company base currency. It is used in the account lookup filter and in the
        /// invoice-currency account rule.
        /// </summary>
        private string _baseCurrency;
        /// <summary>
        /// Forwarded to the recovery dialog as its IsView parameter.
        /// </summary>
        private bool _isView;
        private RelayCommand _showAuxDetailByIedIdCommand;
        private RelayCommand _showOrderLineAuxCommand;

        #region Basic Properties

        /// <summary>
        /// Every Basic Property follows this pattern. The getter returns the type's default when
        /// there is no Entity. The setter does nothing at all without an Entity. With an Entity, it
        /// calls AddConditionalIsDirty only when the value really changes, but raises
        /// PropertyChanged even for an unchanged value.
        /// </summary>
        public string EolId
        {
            get
            {
                return Entity == null ? default : Entity.EolId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EolId, value))
                    {
                        Entity.EolId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bindings refresh on every
                    // assignment.
                    RaisePropertyChanged(() => EolId);
                }
            }
        }

        /// <summary>
        /// Set by AccountCode_SelectionChanged after the flags for the new account are loaded.
        /// Recharge detection and the tax-code preselection match against it.
        /// </summary>
        public string AccountCode
        {
            get
            {
                return Entity == null ? default : Entity.AccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string ProductName
        {
            get
            {
                return Entity == null ? default : Entity.ProductName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProductName, value))
                    {
                        Entity.ProductName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProductName);
                }
            }
        }

        public string UnitOfMeasurement
        {
            get
            {
                return Entity == null ? default : Entity.UnitOfMeasurement;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitOfMeasurement, value))
                    {
                        Entity.UnitOfMeasurement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitOfMeasurement);
                }
            }
        }

        /// <summary>
        /// Used only in the quote branch of FillAmountAndQuantity. That branch cannot run under its
        /// outer condition.
        /// </summary>
        public int OrderedQuantity
        {
            get
            {
                return Entity == null ? default : Entity.OrderedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderedQuantity, value))
                    {
                        Entity.OrderedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedQuantity);
                }
            }
        }

        /// <summary>
        /// Together with QuantityAlreadyInvoiced, it sets the upper limit for QuantityInvoiced on
        /// goods lines of non-quote orders. It is also the basis of the quantity pre-filled by
        /// FillAmountAndQuantity.
        /// </summary>
        public int QuantityReceived
        {
            get
            {
                return Entity == null ? default : Entity.QuantityReceived;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityReceived, value))
                    {
                        Entity.QuantityReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityReceived);
                }
            }
        }

        /// <summary>
        /// A null price counts as 0 in DiscountedUnitPrice, CalculateInvoiceAmount and
        /// UpdateFullyInvoiced.
        /// </summary>
        public decimal? ReceivedUnitPrice
        {
            get
            {
                return Entity == null ? default : Entity.ReceivedUnitPrice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedUnitPrice, value))
                    {
                        Entity.ReceivedUnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedUnitPrice);
                }
            }
        }

        /// <summary>
        /// Subtracted from QuantityReceived to get the quantity that can still be invoiced. For
        /// example, 10 received with 4 already invoiced leaves 6.
        /// </summary>
        public int QuantityAlreadyInvoiced
        {
            get
            {
                return Entity == null ? default : Entity.QuantityAlreadyInvoiced;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityAlreadyInvoiced, value))
                    {
                        Entity.QuantityAlreadyInvoiced = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityAlreadyInvoiced);
                }
            }
        }

        /// <summary>
        /// Unlike most setters, a real change here also runs the OnQuantityInvoicedChanged partial
        /// hook. An assignment of the same value does not run it.
        /// </summary>
        public int? QuantityInvoiced
        {
            get
            {
                return Entity == null ? default : Entity.QuantityInvoiced;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityInvoiced, value))
                    {
                        Entity.QuantityInvoiced = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated and marked dirty, so the hook reads the
                        // new quantity.
                        OnQuantityInvoicedChanged();
                    }
                    RaisePropertyChanged(() => QuantityInvoiced);
                }
            }
        }

        public decimal? TotalReceivedAmount
        {
            get
            {
                return Entity == null ? default : Entity.TotalReceivedAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalReceivedAmount, value))
                    {
                        Entity.TotalReceivedAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalReceivedAmount);
                }
            }
        }

        /// <summary>
        /// Filled by CalculateInvoiceAmount from price, quantity and discount. That method then
        /// copies it into TotalAmountInoviced.
        /// </summary>
        public decimal? InvoiceAmount
        {
            get { return Entity == null ? default : Entity.InvoiceAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceAmount, value))
                    {
                        Entity.InvoiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceAmount);
                }
            }
        }

        /// <summary>
        /// The only Basic Property that changes its input before comparing it. A null value passes
        /// through unchanged.
        /// </summary>
        public decimal? TotalAmountInoviced
        {
            get { return Entity == null ? default : Entity.TotalAmountInoviced; }
            set
            {
                if (Entity != null)
                {
                    // Rounding runs before the equality test. For example, 33.754 becomes 33.75,
                    // and if the entity already holds 33.75 nothing is marked dirty.
                    OnTotalAmountInovicedChanging(ref value);

                    if (!Equals(Entity.TotalAmountInoviced, value))
                    {
                        Entity.TotalAmountInoviced = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmountInoviced);
                }
            }
        }

        public string PsoId
        {
            get
            {
                return Entity == null ? default : Entity.PsoId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsoId, value))
                    {
                        Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoId);
                }
            }
        }

        public string PsoDescription
        {
            get
            {
                return Entity == null ? default : Entity.PsoDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsoDescription, value))
                    {
                        Entity.PsoDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoDescription);
                }
            }
        }

        public int LineNumber
        {
            get
            {
                return Entity == null ? default : Entity.LineNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineNumber, value))
                    {
                        Entity.LineNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineNumber);
                }
            }
        }

        public string AccountDescription
        {
            get
            {
                return Entity == null ? default : Entity.AccountDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }

        /// <summary>
        /// A percentage. A Discount of 10 multiplies amounts by 90/100, and a null Discount is
        /// treated as 0.
        /// </summary>
        public decimal? Discount
        {
            get
            {
                return Entity == null ? default : Entity.Discount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Discount, value))
                    {
                        Entity.Discount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Discount);
                }
            }
        }

        /// <summary>
        /// GetAuxiliaryList loads auxes only when this id is present.
        /// </summary>
        public string InvoiceDetailId
        {
            get
            {
                return Entity == null ? default : Entity.InvoiceDetailId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDetailId, value))
                    {
                        Entity.InvoiceDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDetailId);
                }
            }
        }

        /// <summary>
        /// Checked by AddValidation for lines that are not fully invoiced. Choosing an account
        /// overwrites it unless an existing line is being edited.
        /// </summary>
        public string InvoiceText
        {
            get
            {
                return Entity == null ? default : Entity.InvoiceText;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceText, value))
                    {
                        Entity.InvoiceText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceText);
                }
            }
        }

        /// <summary>
        /// Compared against the Goods, Delivery and Tax keys to decide which rules, recharge logic
        /// and validations apply. A real change also runs the OnPOAccTypeChanged partial hook.
        /// </summary>
        public string POAccType
        {
            get { return Entity == null ? default : Entity.POAccType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.POAccType, value))
                    {
                        Entity.POAccType = value;
                        AddConditionalIsDirty();
                        OnPOAccTypeChanged();
                    }
                    RaisePropertyChanged(() => POAccType);
                }
            }
        }

        public bool GRNICreated
        {
            get
            {
                return Entity == null ? default : Entity.GRNICreated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GRNICreated, value))
                    {
                        Entity.GRNICreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GRNICreated);
                }
            }
        }

        /// <summary>
        /// Compared with Equals, so the dirty mark depends on how AuxiliaryDetail defines equality.
        /// The constructor and ResetAuxes assign a fresh instance through this setter.
        /// </summary>
        public AuxiliaryDetail AuxiliaryDetail
        {
            get { return Entity == null ? default : Entity.AuxiliaryDetail; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxiliaryDetail, value))
                    {
                        Entity.AuxiliaryDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxiliaryDetail);
                }
            }
        }

        public string OrderPriorityId
        {
            get
            {
                return Entity == null ? default : Entity.OrderPriorityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderPriorityId, value))
                    {
                        Entity.OrderPriorityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriorityId);
                }
            }
        }

        /// <summary>
        /// The line's own detail id. It keys the aux fetch in GetAuxiliaryListByIedId, the
        /// recovery-row fetch in SetRechargeDetails, and the dialog's SelectedDetailLineId
        /// parameter.
        /// </summary>
        public string IedId
        {
            get
            {
                return Entity == null ? default : Entity.IedId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IedId, value))
                    {
                        Entity.IedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IedId);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity == null ? default : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// The validation and amount rules do not read this property. They use the _orderTypeId
        /// value given to the constructor.
        /// </summary>
        public string OrderTypeId
        {
            get
            {
                return Entity == null ? default : Entity.OrderTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderTypeId, value))
                    {
                        Entity.OrderTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTypeId);
                }
            }
        }

        /// <summary>
        /// Used only by UpdateFullyInvoiced. A null value makes the comparison false, so only a
        /// zero discounted price would then count as fully invoiced.
        /// </summary>
        public decimal? TotalAlreadyInvoicedAmount
        {
            get
            {
                return Entity == null ? default : Entity.TotalAlreadyInvoicedAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAlreadyInvoicedAmount, value))
                    {
                        Entity.TotalAlreadyInvoicedAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAlreadyInvoicedAmount);
                }
            }
        }

        public decimal OldestReceiptAmt
        {
            get
            {
                return Entity == null ? default : Entity.OldestReceiptAmt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldestReceiptAmt, value))
                    {
                        Entity.OldestReceiptAmt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldestReceiptAmt);
                }
            }
        }

        public DateTime? ReceivedDate
        {
            get
            {
                return Entity == null ? default : Entity.ReceivedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        public string VoucherNumber
        {
            get
            {
                return Entity == null ? default : Entity.VoucherNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }

        public string ReceiptId
        {
            get
            {
                return Entity == null ? default : Entity.ReceiptId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceiptId, value))
                    {
                        Entity.ReceiptId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceiptId);
                }
            }
        }

        public string RovId
        {
            get
            {
                return Entity == null ? default : Entity.RovId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RovId, value))
                    {
                        Entity.RovId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RovId);
                }
            }
        }

        /// <summary>
        /// Setting this does not raise CanAddRecovery or NotValidForRR. Callers outside the
        /// recharge logic use RaiseCanAddRecoveryProperty to refresh them.
        /// </summary>
        public bool IsRecharge
        {
            get
            {
                return Entity == null ? default : Entity.IsRecharge;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRecharge, value))
                    {
                        Entity.IsRecharge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRecharge);
                }
            }
        }

        /// <summary>
        /// When SetRechargeDetails switches a line to recharge, it sets this to false and marks or
        /// drops the line's recovery rows.
        /// </summary>
        public bool IsRecovery
        {
            get
            {
                return Entity == null ? default : Entity.IsRecovery;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRecovery, value))
                    {
                        Entity.IsRecovery = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRecovery);
                }
            }
        }

        /// <summary>
        /// On delivery lines this holds "V", "C" or "E", as assigned by
        /// AssignRechargeOrRecoveryToDeliveyrLine. ViewRechargeRecover matches it against each
        /// company type's metadata code.
        /// </summary>
        public string RechargeType
        {
            get
            {
                return Entity == null ? default : Entity.RechargeType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RechargeType, value))
                    {
                        Entity.RechargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeType);
                }
            }
        }

        /// <summary>
        /// NotValidForRR reports a recharge line whose value here is blank, so filling it clears
        /// that rule.
        /// </summary>
        public string RechargeCodeId
        {
            get
            {
                return Entity == null ? default : Entity.RechargeCodeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RechargeCodeId, value))
                    {
                        Entity.RechargeCodeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeCodeId);
                }
            }
        }

        public string RechargeShortCode
        {
            get
            {
                return Entity == null ? default : Entity.RechargeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RechargeShortCode, value))
                    {
                        Entity.RechargeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeShortCode);
                }
            }
        }

        /// <summary>
        /// Copied into RechargeCompanyName when ViewRechargeRecover shows a recharge line.
        /// </summary>
        public string RechargeCodeDescription
        {
            get
            {
                return Entity == null ? default : Entity.RechargeCodeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RechargeCodeDescription, value))
                    {
                        Entity.RechargeCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RechargeCodeDescription);
                }
            }
        }

        #endregion Basic Properties

        /// <summary>
        /// Rounds before comparing, so a value that only differs after the second decimal place is
        /// not treated as a change.
        /// </summary>
        private void OnTotalAmountInovicedChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        #region GUI Properties
        /// <summary>
        /// Raised by RaiseIsSelectedChanged with the boxed selection value as sender and empty
        /// event args. UpdateIsSelectedInternally does not raise it.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// Recovery can only be added to a goods or delivery line that has neither recharge nor
        /// recovery yet.
        /// </summary>
        public bool CanAddRecovery
        {
            // CanAddRecovery is a computed property, so its change notice is raised by hand in the
            // constructor, in RaiseCanAddRecoveryProperty and after recharge detection.
            get { return !IsRecharge && !IsRecovery && (IsGoodsLine || IsDeliveryLine); }
        }

        /// <summary>
        /// A recharge line that is selected, or is a delivery line, still needs a recharge company.
        /// </summary>
        public bool NotValidForRR
        {
            // Deselecting a line re-raises this property. A delivery line can still fail the rule
            // while it is unselected.
            get { return IsRecharge && (IsSelected || IsDeliveryLine) && string.IsNullOrWhiteSpace(RechargeCodeId); }
        }

        /// <summary>
        /// Rounded to 2 decimal places. A missing price or discount is treated as 0, so a price of
        /// 20 with no discount gives 20.00.
        /// </summary>
        public decimal DiscountedUnitPrice
        {
            // Example: a price of 20 with a 12.5 discount gives 20 * 87.5 / 100 = 17.50.
            get { return Math.Round(ReceivedUnitPrice.GetValueOrDefault() * (100 - Discount.GetValueOrDefault()) / 100, 2); }
        }

        #endregion GUI Properties

        /// <summary>
        /// Created on first access and then reused. It runs ShowAuxDetails, which loads auxes by
        /// InvoiceDetailId without filling the lookups.
        /// </summary>
        public RelayCommand ShowAuxDetailCommand
        {
            get
            {
                return _showAuxDetailCommand ??
                        (_showAuxDetailCommand = new RelayCommand(ShowAuxDetails));
            }
        }
        /// <summary>
        /// Runs ShowAuxDetailsByIedId. That loads auxes by IedId at most once and fills the aux
        /// lookups from them.
        /// </summary>
        public RelayCommand ShowAuxDetailByIedIdCommand
        {
            get
            {
                return _showAuxDetailByIedIdCommand ??
                        (_showAuxDetailByIedIdCommand = new RelayCommand(ShowAuxDetailsByIedId));
            }
        }
        /// <summary>
        /// Runs ShowOrderLineAux. It reloads the order line's auxes each time it runs and fills the
        /// lookups from them.
        /// </summary>
        public RelayCommand ShowOrderLineAuxCommand
        {
            get
            {
                return _showOrderLineAuxCommand ??
                        (_showOrderLineAuxCommand = new RelayCommand(ShowOrderLineAux));
            }
        }

        /// <summary>
        /// Takes the parent invoice view model as its parameter, because ViewRechargeRecover needs
        /// that model's accounting company and invoice currency.
        /// </summary>
        public RelayCommand<EntityInvoiceOrderDetailsViewModel> ViewRechargeRecoverCommand
        {
            get
            {
                return _viewRechargeRecoverCommand ??
                        (_viewRechargeRecoverCommand = new RelayCommand<EntityInvoiceOrderDetailsViewModel>(ViewRechargeRecover));
            }
        }
        #region Constructors

        /// <summary>
        /// Passes true as isStartMarkingDirty, so the line starts marking changes dirty right away.
        /// </summary>
        public EntityPOInvoiceOrderLineDetailViewModel(EntityPOInvoiceOrderLineDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Forwards the entity, the context and the dirty-marking flag to the base wrapper. The
        /// other constructors go through this one.
        /// </summary>
        public EntityPOInvoiceOrderLineDetailViewModel(EntityPOInvoiceOrderLineDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// The company types listed here are what ViewRechargeRecover uses to match a recharge
        /// type.
        /// </summary>
        public EntityPOInvoiceOrderLineDetailViewModel(INavigationContext context, EntityPOInvoiceOrderLineDetail entity, bool isUpdateAuxiliaryCount)
            : this(entity, context)
        {
            CompanyTypeList = new List<CompanyTypeEnum>
                {
                    CompanyTypeEnum.Victualler,
                    CompanyTypeEnum.Client,
                    CompanyTypeEnum.Supplier
                };
            // Uses the plain counter, which adds to whatever _auxiliaryCount already holds. Here
            // that is zero, because the instance is new.
            if (isUpdateAuxiliaryCount)
            {
                UpdateAuxiliaryCount();
            }
        }

        /// <summary>
        /// _isEditComp is assigned last, so anything above that reads it still sees false.
        /// </summary>
        public EntityPOInvoiceOrderLineDetailViewModel(INavigationContext context, EntityPOInvoiceOrderLineDetail entity, bool isUpdateAuxiliaryCount, bool addValidations, string orderTypeId = null, bool isCompEdit = false)
            : this(entity, context, false)
        {
            // Stored before any rule is added, because the rules read this field when they are
            // evaluated.
            _orderTypeId = orderTypeId;
            if (addValidations)
            {
                // Rules are added only on request. RaiseIsSelectedChanged adds them again whenever
                // the line becomes selected.
                AddValidation();
            }
            if (isUpdateAuxiliaryCount)
            {
                // The count is taken before an empty AuxiliaryDetail is created, so a line without
                // details starts at zero.
                UpdateAuxiliaryCountByShortCode();
                // Creating an empty AuxiliaryDetail lets AuxValueChanged write into it later
                // without a null check.
                if (AuxiliaryDetail == null)
                {
                    AuxiliaryDetail = new AuxiliaryDetail();
                }
            }

            // The recharge, recovery and line-type values came from the entity, so bindings need
            // one refresh of the computed flag.
            RaisePropertyChanged(() => CanAddRecovery);
            _isEditComp = isCompEdit;
        }

        /// <summary>
        /// Lets callers refresh CanAddRecovery after changing IsRecharge, IsRecovery or POAccType,
        /// because those setters do not raise it.
        /// </summary>
        public void RaiseCanAddRecoveryProperty()
        {
            RaisePropertyChanged(() => CanAddRecovery);
        }
        #endregion Constructors

        /// <summary>
        /// A supplied list that is non-empty is used as is. Otherwise the list is fetched for the
        /// accounting company. If the fetch is cancelled or returns nothing, the list is blanked.
        /// </summary>
        public async Task SetTaxCodeList(List<Lookup> taxCodeParam, bool setSelectedItem = false)
        {
            // Set before the list exists. Any account chosen later through the tax path then skips
            // the check in AccountCode_SelectionChanged.
            IsForTax = true;
            if (taxCodeParam != null && taxCodeParam.Any())
            {
                TaxCodeList = new SpecialisedObservableCollection<Lookup>(taxCodeParam);
            }
            else
            {
                List<Lookup> response = null;
                try
                {
                    // Uses the token that is already current rather than a new one, so a request
                    // cancelled elsewhere ends here too. The company id is taken from
                    // AccountingCompanyId, so that must be set first.
                    response = await VMService.DataService.PurchasingDataserviceAPI.GetTaxCodesByCoyId(new GetTaxCodesByCoyIdRequest { CoyId = _accountingCompanyId }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //Ignored
                }

                if (response != null && response.Any())
                {
                    TaxCodeList = new SpecialisedObservableCollection<Lookup>(response);
                }
                else
                {
                    // A new empty collection instead of null keeps bindings valid and lets the
                    // handler still be attached below.
                    TaxCodeList = new SpecialisedObservableCollection<Lookup>();  //Empty collection to blank the list
                }
            }
            if (TaxCodeList != null)
            {
                // The handler is attached before the preselection, so restoring the current
                // account also runs the account-change logic.
                TaxCodeList.OnSelectedItemChanged = TaxCodeListSelectedItemChanged;
                if (setSelectedItem)
                {
                    // FirstOrDefault returns null when AccountCode matches no tax code. That
                    // routes into the null branch of TaxCodeListSelectedItemChanged and clears the
                    // account.
                    TaxCodeList.SelectedItem = TaxCodeList.Where(y => y.Identifier == AccountCode).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// A tax code whose ShortCode is empty is accepted regardless of currency. A mismatch shows
        /// an alert and clears the selection, which calls this method again with null and clears
        /// the account.
        /// </summary>
        private void TaxCodeListSelectedItemChanged(Lookup item)
        {
            if (item != null)
            {
                if (item.ShortCode != Currency && !string.IsNullOrEmpty(item.ShortCode))
                {
                    // The label reads Tax only for tax lines; every other line type is called
                    // Delivery. The alert names the rejected code by its Identifier.
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Selected {0} account is invalid due to invoice currency and account currency mismatch: {1}.", POAccType == InvoicePOAccountType.Tax.GetKeyValue() ? "Tax" : "Delivery", item.Identifier));
                    TaxCodeList.SelectedItem = null;
                }
                else
                {
                    // The tax code is wrapped as an account response with only AccountId and
                    // description set. IsForTax is true on this path, so the currency fields of
                    // that wrapper are never tested. The task is not awaited.
                    var task = AccountCode_SelectionChanged(new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse() { AccountId = item.Identifier, ChartDescription = item.Description }, NavigationContext));
                }
            }
            else
            {
                // Clearing the tax selection clears the account, flags and auxes through the same
                // path as clearing the account lookup.
                var task = AccountCode_SelectionChanged(null);
            }
        }

        /// <summary>
        /// Backing field for ShowAuxDetailCommand, created lazily by its getter.
        /// </summary>
        private RelayCommand _showAuxDetailCommand;
        /// <summary>
        /// Fetches only once per instance. Once AuxiliaryList is set, later calls do nothing. The
        /// previous request is cancelled first, so only the latest fetch completes.
        /// </summary>
        public async Task GetAuxiliaryListByIedId()
        {
            if (!string.IsNullOrWhiteSpace(IedId) && AuxiliaryList == null)
            {
                // Releasing and recreating the shared token means any earlier request on that
                // token ends, and the aux fetch uses the new one.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // AddIsBusy and RemoveIsBusy are paired by the finally block, so the busy state is
                // always removed, even on cancellation.
                AddIsBusy();
                try
                {
                    AuxiliaryList = await VMService.DataService.PurchasingDataserviceAPI.GetEntityAuxiliaryDetailByIedId(new GetEntityAuxiliaryDetailByIedIdRequest() { IedId = IedId }, token);
                }
                catch (OperationCanceledException)
                {
                    //Ignored
                }
                finally
                {
                    RemoveIsBusy();
                }
                // After a cancelled fetch, AuxiliaryList stays null. That skips the loop and lets
                // a later call try again.
                if (AuxiliaryList != null && AuxiliaryList.Any())
                {
                    foreach (Lookup item in AuxiliaryList)
                    {
                        // Each item is matched to its lookup by the description of the Auxiliary
                        // value. Setting a lookup's selection goes through AuxValueChanged, which
                        // also fills AuxiliaryDetail.
                        if (item.LookupCode == Auxiliary.EntityVessel.GetDescription())
                        {
                            // The lookups are used without a null check, so
                            // InitializeAllAuxCodeLookUp must have run before this.
                            EntityVesselLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.EntityVessel);
                        }
                        if (item.LookupCode == Auxiliary.ExpenseCode.GetDescription())
                        {
                            ExpenseAuxLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.ExpenseCode);
                        }
                        if (item.LookupCode == Auxiliary.Auxiliary7.GetDescription())
                        {
                            Aux7Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Auxiliary7);
                        }
                        if (item.LookupCode == Auxiliary.Auxiliary8.GetDescription())
                        {
                            Aux8Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Auxiliary8);
                        }
                        if (item.LookupCode == Auxiliary.Auxiliary9.GetDescription())
                        {
                            Aux9Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Auxiliary9);
                        }
                        if (item.LookupCode == Auxiliary.GroupCode.GetDescription())
                        {
                            GroupLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.GroupCode);
                        }
                        if (item.LookupCode == Auxiliary.Department.GetDescription())
                        {
                            DepartmentLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Department);
                        }
                        if (item.LookupCode == Auxiliary.Employee.GetDescription())
                        {
                            EmployeeLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Employee);
                        }
                        if (item.LookupCode == Auxiliary.Project.GetDescription())
                        {
                            ProjectLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Project);
                        }
                        if (item.LookupCode == Auxiliary.HFM_C1.GetDescription())
                        {
                            HfmC1Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.HFM_C1);
                        }
                        if (item.LookupCode == Auxiliary.HFM_C3.GetDescription())
                        {
                            HfmC3Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.HFM_C3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the aux list only once, and only when the line has an InvoiceDetailId.
        /// </summary>
        private async Task GetAuxiliaryList()
        {
            if (!string.IsNullOrWhiteSpace(InvoiceDetailId) && AuxiliaryList == null)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // Only loads the list; unlike the IedId and order-line paths, it does not fill
                    // any lookup or AuxiliaryDetail.
                    AuxiliaryList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuxDetailByIndId(InvoiceDetailId, token);
                }
                catch (OperationCanceledException)
                {
                    //Ignored
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Adds to the existing count without resetting it first, so it is only meant to run once,
        /// from the constructor.
        /// </summary>
        private void UpdateAuxiliaryCount()
        {
            // Counts only aux values that are filled, and ignores the account flags. For example,
            // a detail with only DepartmentId and ProjectId set gives 2.
            if (AuxiliaryDetail != null)
            {
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.DepartmentId))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.EmployeeId))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.ProjectId))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.GroupId))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.EntityVesselId))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.ExpenseId))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux7Id))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux8Id))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux9Id))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc1Id))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc3Id))
                {
                    _auxiliaryCount += 1;
                }
                // Raised only when AuxiliaryDetail exists. With no detail, the count stays as it
                // was and no change is announced.
                RaisePropertyChanged(() => AuxiliaryCount);
            }
        }

        /// <summary>
        /// Counts each aux that has a value or that the account's flags mark as required. Unlike
        /// UpdateAuxiliaryCount it starts from zero, so it can be called again safely. A flag that
        /// is null counts as not required.
        /// </summary>
        private void UpdateAuxiliaryCountByShortCode()
        {
            // Reset before the null check, so with no AuxiliaryDetail the field becomes 0 without
            // a change notice.
            _auxiliaryCount = 0;
            if (AuxiliaryDetail != null)
            {
                // Each aux counts once even when its short code, its id and its flag are all set.
                // For example, Department flagged as required but empty, plus an Employee id,
                // gives 2.
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.DepartmentShortCode) || !string.IsNullOrWhiteSpace(AuxiliaryDetail.DepartmentId) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Department.HasValue ? ApplicableAuxFlags.Department.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.EmployeeShortCode) || !string.IsNullOrWhiteSpace(AuxiliaryDetail.EmployeeId) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Employee.HasValue ? ApplicableAuxFlags.Employee.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.ProjectShortCode) || !string.IsNullOrWhiteSpace(AuxiliaryDetail.ProjectId) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Project.HasValue ? ApplicableAuxFlags.Project.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.GroupShortCode) || !string.IsNullOrWhiteSpace(AuxiliaryDetail.GroupId) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Group.HasValue ? ApplicableAuxFlags.Group.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.EntityVesselShortCode) || !string.IsNullOrWhiteSpace(AuxiliaryDetail.EntityVesselId) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Vessel.HasValue ? ApplicableAuxFlags.Vessel.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.ExpenseShortCode) || !string.IsNullOrWhiteSpace(AuxiliaryDetail.ExpenseId) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Expense.HasValue ? ApplicableAuxFlags.Expense.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux7ShortCode) || !string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux7Id) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Aux7.HasValue ? ApplicableAuxFlags.Aux7.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux8ShortCode) || !string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux8Id) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Aux8.HasValue ? ApplicableAuxFlags.Aux8.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux9ShortCode) || !string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux9Id) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Aux9.HasValue ? ApplicableAuxFlags.Aux9.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                // HFM C1 and C3 are only checked by short code here, matching AuxValueChanged,
                // which writes only Hfmc1ShortCode and Hfmc3ShortCode for these two.
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc1ShortCode) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Hfmc1.HasValue ? ApplicableAuxFlags.Hfmc1.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                if (!string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc3ShortCode) || (ApplicableAuxFlags != null && ApplicableAuxFlags.Hfmc3.HasValue ? ApplicableAuxFlags.Hfmc3.Value : false))
                {
                    _auxiliaryCount += 1;
                }
                RaisePropertyChanged(() => AuxiliaryCount);
            }
        }

        /// <summary>
        /// The validation rules depend on _orderTypeId, IsFullyInvoiced and POAccType as they stand
        /// when each rule is evaluated. Quote orders are checked on amount instead of quantity.
        /// </summary>
        private void AddValidation()
        {
            // Service orders and popup instances are exempt from the missing-recharge-company
            // check.
            AddPropertyValidation(() => NotValidForRR, () => NotValidForRR && !IsFromPopup && _orderTypeId != EntityPurchaseOrderType.ServiceOrder.GetKeyValue() ? "Recharge company is missing." : string.Empty);
            // Applies to every line type, and is lifted once IsFullyInvoiced is true.
            AddPropertyValidation(() => InvoiceText, () => string.IsNullOrWhiteSpace(InvoiceText) && !IsFullyInvoiced ? "Invoice Text is missing." : null);
            // Goods lines on non-quote orders need a quantity above zero that also fits into what
            // is still uninvoiced. For example, 10 received with 4 already invoiced allows at most
            // 6.
            AddPropertyValidation(() => QuantityInvoiced, () => _orderTypeId != EntityPurchaseOrderType.Quote.GetKeyValue() && !IsFullyInvoiced && POAccType == InvoicePOAccountType.Goods.GetKeyValue() && (QuantityInvoiced == null || QuantityInvoiced <= 0) ? "Quantity must be greater than zero." :
                                                                        _orderTypeId != EntityPurchaseOrderType.Quote.GetKeyValue() && !IsFullyInvoiced && POAccType == InvoicePOAccountType.Goods.GetKeyValue() && QuantityReceived - QuantityAlreadyInvoiced < QuantityInvoiced ? "Quantity invoiced must be less than or equal to quantity received." : null);
            // Quote orders and non-goods lines are matched on amount, so the total has to be
            // positive.
            AddPropertyValidation(() => TotalAmountInoviced,
                                    () => (_orderTypeId == EntityPurchaseOrderType.Quote.GetKeyValue() || !IsGoodsLine) && (TotalAmountInoviced == null || TotalAmountInoviced <= 0) ? "Total amount must be greater than zero." : null);
        }

        /// <summary>
        /// Rounded to 2 decimal places. For example, a price of 12.50, quantity 3 and a 10%
        /// discount give 12.50 * 3 * 90 / 100 = 33.75. Quote orders are priced by amount, so they
        /// are skipped, as is a null quantity.
        /// </summary>
        public void CalculateInvoiceAmount()
        {
            // Also skipped when QuantityInvoiced is null, so the earlier amounts stay. A missing
            // price or discount counts as 0.
            if (_orderTypeId != EntityPurchaseOrderType.Quote.GetKeyValue() && QuantityInvoiced != null)
            {
                InvoiceAmount = Math.Round(ReceivedUnitPrice.GetValueOrDefault() * QuantityInvoiced.Value * (100 - Discount.GetValueOrDefault()) / 100, 2);
                // Copying the value keeps the total invoiced equal to the computed line amount.
                // The total is rounded again by its own setter.
                TotalAmountInoviced = InvoiceAmount;
            }
        }

        /// <summary>
        /// Pre-fills a goods line on a non-quote order that is not fully invoiced. When matching,
        /// it takes the whole remaining received quantity; when not, it sets zero. The selection
        /// then follows the matchItems flag.
        /// </summary>
        public void FillAmountAndQuantity(bool matchItems)
        {
            if (POAccType == InvoicePOAccountType.Goods.GetKeyValue() && _orderTypeId != EntityPurchaseOrderType.Quote.GetKeyValue() && !IsFullyInvoiced)
            {
                // The outer condition already excludes quote orders, so the else branch below
                // never runs.
                if (_orderTypeId != EntityPurchaseOrderType.Quote.GetKeyValue())
                {
                    // Example: 10 received and 4 already invoiced gives 6 when matching, and 0
                    // when not.
                    QuantityInvoiced = matchItems ? QuantityReceived - QuantityAlreadyInvoiced : 0;
                }
                else
                {
                    QuantityInvoiced = matchItems ? OrderedQuantity - QuantityAlreadyInvoiced : 0;
                    TotalAmountInoviced = matchItems ? InvoiceAmount : default(decimal);
                }
                // Set after the quantity, so whatever IsSelected triggers sees the pre-filled
                // value.
                IsSelected = matchItems;
            }
        }

        /// <summary>
        /// Adds the rules for tax and delivery lines. A required flag that is null counts as not
        /// required, because each rule tests == true or HasValue. The per-aux rules check the
        /// view-model id copies, and the AuxiliaryCount rule checks the same auxes in
        /// AuxiliaryDetail.
        /// </summary>
        public void AddValidationForTaxOrDelivery()
        {
            // AccountCode is cleared when an account selection is cleared or rejected, so this
            // rule then shows again.
            AddPropertyValidation(() => AccountCode, () => string.IsNullOrWhiteSpace(AccountCode) ? "Account code is missing." : null);
            AddPropertyValidation(() => EntityVesselId, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Vessel == true && string.IsNullOrWhiteSpace(EntityVesselId)) ? "Vessel aux is missing." : null);
            AddPropertyValidation(() => ExpenseId, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Expense == true && string.IsNullOrWhiteSpace(ExpenseId)) ? "Expense aux is missing." : null);
            AddPropertyValidation(() => Aux7Id, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Aux7 == true && string.IsNullOrWhiteSpace(Aux7Id)) ? "Aux 7 is missing." : null);
            AddPropertyValidation(() => Aux8Id, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Aux8 == true && string.IsNullOrWhiteSpace(Aux8Id)) ? "Aux 8 is missing." : null);
            AddPropertyValidation(() => GroupId, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Group == true && string.IsNullOrWhiteSpace(GroupId)) ? "Group aux is missing." : null);
            AddPropertyValidation(() => DepartmentId, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Department == true && string.IsNullOrWhiteSpace(DepartmentId)) ? "Department Aux is missing." : null);
            AddPropertyValidation(() => ProjectAuxId, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Project == true && string.IsNullOrWhiteSpace(ProjectAuxId)) ? "Project aux is missing." : null);
            AddPropertyValidation(() => EmployeeId, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Employee == true && string.IsNullOrWhiteSpace(EmployeeId)) ? "Employee aux is missing." : null);
            AddPropertyValidation(() => Aux9Id, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Aux9 == true && string.IsNullOrWhiteSpace(Aux9Id)) ? "Aux 9 is missing." : null);
            AddPropertyValidation(() => HfmC1, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Hfmc1.HasValue && ApplicableAuxFlags.Hfmc1.Value && string.IsNullOrWhiteSpace(HfmC1)) ? "HFM C1 is missing." : null);
            AddPropertyValidation(() => HfmC3, () => (ApplicableAuxFlags != null && ApplicableAuxFlags.Hfmc3.HasValue && ApplicableAuxFlags.Hfmc3.Value && string.IsNullOrWhiteSpace(HfmC3)) ? "HFM C3 is missing." : null);

            // Attached to AuxiliaryCount so that one combined message appears next to the aux
            // count. It is re-evaluated as the count changes.
            AddPropertyValidation(() => AuxiliaryCount, () => !ValidateAuxCodes() ? "AUX code is missing." : null);
        }

        /// <summary>
        /// Sets the selection without raising IsSelectedChanged, so the amounts are not cleared and
        /// validation is not reset.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            // Writes the backing field directly, so no event, validation reset or amount zeroing
            // happens.
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Raising the event before resetting lets listeners see the new state first. Deselecting
        /// zeroes the quantity and amount, so an unselected line adds nothing to the invoice.
        /// Validation is only active while the line is selected.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            // Listeners run before the validation reset below. A listener that reads the line's
            // errors during the event sees the old rules.
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(_isSelected, EventArgs.Empty);
            }
            // Every rule is cleared, including the tax or delivery rules, and only the
            // AddValidation set is restored for a selected line.
            ResetValidation();
            if (IsSelected)
            {
                AddValidation();
            }
            else
            {
                TotalAmountInoviced = default(decimal);
                QuantityInvoiced = 0;
            }
            // NotValidForRR depends on IsSelected, so its binding is refreshed after each change
            // of selection.
            RaisePropertyChanged(() => NotValidForRR);
        }

        /// <summary>
        /// Only applies to goods lines on quote orders. These count as fully invoiced once the
        /// amount already invoiced reaches the discounted unit price, or when that price is zero.
        /// For example, a price of 100 with a 5% discount gives 95.00.
        /// </summary>
        private void UpdateFullyInvoiced()
        {
            if (_orderTypeId == EntityPurchaseOrderType.Quote.GetKeyValue())
            {
                if (POAccType == InvoicePOAccountType.Goods.GetKeyValue())
                {
                    decimal amount = Math.Round(ReceivedUnitPrice.GetValueOrDefault() * (100 - Discount.GetValueOrDefault()) / 100, 2);
                    // Example: a price of 100 with a 5 discount gives 95.00. An already invoiced
                    // amount of 95.00 marks the line fully invoiced, while 50 does not.
                    IsFullyInvoiced = amount == 0 || TotalAlreadyInvoicedAmount >= amount;
                }
            }
        }

        /// <summary>
        /// The filter limits the lookup to active posting accounts that are not paying accounts, in
        /// the given chart and base currency. Preselecting an existing code shows the line's
        /// current account without going through the currency check.
        /// </summary>
        public void InitialiseAccountLookup(string chhId)
        {
            // The lookup's callback awaits AccountCode_SelectionChanged, so every selection made
            // in the lookup goes through the currency check and the flag, aux and recharge steps.
            AccountCodeLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, async x =>
            {
                await AccountCode_SelectionChanged(x);
            }, "EntityAccountCode");
            // BaseCurrency is copied into the filter here, so it must be set before this call. A
            // later change to BaseCurrency does not update the filter.
            AccountCodeLookup.Filter = new ChartAccountDetailRequest { ChdPosting = AccountType.PostingAccount.GetKeyValue(), IsPayingAccount = false, FetchOnlyActiveAccounts = true, ChartHeaderId = chhId, BaseCurrencyId = BaseCurrency };

            if (!string.IsNullOrWhiteSpace(AccountCode))
            {
                AccountCodeLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    AccountId = AccountCode,
                    ChartDescription = AccountDescription
                },
            NavigationContext);
            }
        }


        /// <summary>
        /// Rejects an account whose currency rule clashes with the invoice: it passes when the
        /// account uses its own default currency, and otherwise its currency must equal the invoice
        /// currency, with invoice-currency accounts also needing the invoice currency to equal the
        /// base currency. Tax lines skip this check because the tax-code list does its own currency
        /// check.
        /// </summary>
        private async Task AccountCode_SelectionChanged(ChartAccountDetailResponseViewModel selectedAccount)
        {
            // Clearing the lookup selection after the alert makes the lookup call back into this
            // method with null, which resets the account and its auxes.
            if (!IsForTax && selectedAccount != null && selectedAccount.ChartCurrencyType != ChartDetailCurrencyType.AccountDefaultCurrency && ((selectedAccount.ChartCurrencyType == ChartDetailCurrencyType.InvoiceCurrency && !string.Equals(Currency, BaseCurrency)) || !string.Equals(selectedAccount.ChartCurrencyId, Currency)))
            {
                // Example: for a USD invoice, an account fixed to GBP fails the ChartCurrencyId
                // test and lands here. An invoice-currency account fails when the invoice currency
                // differs from the base currency. The label is always Delivery, because tax lines
                // never reach this branch.
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Selected {0} account is invalid due to invoice currency and account currency mismatch: {1}.", "Delivery", selectedAccount.AccountId));
                // Returns right after clearing, so the rejected account is never stored and the
                // earlier state is reset by the null callback.
                AccountCodeLookup.SelectedItem = null;
                return;
            }


            // Existing aux selections belong to the previous account, so they are cleared before
            // the new account's required auxes are fetched.
            CancellationToken token = GetCurrentCancellationToken();
            // Clearing each lookup reports null through AuxValueChanged. Replacing AuxiliaryDetail
            // then drops any aux values written outside the lookups.
            ResetAuxes();

            if (selectedAccount != null)
            {
                // The flags must be loaded before AccountCode is set, so that the aux count and
                // the aux validations run against the new account's rules.
                await SetApplicableAuxFlagsAsync(token, selectedAccount.AccountId);
                AccountCode = selectedAccount.AccountId;
                AccountDescription = selectedAccount.ChartDescription;

                // When an existing line is being edited, the user's invoice text is kept;
                // otherwise it follows the chosen account's description.
                if (!_isEditComp)
                {
                    InvoiceText = selectedAccount.ChartDescription;
                }
            }
            else
            {
                // Without an account there are no required auxes, so the recount below counts only
                // the aux values still present in AuxiliaryDetail.
                ApplicableAuxFlags = null;
                AccountCode = null;
                AccountDescription = null;
                UpdateAuxiliaryCountByShortCode();
                if (!_isEditComp)
                    InvoiceText = null;
            }
            // The chart header is loaded once and then cached. Recharge detection needs it, so
            // this call must come before the recharge assignment.
            await GetChartHeaderDetailsAsync(token);
            // Runs for both a new and a cleared account. A delivery line that loses its recharge
            // account has its recharge fields cleared.
            await AssignRechargeOrRecoveryToDeliveyrLine();
        }

        /// <summary>
        /// A cancelled request keeps the previous flags, but the count is still recalculated
        /// against them.
        /// </summary>
        public async Task SetApplicableAuxFlagsAsync(CancellationToken token, string accId)
        {
            // Built from the given account id and AccountingCompanyId. ShowOrderLineAux passes the
            // current AccountCode, which can be null.
            AuxiliarySearchRequest request = new AuxiliarySearchRequest
            {
                AccountId = accId,
                AccountingCompanyId = _accountingCompanyId
            };
            AddIsBusy();
            try
            {
                // Replaced only when the call completes. On cancellation the earlier flags stay in
                // place.
                ApplicableAuxFlags = await VMService.DataService.AccountsServiceCoreAPI
                                                                    .GetAuxiliaryByAccountCode(request, token);
            }
            catch (OperationCanceledException)
            {
                //Ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // Recounts against the flags now in place, so newly required auxes raise
            // AuxiliaryCount even before any value is chosen.
            UpdateAuxiliaryCountByShortCode();
        }

        /// <summary>
        /// All lookups share AuxValueChanged and are told apart by their Auxiliary type. They
        /// capture AccountingCompanyId at creation, so the company id must be set before this runs.
        /// </summary>
        public void InitializeAllAuxCodeLookUp()
        {
            EntityVesselLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.EntityVessel, AccountingCompanyId, AuxValueChanged, false);
            ExpenseAuxLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.ExpenseCode, AccountingCompanyId, AuxValueChanged, false);
            Aux7Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Auxiliary7, AccountingCompanyId, AuxValueChanged, false);
            Aux8Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Auxiliary8, AccountingCompanyId, AuxValueChanged, false);
            GroupLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.GroupCode, AccountingCompanyId, AuxValueChanged, false);
            DepartmentLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Department, AccountingCompanyId, AuxValueChanged, false);
            ProjectLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Project, AccountingCompanyId, AuxValueChanged, false);
            EmployeeLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Employee, AccountingCompanyId, AuxValueChanged, false);
            Aux9Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Auxiliary9, AccountingCompanyId, AuxValueChanged, false);
            HfmC1Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.HFM_C1, AccountingCompanyId, AuxValueChanged, false);
            HfmC3Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.HFM_C3, AccountingCompanyId, AuxValueChanged, false);
        }

        /// <summary>
        /// Keeps the view-model aux id and the matching AuxiliaryDetail field in step, then
        /// recounts and re-runs recharge detection, because a changed aux can change the result for
        /// a delivery line. AuxiliaryDetail must not be null when this runs.
        /// </summary>
        private void AuxValueChanged(Auxiliary auxType, AuxiliaryListLookupWrapper param)
        {
            // Clearing a lookup passes null, and in that case the aux is stored as null.
            var shortCode = param is null || param.Entity is null ? null : param.Entity.ShortCode;
            // Taken from the same wrapper as the short code, so the two always describe the same
            // selection.
            AuxEntity = param != null ? param.Entity : null;

            switch (auxType)
            {
                case Auxiliary.EntityVessel:
                    // Each case writes the short code twice: once to the validated view-model id,
                    // and once to AuxiliaryDetail, which ValidateAuxCodes and the counter read.
                    EntityVesselId = shortCode;
                    AuxiliaryDetail.EntityVesselId = shortCode;
                    break;

                case Auxiliary.Department:
                    DepartmentId = shortCode;
                    AuxiliaryDetail.DepartmentId = shortCode;
                    break;

                case Auxiliary.Employee:
                    EmployeeId = shortCode;
                    AuxiliaryDetail.EmployeeId = shortCode;
                    break;

                case Auxiliary.Project:
                    ProjectAuxId = shortCode;
                    AuxiliaryDetail.ProjectId = shortCode;
                    break;

                case Auxiliary.GroupCode:
                    GroupId = shortCode;
                    AuxiliaryDetail.GroupId = shortCode;
                    break;

                case Auxiliary.ExpenseCode:
                    ExpenseId = shortCode;
                    AuxiliaryDetail.ExpenseId = shortCode;
                    break;

                case Auxiliary.Auxiliary7:
                    Aux7Id = shortCode;
                    AuxiliaryDetail.Aux7Id = shortCode;
                    break;

                case Auxiliary.Auxiliary8:
                    Aux8Id = shortCode;
                    AuxiliaryDetail.Aux8Id = shortCode;
                    break;

                case Auxiliary.Auxiliary9:
                    Aux9Id = shortCode;
                    AuxiliaryDetail.Aux9Id = shortCode;
                    break;

                case Auxiliary.HFM_C1:
                    // For HFM C1 and C3 the short-code field is written, not an id field, which is
                    // why the counter and ValidateAuxCodes read Hfmc1ShortCode and Hfmc3ShortCode.
                    HfmC1 = shortCode;
                    AuxiliaryDetail.Hfmc1ShortCode = shortCode;
                    break;

                case Auxiliary.HFM_C3:
                    HfmC3 = shortCode;
                    AuxiliaryDetail.Hfmc3ShortCode = shortCode;
                    break;
            }
            // Recounts after every single aux change. Filling the lookups from a list therefore
            // recounts once per matched item.
            UpdateAuxiliaryCountByShortCode();
            // Not awaited, because this callback is synchronous; any exception in the task goes
            // unobserved.
            var task = AssignRechargeOrRecoveryToDeliveyrLine();
        }

        /// <summary>
        /// async void because it is a command handler, so exceptions are not returned to the
        /// caller. Flags are loaded first so the count reflects the account before the order line's
        /// auxes are applied.
        /// </summary>
        private async void ShowOrderLineAux()
        {
            // Lines without an EolId do nothing.
            if (!string.IsNullOrWhiteSpace(EolId))
            {
                ReleaseCurrentCancelationToken();
                // A fresh token is shared by the flag fetch and the aux fetch, so cancelling it
                // stops both.
                CancellationToken token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // Loaded first, so that when the lookups are filled below each AuxValueChanged
                    // recount already sees the account's required auxes.
                    await SetApplicableAuxFlagsAsync(token, AccountCode);
                    AuxiliaryList = await VMService.DataService.PurchasingDataserviceAPI.GetEntityAuxiliaryDetailByEolId(new GetEntityAuxiliaryDetailByEolIdRequest() { EntityOrderLineId = EolId }, token);
                }
                catch (OperationCanceledException)
                {
                    //Ignored
                }
                catch (Exception ex)
                {
                    // Any failure other than cancellation is shown as an error alert, and the
                    // method still goes on to the list check with whatever AuxiliaryList holds.
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
                finally
                {
                    RemoveIsBusy();
                }
                // There is no AuxiliaryList == null guard here, unlike GetAuxiliaryListByIedId.
                // Each run re-fetches and re-applies the order line's auxes.
                if (AuxiliaryList != null && AuxiliaryList.Any())
                {
                    foreach (Lookup item in AuxiliaryList)
                    {
                        if (item.LookupCode == Auxiliary.EntityVessel.GetDescription())
                        {
                            EntityVesselLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.EntityVessel);
                        }
                        if (item.LookupCode == Auxiliary.ExpenseCode.GetDescription())
                        {
                            ExpenseAuxLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.ExpenseCode);
                        }
                        if (item.LookupCode == Auxiliary.Auxiliary7.GetDescription())
                        {
                            Aux7Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Auxiliary7);
                        }
                        if (item.LookupCode == Auxiliary.Auxiliary8.GetDescription())
                        {
                            Aux8Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Auxiliary8);
                        }
                        if (item.LookupCode == Auxiliary.Auxiliary9.GetDescription())
                        {
                            Aux9Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Auxiliary9);
                        }
                        if (item.LookupCode == Auxiliary.GroupCode.GetDescription())
                        {
                            GroupLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.GroupCode);
                        }
                        if (item.LookupCode == Auxiliary.Department.GetDescription())
                        {
                            DepartmentLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Department);
                        }
                        if (item.LookupCode == Auxiliary.Employee.GetDescription())
                        {
                            EmployeeLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Employee);
                        }
                        if (item.LookupCode == Auxiliary.Project.GetDescription())
                        {
                            ProjectLookup.SelectedItem = GetAuxWrapper(item, Auxiliary.Project);
                        }
                        if (item.LookupCode == Auxiliary.HFM_C1.GetDescription())
                        {
                            HfmC1Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.HFM_C1);
                        }
                        if (item.LookupCode == Auxiliary.HFM_C3.GetDescription())
                        {
                            HfmC3Lookup.SelectedItem = GetAuxWrapper(item, Auxiliary.HFM_C3);
                        }
                    }
                }
            }
        }

        private AuxiliaryListLookupWrapper GetAuxWrapper(Lookup item, Auxiliary auxType)
        {
            // The lookup's Identifier becomes the wrapper's ShortCode, which AuxValueChanged then
            // stores as the aux value.
            return new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = item.Identifier, Description = item.Description }, auxType);
        }

        /// <summary>
        /// Goods lines are never checked here. A line also passes when no flags have been loaded or
        /// when it has no AuxiliaryDetail. Otherwise, every aux whose flag is true needs a value in
        /// AuxiliaryDetail.
        /// </summary>
        private bool ValidateAuxCodes()
        {
            // Example: with the Group flag true and GroupId empty, the result is false. Any number
            // of failing auxes still gives the same single false.
            bool isValid = true;
            if (POAccType != InvoicePOAccountType.Goods.GetKeyValue() && ApplicableAuxFlags != null && AuxiliaryDetail != null)
            {
                if (ApplicableAuxFlags.Group.HasValue && ApplicableAuxFlags.Group.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.GroupId))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Expense.HasValue && ApplicableAuxFlags.Expense.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.ExpenseId))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Employee.HasValue && ApplicableAuxFlags.Employee.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.EmployeeId))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Project.HasValue && ApplicableAuxFlags.Project.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.ProjectId))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Vessel.HasValue && ApplicableAuxFlags.Vessel.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.EntityVesselId))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Department.HasValue && ApplicableAuxFlags.Department.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.DepartmentId))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Aux7.HasValue && ApplicableAuxFlags.Aux7.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux7Id))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Aux8.HasValue && ApplicableAuxFlags.Aux8.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux8Id))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Aux9.HasValue && ApplicableAuxFlags.Aux9.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.Aux9Id))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Hfmc1.HasValue && ApplicableAuxFlags.Hfmc1.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc1ShortCode))
                {
                    isValid = false;
                }
                if (ApplicableAuxFlags.Hfmc3.HasValue && ApplicableAuxFlags.Hfmc3.Value && string.IsNullOrWhiteSpace(AuxiliaryDetail.Hfmc3ShortCode))
                {
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// AuxiliaryDetail is replaced only if it already exists, and every lookup that exists is
        /// cleared.
        /// </summary>
        private void ResetAuxes()
        {
            // Each non-null lookup is cleared through its SelectedItem, which reports null to
            // AuxValueChanged.
            if (EntityVesselLookup != null) EntityVesselLookup.SelectedItem = null;
            if (ExpenseAuxLookup != null) ExpenseAuxLookup.SelectedItem = null;
            if (Aux7Lookup != null) Aux7Lookup.SelectedItem = null;
            if (Aux8Lookup != null) Aux8Lookup.SelectedItem = null;
            if (GroupLookup != null) GroupLookup.SelectedItem = null;
            if (DepartmentLookup != null) DepartmentLookup.SelectedItem = null;
            if (ProjectLookup != null) ProjectLookup.SelectedItem = null;
            if (EmployeeLookup != null) EmployeeLookup.SelectedItem = null;
            if (Aux9Lookup != null) Aux9Lookup.SelectedItem = null;
            if (HfmC1Lookup != null) HfmC1Lookup.SelectedItem = null;
            if (HfmC3Lookup != null) HfmC3Lookup.SelectedItem = null;
            // A fresh instance is assigned through the AuxiliaryDetail setter, so it goes through
            // the usual change check and notification.
            if (AuxiliaryDetail != null)
            {
                AuxiliaryDetail = new AuxiliaryDetail();
            }
        }
        /// <summary>
        /// Backing field for ViewRechargeRecoverCommand, created lazily by its getter.
        /// </summary>
        private RelayCommand<EntityInvoiceOrderDetailsViewModel> _viewRechargeRecoverCommand;
        /// <summary>
        /// A recovery line opens the recovery dialog and fetches the chart header id once if it is
        /// not yet known. A recharge line only shows its company type and name.
        /// </summary>
        private async void ViewRechargeRecover(EntityInvoiceOrderDetailsViewModel invoiceOrderDetail)
        {
            // Does nothing without the parent view model.
            if (invoiceOrderDetail != null)
            {
                if (IsRecovery)
                {
                    if (string.IsNullOrWhiteSpace(_chhId))
                    {
                        // Awaited before the parameters are built, so the dialog gets the fetched
                        // id. If the fetch is cancelled or returns nothing, _chhId stays unset and
                        // is passed as is.
                        await GetCoyChhIdAsync(invoiceOrderDetail.AccountingCompanyId);
                    }
                    // The dialog reads these keys by name. The invoice currency key comes from the
                    // shared navigation constants, and the others are literal strings.
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("SelectedDetailLineId", IedId);
                    parameters.Add("ChartHeaderId", _chhId);
                    parameters.Add("CoyId", invoiceOrderDetail.AccountingCompanyId);
                    parameters.Add(EvraTo.Framework.Common.ModuleNavigation.Common.Constants.InvoiceCurrencyId, invoiceOrderDetail.InvoiceCurrency);
                    parameters.Add("IsView", _isView);

                    VMService.ModuleNavigationService.Common.NavigateEntityPOAddEditRecoveryDialogView(NavigationContext, parameters);
                }
                else if (!string.IsNullOrEmpty(RechargeType) && CompanyTypeList != null)
                {
                    // Only the three company types set by the isUpdateAuxiliaryCount constructor
                    // are checked. Without that list this branch is skipped.
                    foreach (CompanyTypeEnum companyType in CompanyTypeList)
                    {
                        // The company type is found by matching its RechargeRecoveryType metadata
                        // code against RechargeType.
                        var code = companyType.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>();

                        if (code != null && string.Equals(code.TypeCode, RechargeType))
                        {
                            SelectedCompanyType = companyType.GetDescription();
                            break;
                        }
                    }
                    // Set even when no company type matched, so the name can show while
                    // SelectedCompanyType keeps an earlier value.
                    RechargeCompanyName = RechargeCodeDescription;
                }
            }
        }

        private async Task GetCoyChhIdAsync(string _coyId)
        {
            // Replaces the shared current token, so requests still using the old token are ended
            // by this call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                Lookup details = await VMService.DataService.AccountsServiceCoreAPI.GetChartHeaderForAccCompany(new GetChartHeaderForAccCompanyRequest
                {
                    AccountingCompanyId = _coyId
                }, token);

                if (details != null)
                {
                    // A null response leaves _chhId unchanged, so the next ViewRechargeRecover
                    // call tries again.
                    _chhId = details.Identifier;
                }
            }
            catch (OperationCanceledException)
            {
                //Ignored
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Only delivery lines need the chart header. It is fetched once per instance, using the
        /// chart id held in the account lookup filter.
        /// </summary>
        private async Task GetChartHeaderDetailsAsync(CancellationToken token)
        {
            if (POAccType == InvoicePOAccountType.Delivery.GetKeyValue() && AccountCodeLookup != null && _chartHeader == null)
            {
                AddIsBusy();
                try
                {
                    // Writes the field directly, not through the ChartHeader property, so no
                    // change notice is raised. A cancelled fetch leaves it null, and the next
                    // account change fetches again.
                    _chartHeader = await VMService.DataService.AccountsServiceCoreAPI.GetChartHeader(AccountCodeLookup.Filter.ChartHeaderId, token);
                }
                catch (OperationCanceledException)
                {
                    //Ignored
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// On a delivery line, the account code alone decides recharge. The vessel, client and
        /// group recharge accounts from the chart header map to types "V", "C" and "E", and any
        /// other account clears every recharge field. Other line types and a missing chart header
        /// leave the recharge fields untouched.
        /// </summary>
        private async Task AssignRechargeOrRecoveryToDeliveyrLine()
        {
            if (POAccType == InvoicePOAccountType.Delivery.GetKeyValue() && _chartHeader != null)
            {
                // The checks run in order vessel, client, group, and the first match wins.
                if (AccountCode == _chartHeader.AccVesselRecharge.AccId)
                {
                    await SetRechargeDetails("V");
                }
                else if (AccountCode == _chartHeader.AccClientRecharge.AccId)
                {
                    await SetRechargeDetails("C");
                }
                else if (AccountCode == _chartHeader.AccGroupRecharge.AccId)
                {
                    await SetRechargeDetails("E");
                }
                else
                {
                    // Only recharge fields are cleared. Any recovery on the line is left as it is.
                    IsRecharge = false;
                    RechargeType = null;
                    RechargeCodeId = null;
                    RechargeShortCode = null;
                    RechargeCodeDescription = null;
                }

                // Recharge state decides CanAddRecovery, so its binding is refreshed after each
                // delivery-line decision.
                RaisePropertyChanged(() => CanAddRecovery);
            }
        }

        /// <summary>
        /// A line cannot be both recharge and recovery, so switching to recharge turns recovery
        /// off. Recovery rows that were already saved (with an ErdId) are only flagged as deleted
        /// so the deletion can be persisted, and unsaved rows are dropped outright.
        /// </summary>
        private async Task SetRechargeDetails(string type)
        {
            // Both are set before any await, so bindings already show the recharge while recovery
            // rows are still loading.
            IsRecharge = true;
            RechargeType = type;
            if (IsRecovery)
            {
                IsRecovery = false;
                // Recovery rows are fetched on demand the first time they are needed, so they can
                // be flagged before the line is saved.
                if (Entity.RecoveryDetails == null)
                {
                    // Uses the current shared token. A cancellation here raises out of this method
                    // to its caller.
                    Entity.RecoveryDetails = await VMService.DataService.AccountsServiceCoreAPI.GetEntInvRecoveryLinesByIedId(IedId, GetCurrentCancellationToken());
                }
                if (Entity.RecoveryDetails != null)
                {
                    // When none of the rows has been saved, clearing the list is the same as
                    // removing each row.
                    if (Entity.RecoveryDetails.All(x => string.IsNullOrWhiteSpace(x.ErdId)))
                    {
                        // Emptying the list in place keeps the Entity's reference.
                        Entity.RecoveryDetails.Clear();
                    }
                    else
                    {
                        // The loop walks a copy of the list because Remove changes the list while
                        // it is being enumerated.
                        foreach (RecoveryEditEntityResponse item in Entity.RecoveryDetails.ToList())
                        {
                            if (!string.IsNullOrWhiteSpace(item.ErdId))
                            {
                                // Saved rows stay in the list flagged as deleted, so the deletion
                                // can be sent with the line.
                                item.IsDeleted = true;
                            }
                            else
                            {
                                Entity.RecoveryDetails.Remove(item);
                            }
                        }
                    }
                }
            }
        }


        #region Cleanup
        /// <summary>
        /// Each lookup is cleaned up before its reference is dropped, and then the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            // Each owned resource is cleared and dropped, so a cleaned instance holds no lookups,
            // lists or commands and cannot be reused.
            if (_auxiliaryList != null)
            {
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }

            if (_entityVesselLookup != null)
            {
                // Each lookup gets its own Cleanup before the reference is dropped.
                _entityVesselLookup.Cleanup();
                _entityVesselLookup = null;
            }

            if (_expenseAuxLookup != null)
            {
                _expenseAuxLookup.Cleanup();
                _expenseAuxLookup = null;
            }

            if (_aux7Lookup != null)
            {
                _aux7Lookup.Cleanup();
                _aux7Lookup = null;
            }

            if (_aux8Lookup != null)
            {
                _aux8Lookup.Cleanup();
                _aux8Lookup = null;
            }

            if (_groupLookup != null)
            {
                _groupLookup.Cleanup();
                _groupLookup = null;
            }

            if (_departmentLookup != null)
            {
                _departmentLookup.Cleanup();
                _departmentLookup = null;
            }

            if (_projectLookup != null)
            {
                _projectLookup.Cleanup();
                _projectLookup = null;
            }

            if (_employeeLookup != null)
            {
                _employeeLookup.Cleanup();
                _employeeLookup = null;
            }

            if (_aux9Lookup != null)
            {
                _aux9Lookup.Cleanup();
                _aux9Lookup = null;
            }

            if (_hfmC1Lookup != null)
            {
                _hfmC1Lookup.Cleanup();
                _hfmC1Lookup = null;
            }

            if (_hfmC3Lookup != null)
            {
                _hfmC3Lookup.Cleanup();
                _hfmC3Lookup = null;
            }

            if (_auxiliaryList != null)
            {
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }

            if (_taxCodeList != null)
            {
                _taxCodeList.Clear();
                _taxCodeList = null;
            }

            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }

            // Dropping the flags makes every later aux check treat all auxes as optional.
            _applicableFlags = null;
            _showAuxDetailCommand = null;
            _showAuxDetailByIedIdCommand = null;
            _viewRechargeRecoverCommand = null;

            // The base cleanup runs last, after this class has released everything it owns.
            base.Cleanup();
        }
        #endregion Cleanup
        /// <summary>
        /// Partial method hooks. If no part gives them a body, calls to them do nothing.
        /// </summary>
        partial void OnQuantityInvoicedChanged();
        partial void OnPOAccTypeChanged();

        /// <summary>
        /// Setting it to null lets the fetch-once guards load the list again.
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set
            {
                _auxiliaryList = value;
                RaisePropertyChanged(() => AuxiliaryList);
            }
        }

        /// <summary>
        /// Read by the InvoiceText and quantity rules and by FillAmountAndQuantity. A line that is
        /// fully invoiced skips those checks.
        /// </summary>
        public bool IsFullyInvoiced
        {
            get { return _isFullyInvoiced; }
            set
            {
                _isFullyInvoiced = value;
                RaisePropertyChanged(() => IsFullyInvoiced);
            }
        }

        /// <summary>
        /// Used for the tax-code fetch, the aux-flag request and the aux lookups, so it should be
        /// set before any of them runs.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                _accountingCompanyId = value;
                RaisePropertyChanged(() => AccountingCompanyId);
            }
        }

        /// <summary>
        /// Set by the isUpdateAuxiliaryCount constructor. ViewRechargeRecover searches it in order.
        /// </summary>
        public List<CompanyTypeEnum> CompanyTypeList
        {
            get { return _companyTypeList; }
            set
            {
                _companyTypeList = value;
                RaisePropertyChanged(() => CompanyTypeList);
            }
        }

        public string RechargeCompanyName
        {
            get { return _rechargeCompanyName; }
            set
            {
                _rechargeCompanyName = value;
                RaisePropertyChanged(() => RechargeCompanyName);
            }
        }

        /// <summary>
        /// Holds the description of the matched company type, not the enum value itself.
        /// </summary>
        public string SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                _selectedCompanyType = value;
                RaisePropertyChanged(() => SelectedCompanyType);
            }
        }

        public ChartHeader ChartHeader
        {
            get { return _chartHeader; }
            set
            {
                _chartHeader = value;
                RaisePropertyChanged(() => ChartHeader);
            }
        }

        /// <summary>
        /// Read by both currency checks. It is not re-checked against accounts chosen earlier when
        /// it changes.
        /// </summary>
        public string Currency
        {
            get { return _currency; }
            set
            {
                _currency = value;
                RaisePropertyChanged(() => Currency);
            }
        }

        /// <summary>
        /// The view-model copy of the vessel aux. AuxValueChanged keeps it equal to
        /// AuxiliaryDetail.EntityVesselId.
        /// </summary>
        public string EntityVesselId
        {
            get { return _entityVesselId; }
            set
            {
                _entityVesselId = value;
                RaisePropertyChanged(() => EntityVesselId);
            }
        }

        public string ExpenseId
        {
            get { return _expenseId; }
            set
            {
                _expenseId = value;
                RaisePropertyChanged(() => ExpenseId);
            }
        }

        public string Aux7Id
        {
            get { return _aux7Id; }
            set
            {
                _aux7Id = value;
                RaisePropertyChanged(() => Aux7Id);
            }
        }

        public string Aux8Id
        {
            get { return _aux8Id; }
            set
            {
                _aux8Id = value;
                RaisePropertyChanged(() => Aux8Id);
            }
        }

        public string GroupId
        {
            get { return _groupId; }
            set
            {
                _groupId = value;
                RaisePropertyChanged(() => GroupId);
            }
        }

        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                _departmentId = value;
                RaisePropertyChanged(() => DepartmentId);
            }
        }

        public string ProjectAuxId
        {
            get { return _projectAuxId; }
            set
            {
                _projectAuxId = value;
                RaisePropertyChanged(() => ProjectAuxId);
            }
        }

        public string EmployeeId
        {
            get { return _employeeId; }
            set
            {
                _employeeId = value;
                RaisePropertyChanged(() => EmployeeId);
            }
        }

        public string Aux9Id
        {
            get { return _aux9Id; }
            set
            {
                _aux9Id = value;
                RaisePropertyChanged(() => Aux9Id);
            }
        }

        /// <summary>
        /// The HFM C1 copy. It mirrors AuxiliaryDetail.Hfmc1ShortCode rather than an id field.
        /// </summary>
        public string HfmC1
        {
            get { return _hfmC1; }
            set
            {
                _hfmC1 = value;
                RaisePropertyChanged(() => HfmC1);
            }
        }

        public string HfmC3
        {
            get { return _hfmC3; }
            set
            {
                _hfmC3 = value;
                RaisePropertyChanged(() => HfmC3);
            }
        }

        /// <summary>
        /// Replacing a lookup through this setter does not clean up the lookup it replaces.
        /// </summary>
        public AuxiliaryListLookupControlViewModel EntityVesselLookup
        {
            get { return _entityVesselLookup; }
            set
            {
                _entityVesselLookup = value;
                RaisePropertyChanged(() => EntityVesselLookup);
            }
        }

        public AuxiliaryListLookupControlViewModel ExpenseAuxLookup
        {
            get { return _expenseAuxLookup; }
            set
            {
                _expenseAuxLookup = value;
                RaisePropertyChanged(() => ExpenseAuxLookup);
            }
        }

        public AuxiliaryListLookupControlViewModel Aux7Lookup
        {
            get { return _aux7Lookup; }
            set
            {
                _aux7Lookup = value;
                RaisePropertyChanged(() => Aux7Lookup);
            }
        }

        public AuxiliaryListLookupControlViewModel Aux8Lookup
        {
            get { return _aux8Lookup; }
            set
            {
                _aux8Lookup = value;
                RaisePropertyChanged(() => Aux8Lookup);
            }
        }

        public AuxiliaryListLookupControlViewModel GroupLookup
        {
            get { return _groupLookup; }
            set
            {
                _groupLookup = value;
                RaisePropertyChanged(() => GroupLookup);
            }
        }

        public AuxiliaryListLookupControlViewModel DepartmentLookup
        {
            get { return _departmentLookup; }
            set
            {
                _departmentLookup = value;
                RaisePropertyChanged(() => DepartmentLookup);
            }
        }

        public AuxiliaryListLookupControlViewModel ProjectLookup
        {
            get { return _projectLookup; }
            set
            {
                _projectLookup = value;
                RaisePropertyChanged(() => ProjectLookup);
            }
        }

        public AuxiliaryListLookupControlViewModel EmployeeLookup
        {
            get { return _employeeLookup; }
            set
            {
                _employeeLookup = value;
                RaisePropertyChanged(() => EmployeeLookup);
            }
        }

        public AuxiliaryListLookupControlViewModel Aux9Lookup
        {
            get { return _aux9Lookup; }
            set
            {
                _aux9Lookup = value;
                RaisePropertyChanged(() => Aux9Lookup);
            }
        }

        public AuxiliaryListLookupControlViewModel HfmC1Lookup
        {
            get { return _hfmC1Lookup; }
            set
            {
                _hfmC1Lookup = value;
                RaisePropertyChanged(() => HfmC1Lookup);
            }
        }

        public AuxiliaryListLookupControlViewModel HfmC3Lookup
        {
            get { return _hfmC3Lookup; }
            set
            {
                _hfmC3Lookup = value;
                RaisePropertyChanged(() => HfmC3Lookup);
            }
        }

        public ChartDetailAccountLookupControlViewModel AccountCodeLookup
        {
            get { return _accountCodeLookup; }
            set
            {
                _accountCodeLookup = value;
                RaisePropertyChanged(() => AccountCodeLookup);
            }
        }

        /// <summary>
        /// Replaced whole by SetTaxCodeList. The selection handler is attached to each new
        /// collection there.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> TaxCodeList
        {
            get { return _taxCodeList; }
            set
            {
                _taxCodeList = value;
                RaisePropertyChanged(() => TaxCodeList);
            }
        }

        public bool IsForTax
        {
            get { return _isForTax; }
            set
            {
                _isForTax = value;
                RaisePropertyChanged(() => IsForTax);
            }
        }

        /// <summary>
        /// Changes to the flags here do not trigger a recount. The callers run
        /// UpdateAuxiliaryCountByShortCode themselves afterwards.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableFlags; }
            set
            {
                _applicableFlags = value;
                RaisePropertyChanged(() => ApplicableAuxFlags);
            }
        }

        /// <summary>
        /// The number of auxes the line has or needs, kept by UpdateAuxiliaryCount and
        /// UpdateAuxiliaryCountByShortCode.
        /// </summary>
        public int AuxiliaryCount
        {
            // Has no setter, so the count changes only through the two Update methods.
            get { return _auxiliaryCount; }
        }

        /// <summary>
        /// A null POAccType is neither a goods nor a delivery line, so CanAddRecovery is false for
        /// it.
        /// </summary>
        public bool IsGoodsLine
        {
            get { return POAccType == InvoicePOAccountType.Goods.GetKeyValue(); }
        }

        public bool IsDeliveryLine
        {
            get { return POAccType == InvoicePOAccountType.Delivery.GetKeyValue(); }
        }

        /// <summary>
        /// Read by InitialiseAccountLookup and by the invoice-currency rule in
        /// AccountCode_SelectionChanged.
        /// </summary>
        public string BaseCurrency
        {
            get { return _baseCurrency; }
            set
            {
                _baseCurrency = value;
                RaisePropertyChanged(() => BaseCurrency);
            }
        }

        public bool IsView
        {
            get { return _isView; }
            set
            {
                _isView = value;
                RaisePropertyChanged(() => IsView);
            }
        }

        /// <summary>
        /// async void because it backs a command, so exceptions from the fetch are not returned to
        /// any caller.
        /// </summary>
        private async void ShowAuxDetails()
        {
            await GetAuxiliaryList();
        }

        /// <summary>
        /// async void like ShowAuxDetails. The aux lookups must exist before this runs.
        /// </summary>
        private async void ShowAuxDetailsByIedId()
        {
            await GetAuxiliaryListByIedId();
        }
    }
}
