/*
 * Wraps a budget order details request, exposing its date range and record count for binding with
 * dirty tracking. TotalRecords presents the entity's nullable count as a plain int, treating null
 * as 0.
 */
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class VesBudgetOrderDetailsRequestViewModel : BaseEntityWrapper<VesBudgetOrderDetailsRequest>
    {
        #region Properties

        public DateTime? FromDate
        {
            // Returns null when no entity is wrapped, matching the nullable type of the entity's
            // date.
            get { return Entity != null ? Entity.FromDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return Entity != null ? Entity.ToDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public int TotalRecords
        {
            // A stored null reads as 0, so bindings always receive a number.
            get { return Entity != null ? Entity.TotalRecords.GetValueOrDefault() : 0; }
            set
            {
                if (Entity != null)
                {
                    // The comparison uses the defaulted value. Setting 0 while the entity holds
                    // null counts as no change: the entity stays null and is not marked dirty,
                    // though the notification is still raised.
                    if (!object.Equals(Entity.TotalRecords.GetValueOrDefault(), value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        #endregion
    }
}
