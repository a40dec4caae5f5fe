/*
 * Presents an AccountingCompanyPreview, held in the inherited Entity, to ledger views as bindable
 * properties. Most display values are recomputed on every read from Entity and its
 * VesselManagements list. The status id and description are cached on first read and written back
 * to Entity when they change. Setting the status id also refreshes the KPI derived from it, so
 * bindings on AccountingCompanyManagement update. The cut-off dates, financial year start, chart
 * header id, status display date and functional currency are plain notifying fields that are not
 * tied to Entity.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows;


namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class AccountingCompanyLedgerViewModel : AccountingCompanyPreviewViewModel
    {
        /// <summary>
        /// Last vessel id worked out by VesselId. It is returned unchanged whenever Entity or its
        /// VesselManagements list is null.
        /// </summary>
        private string _vesselID;
        private DateTime? _purchaseLedgerCutOffDate;
        private DateTime? _salesLedgerCutoffDate;
        private DateTime? _financialYearStart;
        private string _statusDisplayDate;
        private string _chartHeaderId;
        private string _accountingCompanyStatusDescription;
        private string _accountingCompanyStatusId;
        /// <summary>
        /// Holds only the last value passed through the private setter of
        /// AccountingCompanyManagement; its getter ignores this field and derives the KPI from the
        /// status id.
        /// </summary>
        private KPI _accountingCompanyManagement;
        private string _functionalCurrency;

        public string VesselId
        {
            // While Entity and its list exist, this is recomputed on every read: null for a
            // multi-vessel company, otherwise the first management row's vessel id, or null when
            // the list is empty.
            get
            {
                if (Entity != null && Entity.VesselManagements != null)
                {
                    if (Entity.IsMultiVesselCompany)
                    {
                        _vesselID = null;
                    }
                    else
                    {
                        _vesselID = Entity.VesselManagements.FirstOrDefault()?.VesselId;
                    }
                }

                return _vesselID;
            }
        }
        public bool IsMultiVesselCompany => Entity != null ? Entity.IsMultiVesselCompany : false;

        public DateTime? PurchaseLedgerCutOffDate { get { return _purchaseLedgerCutOffDate; } set { Set(ref _purchaseLedgerCutOffDate, value, nameof(PurchaseLedgerCutOffDate)); } }
        public DateTime? SalesLedgerCutoffDate { get { return _salesLedgerCutoffDate; } set { Set(() => SalesLedgerCutoffDate, ref _salesLedgerCutoffDate, value); } }
        public DateTime? FinancialYearStart { get { return _financialYearStart; } set { Set(ref _financialYearStart, value, nameof(FinancialYearStart)); } }
        public string StatusDisplayDate { get { return _statusDisplayDate; } set { Set(() => StatusDisplayDate, ref _statusDisplayDate, value); } }
        public string ChartHeaderId { get { return _chartHeaderId; } set { Set(() => ChartHeaderId, ref _chartHeaderId, value); } }

        public string AccountingCompanyStatusDescription
        {
            get
            {
                // Copied lazily from Entity on first read. A null entity value leaves the field
                // null, so the copy is tried again on the next read.
                if (_accountingCompanyStatusDescription == null)
                {
                    if (Entity != null)
                    {
                        _accountingCompanyStatusDescription = Entity.AccountingCompanyStatusDescription;
                    }
                }
                return _accountingCompanyStatusDescription;
            }
            set
            {
                // Set returns true only when the value actually changed, so Entity is written back
                // only on a real change.
                if (Set(ref _accountingCompanyStatusDescription, value, nameof(AccountingCompanyStatusDescription)))
                {
                    Entity.AccountingCompanyStatusDescription = value;
                }
            }
        }
        public string AccountingCompanyStatusId
        {
            get
            {
                if (_accountingCompanyStatusId == null)
                {
                    if (Entity != null)
                    {
                        _accountingCompanyStatusId = Entity.AccountingCompanyStatusId;
                    }
                }
                return _accountingCompanyStatusId;
            }
            set
            {
                if (Set(ref _accountingCompanyStatusId, value, nameof(AccountingCompanyStatusId)))
                {
                    Entity.AccountingCompanyStatusId = value;
                    // The getter derives the KPI from the status id just stored. Passing that
                    // value through the private setter stores it and raises a change notification
                    // when it differs from the last stored value, so views bound to
                    // AccountingCompanyManagement refresh.
                    this.AccountingCompanyManagement = this.AccountingCompanyManagement;
                }
            }
        }
        public AccountingCompanyPreview AccCompPreview => Entity;
        /// <summary>
        /// With no entity this returns an empty string rather than null, so the display properties
        /// below also fall back to an empty string.
        /// </summary>
        public string AccountingCompanyId => Entity != null ? Entity.AccountingCompanyId : "";
        public string CoySourceLocation => Entity != null ? Entity.CoySourceLocation : "";
        public string AccountingCompanyTitle
        {
            get
            {
                // The multi-vessel check runs before Any. A multi-vessel company with an empty
                // list still shows "Multi vessels", while a single-vessel company with no rows
                // gets an empty string.
                if (Entity != null && Entity.VesselManagements != null)
                {
                    if (Entity.IsMultiVesselCompany)
                    {
                        return "Multi vessels";
                    }
                    else if (Entity.VesselManagements.Any())
                    {
                        return Entity.VesselName;
                    }
                }
                return string.Empty;
            }
        }
        public string ManagementTypeDescription
        {
            get
            {
                if (Entity != null && Entity.VesselManagements != null)
                {
                    var managementDescriptions = GetManagementDescriptions();
                    // Rows "Technical", "Technical", "Crew" give two distinct values and so
                    // "Technical\nCrew". Three "Technical" rows give one distinct value, so the
                    // first row's description is returned.
                    if (managementDescriptions.Length > 1)
                    {
                        return string.Join("\n", managementDescriptions);
                    }
                    else if (Entity.VesselManagements.Any())
                    {
                        return Entity.VesselManagements[0].ManagementTypeDescription;
                    }
                }
                return string.Empty;
            }
        }
        private string[] GetManagementDescriptions()
        {
            // GroupBy followed by Key yields each distinct description once, in order of first
            // appearance. Callers must already have checked Entity and VesselManagements for null.
            var managementDescriptions = Entity.VesselManagements.GroupBy(vm => vm.ManagementTypeDescription).Select(grp => grp.Key).ToArray();
            return managementDescriptions;
        }
        public string ManagementTypeShortName
        {
            get
            {
                if (Entity != null && Entity.VesselManagements != null)
                {
                    var managementDescriptions = GetManagementDescriptions();
                    // Two or more distinct descriptions give "M". With one, a description
                    // containing "Crew" (case-sensitive) gives "C"; otherwise its first letter is
                    // upper-cased, so "technical" gives "T".
                    if (managementDescriptions.Length > 1)
                    {
                        return "M";
                    }
                    else if (managementDescriptions.Any())
                    {
                        if (Entity.VesselManagements[0].ManagementTypeDescription.Contains("Crew"))
                        {
                            return "C";
                        }
                        else
                        {
                            return Entity.VesselManagements[0].ManagementTypeDescription.Substring(0, 1).ToUpper();
                        }
                    }
                }
                return string.Empty;
            }
        }

        public KPI AccountingCompanyManagement
        {
            get
            {
                // Compares against the key values: BeingRevised maps to Pending, Confirmed to
                // Resolved and Created to Open. Any other key, null included, falls through to
                // Rejected.
                if (AccountingCompanyStatusId == AccountingCompanyStatus.BeingRevised.GetKeyValue())
                {
                    return KPI.Pending;
                }
                else if (AccountingCompanyStatusId == AccountingCompanyStatus.Confirmed.GetKeyValue())
                {
                    return KPI.Resolved;
                }
                else if (AccountingCompanyStatusId == AccountingCompanyStatus.Created.GetKeyValue())
                {
                    return KPI.Open;
                }
                return KPI.Rejected;
            }
            private set { Set(ref _accountingCompanyManagement, value, nameof(AccountingCompanyManagement)); }
        }
        public string AccountingCompanyDisplay
        {
            get
            {
                // Id "A01" with title "Multi vessels" gives "A01 - Multi vessels". With no title,
                // only the id is shown.
                if (!string.IsNullOrEmpty(AccountingCompanyTitle))
                {
                    return $"{AccountingCompanyId} - {AccountingCompanyTitle}";
                }
                else
                {
                    return AccountingCompanyId;
                }
            }
        }
        public string StatusId
        {
            get
            {
                // Looks up the AccountingCompanyDisplayStatus item whose key matches the status
                // id, parses it by name and returns that item's description. An empty status id
                // gives an empty string. Enum.Parse throws if the looked-up name is not a member
                // of the enum.
                return !string.IsNullOrEmpty(AccountingCompanyStatusId) ? EnumsHelper.GetDescription((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus),
                        EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), AccountingCompanyStatusId))) : "";
            }
        }
        public string FunctionalCurrency
        {
            get
            {
                return _functionalCurrency;
            }
            set
            {
                Set(() => FunctionalCurrency, ref _functionalCurrency, value);
            }
        }

        public string CoyAndCoyNameDisplay
        {
            get
            {
                // AccountingCompanyName comes from the base class and is trimmed only for display.
                // The id is shown alone when the name is null or empty.
                if (!string.IsNullOrEmpty(AccountingCompanyName))
                {
                    return $"{AccountingCompanyId} - {(AccountingCompanyName.Trim())}";
                }
                else
                {
                    return AccountingCompanyId;
                }
            }
        }

        public AccountingCompanyLedgerViewModel(AccountingCompanyPreview entity, INavigationContext context) : base(entity, context)
        {

        }

        /// <summary>
        /// Leaves Entity unset, so the getters above that check Entity return their fallback
        /// values.
        /// </summary>
        public AccountingCompanyLedgerViewModel() { }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
