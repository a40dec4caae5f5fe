/*
 * Wraps a CrewCombineExpTemplateResponse for editing. Properties write through to the entity and
 * mark it dirty when a value changes. A single validation rule requires a non-blank TemplateName,
 * and ExecuteSave sends the entity to the crewing data service. Every constructor path registers
 * that rule once through OnInitialised. ExecuteSave reports success by returning an UpdateResponse
 * that holds the same entity, and failure by returning null.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This create the Wrapper object/view model for CrewCombineExpTemplateResponse, Here you need to provide the contract name and it will generate the view model with all properties available
    /// </summary>
    public class CrewCombineExpTemplateResponseViewModel : BaseEntityWrapper<CrewCombineExpTemplateResponse>
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewCombineExpTemplateResponseViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CrewCombineExpTemplateResponseViewModel(INavigationContext context,bool isStartMarkingDirty)
            : base(new CrewCombineExpTemplateResponse(),context,true,isStartMarkingDirty,true)
        {
            // Registers validation rules once for this constructor; the context-only constructor
            // reaches here through chaining, so it does not call OnInitialised itself.
            OnInitialised();
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Write-through with dirty marking only on a real change; with no entity the write is
        /// ignored.
        /// </summary>
        public string TemplateId
        {
            get { return Entity?.TemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }
        /// <summary>
        /// The validation rule registered in CreateValidationRules reads this property.
        /// </summary>
        public string TemplateName
        {
            get { return Entity?.TemplateName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateName, value))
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
            get { return Entity?.TemplateDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateDesc, value))
                    {
                        Entity.TemplateDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateDesc);
                }
            }
        }

        /// <summary>
        /// The getter falls back to false when there is no entity, so a binding never sees null.
        /// </summary>
        public bool TemplateIsActive
        {
            get { return Entity?.TemplateIsActive ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateIsActive, value))
                    {
                        Entity.TemplateIsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateIsActive);
                }
            }
        }


        #endregion Public Properties

        #region Validation
        /// <summary>
        /// Shared by the constructors so that the rule set is built the same way whichever entity
        /// source is used.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        /// <summary>
        /// Creates the validation rules.
        /// </summary>
        private void CreateValidationRules()
        {
            // Blank means null, empty, or whitespace only, so "   " fails with the message below,
            // while "A" passes and gets an empty string back.
            AddPropertyValidation(() => TemplateName, () =>
            {
                if (string.IsNullOrWhiteSpace(TemplateName))
                {
                    return "Template name cannot be blank.";
                }

                return string.Empty;
            });

        }

        #endregion

        #region Abstract Methods


        /// <summary>
        /// The base class supplies the entity and token; this override only performs the service
        /// call and maps its bool result.
        /// </summary>
        protected override async  Task<UpdateResponse<CrewCombineExpTemplateResponse>> ExecuteSave(CrewCombineExpTemplateResponse entity,CancellationToken token)
        {
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCombineExpTemplateDetails(entity,token);
            // On true, the saved entity itself is returned inside the response; no fresh copy
            // comes back from the service.
            if (result)
            {
                return new UpdateResponse<CrewCombineExpTemplateResponse> { Result = entity };
            }
            // A false result becomes a null response, which is how failure reaches the caller.
            return null;
        }
        #endregion

        /// <summary>
        /// Delegates to the two-argument constructor with isStartMarkingDirty true, which creates
        /// an empty entity and registers validation.
        /// </summary>
        public CrewCombineExpTemplateResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity with false, true, true as the base flags, then registers
        /// validation the same way as the other constructors.
        /// </summary>
        public CrewCombineExpTemplateResponseViewModel(CrewCombineExpTemplateResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
    }
}
