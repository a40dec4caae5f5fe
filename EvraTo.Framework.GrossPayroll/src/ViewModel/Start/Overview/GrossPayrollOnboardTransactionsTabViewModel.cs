/*
 * A tab view model that lists crew onboard transactions for a chosen menu and month, filtered by a
 * status picked from a list. Initialise builds that list with an "All" entry followed by one entry
 * per PayrollOBTransactionStatus value, and preselects APPROVED. Refresh stores the menu and month
 * from the incoming GrossPayrollParameters, then GetData reads the selected status and replaces
 * the crew collection with a new one loaded for that menu, month and status. The refresh and
 * status-changed commands both rerun this load, and Cleanup drops the stored parameters, the
 * status list and the commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Overview
{
    public class GrossPayrollOnboardTransactionsTabViewModel : TabItemViewModel
    {
        #region FIELDS

        /// <summary>
        /// Kept so that RefreshCommand can rerun Refresh with the last parameters received.
        /// </summary>
        private GrossPayrollParameters _parameter;

        private PayrollMenuHierarchyItem _selectedMenu;
        private DateTime? _selectedMonth;

        private List<FundRequestStatusViewModel> _transactionTypes;
        public List<FundRequestStatusViewModel> TransactionTypes
        {
            get => _transactionTypes;
            set => Set(() => TransactionTypes, ref _transactionTypes, value);
        }
        #endregion

        #region PROPERTIES
        private CrewOBTransactionCollectionViewModel _crewTransactionCollection;
        public CrewOBTransactionCollectionViewModel CrewTransactionCollection
        {
            get => _crewTransactionCollection;
            set => Set(() => CrewTransactionCollection, ref _crewTransactionCollection, value);
        }



        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand =
                    new RelayCommand(() =>
                    {
                        RefreshDetails();
                    }));
            }
        }

        private RelayCommand _transactionStatusChangedCommand;
        public RelayCommand TransactionStatusChangedCommand
        {
            get
            {
                return _transactionStatusChangedCommand ?? (_transactionStatusChangedCommand =
                    new RelayCommand(() =>
                    {
                        TransactionStatusChanged();
                    }));
            }
        }
        #endregion

        #region CONSTRUCTOR
        public GrossPayrollOnboardTransactionsTabViewModel(INavigationContext context) : base(context, "ONBOARD TRANSACTIONS", false, false)
        {

        }
        #endregion

        #region METHODS

        public override void Initialise()
        {
            SetTransactionStatusItems();
            base.Initialise();
        }

        public override void Refresh(object parameter)
        {
            // When the parameter is null or of another type, the previously stored menu and month
            // are kept, and GetData still runs with them; both are null if no parameters have
            // arrived yet.
            if (parameter != null && parameter is GrossPayrollParameters parameters)
            {
                _parameter = parameter as GrossPayrollParameters;
                _selectedMenu = _parameter.SelectedMenu;
                _selectedMonth = _parameter.SelectedDate;
            }

            // Data is loaded before the base refresh runs.
            GetData();

            base.Refresh(parameter);
        }
        private void SetTransactionStatusItems()
        {
            if (TransactionTypes == null)
            {
                TransactionTypes = new List<FundRequestStatusViewModel>();
            }
            else
            {
                TransactionTypes.Clear();
            }

            // The "All" entry goes first, and its FrsId of "All" is the marker that GetData checks
            // to load with no status filter.
            TransactionTypes.Add(new FundRequestStatusViewModel()
            {
                Entity = new FundRequestStatus { FrsId = "All", FrsStatusDescription = "All" }
            });

            TransactionTypes.AddRange(
               EnumsHelper.GetValues<PayrollOBTransactionStatus>()
               .Select(transactionStatus => new FundRequestStatusViewModel()
               {
                   Entity = new FundRequestStatus
                   {
                       FrsId = EnumsHelper.GetKeyValue(transactionStatus),
                       FrsStatusDescription = EnumsHelper.GetDescription(transactionStatus)
                   }
               })
           );

            // Only the entry whose FrsId equals the APPROVED key is selected, so the tab opens on
            // approved transactions. If no key matched, nothing would be selected and GetData
            // would load nothing.
            TransactionTypes.ForEach(status => status.IsSelected = Equals(status.FrsId, EnumsHelper.GetKeyValue(PayrollOBTransactionStatus.APPROVED)));
        }

        private void TransactionStatusChanged()
        {
            GetData();
        }

        private void GetData()
        {
            // If several entries are selected, the first wins. If none is selected, or the list is
            // null before Initialise or after Cleanup, nothing is loaded and the current
            // collection is left as it is.
            FundRequestStatusViewModel selectedStatus = TransactionTypes?.FirstOrDefault(status => status.IsSelected);
            if (selectedStatus != null)
            {
                PayrollOBTransactionStatus? payrollOBTransactionStatus = null;
                // For "All", the status stays null, which is passed on as no filter.
                if (!string.Equals(selectedStatus.FrsId, "All"))
                {
                    // The selected key is turned back into the enum member name and then parsed.
                    // Enum.Parse throws if that name does not match a member.
                    payrollOBTransactionStatus = ((PayrollOBTransactionStatus)Enum.Parse(typeof(PayrollOBTransactionStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollOBTransactionStatus), selectedStatus.FrsId)));
                }

                // Any previous collection is cleaned up and dropped before a new one is built, so
                // each load starts from a fresh collection.
                if (CrewTransactionCollection != null)
                {
                    CrewTransactionCollection.Cleanup();
                    CrewTransactionCollection = null;
                }

                CrewTransactionCollection = new CrewOBTransactionCollectionViewModel(NavigationContext);
                // Set before Refresh, because Refresh loads using these values; a null status
                // means every status.
                CrewTransactionCollection.SetRefreshParameters(_selectedMenu, _selectedMonth, payrollOBTransactionStatus);
                CrewTransactionCollection.Refresh();
            }
        }

        /// <summary>
        /// Reuses the stored parameters, so a manual refresh repeats the last query and picks up
        /// the currently selected status.
        /// </summary>
        private void RefreshDetails()
        {
            Refresh(_parameter);
        }
        #endregion

        #region CLEANUP
        /// <summary>
        /// After this runs, TransactionTypes is null, so GetData loads nothing until Initialise
        /// rebuilds the list.
        /// </summary>
        public override void Cleanup()
        {
            if (_parameter != null)
            {
                _parameter = null;
            }

            if (_selectedMenu != null)
            {
                _selectedMenu = null;
            }

            if (_selectedMonth != null)
            {
                _selectedMonth = null;
            }

            if (TransactionTypes != null)
            {
                TransactionTypes.Clear();
                TransactionTypes = null;
            }

            _transactionStatusChangedCommand = null;
            _refreshCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
