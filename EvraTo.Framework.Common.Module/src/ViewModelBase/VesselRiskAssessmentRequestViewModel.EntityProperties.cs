/*
 * Wraps a VesselRiskAssessmentRequest entity so that its RiskAssessment, ActiveStatus, RACount and
 * IsOverDue values can be bound, each one reading from and writing to the wrapped Entity. Setters
 * do nothing without an entity and mark the wrapper dirty only on a real change. They raise the
 * property change whenever an entity is present. The constructors only forward to the base wrapper
 * and call no initialisation hook.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using directives

    using global::EvraTo.Contracts.Custom.Risk_Assessment;
    using global::EvraTo.DataServices.Shared.Enumerations.Vessel;
    using global::EvraTo.Framework.Common.Services;
    using System;
    using ResourceStrings = Resource.ResourceStrings;
    using global::EvraTo.Framework.Common.ViewModel;

    #endregion

    public partial class VesselRiskAssessmentRequestViewModel : BaseEntityWrapper<VesselRiskAssessmentRequest>
    {
        #region Properties
        public RiskAssessment RiskAssessment
        {
            // The literal 0 is returned as the RiskAssessment value when no entity is wrapped, so
            // reads on an empty wrapper do not throw.
            get { return Entity != null ? Entity.RiskAssessment : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskAssessment, value))
                    {
                        Entity.RiskAssessment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessment);
                }
            }
        }

        public bool ActiveStatus
        {
            // Without an entity both booleans in this class read as false, the same as a stored
            // false.
            get { return Entity != null ? Entity.ActiveStatus : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActiveStatus, value))
                    {
                        Entity.ActiveStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActiveStatus);
                }
            }
        }

        public int RACount
        {
            get { return Entity != null ? Entity.RACount : 0; }
            set
            {
                if (Entity != null)
                {
                    // Comparison is on boxed values, so equal counts compare equal: assigning 3
                    // over 3 leaves the dirty state alone but still notifies.
                    if (!Equals(Entity.RACount, value))
                    {
                        Entity.RACount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RACount);
                }
            }
        }

        public bool IsOverDue
        {
            get { return Entity != null ? Entity.IsOverDue : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOverDue, value))
                    {
                        Entity.IsOverDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOverDue);
                }
            }
        }

        #endregion

        #region Constructors

        public VesselRiskAssessmentRequestViewModel(VesselRiskAssessmentRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument for a supplied entity; the new-entity
        /// constructor below passes true.
        /// </summary>
        public VesselRiskAssessmentRequestViewModel(VesselRiskAssessmentRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public VesselRiskAssessmentRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselRiskAssessmentRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselRiskAssessmentRequest(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Leaves all setup to the base parameterless constructor.
        /// </summary>
        public VesselRiskAssessmentRequestViewModel()
        {
        }
        #endregion
    }
}
