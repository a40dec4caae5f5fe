/*
 * Backs the administrative tools start page, offering four actions that open other sales invoicing
 * views or dialogs. The actions exist twice: as cached command properties and as a menu list built
 * on first read of ViewActions. Both routes call the same private methods, which pass the request
 * to the module navigation service. The page's child area is a tab collection holding one basic
 * line items tab, which starts selected. Cleanup releases the menu list, and ViewActions rebuilds
 * it if read again.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AdministrativeTools
{
    using System.Collections.Generic;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.Resource;

    public class AdministrativeToolsStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Stays null until ViewActions is first read, and goes back to null in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _viewActions;

        /// <summary>
        /// Each command field is filled on the first read of its property, so every later read
        /// returns the same instance.
        /// </summary>
        private RelayCommand _invoiceOperationsCommand;
        private RelayCommand _manageScheduleCommand;
        private RelayCommand _configureRateSchedule;
        private RelayCommand _salesInvoiceTemplateCommand;
        /// <summary>
        /// Builds the page against a design-time navigation context so the designer can render it.
        /// </summary>
        public AdministrativeToolsStartItemViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            Initialise();
        }

        /// <summary>
        /// Runtime constructor, which only hands the live navigation context to the base class.
        /// </summary>
        public AdministrativeToolsStartItemViewModel(INavigationContext context)
            : base(context)
        {
        }
        #region commands
        /// <summary>
        /// Builds the list from GetAllActions on first read. After Cleanup has cleared the field,
        /// the next read builds a new list.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ViewActions
        {
            get
            {
                return _viewActions ?? (_viewActions = new SpecialisedObservableCollection<MenuItem>(GetAllActions()));

            }
        }
         /// <summary>
         /// Wraps NavInvoiceOperations in a RelayCommand. The command is created once and then
         /// reused.
         /// </summary>
         public RelayCommand InvoiceOperationsCommand
        {
            get
            {
                return _invoiceOperationsCommand ?? (_invoiceOperationsCommand = new RelayCommand(NavInvoiceOperations));
            }
        } 

        public RelayCommand ManageScheduleCommand
        {
            get
            {
                return _manageScheduleCommand ?? (_manageScheduleCommand = new RelayCommand(NavManageSchedule));
            }
        }
        public RelayCommand ConfigureRateSchedule
        {
            get
            {
                return _configureRateSchedule ?? (_configureRateSchedule = new RelayCommand(NavConfigureRateSchedule));
            }
        }
        public RelayCommand SalesInvoiceTemplateCommand
        {
            get
            {
                return _salesInvoiceTemplateCommand ?? (_salesInvoiceTemplateCommand = new RelayCommand(NavSalesInvoiceTemplate));
            }
        }
        #endregion

        /// <summary>
        /// Both branches return one tab, selected. The designer branch uses the tab's parameterless
        /// constructor because no live context exists at design time.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
           
            if (IsInDesignMode)
            {
                return new TabCollectionViewModel(
                    this.NavigationContext,
                    new[]
                        {
                            new BasicLineItems.BasicLineItemsTabViewModel() { IsSelected = true }
                        });
            }

            return new TabCollectionViewModel(
                this.NavigationContext,
                new[]
                    {
                        new BasicLineItems.BasicLineItemsTabViewModel(this.NavigationContext) { IsSelected = true }
                    });
        }

        /// <summary>
        /// The four items appear in the order they are added. Each item gets its own RelayCommand,
        /// separate from the cached command properties, but both run the same navigation methods.
        /// Invoice Operations and Sales Invoice Template share an icon.
        /// </summary>
        private List<MenuItem> GetAllActions()
        {
            var menu = new List<MenuItem>();
            menu.Add(new MenuItem()
            {
                Command = new RelayCommand(NavInvoiceOperations),
                Label = "Invoice Operations",
                ToolTip = "Invoice Operations",
                DisplaySize = DisplaySize.Full,
                Icon = "InvoiceManagementGeometry"

            });
            menu.Add(new MenuItem()
            {
                Command = new RelayCommand(NavManageSchedule),
                Label = "Manage Schedule",
                ToolTip = "Manage Schedule",
                DisplaySize = DisplaySize.Full,
                Icon = "ScheduleGeometry"
            });
            menu.Add(new MenuItem()
            {
                Command = new RelayCommand(NavConfigureRateSchedule),
                Label = "Configure Rate Schedule",
                ToolTip = "Configure Rate Schedule",
                DisplaySize = DisplaySize.Full,
                Icon = "ConfigureRateScheduleGeometry"
            });
            menu.Add(new MenuItem()
            {
                Command = new RelayCommand(NavSalesInvoiceTemplate),
                Label = "Sales Invoice Template",
                ToolTip = "Sales Invoice Template",
                DisplaySize = DisplaySize.Full,
                Icon = "InvoiceManagementGeometry"
            });
            return menu;
        }

        private void NavInvoiceOperations()
        {
            // Passes null as the navigation parameter. The rate schedule and template actions
            // below do the same.
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToInvoiceOperationsView(null);
        }

        private void NavManageSchedule()
        {
            // Unlike the other three actions, this one opens a dialog and passes the page's own
            // navigation context.
            VMService.ModuleNavigationService.SalesInvoicing.ManageScheduleDialog(NavigationContext);
        }

        private void NavConfigureRateSchedule()
        {
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToConfigureRateScheduleView(null);
        }
        
        private void NavSalesInvoiceTemplate()
        {
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToSalesInvoiceTemplateView(null);
        }
        /// <summary>
        /// Cleanup the view model
        /// </summary>
        public override void Cleanup()
        {
            // Only the menu list is released here; the cached commands are left as they are.
            if (this._viewActions != null)
            {
                this._viewActions.Cleanup();
                this._viewActions = null;
            }
        }
    }
}
