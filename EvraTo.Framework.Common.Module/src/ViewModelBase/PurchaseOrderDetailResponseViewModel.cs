/*
 * Exposes the fields of a PurchaseOrderDetailResponse as bindable properties by wrapping the
 * entity in BaseEntityWrapper and reading and writing its members directly. Every setter follows
 * one pattern. It does nothing when there is no entity. It writes the value and flags the wrapper
 * dirty only when the value actually differs. It then raises a change notification. While no
 * entity is present, getters return a type default, or PurchaseOrderStatus.PO for the status.
 * StatusPriority and ShowAllDownloadIcon are read-only and are recomputed from the stored priority
 * and document counts on each read.
 */
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using DS=EvraTo.DataServices.Shared.Enumerations.Purchasing;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own. Each property reads and writes the wrapped Entity, so that
    /// entity is the single store of these values.
    /// </summary>
    public class PurchaseOrderDetailResponseViewModel : BaseEntityWrapper<PurchaseOrderDetailResponse>
    {
        #region Bindable Properties

        public string CoyID
        {
            get
            {
                // Returns null instead of throwing when the wrapper has no entity yet.
                return Entity !=null ? Entity.CoyID : null;
            }
            set
            {
                // Writes to a wrapper without an entity are dropped silently and raise no
                // notification.
                if (Entity!=null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // assigning the same text again does not mark the wrapper dirty.
                    if (!object.Equals(Entity.CoyID, value))
                    {
                        Entity.CoyID = value;
                        // Reached only on an actual change, so the dirty flag follows real edits
                        // rather than every setter call.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners are notified on every
                    // assignment while an entity exists.
                    RaisePropertyChanged(() => CoyID);
                }
            }
        }
        public string OrderNo
        {
            get
            {

                return Entity !=null ? Entity.OrderNo : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        public DS.PurchaseOrderStatus OrderStatus
        {
            get
            {

                // Falls back to the PO member when no entity is wrapped, while the nullable
                // properties fall back to null.
                return Entity !=null ? Entity.OrderStatus : DS.PurchaseOrderStatus.PO ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    // Both enum values are boxed and compared by value, so only a different status
                    // counts as a change.
                    if (!object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }
        public DS.PurchaseOrderPriority? OrderStatusPriority
        {
            get
            {

                // The default of a nullable enum is null, so no priority is reported without an
                // entity; StatusPriority turns that null into Normal.
                return Entity !=null ? Entity.OrderStatusPriority : default(DS.PurchaseOrderPriority?) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.OrderStatusPriority, value))
                    {
                        Entity.OrderStatusPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatusPriority);
                }
            }
        }
        public DateTime? OrderDate
        {
            get
            {

                return Entity !=null ? Entity.OrderDate : default(DateTime?) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    // Comparing nullable DateTime values this way matches null with null and
                    // otherwise compares the full date and time, so a change of time alone marks
                    // the wrapper dirty.
                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        public DateTime? OrderDateReceived
        {
            get
            {

                return Entity !=null ? Entity.OrderDateReceived : default(DateTime?) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.OrderDateReceived, value))
                    {
                        Entity.OrderDateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDateReceived);
                }
            }
        }
        public bool IsHazard
        {
            get
            {

                // Reads false when no entity is wrapped.
                return Entity !=null ? Entity.IsHazard : default(bool) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    // Boxed bools compare by value, so setting true over true is not treated as an
                    // edit.
                    if (!object.Equals(Entity.IsHazard, value))
                    {
                        Entity.IsHazard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHazard);
                }
            }
        }
        public string PortName
        {
            get
            {

                return Entity !=null ? Entity.PortName : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public string CmpId
        {
            get
            {

                return Entity !=null ? Entity.CmpId : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }
        public string CmpName
        {
            get
            {

                return Entity !=null ? Entity.CmpName : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpName);
                }
            }
        }
        public string SupplierCountry
        {
            get
            {

                return Entity !=null ? Entity.SupplierCountry : null ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.SupplierCountry, value))
                    {
                        Entity.SupplierCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCountry);
                }
            }
        }
        
        public int MDDocumentCount
        {
            get
            {

                // Reads zero without an entity, which in turn makes ShowAllDownloadIcon false.
                return Entity !=null ? Entity.MDDocumentCount : default(int) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.MDDocumentCount, value))
                    {
                        Entity.MDDocumentCount = value;
                        AddConditionalIsDirty();
                    }
                    // Only MDDocumentCount is named in this notification, even though
                    // ShowAllDownloadIcon is derived from it.
                    RaisePropertyChanged(() => MDDocumentCount);
                }
            }
        }
        public int SDocCount
        {
            get
            {

                return Entity !=null ? Entity.SDocCount : default(int) ;
                
            }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.SDocCount, value))
                    {
                        Entity.SDocCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SDocCount);
                }
            }
        }
        
        /// <summary>
        /// Casts the stored priority when one is present and otherwise reports Normal. Without an
        /// entity OrderStatusPriority is null, so this also reads Normal.
        /// </summary>
        public DS.PurchaseOrderPriority StatusPriority => OrderStatusPriority != null ? (DS.PurchaseOrderPriority)OrderStatusPriority : DS.PurchaseOrderPriority.Normal;
        public bool ShowAllDownloadIcon
        {
            get
            {
                // True when the two counts sum above zero. Counts of 0 and 2 give 2, so the icon
                // is shown; counts of 0 and 0 give 0, so it is hidden.
                if (MDDocumentCount + SDocCount > 0)
                {
                    return true;
                }
                else return false;
            }
        }
        #endregion Bindable Properties

    }
}
