/*
 * Holds the data behind a procurement order list that the user can narrow by category and status.
 * The constructor fills fixed choice lists and seven sample orders, then wraps the orders in the
 * collection's default WPF view and installs a filter on it. Setting SelectedCategory or
 * SelectedStatus stores the value and calls Refresh on that view, which reruns the filter over
 * every order. The filter reads those two properties, so each backing field must be written before
 * Refresh. Each property setter then raises PropertyChanged so bound controls update.
 */
namespace HSEQSuperintendentDashboard.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Data;
    using HSEQSuperintendentDashboard.ViewModels.ProcurementAndBudget;

    public class ProcurementAndBudgetMaxViewModel : INotifyPropertyChanged
    {
        #region [DataMember Definitions]

        /// <summary>
        /// Sample orders built in the constructor; the filtered view is created over this exact
        /// collection instance.
        /// </summary>
        private ObservableCollection<Order> _orders;

        /// <summary>
        /// Status choices; the entries other than "All" must match the case labels in IsInStatus
        /// exactly, since string comparison there is case-sensitive.
        /// </summary>
        private ObservableCollection<string> _statuses;

        /// <summary>
        /// Starts as null, which IsInStatus handles like "All" by falling to its default branch.
        /// </summary>
        private string _selectedStatus;

        /// <summary>
        /// Category choices; "All" is the one value the filter treats as matching every order, and
        /// any other entry is compared with Order.Category.
        /// </summary>
        private ObservableCollection<string> _categories;

        /// <summary>
        /// Starts as null, and null is not "All", so the filter then keeps only orders whose
        /// Category is also null; no seed order has one, so the view stays empty until a category
        /// is set.
        /// </summary>
        private string _selectedCategory;

        #endregion

        #region [Constructor]

        /// <summary>
        /// The view must be built after _orders is assigned, because GetDefaultView is given
        /// whatever the Orders getter returns at that point.
        /// </summary>
        public ProcurementAndBudgetMaxViewModel()
        {
            this._categories = new ObservableCollection<string>
                                  {
                                      "All",
                                      "Technical",
                                      "Management",
                                      "Safety"
                                  };

            this._statuses = new ObservableCollection<string>
                           {
                               "All",
                               "Overdue",
                               "Urgent"
                           };

            // Codes are not unique here: 583479134-67 and 324180786-30 each appear twice with
            // different categories, so Code alone cannot identify one of these orders.
            this._orders = new ObservableCollection<Order>
                               {
                                   new Order
                                       {
                                           Code = "659803450-23",
                                           Category = "Technical",
                                           DateOrdered = new DateTime(2018, 5, 28),
                                           ExpectedDeliveryDate = new DateTime(2018, 6, 14),
                                           DaysInTransit = 2,
                                           DateDelivered = null,
                                           Placed = 2,
                                           Shiped = 2,
                                           Warehouse = 1,
                                           Agent = 0,
                                           Received = 1
                                       },
                                   new Order
                                       {
                                           Code = "974325351-56",
                                           Category = "Management",
                                           DateOrdered = new DateTime(2018, 5, 26),
                                           ExpectedDeliveryDate = new DateTime(2018, 6, 8),
                                           DaysInTransit = 4,
                                           DateDelivered = null,
                                           Placed = 2,
                                           Shiped = 0,
                                           Warehouse = 1,
                                           Agent = 0,
                                           Received = 1
                                       },
                                   new Order
                                       {
                                           Code = "045208453-12",
                                           Category = "Technical",
                                           DateOrdered = new DateTime(2018, 5, 9),
                                           ExpectedDeliveryDate = new DateTime(2018, 5, 22),
                                           DaysInTransit = 21,
                                           DateDelivered = null,
                                           Placed = 3,
                                           Shiped = 0,
                                           Warehouse = 1,
                                           Agent = 0,
                                           Received = 1
                                       },
                                   new Order
                                       {
                                           Code = "583479134-67",
                                           Category = "Safety",
                                           DateOrdered = new DateTime(2018, 4, 23),
                                           ExpectedDeliveryDate = new DateTime(2018, 6, 3),
                                           DaysInTransit = 37,
                                           DateDelivered = null,
                                           Placed = 2,
                                           Shiped = 2,
                                           Warehouse = 2,
                                           Agent = 2,
                                           Received = 1
                                       },
                                   new Order
                                       {
                                           Code = "324180786-30",
                                           Category = "Management",
                                           DateOrdered = new DateTime(2018, 4, 15),
                                           ExpectedDeliveryDate = new DateTime(2018, 5, 15),
                                           DaysInTransit = 49,
                                           DateDelivered = null,
                                           Placed = 2,
                                           Shiped = 2,
                                           Warehouse = 3,
                                           Agent = 0,
                                           Received = 1
                                       },
                                   new Order
                                       {
                                           Code = "583479134-67",
                                           Category = "Management",
                                           DateOrdered = new DateTime(2018, 4, 12),
                                           ExpectedDeliveryDate = new DateTime(2018, 5, 2),
                                           DaysInTransit = 52,
                                           DateDelivered = new DateTime(2018, 5, 26),
                                           Placed = 2,
                                           Shiped = 2,
                                           Warehouse = 2,
                                           Agent = 3,
                                           Received = 3
                                       },
                                   new Order
                                       {
                                           Code = "324180786-30",
                                           Category = "Safety",
                                           DateOrdered = new DateTime(2018, 4, 11),
                                           ExpectedDeliveryDate = new DateTime(2018, 4, 18),
                                           DaysInTransit = 5,
                                           DateDelivered = new DateTime(2018, 4, 16),
                                           Placed = 2,
                                           Shiped = 2,
                                           Warehouse = 2,
                                           Agent = 2,
                                           Received = 2
                                       }
                               };

            // GetDefaultView returns the view WPF shares for this collection, so controls bound
            // straight to Orders also see this filter.
            this.OrdersCollectionView = CollectionViewSource.GetDefaultView(this.Orders);
            // The lambda captures this view model, so each Refresh reads the selections as they
            // are at that moment.
            this.OrdersCollectionView.Filter = o => this.OrdersCollectionFilter(o as Order);
        }

        #endregion

        #region [Public interface]

        /// <summary>
        /// Assigned only in the constructor; giving Orders a new collection later leaves this view
        /// wrapping the original one.
        /// </summary>
        public ICollectionView OrdersCollectionView { get; set; }

        /// <summary>
        /// Example: with SelectedCategory "Management" and SelectedStatus "All", the three
        /// Management orders pass and the four others are hidden.
        /// </summary>
        private bool OrdersCollectionFilter(Order order)
        {
            // The constructor's `as` cast turns any item that is not an Order into null, so such
            // items are kept visible rather than tested.
            if (order == null)
            {
                return true;
            }

            // We don't want to chek for "If it is in category and status" for every criteria so checking for category "ALL" will be single check
            if (this.SelectedCategory == "All")
            {
                return this.IsInStatus(order);
            }
            else
            {
                // Category is tested first, so IsInStatus runs only for orders in the chosen
                // category; the match is case-sensitive, so "safety" would match no seed order.
                return this.SelectedCategory == order.Category && this.IsInStatus(order);
            }
        }

        /// <summary>
        /// Maps the selected status text to an Order flag; "All", null or any text not listed falls
        /// to the default branch and keeps the order.
        /// </summary>
        private bool IsInStatus(Order order)
        {
            switch (this.SelectedStatus)
            {
                case "Overdue":
                    return order.IsOverdue;

                case "Urgent":
                    return order.IsUrgent;

                default:
                    return true;
            }
        }

        public ObservableCollection<Order> Orders
        {
            get
            {
                return this._orders;
            }

            set
            {
                // Only raises PropertyChanged; it neither refreshes nor re-targets
                // OrdersCollectionView.
                this._orders = value;
                this.OnPropertyChanged("Orders");
            }
        }

        public ObservableCollection<string> Statuses
        {
            get
            {
                return this._statuses;
            }

            set
            {
                this._statuses = value;
                this.OnPropertyChanged("Statuses");
            }
        }

        public string SelectedStatus
        {
            get
            {
                return this._selectedStatus;
            }

            set
            {
                // The field is written before Refresh because the filter reads SelectedStatus
                // during Refresh; in the reverse order it would filter by the old value.
                this._selectedStatus = value;
                this.OrdersCollectionView.Refresh();
                this.OnPropertyChanged("SelectedStatus");
            }
        }

        public ObservableCollection<string> Categories
        {
            get
            {
                return this._categories;
            }

            set
            {
                this._categories = value;
                this.OnPropertyChanged("Categories");
            }
        }

        public string SelectedCategory
        {
            get
            {
                return this._selectedCategory;
            }

            set
            {
                // Same order as SelectedStatus: store, refresh so the filter sees the new
                // category, then notify. Setting the same value again still refreshes and
                // notifies.
                this._selectedCategory = value;
                this.OrdersCollectionView.Refresh();
                this.OnPropertyChanged("SelectedCategory");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers pass property names explicitly; CallerMemberName fills in the caller's name only
        /// when the argument is omitted. Nothing is raised while no handler is subscribed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
