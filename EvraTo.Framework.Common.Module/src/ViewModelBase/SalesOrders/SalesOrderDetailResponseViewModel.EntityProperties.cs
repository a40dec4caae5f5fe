/*
 * Wraps a SalesOrderDetailResponse entity for data binding. Each string property passes reads to
 * the entity and writes back to it, marks the wrapper dirty only when a value changes, and
 * notifies bindings on every write while an entity is present. A read-only display key joins the
 * accounting company id and the order number with a hyphen. The constructors either wrap a
 * supplied response or build an empty one for the base wrapper, with isStartMarkingDirty
 * defaulting to true.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.SalesOrders
{
    /// <summary>
    /// Sales Order Detail Response View Model
    /// </summary>
    public partial class SalesOrderDetailResponseViewModel : BaseEntityWrapper<SalesOrderDetailResponse>
    {
        #region Propert(y/ies)

        #region Data

        #region Generic

        /// <summary>
        /// Get or Set Accounting Company Id
        /// </summary>
        public string AccountingCompanyId
        {
            // Returns null when no entity is wrapped. This value is the first half of
            // CoyAndOrderNo.
            get { return Entity?.AccountingCompanyId; }
            set
            {
                // Guarding on Entity keeps a write on an unbound wrapper from throwing. Such a
                // write is lost and raises nothing.
                if (Entity != null)
                {
                    // A value-equal string, or null replacing null, leaves the dirty state
                    // untouched.
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    // CoyAndOrderNo is rebuilt on each read, so it reflects the new company id the
                    // next time a binding reads it.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Get or Set Order Number
        /// </summary>
        public string OrderNumber
        {
            // OrderNumber is the second half of CoyAndOrderNo. String concatenation treats null as
            // empty, so company "C01" with order "1001" gives "C01-1001", with no order number
            // gives "C01-", and with no entity gives just "-".
            get { return Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        // An order number change marks the wrapper dirty the same way the company
                        // id does, through the same AddConditionalIsDirty call.
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        /// <summary>
        /// Get or Set Order Notes
        /// </summary>
        public string OrderNotes
        {
            get { return Entity?.OrderNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNotes, value))
                    {
                        // Notes are stored exactly as given. No trimming or length check happens
                        // before the value reaches the entity.
                        Entity.OrderNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNotes);
                }
            }
        }

        /// <summary>
        /// Get or Set SLO Id
        /// </summary>
        public string SloId
        {
            get { return Entity?.SloId; }
            set
            {
                if (Entity != null)
                {
                    // SloId and SloName are independent entity fields, so changing the id does not
                    // update or notify the name.
                    if (!Equals(Entity.SloId, value))
                    {
                        Entity.SloId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SloId);
                }
            }
        }

        /// <summary>
        /// Get or Set SLO Name
        /// </summary>
        public string SloName
        {
            get { return Entity?.SloName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SloName, value))
                    {
                        Entity.SloName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SloName);
                }
            }
        }

        /// <summary>
        /// Get or Set Status Id
        /// </summary>
        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        // StatusId, StatusDescription and StatusCode are separate fields, and no
                        // setter here updates one from another.
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// Get or Set Currency Id
        /// </summary>
        public string CurId
        {
            get { return Entity?.CurId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurId, value))
                    {
                        // The currency id is stored as a raw string, with no lookup or validation
                        // at this point.
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        /// <summary>
        /// Get or Set SLO Delivery Location
        /// </summary>
        public string SloDeliveryLocation
        {
            get { return Entity?.SloDeliveryLocation; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SloDeliveryLocation, value))
                    {
                        // A delivery location change follows the same rule: it marks the wrapper
                        // dirty only when the value differs.
                        Entity.SloDeliveryLocation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SloDeliveryLocation);
                }
            }
        }

        /// <summary>
        /// Get or Set Status Description
        /// </summary>
        public string StatusDescription
        {
            get { return Entity?.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        // The description is written as given, even if it no longer matches
                        // StatusId or StatusCode.
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// Get or Set Status Code
        /// </summary>
        public string StatusCode
        {
            get { return Entity?.StatusCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusCode, value))
                    {
                        // Status code writes go through the same equality check, so re-setting the
                        // current code only re-notifies.
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }

        /// <summary>
        /// Get or Set Stage Id
        /// </summary>
        public string StageId
        {
            get { return Entity?.StageId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StageId, value))
                    {
                        // StageId and StageDescription are set separately, so a caller changing
                        // the stage should set both.
                        Entity.StageId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StageId);
                }
            }
        }

        /// <summary>
        /// Get or Set Stage Description
        /// </summary>
        public string StageDescription
        {
            get { return Entity?.StageDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StageDescription, value))
                    {
                        Entity.StageDescription = value;
                        AddConditionalIsDirty();
                    }

                    // The notice follows the entity write, so a handler that reads
                    // StageDescription sees the stored value.
                    RaisePropertyChanged(() => StageDescription);
                }
            }
        }

        /// <summary>
        /// Get Company Id-Order Number
        /// </summary>
        public string CoyAndOrderNo => AccountingCompanyId + "-" + OrderNumber;

        #endregion
        #endregion

        #endregion

        #region New Instance(s)

        /// <summary>
        /// Constructor for Sales Order Detail Response View Model
        /// </summary>
        public SalesOrderDetailResponseViewModel(SalesOrderDetailResponse entity, INavigationContext context)
            : this(entity, context, true) { } 

        /// <summary>
        /// Constructor for Sales Order Detail Response View Model
        /// </summary>
        public SalesOrderDetailResponseViewModel(SalesOrderDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Constructor for Sales Order Detail Response View Model
        /// </summary>
        public SalesOrderDetailResponseViewModel(INavigationContext context)
            : this(context, true) { } 

        /// <summary>
        /// Constructor for Sales Order Detail Response View Model
        /// </summary>
        public SalesOrderDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesOrderDetailResponse(), context, true, isStartMarkingDirty, true) { } 

        /// <summary>
        /// Constructor for Sales Order Detail Response View Model
        /// </summary>
        public SalesOrderDetailResponseViewModel() { }
        #endregion
    }
}
