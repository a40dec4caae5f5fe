/*
 * Wraps a warehouse requisition order for display and editing. It combines company id and order
 * number into one label, and passes the two order dates through to the entity with dirty tracking.
 * It parses the entity's priority text and status text into enums. The status is then mapped back
 * to its key code through EnumsHelper.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.ViewModel;
    using System.Collections.Generic;
    using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
    using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;

    /// <summary>
    /// View model for WarehouseReqOrderResponse
    /// </summary>
    public partial class WarehouseReqOrderResponseViewModel : BaseEntityWrapper<WarehouseReqOrderResponse>
    {
        //-VAR
        private String _ordVesName;
        /// <summary>
        /// These fields are declared here but not read in this part of the class.
        /// </summary>
        private List<WarehouseReqOrderResponse> _whOrderLineList;
        private bool? _allocation;
        private string _warehouseId;
        private string _warehouseCoy;
        private string _warehousename;
        private string _ordPort;
        private string _orderCoyId;
        private string _orderVesselId;

        //-Public Properties
        /// <summary>
        /// Gets the order no dispaye.
        /// </summary>
        public string CoyOrder
        {
            get 
            {
                // Both parts must be non-blank. Example: CoyId "C1" and OrderNumber "123" give "C1
                // - 123". If either part is missing, the result is null.
                if (!string.IsNullOrWhiteSpace(this.CoyId) && !string.IsNullOrWhiteSpace(this.OrderNumber))
                {
                    return string.Format("{0} - {1}", this.CoyId, this.OrderNumber);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the DeliveryDate property.
        /// </summary>
        public DateTime? OrdDateExpectDelivery
        {
            // With no entity this returns default(DateTime), which is DateTime.MinValue wrapped as
            // a value, not null.
            get { return this.Entity != null ? this.Entity.OrdDateExpectDelivery : default(DateTime); }
            set
            {
                if (this.Entity != null)
                {
                    // The dirty flag is set only when the stored date actually differs from the
                    // new one.
                    if (!Equals(this.Entity.OrdDateExpectDelivery, value))
                    {
                        this.Entity.OrdDateExpectDelivery = value;
                        this.AddConditionalIsDirty();
                    }

                    // Notification is raised on every write while an entity exists, whether or not
                    // the value changed.
                    this.RaisePropertyChanged(() => this.OrdDateExpectDelivery);
                }
            }
        }

        /// <summary>
        /// Gets or sets the OrderReceivedDate property.
        /// </summary>
        public DateTime OrdDateDateEntered
        {
            // Not nullable, so a missing entity reads as DateTime.MinValue.
            get { return this.Entity != null ? this.Entity.OrdDateDateEntered : default(DateTime); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OrdDateDateEntered, value))
                    {
                        this.Entity.OrdDateDateEntered = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrdDateDateEntered);
                }
            }
        }

        /// <summary>
        /// Gets the Warehouse Order Priority property.
        /// </summary>
        public PurchaseOrderPriority? WHOrderPriority
        {
            // Enum.Parse accepts a member name or a numeric string and throws ArgumentException
            // for any other text. A null OrderPriority gives null.
            get { return this.Entity != null && this.Entity.OrderPriority != null ? (PurchaseOrderPriority)Enum.Parse(typeof(PurchaseOrderPriority), this.Entity.OrderPriority) : default(PurchaseOrderPriority?); }
        }

        /// <summary>
        ///  Gets the Status property.
        /// </summary>
        public PurchaseOrderStatus? Status
        {
            // Parses OrderStatus the same way. An unrecognised status text throws rather than
            // returning null.
            get { return this.OrderStatus != null ? (PurchaseOrderStatus?)Enum.Parse(typeof(PurchaseOrderStatus), this.OrderStatus) : default(PurchaseOrderStatus?); }
        }

        /// <summary>
        ///  Gets the StatusCode property.
        /// </summary>
        public string StatusCode
        {
            get
            {
                if (this.OrderStatus != null)
                {
                    // The text is parsed to the enum first. GetKeyValue then returns the key code
                    // linked to that member, so a stored name is shown as its code.
                    var status = (PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), this.OrderStatus);
                    var statusvalue = global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(status);
                    return statusvalue;
                }
                else
                {
                    // A null status gives a null code. Only a status that is present but invalid
                    // throws.
                    return null;
                }
                
            }
        }
    }
}
