/*
 * Represents one row of a rate schedule's applicable-for grid. It wraps an
 * ApplicableForRateScheduleResponse, forwards its supplier, client and customer company fields,
 * and adds view-only state: visibility, a top-level flag, child rows, and display and tooltip
 * texts. The five-argument constructor first runs the entity constructor, then stores the
 * recharge-precoding flag, the company text used in tooltips and the top-level flag.
 * OnIsTopLevelChanged derives the full company names, DisplayText and tooltips from the entity
 * fields. SetToolTipInvoiceIssue rewrites DisplayText and the invoice-issuing tooltip for a
 * top-level row outside recharge precoding, depending on how many children it has.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System.Linq;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class ApplicableForRateScheduleResponseViewModel : BaseEntityWrapper<ApplicableForRateScheduleResponse>
    {
        /// <summary>
        /// Read by both text-building methods; it starts false, so a row built by the shorter
        /// constructors is treated as a child row.
        /// </summary>
        private bool _isTopLevel = false;
        private string _displayText;
        /// <summary>
        /// Child rows of the same type; this stays null until ChildList is assigned, a case
        /// SetToolTipInvoiceIssue tolerates.
        /// </summary>
        private SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel> _childList;
        private bool _isRowVisible;

        /// <summary>
        /// Whether the row shows in the applicable-for grid.
        /// </summary>
        public bool IsRowVisible
        {
            get { return _isRowVisible; }
            // Goes through the base Set helper, unlike the other view-only properties, which write
            // the field and then call RaisePropertyChanged.
            set { Set(() => IsRowVisible, ref _isRowVisible, value); }
        }
        private string _rechargeRecoveryTooltipText;
        private string _invoiceIssuingTooltipText;
        private bool _isRechargePrecoding;
        /// <summary>
        /// Holds the coyId passed to the five-argument constructor and appears as the company in
        /// every tooltip built here; it stays null after the other constructors.
        /// </summary>
        private string _coyAndCoyNameDisplay;

        public string IsrId
        {
            get
            {
                // Works like the other entity pass-throughs: null when there is no entity, and a
                // write to a missing entity is dropped.
                return Entity?.IsrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsrId, value))
                    {
                        Entity.IsrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsrId);
                }
            }
        }

        public string InvConfigId
        {
            get
            {
                return Entity?.InvConfigId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvConfigId, value))
                    {
                        Entity.InvConfigId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvConfigId);
                }
            }
        }

        public string SourceCoyId
        {
            get
            {
                return Entity?.SourceCoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceCoyId, value))
                    {
                        Entity.SourceCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceCoyId);
                }
            }
        }

        public string ClientCoyId
        {
            get
            {
                return Entity?.ClientCoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientCoyId, value))
                    {
                        Entity.ClientCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientCoyId);
                }
            }
        }

        public string CompanyCmpId
        {
            get
            {
                return Entity?.CompanyCmpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyCmpId, value))
                    {
                        Entity.CompanyCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyCmpId);
                }
            }
        }

        public string CustomerCompanyId
        {
            get
            {
                return Entity?.CustomerCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerCompanyId, value))
                    {
                        Entity.CustomerCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerCompanyId);
                }
            }
        }

        public int Attribute
        {
            get
            {
                // Falls back to 0 without an entity; no value of it is interpreted anywhere in
                // this class.
                return Entity?.Attribute ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Attribute);
                }
            }
        }

        public string SupplierCompanyName
        {
            get
            {
                return Entity?.SupplierCompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyName, value))
                    {
                        Entity.SupplierCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCompanyName);
                }
            }
        }

        public string ClientCompanyName
        {
            get
            {
                return Entity?.ClientCompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientCompanyName, value))
                    {
                        Entity.ClientCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientCompanyName);
                }
            }
        }

        public string CustomerCoyId
        {
            get
            {
                return Entity?.CustomerCoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerCoyId, value))
                    {
                        Entity.CustomerCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerCoyId);
                }
            }
        }

        public string CustomerCompanyName
        {
            get
            {
                return Entity?.CustomerCompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerCompanyName, value))
                    {
                        Entity.CustomerCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerCompanyName);
                }
            }
        }
        /// <summary>
        /// Wraps an existing response and passes the same base flags as the landing-page wrappers.
        /// </summary>
        public ApplicableForRateScheduleResponseViewModel(ApplicableForRateScheduleResponse entity, INavigationContext context) : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new, empty response and forwards isStartMarkingDirty to the base.
        /// </summary>
        public ApplicableForRateScheduleResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ApplicableForRateScheduleResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();


        }

        /// <summary>
        /// Chains to the entity constructor first, so OnInitialised has already run before these
        /// three values are stored; the IsTopLevel setter only notifies and rebuilds no text.
        /// </summary>
        public ApplicableForRateScheduleResponseViewModel(bool isRechargePrecoding, bool isTopLevel, string coyId, ApplicableForRateScheduleResponse entity, INavigationContext context) : this(entity, context)
        {
            IsRechargePrecoding = isRechargePrecoding;
            _coyAndCoyNameDisplay = coyId;
            IsTopLevel = isTopLevel;
        }

        private void OnIsTopLevelChanged()
        {
            // A null SourceCoyId shows as Any; otherwise the result is name then id, so Acme and
            // S01 give Acme - S01, and a null name gives " - S01".
            SupplierCompanyFullName = SourceCoyId == null ? "Any" : SupplierCompanyName + " - " + SourceCoyId;
            // The presence test uses CustomerCompanyId but the suffix uses CustomerCoyId: with a
            // company id present and a null coy id, only the name is shown.
            CustomerCompanyFullName = CustomerCompanyId == null ? "Any" : CustomerCoyId == null ? CustomerCompanyName : CustomerCompanyName + " - " + CustomerCoyId;
            // Client text works the same way, with CompanyCmpId as the presence test and
            // ClientCoyId as the suffix.
            ClientCompanyFullName = CompanyCmpId == null ? "Any" : ClientCoyId == null ? ClientCompanyName : ClientCompanyName + " - " + ClientCoyId;
            // Only a top-level row in recharge precoding shows the supplier; every other
            // combination, including a top-level row without precoding, takes the client branch.
            if (_isTopLevel && IsRechargePrecoding)
            {
                DisplayText = SupplierCompanyFullName;
                // This branch leaves InvoiceIssuingTooltipText untouched.
                RechargeRecoveryToolTipText = string.Format("Invoice Issued from {0} to {1}", DisplayText, _coyAndCoyNameDisplay);
            }
            else
            {
                DisplayText = ClientCompanyFullName;
                // With supplier Acme - S01, company text C1 and client Any, this reads: Invoice
                // issued from Acme - S01 to C1 for recharge to Any.
                RechargeRecoveryToolTipText = string.Format("Invoice issued from {0} to {1} for recharge to {2}", SupplierCompanyFullName, _coyAndCoyNameDisplay, DisplayText);
                // Set on the same branch, so a row reaching it gets both tooltips.
                InvoiceIssuingTooltipText = string.Format("Invoice issued from {0} to {1} for client {2}", _coyAndCoyNameDisplay, CustomerCompanyFullName, DisplayText);
            }
        }
        public void SetToolTipInvoiceIssue()
        {
            // Acts only on a top-level row outside recharge precoding; any other row keeps its
            // texts as they are.
            if (_isTopLevel && !IsRechargePrecoding)
            {
                // Relies on CustomerCompanyFullName having been filled, as OnIsTopLevelChanged
                // does; before that the field is null, and so DisplayText becomes null.
                DisplayText = CustomerCompanyFullName;
                // Only more than one child selects this wording; a null, empty or single-child
                // list takes the directly wording.
                if (ChildList != null && ChildList.Any() && ChildList.Count > 1)
                {
                    InvoiceIssuingTooltipText = string.Format("Invoice Issued from {0} to {1}", _coyAndCoyNameDisplay, DisplayText);
                }
                else
                {
                    // For example, company text C1 and customer Any give: Invoice Issued from C1
                    // directly to Any.
                    InvoiceIssuingTooltipText = string.Format("Invoice Issued from {0} directly to {1}", _coyAndCoyNameDisplay, DisplayText);
                }
            }
        }


        public bool IsTopLevel
        {
            get { return _isTopLevel; }
            set
            {
                _isTopLevel = value;
                RaisePropertyChanged(() => IsTopLevel);
            }
        }

        public string SupplierCompanyFullName
        {
            get { return _supplierCompanyFullName; }
            set
            {
                _supplierCompanyFullName = value;
                RaisePropertyChanged(() => SupplierCompanyFullName);
            }
        }

        public string CustomerCompanyFullName
        {
            get { return _customerCompanyFullName; }
            set
            {
                _customerCompanyFullName = value;
                RaisePropertyChanged(() => CustomerCompanyFullName);
            }
        }

        public string ClientCompanyFullName
        {
            get { return _clientCompanyFullName; }
            set
            {
                _clientCompanyFullName = value;
                RaisePropertyChanged(() => ClientCompanyFullName);
            }
        }

        private string _supplierCompanyFullName;
        private string _customerCompanyFullName;
        private string _clientCompanyFullName;

        /// <summary>
        /// Set by both text-building methods, from the supplier, client or customer full name
        /// depending on the branch taken.
        /// </summary>
        public string DisplayText
        {
            get { return _displayText; }
            set
            {
                _displayText = value;
                RaisePropertyChanged(() => DisplayText);
            }
        }

        /// <summary>
        /// Replacing the list raises a notification, but the tooltip wording is not recomputed
        /// here; SetToolTipInvoiceIssue must run again to reflect a new child count.
        /// </summary>
        public SpecialisedObservableCollection<ApplicableForRateScheduleResponseViewModel> ChildList
        {
            get { return _childList; }
            set
            {
                _childList = value;
                RaisePropertyChanged(() => ChildList);
            }
        }

        public string InvoiceIssuingTooltipText
        {
            get { return _invoiceIssuingTooltipText; }
            set
            {
                _invoiceIssuingTooltipText = value;
                RaisePropertyChanged(() => InvoiceIssuingTooltipText);
            }
        }

        /// <summary>
        /// Chooses the branch in both text-building methods; changing it does not rebuild any text
        /// by itself.
        /// </summary>
        public bool IsRechargePrecoding
        {
            get { return _isRechargePrecoding; }
            set
            {
                _isRechargePrecoding = value;
                RaisePropertyChanged(() => IsRechargePrecoding);
            }
        }

        /// <summary>
        /// Filled on both branches of OnIsTopLevelChanged; string.Format renders null names as
        /// empty, so the text can contain blank segments.
        /// </summary>
        public string RechargeRecoveryToolTipText
        {
            get { return _rechargeRecoveryTooltipText; }
            set
            {
                _rechargeRecoveryTooltipText = value;
                RaisePropertyChanged(() => RechargeRecoveryToolTipText);
            }
        }
    }
}
