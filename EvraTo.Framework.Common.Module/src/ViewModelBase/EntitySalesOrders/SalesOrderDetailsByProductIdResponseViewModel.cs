/*
 * Wraps a sales order detail response for a product. It passes TotalAmount through to the entity
 * with the same change-only dirty tracking used by the other wrappers, and turns the order's
 * status id into a KPI value that the view can use to style the row.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class SalesOrderDetailsByProductIdResponseViewModel : BaseEntityWrapper<SalesOrderDetailsByProductIdResponse>
    {
        #region Constructor

        #endregion

        #region abstract Implementations

        #endregion

        #region Public Property
        /// <summary>
        /// The setter writes only when an entity exists, adds the dirty flag only on a real change
        /// and raises notification on every set.
        /// </summary>
        public decimal? TotalAmount
        {
            get
            {
                return Entity?.TotalAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmount);
                } 
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins. Rejected or PartiallyDelivered gives
        /// Error; Approved, Sent or Won gives Normal; Draft or AwaitingApproval gives InProcess;
        /// Closed gives GrayedText; any other id falls back to Normal. The second comparison reads
        /// Entity.StatusId directly, so the getter needs a non-null Entity whenever the status is
        /// not Rejected.
        /// </summary>
        public KPI SalesOrderStatus
        {
            get
            {
                if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Rejected) || Entity.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.PartiallyDelivered))
                {
                    return KPI.Error;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Approved) || StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Sent) || StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Won))
                {
                    return KPI.Normal;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Draft) || StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.AwaitingApproval))
                {
                    return KPI.InProcess;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Closed))
                {
                    return KPI.GrayedText;
                }
                return KPI.Normal;
            }
        }

        #endregion

        #region Private/internal field

        #endregion

        #region Command

        #endregion

        #region Method

        #endregion
    }
}
