/*
 * Exposes each field of a risk assessment general detail record as a bindable property that writes
 * straight through to the wrapped entity and reports real edits to the base wrapper's dirty
 * tracking. The constructors hand the entity, or a newly created one, to BaseEntityWrapper first.
 * Only then does OnInitialised register validation, so the rules are created against a populated
 * Entity. Value-typed properties read as false or 0 when there is no Entity, and string properties
 * read as null. The single override supplies the text shown after a successful save.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model over RiskAssessmentGeneralDetail. Each property reads and writes the wrapped
    /// entity directly. ActivityDescription and SystemAreaId are required, and saving goes through
    /// SaveRAGeneralDetail.
    /// </summary>
    public partial class RiskAssessmentGeneralDetailViewModel : BaseEntityWrapper<RiskAssessmentGeneralDetail>
    {

        #region On changing property
        #endregion

        public string VesselId
        {
            // With no Entity the getter returns null, the same as an entity whose VesselId is
            // unset, so a binding cannot tell the two cases apart.
            get => Entity?.VesselId;
            // This pattern is shared by every entity-backed setter. The view model is marked dirty
            // only when the value really differs, but PropertyChanged is raised either way so
            // bindings refresh. With no Entity the assignment is dropped and nothing is raised.
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and otherwise compares strings by
                    // value, so assigning the same text or null over null leaves the dirty state
                    // untouched.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // MVVM Light reads the property name from this expression, so renaming the
                    // property keeps the notification in step without a string literal.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string RavId
        {
            get => Entity?.RavId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RavId);
                }
            }
        }

        public string Originator
        {
            get => Entity?.Originator;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        public string WorkActivityId
        {
            get => Entity?.WorkActivityId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkActivityId, value))
                    {
                        Entity.WorkActivityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkActivityId);
                }
            }
        }

        public string ActivityDescription
        {
            get => Entity?.ActivityDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityDescription, value))
                    {
                        Entity.ActivityDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActivityDescription);
                }
            }
        }

        public string SystemAreaId
        {
            get => Entity?.SystemAreaId;
            set
            {
                // SystemAreaId and SystemAreaDescription are separate entity fields, and setting
                // one never updates the other.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get => Entity?.SystemAreaDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaDescription, value))
                    {
                        Entity.SystemAreaDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        public bool Active
        {
            // Returns false when there is no Entity, which a bound checkbox shows the same as a
            // stored false.
            get => Entity?.Active ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting true over true marks
                    // nothing dirty but still raises PropertyChanged.
                    if (!object.Equals(Entity.Active, value))
                    {
                        Entity.Active = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Active);
                }
            }
        }

        public bool CRM
        {
            get => Entity?.CRM ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CRM, value))
                    {
                        Entity.CRM = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CRM);
                }
            }
        }

        public bool Moc
        {
            get => Entity?.Moc ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Moc, value))
                    {
                        Entity.Moc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Moc);
                }
            }
        }

        public string ReviewTeam
        {
            get => Entity?.ReviewTeam;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewTeam, value))
                    {
                        Entity.ReviewTeam = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReviewTeam);
                }
            }
        }

        public int MaxResidualRisk
        {
            // No Entity reads as 0. The setter accepts any int, including negatives, and nothing
            // here limits the range.
            get => Entity?.MaxResidualRisk ?? default(int);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxResidualRisk, value))
                    {
                        Entity.MaxResidualRisk = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxResidualRisk);
                }
            }
        }

        /// <summary>
        /// CreatedBy is editable like every other field, and a change to it marks the record dirty
        /// just as any other edit would.
        /// </summary>
        public string CreatedBy
        {
            get => Entity?.CreatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and otherwise behaves exactly as the three-argument
        /// overload.
        /// </summary>
        public RiskAssessmentGeneralDetailViewModel(RiskAssessmentGeneralDetail entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Wraps an existing entity. The overload without isStartMarkingDirty passes true.
        /// </summary>
        public RiskAssessmentGeneralDetailViewModel(RiskAssessmentGeneralDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, so any rule created here sees
            // the real Entity.
            OnInitialised();
        }

        public RiskAssessmentGeneralDetailViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Starts from a new, empty RiskAssessmentGeneralDetail. The base receives true here, where
        /// the existing-entity overload passes false.
        /// </summary>
        public RiskAssessmentGeneralDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new RiskAssessmentGeneralDetail(), context, true, isStartMarkingDirty, true)
        {
            // Takes the same step as the existing-entity path, so both context-taking constructors
            // end up with validation registered.
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so no validation rules are registered for an instance built this
        /// way.
        /// </summary>
        public RiskAssessmentGeneralDetailViewModel() { }

        /// <summary>
        /// This is the one initialisation step shared by the context-taking constructors, and at
        /// present it only creates the validation rules.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();
        }

        #region Validation
        #endregion
        /// <summary>
        /// Only the save message is overridden here. The other messages come from the base class.
        /// </summary>
        protected override string GetSuccessSaveMessage(RiskAssessmentGeneralDetail entity)
        {
            // The entity argument is ignored, so every record gets the same fixed text.
            return "Risk assessment general details saved successfully.";
        }
    }
}
