/*
 * Backs an account-mapping screen. On construction it seeds a fixed list of salary items, a
 * two-entry CR/DR account-type list and an account-code lookup with a preset filter. When the user
 * picks an account in that lookup, the lookup calls back into this view model, which turns the
 * chosen chart entry into display text in AccountInformation. Cleanup releases the lookups and
 * collections one by one and then hands over to the base class.
 */
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class AccountMappingViewModel : BaseViewModel
    {
        #region Private variables
        /// <summary>
        /// Created in InitialiseLookup with a preset request filter. Its selection callback fills
        /// AccountInformation.
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountCodeLookup;
        private SpecialisedObservableCollection<SalaryDetailsViewModel> _salaryDetailsList;
        private SalaryDetailsViewModel _selectedSalaryDetail;
        /// <summary>
        /// Filled by InitialiseAccountTypeList with two Lookup entries: Identifier "1" for CR and
        /// "2" for DR.
        /// </summary>
        private List<Lookup> _accountTypeList;
        private Lookup _selectedAccountItem;
        private string _comments;
        private ChartDetailAccountLookupViewModel _vesselNameLookup;
        ChartDetailAccountLookupControlViewModel _accountLookup;
        /// <summary>
        /// Text for the account chosen in AccountCodeLookup, in the form "&lt;AccountId&gt; -
        /// &lt;ChartDescription&gt;". It is null when nothing is selected.
        /// </summary>
        private string _accountInformation;

        #endregion

        #region Public Variables

        public ChartDetailAccountLookupControlViewModel AccountCodeLookup
        {
            get { return _accountCodeLookup; }
            set { Set(() => AccountCodeLookup, ref _accountCodeLookup, value); }
        }

        public SpecialisedObservableCollection<SalaryDetailsViewModel> SalaryDetailsList
        {
            get { return _salaryDetailsList; }
            set { Set(() => SalaryDetailsList, ref _salaryDetailsList, value); }
        }

        public SalaryDetailsViewModel SelectedSalaryDetail
        {
            get { return _selectedSalaryDetail; }
            set { Set(() => SelectedSalaryDetail, ref _selectedSalaryDetail, value); }
        }

        public List<Lookup> AccountTypeList
        {
            get { return _accountTypeList; }
            set { Set(() => AccountTypeList, ref _accountTypeList, value); }
        }

        public Lookup SelectedAccountItem
        {
            get { return _selectedAccountItem; }
            set { Set(() => SelectedAccountItem, ref _selectedAccountItem, value); }
        }

        public string Comments
        {
            get { return _comments; }
            set { Set(() => Comments, ref _comments, value); }
        }

        public ChartDetailAccountLookupViewModel VesselNameLookup { get { return _vesselNameLookup; } set { Set(() => VesselNameLookup, ref _vesselNameLookup, value); } }

        public ChartDetailAccountLookupControlViewModel AccountLookup { get { return _accountLookup; } set { Set(() => AccountLookup, ref _accountLookup, value); } }

        public string AccountInformation { get { return _accountInformation; }  set { Set(() => AccountInformation, ref _accountInformation, value); } }

        #endregion

        #region Constructors
        /// <summary>
        /// Both constructors run the same initialisation, so either one starts with the seeded
        /// salary rows, the CR/DR list and a configured AccountCodeLookup.
        /// </summary>
        public AccountMappingViewModel(INavigationContext navigationContext)
        {
            InitialiseAllLists();
        }

        public AccountMappingViewModel()
            : base()
        {
            InitialiseAllLists();
        }

        #endregion

        #region LookupSelection

        /// <summary>
        /// Selection callback handed to the lookup in InitialiseLookup. For an item with AccountId
        /// A and ChartDescription D, it sets AccountInformation to "A - D". A null item resets the
        /// text to null, so no stale account text stays bound.
        /// </summary>
        private void AcountCodeLookup_SelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                AccountInformation = selectedItem.Entity.AccountId + " - " + selectedItem.Entity.ChartDescription;
            }
            else
            {
                AccountInformation = null;
            }

        }
        #endregion

        #region initialisation

        private void InitialiseAccountDetailsList()
        {
        }

        /// <summary>
        /// Replaces SalaryDetailsList with eleven fixed rows. DeductionFromSalary is held as the
        /// strings "Yes" or "No" rather than a bool: four rows are "Yes" and seven are "No".
        /// Assigning through the property raises change notification, so bound views get the new
        /// collection.
        /// </summary>
        private void InitialiseSalaryDetails()
        {
            SalaryDetailsList = new SpecialisedObservableCollection<SalaryDetailsViewModel>()
            {
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="No",
                     SalaryInformation="Additional Bonus",
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="No",
                     SalaryInformation="Balance Forward"
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="Yes",
                     SalaryInformation="Bank Charge"
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="No",
                     SalaryInformation="Basic Pay"
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="No",
                     SalaryInformation="Basic Pay(DR)"
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="No",
                     SalaryInformation="Basic Wage(Shore)"
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="No",
                     SalaryInformation="Bonus For Rating"
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="Yes",
                     SalaryInformation="Cash Advance"
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="Yes",
                     SalaryInformation="Catering Bonus"
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="Yes",
                     SalaryInformation="Closing Balance"
                },
                new SalaryDetailsViewModel()
                {
                     DeductionFromSalary="No",
                     SalaryInformation="Consolidate Allowance"
                },
            };
        }

        /// <summary>
        /// Always ends with exactly two entries, CR then DR. The list is built locally and assigned
        /// in one step.
        /// </summary>
        private void InitialiseAccountTypeList()
        {
            AccountTypeList = null;
            var valueList = new List<Lookup>
            {
                new Lookup()
                {
                    Description = "CR",
                    Identifier = "1"
                },
                new Lookup()
                {
                    Description = "DR",
                    Identifier = "2"
                },
            };

            if (valueList != null)
            {
                AccountTypeList = valueList;
            }
        }

        /// <summary>
        /// Builds the lookup with this view model's navigation context and
        /// AcountCodeLookup_SelectedItemChanged as its selection callback. It then sets the request
        /// filter: a fixed chart header, postings matching the DR key that EnumsHelper gives for
        /// AccountType, non-paying accounts, and FetchOnlyActiveAccounts false so results are not
        /// restricted to active accounts.
        /// </summary>
        private void InitialiseLookup()
        {
            AccountCodeLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, AcountCodeLookup_SelectedItemChanged, "AlternativeAccount");
            AccountCodeLookup.Filter = new ChartAccountDetailRequest()
            {
                ChartHeaderId = "ABM100100000",
                ChdPosting = EnumsHelper.GetKeyValue(AccountType.DR),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts=false
            };

        }

        /// <summary>
        /// Each step replaces its property outright, so calling this again rebuilds all three
        /// rather than merging with earlier data.
        /// </summary>
        private void InitialiseAllLists()
        {
            InitialiseSalaryDetails();
            InitialiseAccountTypeList();
            InitialiseLookup();
        }

        #endregion
             

        /// <summary>
        /// Children that have their own Cleanup are cleaned before their property is set to null,
        /// and plain selections are just nulled. base.Cleanup runs last, after every child. Every
        /// step is null-guarded, so a second call does nothing beyond the base call.
        /// </summary>
        public override void Cleanup()
        {
            if (AccountTypeList != null)
            {
                AccountTypeList.Clear();
                AccountTypeList = null;
            }

            if (SalaryDetailsList != null)
            {
                SalaryDetailsList.Cleanup();
                SalaryDetailsList = null;
            }

            if (AccountLookup != null)
            {
                AccountLookup.Cleanup();
                AccountLookup = null;
            }

            if (AccountCodeLookup != null)
            {
                AccountCodeLookup.Cleanup();
                AccountCodeLookup = null;
            }

            if (VesselNameLookup != null)
            {
                VesselNameLookup.Cleanup();
                VesselNameLookup = null;
            }

            if (SelectedAccountItem != null)
            {
                SelectedAccountItem = null;
            }

            if (SelectedSalaryDetail != null)
            {
                SelectedSalaryDetail = null;
            }

            base.Cleanup();
        }
    }
}
