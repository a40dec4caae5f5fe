/*
 * Manages a two-list company picker: an available list (CompanyList) filtered by search text,
 * company type and vessel management type, and a list of companies the user has chosen
 * (SelectedCompanyList). Add and Remove move the highlighted items from one list to the other and
 * mark the view model dirty. Search and Clear throw away the available list and build a fresh one
 * from the current filters, attach its events and refresh it. Each time a refresh completes,
 * companies that are already chosen are taken out of the available list and the Add and Remove
 * commands are asked to re-check. Cleanup detaches these events and releases both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using VesselManagementType = EvraTo.Contracts.Custom.Vessel.VesselManagementType;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class MasterInvAutoCustomerListViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Optional callback that runs after every completed refresh of the available list, but
        /// only when not in view mode. It stays null when the two-argument constructor is used.
        /// </summary>
        private Action _isCompanyListLoaed;
        private string _searchText;
        private CompanyTypeEnum? _selectedCompanyType;
        private bool _canSelectManagemnetType;
        private VesselManOffType? _vesselManagementType;
        private List<VesselManOffType> _vesselManagementTypes;
        /// <summary>
        /// The commands are created lazily the first time their property is read. Until then these
        /// fields are null, which RaiseCustomerListCommands checks for.
        /// </summary>
        private RelayCommand _searchCommand,
            _addCommand,
            _removeCommand,
            _clearCommand;
        private List<CompanyTypeEnum> _companyTypeList;
        private CustomerCollectionViewModel _companyList;
        /// <summary>
        /// Companies the user has chosen. After each refresh, any company with the same CompanyId
        /// is removed from CompanyList, so a chosen company is not also offered as available.
        /// </summary>
        private SpecialisedObservableCollection<CompanyLookupWrapper>
            _selectedCompanyList;
        private bool _isInViewMode;
        #endregion

        #region Properties
        public string SearchText
        {
            get { return _searchText; }
            set { Set(() => SearchText, ref _searchText, value); }
        }

        public CompanyTypeEnum? SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the current
                // type again does not clear VesselManagementType.
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    OnSelectedCompanyTypeChanged();
                }
            }
        }

        public bool CanSelectManagementType
        {
            get { return _canSelectManagemnetType; }
            set { Set(() => CanSelectManagementType, ref _canSelectManagemnetType, value); }
        }

        public VesselManOffType? VesselManagementType
        {
            get { return _vesselManagementType; }
            set { Set(() => VesselManagementType, ref _vesselManagementType, value); }
        }

        public List<VesselManOffType> VesselManagementTypes
        {
            get { return _vesselManagementTypes; }
            set { Set(() => VesselManagementTypes, ref _vesselManagementTypes, value); }
        }

        public List<CompanyTypeEnum> CompanyTypeList
        {
            get { return _companyTypeList; }
            set { Set(() => CompanyTypeList, ref _companyTypeList, value); }
        }

        public CustomerCollectionViewModel CompanyList
        {
            get { return _companyList; }
            set { Set(() => CompanyList, ref _companyList, value); }
        }

        public SpecialisedObservableCollection<CompanyLookupWrapper>
            SelectedCompanyList
        {
            get { return _selectedCompanyList; }
            set { Set(() => SelectedCompanyList, ref _selectedCompanyList, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ??
                    (_searchCommand = new RelayCommand(Search));
            }
        }

        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ??
                    (_addCommand = new RelayCommand(
                        Add, CanAdd));
            }
        }

        public RelayCommand RemoveCommand
        {
            get
            {
                return _removeCommand ??
                    (_removeCommand = new RelayCommand(
                        Remove, CanRemove));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ??
                    (_clearCommand = new RelayCommand(
                        Clear, CanClear));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Runs the other constructor first, which builds and refreshes the lists, and then stores
        /// the refresh-complete callback.
        /// </summary>
        public MasterInvAutoCustomerListViewModel(
            INavigationContext context,
            Action isCompanyListLoaed, bool isInViewMode)
            : this(context, isInViewMode)
        {

            _isCompanyListLoaed = isCompanyListLoaed;
        }

        public MasterInvAutoCustomerListViewModel(
            INavigationContext context, bool isInViewMode)
            : base(context)
        {

            //Fill pick list with values, these will be used in combo boxes
            SelectedCompanyType = CompanyTypeEnum.Undefined;

            VesselManagementTypes = new List<VesselManOffType>()
              {
                  VesselManOffType.VesselManagement,
                  VesselManOffType.OfficeManagement
              };

            CompanyTypeList = new List<CompanyTypeEnum>()
            {
                CompanyTypeEnum.Principle,
                CompanyTypeEnum.Client,
                CompanyTypeEnum.Undefined
            };

            // The first available list is unfiltered: empty search text, type Undefined and no
            // vessel management type.
            CompanyList = new CustomerCollectionViewModel(string.Empty, CompanyTypeList, CompanyTypeEnum.Undefined, null);
            CompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
            CompanyList.OnRefreshComplete += RaiseShowOnlyCustomersOnRefreshComplete;

            IsInViewMode = isInViewMode;

            // In view mode the list object is created but never loaded, so no refresh-complete
            // handling happens here.
            if (!IsInViewMode)
            {
                CompanyList.Refresh();
            }

            // This list is created after CompanyList.Refresh has started, which is why the
            // refresh-complete handler checks SelectedCompanyList for null.
            SelectedCompanyList = new SpecialisedObservableCollection
                <CompanyLookupWrapper>(NavigationContext);
            SelectedCompanyList.OnSelectedItemsChanged +=
                RaiseCustomerListCommands;

        }

        /// <summary>
        /// Design-time constructor. It creates empty lists with no event handlers and no refresh.
        /// </summary>
        public MasterInvAutoCustomerListViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            CompanyList = new CustomerCollectionViewModel();
            SelectedCompanyList = new SpecialisedObservableCollection
                <CompanyLookupWrapper>();
        }
        #endregion

        #region Private Methods

        private void OnSelectedCompanyTypeChanged()
        {
            if (SelectedCompanyType.HasValue)
            {
                // Management type can be chosen only while the type is Undefined. For example,
                // choosing Client gives false, and choosing Undefined gives true. Any real type
                // change also clears the chosen management type.
                CanSelectManagementType = SelectedCompanyType ==
                    CompanyTypeEnum.Undefined ? true : false;

                VesselManagementType = null;
            }

            RaisePropertyChanged("OnSelectedCompanyTypeChanged");
        }

        /// <summary>
        /// Cleans up the old list before replacing it. The handlers are attached before Refresh so
        /// that the completion event reaches this view model.
        /// </summary>
        private void Search()
        {
            if (CompanyList != null)
            {
                CompanyList.Cleanup();
            }

            CompanyList = new CustomerCollectionViewModel(SearchText, CompanyTypeList, SelectedCompanyType, VesselManagementType);
            CompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
            CompanyList.OnRefreshComplete += RaiseShowOnlyCustomersOnRefreshComplete;
            CompanyList.Refresh();
            SelectedCompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
        }

        /// <summary>
        /// The null checks cover commands whose properties have never been read. Those commands do
        /// not exist yet, so there is nothing to notify.
        /// </summary>
        private void RaiseCustomerListCommands()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            if (_removeCommand != null)
            {
                _removeCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Runs after every refresh of a list built by the constructor, Search or Clear.
        /// </summary>
        private void RaiseShowOnlyCustomersOnRefreshComplete()
        {
            if (_isCompanyListLoaed != null && IsInViewMode == false)
            {
                _isCompanyListLoaed();
            }

            // Removes already-chosen companies by CompanyId. For example, if 12 is chosen and the
            // refresh returns 10, 12 and 15, the available list ends up showing 10 and 15.
            if (SelectedCompanyList != null && SelectedCompanyList.Any())
            {
                foreach (var item in SelectedCompanyList)
                {
                    var itemToRemove = CompanyList.FirstOrDefault(x => x.CompanyId == item.CompanyId);
                    if (itemToRemove != null)
                    {
                        CompanyList.Remove(itemToRemove);
                    }
                }
            }

            // The list contents have changed, so Add and Remove must re-check whether they can
            // run.
            RaiseCustomerListCommands();
        }


        private void Add()
        {
            if (SelectedCompanyList != null)
            {
                // The highlighted available items are copied into the chosen list and then removed
                // from the available list, and the change is flagged through AddIsDirty.
                SelectedCompanyList.AddRange(CompanyList.SelectedItems);
                CompanyList.RemoveRange(CompanyList.SelectedItems);
                AddIsDirty();
            }

            RaiseCustomerListCommands();
        }

        private bool CanAdd()
        {
            // Add is enabled only when at least one available company is highlighted.
            return CompanyList != null && CompanyList.SelectedItemCount > 0;
        }

        private void Remove()
        {
            if (SelectedCompanyList != null)
            {
                // Mirrors Add: highlighted chosen items go back into the available list and leave
                // the chosen list.
                CompanyList.AddRange(SelectedCompanyList.SelectedItems);
                SelectedCompanyList.RemoveRange(SelectedCompanyList.SelectedItems);
                AddIsDirty();
            }

            RaiseCustomerListCommands();
        }

        private bool CanRemove()
        {
            return SelectedCompanyList != null &&
                SelectedCompanyList.SelectedItemCount > 0;
        }

        private bool CanClear()
        {
            // True as soon as any of the three filters is non-null. An empty SearchText also
            // counts, because only null is tested.
            return SelectedCompanyType != null ||
                VesselManagementType != null ||
                SearchText != null;
        }

        /// <summary>
        /// Resets the filters to their constructor defaults and then rebuilds and refreshes the
        /// available list in the same way as Search.
        /// </summary>
        private void Clear()
        {
            SelectedCompanyType = CompanyTypeEnum.Undefined;
            SearchText = null;
            VesselManagementType = null;
            // This is set explicitly because OnSelectedCompanyTypeChanged does not run when the
            // type was already Undefined.
            CanSelectManagementType = true;

            if (CompanyList != null) { CompanyList.Cleanup(); }
            CompanyList = new CustomerCollectionViewModel(SearchText, CompanyTypeList, SelectedCompanyType, VesselManagementType);
            CompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
            CompanyList.OnRefreshComplete += RaiseShowOnlyCustomersOnRefreshComplete;
            CompanyList.Refresh();
            SelectedCompanyList.OnSelectedItemsChanged += RaiseCustomerListCommands;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Detaches this view model's handlers from both lists before cleaning them up, so the
        /// lists no longer call back into it. The backing fields are cleared directly, so no change
        /// notifications are raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_isCompanyListLoaed != null)
            {
                _isCompanyListLoaed = null;
            }

            _searchText = null;

            if (_companyList != null)
            {
                _companyList.OnSelectedItemsChanged -= RaiseCustomerListCommands;
                _companyList.OnRefreshComplete -= RaiseShowOnlyCustomersOnRefreshComplete;
                _companyList.Cleanup();
                _companyList = null;
            }

            if (_selectedCompanyList != null)
            {
                _selectedCompanyList.OnSelectedItemsChanged -= RaiseCustomerListCommands;
                _selectedCompanyList.Cleanup();
                _selectedCompanyList = null;
            }

            _searchCommand = null;
            _addCommand = null;
            _removeCommand = null;

            // The base cleanup runs last, after this class has released its own lists.
            base.Cleanup();
        }
        #endregion
    }
}
