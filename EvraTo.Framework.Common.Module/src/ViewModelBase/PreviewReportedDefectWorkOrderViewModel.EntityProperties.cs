/*
 * Exposes the text fields and the additional-job flag of a reported defect work order as bindable
 * properties, and provides the constructors for the whole wrapper. Every setter follows one
 * sequence: check that an entity is attached, compare the old and new values with object.Equals,
 * write and mark dirty only when they differ, then raise PropertyChanged for that property. The
 * constructors reach the base in two ways, either wrapping the caller's work order or creating a
 * new one. The two-argument forms default isStartMarkingDirty to true.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a PreviewReportedDefectWorkOrder for display. While Entity is null, setters do nothing
    /// and getters return null, false or no date.
    /// </summary>
    public partial class PreviewReportedDefectWorkOrderViewModel : BaseEntityWrapper<PreviewReportedDefectWorkOrder>
    {
        public string DwoId
        {
            // A null result means either that there is no entity or that no identifier is set.
            // Callers cannot tell the two apart from this getter.
            get { return Entity != null ? Entity.DwoId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning an equal string does
                    // not mark the view model dirty.
                    if (!object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        // Called after the write, so the entity already holds the new value when
                        // the wrapper is marked dirty.
                        AddConditionalIsDirty();
                    }

                    // Raised even when nothing changed, so bound controls re-read the value after
                    // every assignment.
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        public string DefectName
        {
            // An empty string stored on the entity is returned as it is. Only a missing entity
            // turns into null.
            get { return Entity != null ? Entity.DefectName : null; }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal, so a name that differs only in case or in
                    // trailing spaces counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefectName);
                }
            }
        }
        public string SystemAreaName
        {
            // Returns the area name stored on the entity. The wrapper does not look it up or
            // derive it.
            get { return Entity != null ? Entity.SystemAreaName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }
        /// <summary>
        /// The before and after conditions are separate entity fields with nothing tying one to the
        /// other. Each setter updates only its own field.
        /// </summary>
        public string ConditionBeforeWorkDone
        {
            get { return Entity != null ? Entity.ConditionBeforeWorkDone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConditionBeforeWorkDone, value))
                    {
                        Entity.ConditionBeforeWorkDone = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConditionBeforeWorkDone);
                }
            }
        }
        public string ConditionAfterWorkDone
        {
            get { return Entity != null ? Entity.ConditionAfterWorkDone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConditionAfterWorkDone, value))
                    {
                        Entity.ConditionAfterWorkDone = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConditionAfterWorkDone);
                }
            }
        }
        public string RemarkAndFindings
        {
            get { return Entity != null ? Entity.RemarkAndFindings : null; }
            set
            {
                if (Entity != null)
                {
                    // Assigning null over an empty string counts as a change, because
                    // object.Equals treats null and an empty string as different.
                    if (!object.Equals(Entity.RemarkAndFindings, value))
                    {
                        Entity.RemarkAndFindings = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RemarkAndFindings);
                }
            }
        }
        public bool IsAdditionalJobReported
        {
            // default(bool) is false, so a missing entity reads the same as a work order with no
            // additional job reported.
            get { return Entity != null ? Entity.IsAdditionalJobReported : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // The boxed bools compare by value, so setting false over false is not a
                    // change.
                    if (!object.Equals(Entity.IsAdditionalJobReported, value))
                    {
                        Entity.IsAdditionalJobReported = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAdditionalJobReported);
                }
            }
        }
        public string InvestigationAnalysis
        {
            get { return Entity != null ? Entity.InvestigationAnalysis : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvestigationAnalysis, value))
                    {
                        // The analysis and the conclusion are stored as independent strings.
                        // Neither setter checks or clears the other.
                        Entity.InvestigationAnalysis = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvestigationAnalysis);
                }
            }
        }
        public string InvestigationConclusion
        {
            get { return Entity != null ? Entity.InvestigationConclusion : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvestigationConclusion, value))
                    {
                        Entity.InvestigationConclusion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvestigationConclusion);
                }
            }
        }

        /// <summary>
        /// Both shorter constructors pass true for isStartMarkingDirty.
        /// </summary>
        public PreviewReportedDefectWorkOrderViewModel(PreviewReportedDefectWorkOrder entity , INavigationContext context) : this(entity, context, true)
        {}

        /// <summary>
        /// Calls a four-argument base constructor with false as the third argument, and the
        /// caller's work order is passed straight to it. The setup response and audit log wrappers
        /// pass a fifth argument here, and this one does not.
        /// </summary>
        public PreviewReportedDefectWorkOrderViewModel(PreviewReportedDefectWorkOrder entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {}

        public PreviewReportedDefectWorkOrderViewModel(INavigationContext context) : this(context, true)
        {}

        /// <summary>
        /// Starts from a new, empty work order and passes true as the third base argument, where
        /// the wrapping constructors pass false.
        /// </summary>
        public PreviewReportedDefectWorkOrderViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PreviewReportedDefectWorkOrder(), context, true, isStartMarkingDirty)
        {}
        /// <summary>
        /// This constructor does no setup of its own.
        /// </summary>
        public PreviewReportedDefectWorkOrderViewModel()
        {}
    }
}
