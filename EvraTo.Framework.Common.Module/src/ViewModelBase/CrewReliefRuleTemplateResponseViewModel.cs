/*
 * Wraps one relief rule template record so a screen can edit and save it. Each property reads from
 * and writes to the wrapped Entity, marks the record dirty only when a value actually changes, and
 * raises change notification. Both constructors that take a navigation context run OnInitialised,
 * which registers the one validation rule, a non-blank TemplateName. ExecuteSave sends the Entity
 * to the crewing data service and turns the service's yes/no answer into an update response or
 * null.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewReliefRuleTemplateResponseViewModel : BaseEntityWrapper<CrewReliefRuleTemplateResponse>
    {
        /// <summary>
        /// Same wrapper pattern for every property here: with no Entity the getter gives null and
        /// the setter does nothing. The dirty mark is added only on a real change, but notification
        /// is raised on every set while an Entity exists.
        /// </summary>
        public string TemplateId
        {
            get { return Entity != null ? Entity.TemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);

                }
            }
        }
        public string TemplateName
        {
            get { return Entity != null ? Entity.TemplateName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateName);

                }
            }
        }
        public string TemplateDesc
        {
            get { return Entity != null ? Entity.TemplateDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateDesc, value))
                    {
                        Entity.TemplateDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateDesc);

                }
            }
        }
        public bool TemplateIsActive
        {
            // Reads false when there is no Entity, so an unloaded template looks inactive rather
            // than failing.
            get { return Entity != null && Entity.TemplateIsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateIsActive, value))
                    {
                        Entity.TemplateIsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateIsActive);

                }
            }
        }

        /// <summary>
        /// Only a new template can be created; the base is given true, the same value used for new
        /// records elsewhere.
        /// </summary>
        public CrewReliefRuleTemplateResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new CrewReliefRuleTemplateResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Both constructors that take a context call this, so the TemplateName rule is in place
        /// before the view model is used.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            // The rule is checked against the current TemplateName each time it is evaluated; for
            // example, "   " fails because whitespace-only names count as blank.
            AddPropertyValidation(() => TemplateName, () =>
            {
                if (string.IsNullOrWhiteSpace(TemplateName))
                    return "Template name cannot be blank.";
                // Returns an empty string on success where the other models return null; any code
                // that checks for errors must accept both.
                return string.Empty;
            });
        }
        /// <summary>
        /// Saves through the crewing data service and returns the same entity that was passed in as
        /// the result. When the service reports failure, null is returned instead of a response, so
        /// callers must check for null.
        /// </summary>
        protected override async Task<UpdateResponse<CrewReliefRuleTemplateResponse>> ExecuteSave(CrewReliefRuleTemplateResponse entity, CancellationToken token)
        {
            // The service returns only true or false, so there is no server copy of the saved
            // record to pass back.
            bool result = await VMService.DataService.CrewingDataserviceAPI.SaveReliefRuleTemplateDetails(entity, token);

            if (result)
            {
                return new UpdateResponse<CrewReliefRuleTemplateResponse>()
                {
                    Result = entity,
                };
            }
            return null;
        }

        /// <summary>
        /// Wraps an existing record, so the base is given false instead of true, plus an extra true
        /// argument that the other constructors do not pass.
        /// </summary>
        public CrewReliefRuleTemplateResponseViewModel(CrewReliefRuleTemplateResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so no TemplateName validation is registered on an instance made
        /// this way.
        /// </summary>
        public CrewReliefRuleTemplateResponseViewModel()
        {
        }
    }
}
