/*
 * Exposes the mapping row's eight string identifiers as bindable properties over the wrapped
 * OperationalChartAccPayScaleMappingResponse. Each setter compares the incoming value with the
 * entity's, writes it through, and calls AddConditionalIsDirty only when the two differ. It then
 * raises PropertyChanged for that property. The constructors settle two things up front: whether
 * the wrapper takes a caller's entity or creates a new one, and whether edits begin dirty marking.
 * The shorter overloads fix that choice to true.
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
    /// <summary>
    /// Wraps one row linking a budget chart account to crew pay scales by rank and nationality.
    /// Every property here keeps the same rule: without an entity, reads give the type default and
    /// writes are dropped silently.
    /// </summary>
    public partial class OperationalChartAccPayScaleMappingResponseViewModel : BaseEntityWrapper<OperationalChartAccPayScaleMappingResponse>
    {
        public System.String CtdCtsMappingId
        {
            // default(System.String) is null, so a wrapper with no entity and an entity whose
            // identifier is unset both read as null here.
            get { return Entity != null ? Entity.CtdCtsMappingId : default(System.String); }
            set
            {
                // With no entity the setter also skips PropertyChanged, so bindings get no
                // notification at all for a dropped write.
                if (Entity != null)
                {
                    // Object.Equals compares strings by content. An equal string from another
                    // source does not mark the record dirty, and null against null counts as
                    // equal.
                    if (!Object.Equals(Entity.CtdCtsMappingId, value))
                    {
                        Entity.CtdCtsMappingId = value;
                        // Called after the assignment, so whatever AddConditionalIsDirty does runs
                        // against an entity that already holds the new identifier.
                        AddConditionalIsDirty();
                    }
                    // The lambda resolves the property name at compile time, so renaming the
                    // property carries the notification with it instead of leaving a stale string.
                    RaisePropertyChanged(() => CtdCtsMappingId);
                }
            }
        }
        public System.String ChartHeaderId
        {
            get { return Entity != null ? Entity.ChartHeaderId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }
        /// <summary>
        /// String equality here is ordinal and case-sensitive. Replacing "acc1" with "ACC1" counts
        /// as a change and calls AddConditionalIsDirty, while writing "ACC1" over "ACC1" does not.
        /// </summary>
        public System.String AccountCode
        {
            get { return Entity != null ? Entity.AccountCode : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }
        /// <summary>
        /// A value assigned before an entity exists is lost, not kept for later, because the setter
        /// stores nothing outside the entity.
        /// </summary>
        public System.String CostSplitupId
        {
            get { return Entity != null ? Entity.CostSplitupId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CostSplitupId, value))
                    {
                        Entity.CostSplitupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostSplitupId);
                }
            }
        }
        /// <summary>
        /// Null and the empty string are different values, so writing "" over a null
        /// RankCategoryNatMappingId counts as a change and reaches AddConditionalIsDirty.
        /// </summary>
        public System.String RankCategoryNatMappingId
        {
            get { return Entity != null ? Entity.RankCategoryNatMappingId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankCategoryNatMappingId, value))
                    {
                        Entity.RankCategoryNatMappingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryNatMappingId);
                }
            }
        }
        public System.String RankCategoryId
        {
            get { return Entity != null ? Entity.RankCategoryId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankCategoryId, value))
                    {
                        Entity.RankCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryId);
                }
            }
        }
        public System.String RankId
        {
            get { return Entity != null ? Entity.RankId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        /// <summary>
        /// NationalityId is stored independently of RankId. Setting one never touches or notifies
        /// the other, so each needs its own assignment.
        /// </summary>
        public System.String NationalityId
        {
            get { return Entity != null ? Entity.NationalityId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true, so edits to
        /// the supplied entity are dirty-tracked from the first change.
        /// </summary>
        public OperationalChartAccPayScaleMappingResponseViewModel(OperationalChartAccPayScaleMappingResponse entity, INavigationContext context)
            : this(entity, context, true) { }
        /// <summary>
        /// The caller chooses whether edits start marking the record dirty. The two-argument
        /// overload passes true.
        /// </summary>
        public OperationalChartAccPayScaleMappingResponseViewModel(OperationalChartAccPayScaleMappingResponse entity, INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }
        /// <summary>
        /// Chains with isStartMarkingDirty set to true, so the fresh entity created by the next
        /// overload is dirty-tracked from its first edit.
        /// </summary>
        public OperationalChartAccPayScaleMappingResponseViewModel(INavigationContext context)
            : this(context, true) { }
        /// <summary>
        /// Creates a fresh response entity. It is the only path that passes true as the third base
        /// argument.
        /// </summary>
        public OperationalChartAccPayScaleMappingResponseViewModel(INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(new OperationalChartAccPayScaleMappingResponse(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Passes nothing to the base. Until an entity is present, reads return defaults and writes
        /// are ignored.
        /// </summary>
        public OperationalChartAccPayScaleMappingResponseViewModel() { }
    }
}
