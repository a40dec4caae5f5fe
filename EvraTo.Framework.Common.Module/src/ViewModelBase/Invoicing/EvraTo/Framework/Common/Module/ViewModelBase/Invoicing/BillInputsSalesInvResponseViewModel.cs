/*
 * Wraps a billing-inputs summary entity for editing. Each property reads from and writes to the
 * wrapped Entity, and the wrapper is marked dirty only when a value really changes. OnInitialised
 * builds a company lookup that opens with the stored customer selected. The lookup's selection
 * callback then copies the chosen company's id, name and accounting company id into the customer
 * properties. The validation rules are registered at the end of OnInitialised, so they take effect
 * only after that call.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class BillInputsSalesInvResponseViewModel : BaseEntityWrapper<RNRAndHOBSummaryResponse>
    {
        private string _coyId;
        private int? _scheduleDayOfMonth;
        private CompanyLookupControlViewModel _companyLookup;
  
        /// <summary>
        /// With no Entity, the getter returns null and the setter does nothing, not even a change
        /// notification. With an Entity, the notification is raised even when the value is
        /// unchanged, but AddConditionalIsDirty runs only on a real change. Every other property in
        /// this class follows the same pattern.
        /// </summary>
        public int? RnrlineCount
        {
            get { return Entity?.RnrlineCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnrlineCount, value))
                    {
                        Entity.RnrlineCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnrlineCount);
                }
            }
        }

        public int? HoblineCount
        {
            get { return Entity?.HoblineCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HoblineCount, value))
                    {
                        Entity.HoblineCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HoblineCount);
                }
            }
        }

        public DateTime? ScheduleDate
        {
            get { return Entity?.ScheduleDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScheduleDate, value))
                    {
                        Entity.ScheduleDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleDate);
                }
            }
        }

        public DateTime? HOBCutOffDate
        {
            get { return Entity?.HOBCutOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HOBCutOffDate, value))
                    {
                        Entity.HOBCutOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HOBCutOffDate);
                }
            }
        }

        public bool? IsDefaultCustomer
        {
            get { return Entity?.IsDefaultCustomer; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDefaultCustomer, value))
                    {
                        Entity.IsDefaultCustomer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefaultCustomer);
                }
            }
        }

        /// <summary>
        /// Keeps the three customer fields in step. A selection with a non-blank company id sets
        /// all three from that company. Anything else clears all three to null, including a null
        /// selection, a null entity or a whitespace-only id, and the customer-company validation
        /// rule then fails.
        /// </summary>
        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<global::EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                CustomerCompanyId = selectedItem.Entity.CompanyId;
                CustomerCmpName = selectedItem.Entity.CompanyName;
                CustomerCoyId = selectedItem.Entity.AccountingCompanyId;
            }
            else
            {
                CustomerCompanyId = null;
                CustomerCmpName = null;
                CustomerCoyId = null;
            }
        }

        private void AddValidationRules()
        {
            // The error is shown on the company name field but is decided by CustomerCompanyId, so
            // a blank name passes as long as the id is set.
            AddPropertyValidation(() => CustomerCmpName, () => string.IsNullOrWhiteSpace(CustomerCompanyId) ? "Customer company cannot be blank." : null);
            // Checks run in order: null gives the blank message, then a value outside 1 to 31
            // gives the range message. For example, 0 and 32 fail, while 31 passes for any month,
            // since only the 1 to 31 range is tested.
            AddPropertyValidation(() => ScheduleDayOfMonth, () =>
            {
                if(!ScheduleDayOfMonth.HasValue)
                {
                    return "Schedule day of month cannot be blank.";
                }
                else if(ScheduleDayOfMonth.Value <1 || ScheduleDayOfMonth.Value >31)
                {
                    return "Schedule day of month should have a value between 1 and 31.";
                }

                return null;
            });
        }

        private void OnInitialised()
        {
            // The lookup offers owners, charterers, managers and seafarers, only from activated
            // accounting companies, and starts with the stored customer selected, if any.
            CompanyLookup = new CompanyLookupControlViewModel(
                NavigationContext,
                new CompanyLookupParameters()
                {
                    CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum>() { CompanyTypeEnum.Owner, CompanyTypeEnum.Charterer, CompanyTypeEnum.Manager, CompanyTypeEnum.Seafarer },
                    FetchOnlyActivatedAccountingCompanies = true,
                    ShowCredit = true,
                    SelectedItem = new global::EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse()
                    {
                        // The stored customer values are read at this point, so they must already
                        // be set before OnInitialised runs for the lookup to open with that
                        // customer selected.
                        CompanyId = CustomerCompanyId,
                        CompanyName = CustomerCmpName,
                        AccountingCompanyId = CustomerCoyId
                    }
                },CompanyLookup_SelectedItemChanged, false);

            AddValidationRules();
        }
    }
}
