/*
 * Wraps a warehouse order response for display and editing. Entity properties pass through to
 * WHOrderResponse and mark it dirty only on real changes. Read-only properties format dates, map
 * stored priority and status keys to enum values, count storage days and join the freight company
 * and order number. Two commands open the purchase order or the freight order through the
 * purchasing navigation, each guarded by a check for the identifiers it needs. AddValidationsRule
 * requires positive pieces and weight.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// This partial class wraps the entity used in the Add/Edit interface, and provides the validation rules.
    /// Use this partial class to customise any input validation.
    /// </summary>
    public partial class WHOrderResponseViewModel : BaseEntityWrapper<WHOrderResponse>
    {
        private string _purchaseOrderStage;
        private string _orderStatus;
        private string _freightOrderNumber;
        private string _freightCoyId;
        private RelayCommand _navigateOrderCommand;
        private RelayCommand _navigateFreightOrderCommand;

        #region Entity Properties
        /// <summary>
        /// Entity properties follow this pattern: a set with no Entity is ignored, the dirty flag
        /// changes only when the value differs, and PropertyChanged is raised on every set.
        /// </summary>
        public DateTime? OrderDate
        {
            get { return Entity?.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        public DateTime? OrderDeliveryDate
        {
            get { return Entity?.OrderDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDeliveryDate, value))
                    {
                        Entity.OrderDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDeliveryDate);
                }
            }
        }
        public DateTime? WarehouseExpectedDate
        {
            get { return Entity?.WarehouseExpectedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarehouseExpectedDate, value))
                    {
                        Entity.WarehouseExpectedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarehouseExpectedDate);
                }
            }
        }
        public int? NumberOfPieces
        {
            get { return Entity?.NumberOfPieces; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfPieces, value))
                    {
                        Entity.NumberOfPieces = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfPieces);
                }
            }
        }
        public decimal? OrderWeight
        {
            get { return Entity?.OrderWeight; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderWeight, value))
                    {
                        Entity.OrderWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderWeight);
                }
            }
        }
        public decimal? OrderCbm
        {
            get { return Entity?.OrderCbm; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderCbm, value))
                    {
                        Entity.OrderCbm = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderCbm);
                }
            }
        }

        /// <summary>
        /// Gives null when there is no entity or no date; otherwise formats as day, abbreviated
        /// month and year under the current culture.
        /// </summary>
        public string OrderFilterdDate => Entity?.OrderDate != null ? Entity.OrderDate.Value.ToString("dd MMM yyyy") : null;
        public string WarehouseExpectedFilterdDate => Entity?.WarehouseExpectedDate != null ? Entity.WarehouseExpectedDate.Value.ToString("dd MMM yyyy") : null;
        /// <summary>
        /// The stored key is turned into a string by EnumsHelper and parsed with Enum.Parse, which
        /// throws if that string names no member. With no entity or no key, the result is the
        /// enum's zero value.
        /// </summary>
        public PurchaseOrderPriority WHOrderPriority => Entity?.OrderPriority != null ? (PurchaseOrderPriority)Enum.Parse(typeof(PurchaseOrderPriority), global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderPriority), Entity.OrderPriority)) : 0;
        public PurchaseOrderStatus WhOrderStatus => Entity?.OrderStatus != null ? (PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), Entity.OrderStatus)) : 0;

        /// <summary>
        /// Stores number of days from the delivery date of an order to current date
        /// </summary>
        public int StorageDays => OrderDeliveryDate != null && OrderDeliveryDate.HasValue ? (DateTime.Today.Date - OrderDeliveryDate.Value.Date).Days : 0;

        #endregion

        #region Navigation Properties

        #endregion

        #region Other Properties

        /// <summary>
        /// Both parts must be non-blank; for example, company X1 and order 77 give "X1 - 77".
        /// Otherwise the result is an empty string.
        /// </summary>
        public string FOAccountingCompanyIdAndOrderNumber => !string.IsNullOrWhiteSpace(FreightCoyId) && !string.IsNullOrWhiteSpace(FreightOrderNumber) ? FreightCoyId + " - " + FreightOrderNumber : string.Empty;

        #endregion

        #region Commands
        /// <summary>
        /// Gets the command to navigate to view/edit page of purchase-module
        /// </summary>
        public RelayCommand NavigateOrderCommand => _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder, CanNavigateOrder));

        /// <summary>
        /// Gets the command to navigate to view/edit page of freight-module
        /// </summary>
        public RelayCommand NavigateFreightOrderCommand => _navigateFreightOrderCommand ?? (_navigateFreightOrderCommand = new RelayCommand(NavigateFreightOrder, CanNavigateFreightOrder));
        #endregion

        #region Private Methods
        private bool CanNavigateOrder()
        {
            return Entity != null && !string.IsNullOrEmpty(Entity.OrderNumber) && !string.IsNullOrEmpty(Entity.AccountingCompanyId);
        }

        private void NavigateOrder()
        {
            // Execute repeats the CanExecute test, so a direct call without order details does
            // nothing.
            if (CanNavigateOrder())
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(Entity.OrderNumber, Entity.AccountingCompanyId);
            }
        }

        private bool CanNavigateFreightOrder()
        {
            // Unlike CanNavigateOrder, this reads the freight properties rather than the entity,
            // so it does not depend on Entity being set.
            return !string.IsNullOrEmpty(FreightOrderNumber) && !string.IsNullOrEmpty(FreightCoyId);
        }

        private void NavigateFreightOrder()
        {
            if (CanNavigateFreightOrder())
            {
                // Freight orders are opened through the same purchasing navigation, with the
                // freight order number and company id.
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(FreightOrderNumber, FreightCoyId);
            }
        }
        #endregion

        /// <summary>
        /// Returning null marks the value as valid. A null, zero or negative value fails both
        /// rules; for example, weight 0 reports that weight is mandatory.
        /// </summary>
        private void AddValidationsRule()
        {
            //NumberOfPieces are mandatory
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.NumberOfPieces), () =>
            {
                if (NumberOfPieces == null || NumberOfPieces <= 0)
                {
                    return "Pieces are mandatory.";
                }
                return null;
            });

            //OrderWeight are mandatory
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.OrderWeight), () =>
            {
                if (OrderWeight == null || OrderWeight <= 0)
                {
                    return "Weight is mandatory.";
                }
                return null;
            });
        }
    }
}
