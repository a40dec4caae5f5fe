/*
 * The view model for the dashboard start view. In its constructor it subscribes to two aggregator
 * events: one records which content key is maximized, and the other records whether the top area
 * is expanded. Both values are exposed as bindable properties. It also builds the Fleets and
 * Reports menus lazily on first access. Each menu item's command calls a framework navigation
 * service with this view model's navigation context, or shows an alert for reports that have no
 * target. Commands and subscriptions exist before any binding reads the properties.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.TechnicalDirector.Model;
using EvraTo.Framework.Dashboard.TechnicalDirector.Shared.Events;
using UserFleet = EvraTo.DataServices.Shared.Contracts.Common.UserFleet;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.ViewModel
{
    public class StartViewModel : BaseNavigationViewModel
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;

        private bool _isTopContentExpanded;
        private string _maximizedContentKey;

        public StartViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base("Technical Director Dashboard", "Technical Director Dashboard", new ResourceIcon("VesselGeometry"))
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;

            // Each handler runs whenever another part of the dashboard publishes the matching
            // event, and only updates the bound properties.
            _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Subscribe(NavigateToDashboardContentHandler);
            _eventAggregator.GetEvent<ChangeDashboardTopStateEvent>().Subscribe(ChangeDashboardTopStateHandler);

            // The commands are created here, so they are set before any binding reads them.
            InitializeCommands();
        }

        private MenuItem _fleets;
        public MenuItem Fleets
        {
            get
            {
                // The menu is built on first read and cached, so later reads return the same
                // instance.
                return _fleets ?? (_fleets = GetFleets());
            }
        }

        private MenuItem _reports;
        public MenuItem Reports
        {
            get
            {
                return _reports ?? (_reports = GetReports());
            }
        }

        public bool IsTopContentExpanded
        {
            get { return _isTopContentExpanded; }
            set
            {
                Set(ref _isTopContentExpanded, value);
            }
        }

        public string MaximizedContentKey
        {
            get { return _maximizedContentKey; }
            set
            {
                Set(ref _maximizedContentKey, value);
            }
        }

        public ICommand MaximizingContentCommand { get; private set; }
        public ICommand MinimizingContentCommand { get; private set; }

        private void MaximizingContentExecute(string tileKey)
        {

        }

        private void MinimizingContentExecute(string tileKey)
        {

        }

        private void NavigateToDashboardContentHandler(string contentKey)
        {
            // When the key that arrives is already the maximized one, the maximizing routine runs
            // first. For example, if "A" is already maximized and "A" arrives again,
            // MaximizingContentExecute("A") runs, and the assignment below leaves the value
            // unchanged.
            if (MaximizedContentKey == contentKey)
                MaximizingContentExecute(contentKey);

            MaximizedContentKey = contentKey;
        }

        private void ChangeDashboardTopStateHandler(bool expanded)
        {
            IsTopContentExpanded = expanded;
        }

        private void InitializeCommands()
        {
            // RelayCommand<string> passes the binding's command parameter to the handler as the
            // tile key.
            MaximizingContentCommand = new RelayCommand<string>(MaximizingContentExecute);
            MinimizingContentCommand = new RelayCommand<string>(MinimizingContentExecute);
        }

        private void Navigate(string regionKey, string viewKey)
        {
            // Nothing happens unless both keys are non-blank. Otherwise the region navigation is
            // requested first, and then a refresh request carrying the view key is published.
            if (!string.IsNullOrWhiteSpace(regionKey) && !string.IsNullOrWhiteSpace(viewKey))
            {
                _regionManager.RequestNavigate(regionKey, viewKey);
                _eventAggregator.GetEvent<RefreshContentRequestEvent>().Publish(new DashboardContentParameters { ViewKey = viewKey });
            }
        }

        /// <summary>
        /// Builds the Reports menu as two large drop-down buttons: Purchasing, whose items open
        /// report screens, and Technical, whose items show an alert.
        /// </summary>
        private MenuItem GetReports()
        {
            MenuItem root = new MenuItem();

            var purchasingItems = new List<MenuItem>();

            purchasingItems.Add(new MenuItem
            {
                Command = new RelayCommand(VesselOrderStatusReport),
                Label = "Vessel Order Status",
                Icon = "ArrowRightGeometry"
            });

            purchasingItems.Add(new MenuItem
            {
                Command = new RelayCommand(VesselStoredOrdersReport),
                Label = "Vessel Stored Orders",
                Icon = "ArrowRightGeometry"
            });

            purchasingItems.Add(new MenuItem
            {
                Command = new RelayCommand(OutstandingOrderByAccountReport),
                Label = "Outstanding Order by Account",
                Icon = "ArrowRightGeometry"
            });

            purchasingItems.Add(new MenuItem
            {
                Command = new RelayCommand(OutstandingDeliveryInformationReport),
                Label = "Outstanding Delivery Information",
                Icon = "ArrowRightGeometry"
            });

            var technicalItems = new List<MenuItem>();

            // Both Technical items share the same command, which only shows an alert.
            technicalItems.Add(new MenuItem
            {
                Command = new RelayCommand(ReportNotImplimented),
                Label = "Defect – List",
                Icon = "ArrowRightGeometry"
            });

            technicalItems.Add(new MenuItem
            {
                Command = new RelayCommand(ReportNotImplimented),
                Label = "Vessel Inspection Report",
                Icon = "ArrowRightGeometry"
            });

            // Both lists are filled above, so both groups are added. The Any checks only matter if
            // items are later made conditional.
            if (purchasingItems.Any())
                root.Items.Add(new MenuItemDropDownButton("Purchasing", "ManifestGeometry", purchasingItems.ToArray()) { DisplaySize = DisplaySize.Large });

            if (technicalItems.Any())
                root.Items.Add(new MenuItemDropDownButton("Technical", "ManifestGeometry", technicalItems.ToArray()) { DisplaySize = DisplaySize.Large });

            return root;
        }

        /// <summary>
        /// Builds the Fleets menu, which has a single large Favourites entry that opens the user's
        /// favourite vessel fleets.
        /// </summary>
        private MenuItem GetFleets()
        {
            MenuItem root = new MenuItem { DisplaySize = DisplaySize.Large };
            // The local variable is named UserFleet, which hides the method of the same name, so
            // this.UserFleet is needed to pass the method to the command.
            MenuItem UserFleet = new MenuItem("Favourites", "Manage user favourite vessels fleets.", new ResourceIcon("MyGroupGeometry"),
                         new RelayCommand(this.UserFleet)) { DisplaySize = DisplaySize.Large };
            root.Items.Add(UserFleet);
            return root;
        }

        #region Navigation

        #region Reports
        /// <summary>
        /// Each report handler forwards this view model's NavigationContext from the base class to
        /// the matching call on the common navigation service.
        /// </summary>
        private void VesselOrderStatusReport()
        {
            VMService.ModuleNavigationService.Common.NavigateVesselOrderStatusReport(this.NavigationContext);
        }
        private void VesselStoredOrdersReport()
        {
            VMService.ModuleNavigationService.Common.NavigateVesselStoredOrdersReport(this.NavigationContext);
        }
        private void OutstandingOrderByAccountReport()
        {
            VMService.ModuleNavigationService.Common.NavigateOutstandingOrderByAccountReport(this.NavigationContext);
        }
        private void OutstandingDeliveryInformationReport()
        {
            VMService.ModuleNavigationService.Common.NavigateOutstandingDeliveryInformationReport(this.NavigationContext);
        }
        private void ReportNotImplimented()
        {
            // Used by every report that has no navigation target. It shows a dialog alert instead
            // of navigating.
            VMService.DialogService.Alert("This report has not yet been implimented.");
        }
        #endregion

        private void UserFleet()
        {
            // Opens the user favourites screen through the home navigation service, passing the
            // current navigation context.
            VMService.ModuleNavigationService.Home.HomeNavigateUserFavourites(this.NavigationContext);
        }

        #endregion
    }
}
