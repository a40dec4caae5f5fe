/*
 * Wraps an OperationalChartAccPayScaleMappingRequest so views can bind to its ChartHeaderId and
 * IsFetchCrewRanks. Each property reads from and writes to the wrapped Entity. A setter writes
 * only a changed value, then asks the base to mark the wrapper dirty, and raises a change
 * notification. Without an Entity, getters return defaults and setters do nothing. The
 * constructors either wrap a supplied entity or create a new one, and both routes reach the same
 * base constructor.
 */
using System.Windows;
using EvraTo.Contracts.Custom.Budget;
using Telerik.Windows.Documents.Core.Data;
using Telerik.Windows.Documents.Media;
using System;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OperationalChartAccPayScaleMappingRequestViewModel : BaseEntityWrapper<OperationalChartAccPayScaleMappingRequest>
    {
        public System.String ChartHeaderId
        {
            // With no entity wrapped this returns null, so bindings never dereference a missing
            // Entity.
            get { return Entity != null ? Entity.ChartHeaderId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so assigning null over null neither
                    // writes nor marks dirty.
                    if (!Object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    // This notification fires even for an unchanged value; only the dirty mark
                    // depends on a real change.
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }
        public System.Boolean IsFetchCrewRanks
        {
            get { return Entity != null ? Entity.IsFetchCrewRanks : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    // For example, setting true while the entity holds false writes true and marks
                    // dirty, but setting false over false skips both and still notifies.
                    if (!Object.Equals(Entity.IsFetchCrewRanks, value))
                    {
                        Entity.IsFetchCrewRanks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFetchCrewRanks);
                }
            }
        }

        public OperationalChartAccPayScaleMappingRequestViewModel(OperationalChartAccPayScaleMappingRequest entity, INavigationContext context)
            : this(entity, context, true) { }
        public OperationalChartAccPayScaleMappingRequestViewModel(OperationalChartAccPayScaleMappingRequest entity, INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }
        public OperationalChartAccPayScaleMappingRequestViewModel(INavigationContext context)
            : this(context, true) { }
        public OperationalChartAccPayScaleMappingRequestViewModel(INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(new OperationalChartAccPayScaleMappingRequest(), context, true, isStartMarkingDirty, true) { }
        public OperationalChartAccPayScaleMappingRequestViewModel() { }
    }
}
