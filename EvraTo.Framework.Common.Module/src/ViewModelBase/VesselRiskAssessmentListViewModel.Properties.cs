/*
 * Wraps a VesselRiskAssessmentList entity for binding. Seven properties read and write straight
 * through to the wrapped Entity. Four more (RiskAssessmentNumber, SelectedVessel, RASortNumber,
 * RiskColor) keep view-only state in backing fields through Set and never touch the entity. Every
 * entity-backed setter keeps one order: skip everything when there is no entity, store and call
 * AddConditionalIsDirty only when the value differs, then raise the property change. The
 * constructors either wrap a supplied entity or create a new one, and those taking a context call
 * OnInitialised afterwards.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using directives

    using global::EvraTo.Contracts.Custom.Risk_Assessment;
    using global::EvraTo.DataServices.ShipSure.DAL;
    using global::EvraTo.Framework.Common.Model;
    using global::EvraTo.Framework.Common.Services;
    using System;
    using ResourceStrings = Resource.ResourceStrings;
    using KPI = EvraTo.Framework.Common.Model.KPI;
    using global::EvraTo.Framework.Common.ViewModel;
    using global::EvraTo.DataServices.Shared.Contracts.Common;

    #endregion

    public partial class VesselRiskAssessmentListViewModel : BaseEntityWrapper<VesselRiskAssessmentList>
    {

        #region Fields
        #endregion

        #region Properties
        public string RiskAssessmentVesselId
        {
            // With no entity the getter yields null, so a binding that reads an empty wrapper gets
            // null instead of a NullReferenceException.
            get { return Entity != null ? Entity.RiskAssessmentVesselId : null; }
            set
            {
                // Without an entity the assignment is dropped silently: nothing is stored and no
                // change notification is raised.
                if (Entity != null)
                {
                    // Equals here is the static object.Equals, so two nulls or two equal strings
                    // count as unchanged; assigning "A" over "A" skips the write and leaves the
                    // dirty state alone.
                    if (!Equals(Entity.RiskAssessmentVesselId, value))
                    {
                        Entity.RiskAssessmentVesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a bound control refreshes after
                    // every assignment while the dirty state moves only on real edits.
                    RaisePropertyChanged(() => RiskAssessmentVesselId);
                }
            }
        }

        public string Originator
        {
            get { return Entity != null ? Entity.Originator : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        public int HazardNo
        {
            // An empty wrapper reads as 0, which a caller cannot tell apart from a stored 0.
            get { return Entity != null ? Entity.HazardNo : 0; }
            set
            {
                if (Entity != null)
                {
                    // The ints are boxed for the comparison but still compared by value: setting
                    // HazardNo to 5 when it already holds 5 skips AddConditionalIsDirty yet still
                    // raises the change.
                    if (!Equals(Entity.HazardNo, value))
                    {
                        Entity.HazardNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HazardNo);
                }
            }
        }
        public string WorkActivityDescription
        {
            get { return Entity != null ? Entity.WorkActivityDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkActivityDescription, value))
                    {
                        Entity.WorkActivityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkActivityDescription);
                }
            }
        }

        public string SystemArea
        {
            get { return Entity != null ? Entity.SystemArea : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        public int RiskCount
        {
            get { return Entity != null ? Entity.RiskCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskCount, value))
                    {
                        Entity.RiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }

        public int MaxResidualRisk
        {
            get { return Entity != null ? Entity.MaxResidualRisk : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxResidualRisk, value))
                    {
                        Entity.MaxResidualRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxResidualRisk);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true when wrapping an existing entity.
        /// </summary>
        public VesselRiskAssessmentListViewModel(VesselRiskAssessmentList entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument because the entity comes from the caller;
        /// OnInitialised runs only after the base constructor has finished.
        /// </summary>
        public VesselRiskAssessmentListViewModel(VesselRiskAssessmentList entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public VesselRiskAssessmentListViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh VesselRiskAssessmentList and passes true as the third base argument, the
        /// one difference from the entity-taking path.
        /// </summary>
        public VesselRiskAssessmentListViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselRiskAssessmentList(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs only the base parameterless constructor and, unlike the other constructors, does
        /// not call OnInitialised.
        /// </summary>
        public VesselRiskAssessmentListViewModel()
        {
        }

        #endregion

        /// <summary>
        /// Unlike the entity-backed properties above, these go through Set with the backing field
        /// passed by ref and the property expression for the notification; none of them calls
        /// AddConditionalIsDirty.
        /// </summary>
        public string RiskAssessmentNumber
        {
            get { return _riskAssessmentNumber; }
            set { Set(() => RiskAssessmentNumber, ref _riskAssessmentNumber, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public decimal RASortNumber
        {
            get { return _raSortNumber; }
            set { Set(() => RASortNumber, ref _raSortNumber, value); }
        }

        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }
    }
}
