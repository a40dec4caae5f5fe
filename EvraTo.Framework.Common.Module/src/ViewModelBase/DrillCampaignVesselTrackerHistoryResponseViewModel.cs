/*
 * Wraps a drill campaign vessel tracker history response entity for binding, passing its history
 * id, last done date, due date and last-updated fields straight through to the wrapped Entity.
 * Each getter returns null while no Entity is set, and each setter does nothing in that case. A
 * setter marks the wrapper dirty only when object.Equals finds the new value different from the
 * stored one. Once an Entity exists, it raises its change notification on every assignment.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DrillCampaignVesselTrackerHistoryResponseViewModel : BaseEntityWrapper<DrillCampaignVesselTrackerHistoryResponse>
    {
        private string _vesselId;

        #region Properties

        public string VdhId
        {
            // Null propagation lets bindings read the property before an entity is attached; the
            // history id reads as null then.
            get { return Entity?.VdhId; }
            set
            {
                if (Entity != null)
                {
                    // Comparing first means that re-assigning the same value, such as a binding
                    // echoing it back, leaves the dirty state untouched.
                    if (!object.Equals(Entity.VdhId, value))
                    {
                        Entity.VdhId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when nothing changed, so a view can refresh after an unchanged
                    // write.
                    RaisePropertyChanged(() => VdhId);
                }
            }
        }

        public DateTime? LastDoneDate
        {
            get { return Entity?.LastDoneDate; }
            set
            {
                if (Entity != null)
                {
                    // For nullable dates, object.Equals treats two nulls as equal and compares
                    // boxed DateTime values by value, so writing an identical date does not dirty
                    // the record.
                    if (!object.Equals(Entity.LastDoneDate, value))
                    {
                        Entity.LastDoneDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastDoneDate);
                }
            }
        }

        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public string LastUpdatedBy
        {
            get { return Entity?.LastUpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastUpdatedBy, value))
                    {
                        Entity.LastUpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastUpdatedBy);
                }
            }
        }

        public DateTime? LastUpdatedOn
        {
            get { return Entity?.LastUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastUpdatedOn, value))
                    {
                        Entity.LastUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastUpdatedOn);
                }
            }
        }
        #endregion //Properties
    }
}
