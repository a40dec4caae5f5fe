/*
 * Exposes the seven integer counters of a VesselRiskAssessmentSummary entity as bindable
 * properties that read and write through the wrapped Entity. Each setter follows the same order:
 * ignore the call when no entity is wrapped, store the value and call AddConditionalIsDirty only
 * when it differs, then raise the change notification. Reads on an empty wrapper return 0.
 * Construction either wraps a supplied entity or creates a new VesselRiskAssessmentSummary, with
 * isStartMarkingDirty defaulting to true, and no post-construction hook is called.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using directives

    using global::EvraTo.Contracts.Custom.Risk_Assessment;
    using global::EvraTo.Framework.Common.Services;
    using System;
    using ResourceStrings = Resource.ResourceStrings;
    using global::EvraTo.Framework.Common.ViewModel;

    #endregion

    /// <summary>
    /// The counters are independent fields of the entity, and nothing here derives one from
    /// another, so Total is not recomputed when OverDue or Void change.
    /// </summary>
    public class VesselRiskAssessmentSummaryViewModel : BaseEntityWrapper<VesselRiskAssessmentSummary>
    {
        #region Properties
        public int OverDue
        {
            // 0 is returned both for an empty wrapper and for a stored zero, so a bound view
            // cannot tell them apart.
            get { return Entity != null ? Entity.OverDue : 0; }
            set
            {
                // A missing entity swallows the assignment without any notification, so the view
                // keeps showing 0.
                if (Entity != null)
                {
                    // The static object.Equals on boxed ints compares values: writing 4 over 4
                    // skips both the store and AddConditionalIsDirty.
                    if (!Equals(Entity.OverDue, value))
                    {
                        Entity.OverDue = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so even an assignment that changes nothing
                    // refreshes bindings.
                    RaisePropertyChanged(() => OverDue);
                }
            }
        }

        public int Void
        {
            get { return Entity != null ? Entity.Void : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Void, value))
                    {
                        Entity.Void = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Void);
                }
            }
        }

        public int Total
        {
            get { return Entity != null ? Entity.Total : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Total, value))
                    {
                        Entity.Total = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Total);
                }
            }
        }

        /// <summary>
        /// Average is an int like the other counters, so it carries no fractional part.
        /// </summary>
        public int Average
        {
            get { return Entity != null ? Entity.Average : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Average, value))
                    {
                        Entity.Average = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Average);
                }
            }
        }

        public int MediumAndAbove
        {
            get { return Entity != null ? Entity.MediumAndAbove : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MediumAndAbove, value))
                    {
                        Entity.MediumAndAbove = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediumAndAbove);
                }
            }
        }

        public int AdditionalControl
        {
            get { return Entity != null ? Entity.AdditionalControl : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdditionalControl, value))
                    {
                        Entity.AdditionalControl = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdditionalControl);
                }
            }
        }

        public int CreatedInLast7Days
        {
            get { return Entity != null ? Entity.CreatedInLast7Days : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedInLast7Days, value))
                    {
                        Entity.CreatedInLast7Days = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedInLast7Days);
                }
            }
        }
        #endregion

        #region Constructors

        public VesselRiskAssessmentSummaryViewModel(VesselRiskAssessmentSummary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument because the entity is supplied; the new-entity
        /// constructor below passes true.
        /// </summary>
        public VesselRiskAssessmentSummaryViewModel(VesselRiskAssessmentSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public VesselRiskAssessmentSummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselRiskAssessmentSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselRiskAssessmentSummary(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Relies solely on the base parameterless constructor.
        /// </summary>
        public VesselRiskAssessmentSummaryViewModel()
        {
        }
        #endregion
    }
}
