/*
 * Preview view model for one accounting company in sales invoicing. It builds display text, a
 * status description and a KPI colour from the previewed entity. It also exposes commands that
 * open the invoice, credit note, master invoice, recharge/recovery, HOB billing and auto-config
 * screens through the module navigation service. Each command and the Actions menu is created on
 * first read and cached. Cleanup releases the Actions menu and four of the commands. The creation
 * commands pass the entity's company details along with SupplierCompanyId, which is set separately
 * through its property.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using System.Collections;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class SalesInvoicingAccountingCompanyPreviewViewModel : AccountingCompanyPreviewViewModel
    {
        #region Fields

        #region Commands

        /// <summary>
        /// Built on first read of Actions from the permission checks in GetAddActions. Cleanup
        /// cleans it up and clears it.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _actions;
        private RelayCommand _autoConfigCommand;
        private RelayCommand _createHobBillingInputCommand;
        private RelayCommand _createInvoiceCommand;
        private RelayCommand _createCreditInvoiceCommand;
        private RelayCommand _createMasterInvoiceCommand;
        private RelayCommand _createRechargeRecoveryCommand;
        private RelayCommand _createMasterInvoiceAutoTemplateCommand;

        #endregion Commands

        /// <summary>
        /// Worked out again on each read of VesselId while VesselManagements is loaded. When that
        /// list is null, the last value is kept.
        /// </summary>
        private string _vesselID;

        /// <summary>
        /// Local copy of the status, taken from AccountingCompanyStatusId on first read.
        /// </summary>
        private string _administrativeToolsAccountingCompanyStatusId;

        /// <summary>
        /// Written only through the private AccountingCompanyManagement setter. The getter never
        /// reads it and computes the KPI from the status instead.
        /// </summary>
        private KPI _accountingCompanyManagement;

        private string _supplierCompanyId;

        /// <summary>
        /// Sales Ledger Cutoff Date
        /// </summary>
        public DateTime? SalesLedgerCutoffDate;

        private bool _showRechargeRecovery;

        #endregion Fields

        #region Properties

        #region Commands

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get
            {
                // The first read builds the menu and wraps it in a new collection. Later reads
                // return that same instance until Cleanup sets the field back to null.
                return this._actions ??
                       (this._actions = new SpecialisedObservableCollection<MenuItem>(this.GetAddActions()));
            }
        }

        public RelayCommand AutoConfigCommand
        {
            get
            {
                // Each command below follows the same pattern: the first read creates and caches a
                // RelayCommand for its handler, and later reads reuse it.
                return this._autoConfigCommand ??
                       (this._autoConfigCommand = new RelayCommand(this.NavigateToAutoConfigsView));
            }
        }

        public RelayCommand CreateHobBillingInputCommand
        {
            get
            {
                return this._createHobBillingInputCommand ??
                       (this._createHobBillingInputCommand = new RelayCommand(this.CreateHobBillingInput));
            }
        }

        public RelayCommand CreateInvoiceCommand
        {
            get { return _createInvoiceCommand ?? (_createInvoiceCommand = new RelayCommand(this.CreateSalesInvoice)); }
        }

        public RelayCommand CreateCreditInvoiceCommand
        {
            get
            {
                return this._createCreditInvoiceCommand ??
                       (this._createCreditInvoiceCommand = new RelayCommand(this.CreateSalesCreditInvoice));
            }
        }

        public RelayCommand CreateMasterInvoiceCommand
        {
            get
            {
                return this._createMasterInvoiceCommand ??
                       (this._createMasterInvoiceCommand = new RelayCommand(this.CreateMasterSalesInvoice));
            }
        }

        public RelayCommand CreateRechargeRecoveryCommand
        {
            get
            {
                return this._createRechargeRecoveryCommand ??
                       (this._createRechargeRecoveryCommand = new RelayCommand(this.CreateRechargeRecovery));
            }
        }

        public RelayCommand CreateMasterInvoiceAutoTemplateCommand
        {
            get
            {
                return this._createMasterInvoiceAutoTemplateCommand ??
                       (this._createMasterInvoiceAutoTemplateCommand = new RelayCommand(this.CreateMasterInvoiceAutoTemplate));
            }
        }
        #endregion Commands

        public string VesselId
        {
            get
            {
                if (Entity != null && Entity.VesselManagements != null)
                {
                    // A multi-vessel company has no single vessel, so the id is null. Otherwise
                    // the id comes from the first management, or is null when the list is empty.
                    if(Entity.IsMultiVesselCompany)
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

        public string AdministrativeToolsAccountingCompanyStatusId
        {
            get
            {
                // Set only once. After that, changes made to AccountingCompanyStatusId elsewhere
                // do not show here until this property's setter runs.
                if (_administrativeToolsAccountingCompanyStatusId == null)
                {
                    _administrativeToolsAccountingCompanyStatusId = AccountingCompanyStatusId;
                }
                return _administrativeToolsAccountingCompanyStatusId;
            }
            set
            {
                // Set returns true only when the value actually changes. So the base status and
                // the KPI refresh run only on a real change.
                if (Set(ref _administrativeToolsAccountingCompanyStatusId, value, nameof(AdministrativeToolsAccountingCompanyStatusId)))
                {
                    AccountingCompanyStatusId = value;

                    //This is a crappy way to do this but, to 'force' a refresh to 
                    //AccountingCompanyManageMent because it relies on management state which can change..
                    var temp = AccountingCompanyManagement;
                    // The private setter stores the KPI just computed from the new status. This
                    // lets Set raise a change for AccountingCompanyManagement when it differs from
                    // the stored value.
                    AccountingCompanyManagement = temp;
                }
            }
        }

        public string AccountingCompanyTitle
        {
            get
            {
                // Gives "Multi vessel" for multi-vessel companies and the trimmed vessel name when
                // at least one management exists. It gives an empty string otherwise, including
                // when the entity or its list is null.
                if (Entity != null && Entity.VesselManagements != null)
                {
                    if (IsMultiVesselCompany)
                    {
                        return "Multi vessel";
                    }
                    else if (Entity.VesselManagements.Any())
                    {
                        return VesselName.Trim();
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
                    var vesselManagementDescriptions = GetManagementDescriptions();

                    
                    // With two or more distinct descriptions, they are joined one per line. For
                    // example, managements of types A, A and B give "A\nB". With a single distinct
                    // description, the first management's own description is returned.
                    if (vesselManagementDescriptions.Length > 1)
                    {
                        return string.Join("\n", vesselManagementDescriptions);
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
            // GroupBy keeps each distinct description once, in order of first appearance, so
            // repeated management types are shown only once.
            var managementDescriptions = Entity.VesselManagements
                                       .GroupBy(vm => vm.ManagementTypeDescription)
                                       .Select(grp => grp.Key)
                                       .ToArray<string>();
            return managementDescriptions;
        }

        public KPI AccountingCompanyManagement
        {
            get
            {
                // Maps status keys to KPI colours: Managed is green, DeactivatedManaged is red and
                // ManagementLeaverbBottom is red-orange. Any other key, including null, is grey
                // scale.
                if (AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Managed))
                { 
                    return KPI.Green;
                }
                else if(AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.DeactivatedManaged))
                {

                    return KPI.Red;
                }
                else if (AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.ManagementLeaverbBottom))
                {

                    return KPI.RedOrange;
                }
                else
                    return KPI.GrayScale;
                
            }
            private set
            {
                base.Set(ref this._accountingCompanyManagement, value, "AccountingCompanyManagement");
            }
        }

        public string AccountingCompanyDisplay
        {
            get
            {
                // Joins the company id and the title with " - ". When the title is empty, for
                // example because no vessel management is loaded, only the id is shown.
                if (!string.IsNullOrEmpty(AccountingCompanyTitle))
                {
                    return string.Format("{0} - {1}",   this.AccountingCompanyId, AccountingCompanyTitle);
                }
                else
                {
                    return this.AccountingCompanyId;
                }
            }
        }

        public string CoyAndCoyNameDisplay
        {
            get
            {
                // The name is trimmed before joining. A null or empty name gives only the id.
                if (!string.IsNullOrEmpty(AccountingCompanyName))
                {
                    return string.Format("{0} - {1}", AccountingCompanyId, AccountingCompanyName.Trim());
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
                // The check uses AccountingCompanyStatusId, but the conversion uses
                // AdministrativeToolsAccountingCompanyStatusId. That key is mapped to an
                // AccountingCompanyDisplayStatus member name, parsed with Enum.Parse and turned
                // into its description text.
                if (!string.IsNullOrEmpty(AccountingCompanyStatusId))
                {
                    return (EnumsHelper.GetDescription((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), AdministrativeToolsAccountingCompanyStatusId))));
                }
                return "";
            }
        }

        public string SupplierCompanyId
        {
            get { return this._supplierCompanyId; }
            set
            {
                Set(() => SupplierCompanyId, ref this._supplierCompanyId, value);
            }
        }

        public bool ShowRechargeRecovery
        {
            get
            {
                // Computed on every read. It is true only when recharges or recoveries are turned
                // on in the global settings and the security key grants permission.
                return (VMService.ModuleService.GlobalSettings.AccEntityRecharges || VMService.ModuleService.GlobalSettings.AccEntityRecoveries) && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "C58CE25C-DFC0-4F00-B197-C160F93794E6").Permission;
            }
        }

        #endregion Properties

        #region Constructors

        public SalesInvoicingAccountingCompanyPreviewViewModel(AccountingCompanyPreview entity, INavigationContext context) : base(entity, context)
        {

        }

        /// <summary>
        /// Without arguments, the view model creates its own entity filled with fixed sample
        /// values: a single vessel, a status key, a company id, a vessel name and a status
        /// description.
        /// </summary>
        public SalesInvoicingAccountingCompanyPreviewViewModel() : base()
        {
            this.Entity = new AccountingCompanyPreview();
            this.Entity.VesselName = "NORTHWIND SHIPPING CO";
            this.Entity.IsMultiVesselCompany = false;
            this.Entity.AccountingCompanyStatusId = "GLAS00000003";
            this.Entity.AccountingCompanyId = "GLW";
            this.Entity.AccountingCompanyStatusDescription = "Active";
        }

        #endregion Constructors

        #region Methods

        #region Commands

        private void CreateSalesInvoice()
        {
            // The invoice and credit note commands open the same wizard with the same arguments.
            // They differ only in the title text passed.
            VMService.ModuleNavigationService.SalesInvoicing.CreateSalesInvoiceWizard(NavigationContext, "Sales Invoice", Entity.AccountingCompanyId,
                Entity.ChartHeaderId, Entity.AccountingCompanyName, SupplierCompanyId, Entity.BaseCurrency, false);
        }

        private void CreateSalesCreditInvoice()
        {
            VMService.ModuleNavigationService.SalesInvoicing.CreateSalesInvoiceWizard(NavigationContext, "Sales Credit Invoice", Entity.AccountingCompanyId,
                Entity.ChartHeaderId, Entity.AccountingCompanyName, SupplierCompanyId, Entity.BaseCurrency, false);
        }

        private void CreateMasterSalesInvoice()
        {
            VMService.ModuleNavigationService.SalesInvoicing.CreateMasterInvoiceWizard(NavigationContext, Entity.AccountingCompanyId,
                 Entity.ChartHeaderId, Entity.AccountingCompanyName, SupplierCompanyId, Entity.BaseCurrency);
        }

        private void CreateRechargeRecovery()
        {
            // Passes the whole previewed entity, not separate fields, together with the supplier
            // company.
            VMService.ModuleNavigationService.SalesInvoicing.CreateRechargeRecoveryDialog(NavigationContext, Entity, SupplierCompanyId
             );
        }

        private void CreateMasterInvoiceAutoTemplate()
        {
            // The company details go into a dictionary keyed by name for the target screen. From
            // here HMIId is always null and IsCopy is always false.
            var parameters = new Dictionary<string, object>
            {
                {"AccountingCompanyId", Entity.AccountingCompanyId},
                {"ChartHeaderId", Entity.ChartHeaderId},
                {"AccountingCompanyName", Entity.AccountingCompanyName},
                {"SupplierCompanyId", SupplierCompanyId},
                {"BaseCurrency", Entity.BaseCurrency},
                {"HMIId", null},
                {"IsCopy", false}
            };

            VMService.ModuleNavigationService.SalesInvoicing.NavigateToCreateMasterInvoiceAutoTemplate(NavigationContext, parameters);
        }

        private void CreateHobBillingInput()
        {
            var parameters = new Dictionary<string, object>
            {
                { "AccountingCompanyPreview", Entity},
                { "SupplierCompanyId", SupplierCompanyId },
            };

            // Passes the whole entity under "AccountingCompanyPreview", alongside the supplier
            // company.
            VMService.ModuleNavigationService.SalesInvoicing.CreateHobBillingInputDialog(NavigationContext, parameters);
        }

        private void NavigateToAutoConfigsView()
        {
            // With no entity loaded, Entity?. passes a null company id instead of throwing.
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToAutoConfigsNavigationView(NavigationContext, Entity?.AccountingCompanyId);
        }

        #endregion Commands

        /// <summary>
        /// Adds one entry for each security key that grants permission, always in the order
        /// invoice, credit note, master invoice, auto config. The granted entries go under a single
        /// vertical "Add" drop-down. When none are granted, an empty collection is returned, so
        /// there is no Add entry at all.
        /// </summary>
        private IEnumerable<MenuItem> GetAddActions()
        {
            List<MenuItem> menuItems = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission)
            {
                menuItems.Add(new MenuItem
                {
                    Label = "Sales Invoice",
                    Command = this.CreateInvoiceCommand,
                    Icon = "CreateInvoiceGeometry",
                    DisplaySize = DisplaySize.Large,
                });
            }

            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission)
            {
                menuItems.Add(new MenuItem
                {
                    Label = "Credit Note",
                    Command = this.CreateCreditInvoiceCommand,
                    Icon = "CreateInvoiceGeometry",
                    DisplaySize = DisplaySize.Large,
                });
            }

            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "B763FB27-F2BD-43F1-BF10-052DDDE1602F").Permission)
            {
                menuItems.Add(new MenuItem
                {
                    Label = "Master Invoice",
                    Command = this.CreateMasterInvoiceCommand,
                    Icon = "CreateInvoiceGeometry",
                    DisplaySize = DisplaySize.Large,
                });
            }

            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "A2F00474-D0AB-46A7-8FE5-3913A652F5A9").Permission)
            {
                menuItems.Add(new MenuItem
                {
                    Label = "Auto Config (HOB/R&R)",
                    Command = this.CreateMasterInvoiceAutoTemplateCommand,
                    Icon = "CreateInvoiceGeometry",
                    DisplaySize = DisplaySize.Large,
                });
            }

            if (menuItems.Count > 0)
            {
                var actions = new SpecialisedObservableCollection<MenuItem>(NavigationContext);
                actions.Add(new MenuItemDropDownButton("Add", "PlusGeometry", menuItems.ToArray())
                {
                    DisplaySize = DisplaySize.Vertical
                });
                return actions;
            }
            else
                return new SpecialisedObservableCollection<MenuItem>(NavigationContext);
        }

        public override void Cleanup()
        {
            // The menu collection runs its own Cleanup before the reference is dropped. The next
            // read of Actions rebuilds it and checks the permissions again.
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            // Clears the invoice, credit note, master invoice and recharge/recovery commands so
            // they are rebuilt on the next read. The base cleanup runs last.
            _createInvoiceCommand = null;
            _createCreditInvoiceCommand = null;
            _createMasterInvoiceCommand = null;
            _createRechargeRecoveryCommand = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}
