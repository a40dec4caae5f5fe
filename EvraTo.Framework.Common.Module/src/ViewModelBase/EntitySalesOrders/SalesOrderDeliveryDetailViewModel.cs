/*
 * Wraps a sales order delivery detail entity and exposes its requested delivery date, requested
 * ship date and expiry date as bindable nullable dates. Each setter writes straight to the entity,
 * marks it dirty only when the value really changes, raises notification on every assignment, and
 * does nothing when no entity is wrapped. The constructors either wrap a given entity or create a
 * new one, and the isStartMarkingDirty flag defaults to true.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Reflection;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Telerik.Windows.Data;
using System.Reflection.Emit;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Resource.Enumerations.ShipsureMaintainer.PartMaintainer.UdlCode;
using System.Net.Mail;
using EvraTo.Framework.Common.Model.Company;
using EvraTo.Framework.Resource.Enumerations.MasterData.Vessel;
using EvraTo.Framework.Resource.Enumerations.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Resource.Enumerations.Logistics;
using EvraTo.Framework.Resource.Enumerations.Hrms;
using EvraTo.Framework.Resource.Enumerations.Forms;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// To Handle the business logic for Sales Order Delivery Detail.
    /// </summary>
    public class SalesOrderDeliveryDetailViewModel : BaseEntityWrapper<SalesOrderDeliveryDetail>
    {
        #region Properties

        public DateTime? ReqDeliveryDate
        {
            // Returns null when no entity is wrapped, the same as when the date itself is unset.
            get { return Entity?.ReqDeliveryDate; }
            set
            {
                // object.Equals on nullable dates treats null and null as equal and compares set
                // values to the tick, so a change only in the time of day still marks the entity
                // dirty.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReqDeliveryDate, value))
                    {
                        Entity.ReqDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReqDeliveryDate);
                }
            }
        }

        public DateTime? ReqShipDate
        {
            // Same write-through pattern as ReqDeliveryDate.
            get { return Entity?.ReqShipDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReqShipDate, value))
                    {
                        Entity.ReqShipDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReqShipDate);
                }
            }
        }

        public DateTime? ExpiryDate
        {
            // Same write-through pattern as ReqDeliveryDate.
            get { return Entity?.ExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        #endregion

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public SalesOrderDeliveryDetailViewModel(SalesOrderDeliveryDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false for the third base argument, where the new-entity constructor below passes
        /// true.
        /// </summary>
        public SalesOrderDeliveryDetailViewModel(SalesOrderDeliveryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Delegates to the new-entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public SalesOrderDeliveryDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new SalesOrderDeliveryDetail.
        /// </summary>
        public SalesOrderDeliveryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesOrderDeliveryDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public SalesOrderDeliveryDetailViewModel()
        {
        }
    }
}
