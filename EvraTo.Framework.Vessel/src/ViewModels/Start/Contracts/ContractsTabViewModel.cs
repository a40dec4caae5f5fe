/*
 * Holds the vessel Contracts tab: a supplier list, a supplier detail panel and one context menu
 * built from both. The constructor creates the detail panel and an empty menu once and starts a
 * background check for Purchasing module rights. Each Refresh replaces the list with a new
 * ContractsListViewModel for the current vessel and rebuilds the menu from that list's menu and
 * the panel's show-details entries. Cleanup tears down the list, panel and menu in that order
 * before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.MetaData;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using VM = EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Contracts
{
    /// <summary>
    /// Manages contracts and related views within the application and encapsulates the logic for displaying and managing contracts related views. 
    /// </summary>

    public class ContractsTabViewModel : TabItemViewModel<VM.VesselDashboard.VesselPreviewViewModel>
    {
        #region Fields

        private bool _hasPurchasingRights;
        private ContractsListViewModel _contracts;
        private ContractSupplierDetailViewModel _contractSupplierDetailView;
        private SpecialisedObservableCollection<MenuItem> _contractContextMenu;

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the user has rights to the purchasing module
        /// </summary>
        public bool HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            set
            {
                // Set raises a property change only when the value differs, so bindings are
                // notified once per real change.
                Set(() => HasPurchasingRights, ref _hasPurchasingRights, value);
            }
        }

        /// <summary>
        /// Gets or sets the list of contract suppliers.
        /// </summary>
        public ContractsListViewModel Contracts
        {
            get
            {
                return _contracts;
            }
            set
            {
                Set(() => Contracts, ref _contracts, value);
            }
        }

        /// <summary>
        /// Gets or sets a View Model object of Vessel Detail Supplier View 
        /// </summary>

        public ContractSupplierDetailViewModel ContractSupplierDetailView
        {
            get
            {
                return _contractSupplierDetailView;
            }
            set
            {
                Set(() => ContractSupplierDetailView, ref _contractSupplierDetailView, value);
            }
        }

         /// <summary>
         /// Gets or sets a View Model object of Contract Context Menu
         /// </summary>
        public SpecialisedObservableCollection<MenuItem> ContractContextMenu
        {
            get
            {
                return _contractContextMenu;
            }
            set
            {
                Set(() => ContractContextMenu, ref _contractContextMenu, value);
            }
        }

        #endregion

        public ContractsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "CONTRACTS", false)
        {
            // The detail panel is built once per tab and kept across refreshes; only the list is
            // rebuilt.
            ContractSupplierDetailView = new ContractSupplierDetailViewModel(NavigationContext, isVesselTechnical: true);
            ContractContextMenu = new SpecialisedObservableCollection<MenuItem>();
            // The check runs without being awaited, so HasPurchasingRights stays false until the
            // module list comes back.
            _ = CheckPurchasingPermissionAsync();
        }


        #region Design Mode Properties Ony

        /// <summary>
        /// This Constructor is used in Design Mode Only
        /// </summary>
        public ContractsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
                // Sample data is built only in the designer; at run time this constructor leaves
                // the tab empty.
                this.Contracts = new ContractsListViewModel();

                EntityCollection<ContractSupplierTypeEntity> entityCollection = new EntityCollection<ContractSupplierTypeEntity>();
                // Ten sample rows are added, labelled "Area 1"/"Product 1" through "Area
                // 10"/"Product 10".
                for (int i = 1; i <= 10; i++)
                {
                    ContractSupplierTypeResponse request = new ContractSupplierTypeResponse()
                    {
                        Area = "Area " + i,
                        ContractSupplierType = "Product " + i
                    };

                    this.Contracts.Add(new ContractSupplierTypeResponseViewModel(request, NavigationContext));

                }

                ContractSupplierDetailView = new ContractSupplierDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), isVesselTechnical: true);

                ContractSupplierDetailView.CompanyDetail = new CompanyEntityDetailsViewModel()
                {
                    CmpName = "Sample Shipyard Co Ltd",
                    CmpFax = "000000000001",
                    CmpTelephone = "000000000002",
                    CmpMobile = "000000000003",
                    CmpTown = "Sample Town",
                    CmpState = "Sample State",
                    CmpPostCode = "000-000",
                    CmpWww = "www.supplier.example",
                    CmpAddr = "1 Sample Street, 00000 Sample Town",
                    CmpEmail = "agency@supplier.example"
                };

                ContractSupplierDetailView.CompanyDetail.Country = new CountryEntityDetails()
                {
                    CntDesc = "Ascension Island"
                };

                ContractSupplierDetailView.IsVisible = true;
            }
        }

        #endregion

        public override void Refresh(VM.VesselDashboard.VesselPreviewViewModel parameter)
        {
            // This checks the base Parameter property rather than the argument, and does nothing
            // while Parameter is null.
            if (Parameter != null)
            {
                // Constructing the list starts its own fetch of the vessel's contract suppliers,
                // so assigning it is enough to load the rows.
                this.Contracts = new ContractsListViewModel(NavigationContext, Parameter);

                // Old entries are cleaned up and removed before the new ones are added, so
                // repeated refreshes do not stack duplicate menu items.
                ContractContextMenu.CleanupItems();
                ContractContextMenu.Clear();
                // The list's own entries come first, followed by the detail panel's entries, which
                // fixes the order shown on right click.
                ContractContextMenu.AddRange(Contracts.ContextMenu);
                ContractContextMenu.AddRange(ContractSupplierDetailView.ShowDetailsMenu);

            }
        }

        private async Task CheckPurchasingPermissionAsync()
        {
            // The busy count is raised here and lowered in the finally block, so it returns to its
            // earlier value whether the call succeeds, is cancelled or throws.
            this.AddIsBusy();

            try
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await VMService.ModuleService.GetModules();

                // A null module list or one with no module named exactly "Purchasing"
                // (case-sensitive) gives false.
                HasPurchasingRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cleanup this object
        /// </summary>
        public override void Cleanup()
        {
            if (Contracts != null)
            {
                // The rows are cleaned up and cleared before the list's own Cleanup, which also
                // unregisters its refresh message handler.
                Contracts.CleanupItems();
                Contracts.Clear();
                Contracts.Cleanup();
                // Setting the property to null, rather than the field, raises a change
                // notification so bound views drop the old list.
                Contracts = null;
            }

            if (ContractSupplierDetailView != null)
            {
                ContractSupplierDetailView.Cleanup();
                ContractSupplierDetailView = null;
            }

            if (ContractContextMenu != null)
            {
                ContractContextMenu.Cleanup();
                ContractContextMenu = null;
            }

            base.Cleanup();
        }

    }
}
