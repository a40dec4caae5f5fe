/*
 * Wraps an FRVesselsByFrdIdResponse entity so that its company id and its vessel and chart names
 * can be bound and edited. Each getter returns null when no entity is wrapped. Each setter writes
 * to the entity, flags dirtiness through AddConditionalIsDirty only on a real change, and then
 * raises a change notification. Unlike the budget-details wrapper, no constructor here creates an
 * entity itself: one must be supplied, or the parameterless form is used.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public class FRVesselsByFrdIdResponseViewModel : BaseEntityWrapper<FRVesselsByFrdIdResponse>
    {
        #region Properties
        public String CoyId
        {
            get { return Entity == null ? null : this.Entity.CoyId; }
            set
            {
                // With no entity wrapped, the setter does nothing at all, not even the change
                // notification below.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public String VesselName
        {
            get { return Entity == null ? null : this.Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    // The comparison is by value, so setting the same vessel name again does not
                    // mark the wrapper dirty.
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
       
        public String ChartName
        {
            get { return Entity == null ? null : this.Entity.ChartName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartName, value))
                    {
                        Entity.ChartName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartName);
                }
            }
        }

        public String ClientChartName
        {
            get { return Entity == null ? null : this.Entity.ClientChartName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientChartName, value))
                    {
                        Entity.ClientChartName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientChartName);
                }
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// Passes nothing to the base; if Entity ends up null, every getter here returns null and
        /// every setter is ignored.
        /// </summary>
        public FRVesselsByFrdIdResponseViewModel()
        {
        }

        public FRVesselsByFrdIdResponseViewModel(FRVesselsByFrdIdResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// isStartMarkingDirty is forwarded unchanged and defaults to true through the two-argument
        /// overload. The false third argument matches how the budget-details wrapper handles
        /// supplied entities.
        /// </summary>
        public FRVesselsByFrdIdResponseViewModel(FRVesselsByFrdIdResponse entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }
        #endregion
    }
}
