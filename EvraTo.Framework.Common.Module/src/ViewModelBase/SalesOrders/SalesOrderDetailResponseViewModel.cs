/*
 * Wraps a sales order detail response for display. It offers editable created and order dates with
 * dirty tracking. It maps the order's status and stage ids to KPI colours, and it exposes a flag
 * for the order stage. The colour getters compare ids against enum keys from EnumsHelper in a
 * fixed order, and the first match wins.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.SalesOrders
{
    public partial class SalesOrderDetailResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.SalesOrderDetailResponse>
    {
        public DateTime? CreatedDate
        {
            // With no entity, this returns default(DateTime), which is DateTime.MinValue and not
            // null, unlike the other wrappers' date getters.
            get => Entity != null ? Entity.CreatedDate : default(DateTime);
            set
            {
                if (Entity != null)
                {
                    // Dirty marking happens only on a real change; the notification below is
                    // raised whenever an entity exists.
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedDate);

                }
            }
        }
        public DateTime? OrderDate
        {
            get => Entity != null ? Entity.OrderDate : default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        public KPI SalesOrderStatus
        {
            get
            {
                // Status colours: Rejected or PartiallyDelivered give Amber, Approved, Sent or Won
                // give Green, Draft or AwaitingApproval give Grey, Closed gives White, and any
                // other id falls through to Green. This first test reads Entity.StatusId directly,
                // so it needs an entity.
                if (StatusId ==
                    EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Rejected) ||
                    Entity.StatusId ==
                    EnumsHelper.GetKeyValue(EntitySalesOrderStatus.PartiallyDelivered))//REJECTED
                {
                    return KPI.Amber;
                }
                else if (StatusId ==
                    EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Approved) ||
                    StatusId ==
                    EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Sent) || StatusId ==  EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Won))
                {
                    return KPI.Green;
                }
                else if (StatusId ==
                       EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Draft) ||
                       StatusId ==
                       EnumsHelper.GetKeyValue(EntitySalesOrderStatus.AwaitingApproval))
                {
                    return KPI.Grey;
                }
                else if (StatusId ==
                       EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Closed))
                {
                    return KPI.White;
                }
                else return KPI.Green;
            }
        }
        public KPI SalesOrderStage
        {
            get
            {
                // Order maps to Blue, Quote to Green, and every other stage to None.
                if (StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.Order))
                {
                    return KPI.Blue;
                }
                else if (StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.Quote))
                {
                    return KPI.Green;
                }
                else
                    return KPI.None;
            }
        }

        public bool IsOrderStage
        {
            get
            {
                // Uses the same Order test as SalesOrderStage, so this is true exactly when
                // SalesOrderStage is Blue.
                if (StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.Order))
                {
                    return true;
                }
                else
                    return false;
            }
        }
    }
}
