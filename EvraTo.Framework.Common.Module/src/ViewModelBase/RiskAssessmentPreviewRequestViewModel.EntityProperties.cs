/*
 * Holds preview filter criteria as bindable properties that write through to a
 * RiskAssessmentPreviewRequest, and each setter marks the wrapper dirty only on a real change. The
 * constructors only hand the entity, or a new empty one, to BaseEntityWrapper, and nothing runs
 * after that. Values are passed on as given, with no checks between fields, so any combination of
 * vessel, status and text can be stored.
 */
using System;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Filter model for previewing risk assessments. It registers no validation and defines no save
    /// or delete, so it only holds the criteria on its entity.
    /// </summary>
    public partial class RiskAssessmentPreviewRequestViewModel : BaseEntityWrapper<RiskAssessmentPreviewRequest>
    {
        #region Properties
        /// <summary>
        /// Same setter pattern as the other wrappers: dirty only on a real change, PropertyChanged
        /// on every assignment, and ignored when there is no Entity.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string RiskAssessmentVesselId
        {
            // With no Entity this reads as null, which is the same as an unset identifier.
            get => Entity?.RiskAssessmentVesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskAssessmentVesselId, value))
                    {
                        Entity.RiskAssessmentVesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RiskAssessmentVesselId);
                }
            }
        }

        public bool ActiveStatus
        {
            // No Entity reads as false, which looks the same as an ActiveStatus deliberately set
            // to false.
            get => Entity?.ActiveStatus ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActiveStatus, value))
                    {
                        Entity.ActiveStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActiveStatus);
                }
            }
        }

        public RiskAssessment RiskAssessment
        {
            // With no Entity the getter yields default(RiskAssessment), the type's own default
            // value, rather than anything read from a record.
            get => Entity?.RiskAssessment ?? default(RiskAssessment);
            set
            {
                if (Entity != null)
                {
                    // object.Equals uses the type's own equality. For a reference type without an
                    // Equals override, an equal-looking copy still counts as a change and marks
                    // the wrapper dirty.
                    if (!object.Equals(Entity.RiskAssessment, value))
                    {
                        Entity.RiskAssessment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RiskAssessment);
                }
            }
        }

        public string WorkActivityDescription
        {
            // Free text is stored as given. Nothing here trims it or turns an empty string into
            // null.
            get => Entity?.WorkActivityDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkActivityDescription, value))
                    {
                        Entity.WorkActivityDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkActivityDescription);
                }
            }
        }

        /// <summary>
        /// Stored as given. Nothing in this view model works out whether an assessment is overdue.
        /// </summary>
        public bool IsOverDue
        {
            get => Entity?.IsOverDue ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOverDue, value))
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
        /// <summary>
        /// Defaults isStartMarkingDirty to true and otherwise matches the three-argument overload.
        /// </summary>
        public RiskAssessmentPreviewRequestViewModel(RiskAssessmentPreviewRequest entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// There is no OnInitialised call, because this wrapper has no validation rules.
        /// </summary>
        public RiskAssessmentPreviewRequestViewModel(RiskAssessmentPreviewRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public RiskAssessmentPreviewRequestViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Wraps a freshly created RiskAssessmentPreviewRequest, so every property starts from that
        /// type's initial values.
        /// </summary>
        public RiskAssessmentPreviewRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new RiskAssessmentPreviewRequest(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Passes no entity to the base constructor and runs no setup of its own.
        /// </summary>
        public RiskAssessmentPreviewRequestViewModel() { }
        #endregion
    }
}
