/*
 * Wraps a planned-maintenance CBM task parameter request and exposes its fuel source, grade, task
 * and task template ids as bindable string properties. Each setter writes through to the wrapped
 * entity, flags dirty state only when the value actually changes, and then raises a change
 * notification. Constructors either wrap an existing request or create a new empty one, and
 * `isStartMarkingDirty` defaults to true when it is omitted.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CBMTaskParameterRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskParameterRequest>
    {
        #region Properties

        public string FuelSourceId
        {
            // Returns null while no entity is wrapped, for example after the parameterless
            // constructor.
            get => Entity?.FuelSourceId;
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised.
                if (Entity != null)
                {
                    // `Equals` treats null and null as equal, so assigning the current value (say
                    // "A" over "A") leaves dirty tracking untouched.
                    if (!Equals(Entity.FuelSourceId, value))
                    {
                        Entity.FuelSourceId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views refresh on every
                    // assignment.
                    RaisePropertyChanged(() => FuelSourceId);
                }
            }
        }

        public string GradeId
        {
            get => Entity?.GradeId;
            set
            {
                if (Entity != null)
                {
                    // Same write-through, dirty-on-change pattern as `FuelSourceId`.
                    if (!Equals(Entity.GradeId, value))
                    {
                        Entity.GradeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GradeId);
                }
            }
        }

        public string TaskId
        {
            get => Entity?.TaskId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskId, value))
                    {
                        Entity.TaskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskId);
                }
            }
        }

        public string TaskTemplateId
        {
            get => Entity?.TaskTemplateId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskTemplateId, value))
                    {
                        Entity.TaskTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskTemplateId);
                }
            }
        }

        public CBMTaskParameterRequestViewModel(CBMTaskParameterRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's request and passes false as the base's third argument, unlike the
        /// context-only overloads, which pass true.
        /// </summary>
        public CBMTaskParameterRequestViewModel(CBMTaskParameterRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public CBMTaskParameterRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a fresh request, so the setters take effect immediately instead of being
        /// ignored for a null entity.
        /// </summary>
        public CBMTaskParameterRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CBMTaskParameterRequest(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CBMTaskParameterRequestViewModel()
        {
        }

        #endregion
    }
}
