/*
 * Wraps a saved port planning search template: its id, name, owning user and the search parameters
 * stored with it. Property setters write through to the entity, marking it dirty only on a real
 * change. Saving is delegated to the port planning data service. The success message depends on
 * IsNewTemplate, which callers set, so it must reflect the state before the save.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortPlanningSearchTemplateViewModel : BaseEntityWrapper<PortPlanningSearchTemplate>
    {
        #region Constructors
        /// <summary>
        /// No entity is wrapped, so every getter returns null and every setter does nothing.
        /// </summary>
        public PortPlanningSearchTemplateViewModel()
        {
        }

        /// <summary>
        /// The isStartMarkingDirty argument defaults to true and is passed on to the base
        /// unchanged.
        /// </summary>
        public PortPlanningSearchTemplateViewModel(PortPlanningSearchTemplate entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        #endregion

        #region Private Variables
        /// <summary>
        /// False by default, so a template gets the update wording unless a caller marks it new.
        /// </summary>
        private Boolean _isNewTemplate;
        #endregion Private Variables

        #region Properties
        public String PcdId
        {
            get
            {
                return Entity?.PcdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PcdId, value))
                    {
                        Entity.PcdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PcdId);
                }
            }
        }
        public String Name
        {
            get
            {
                return Entity?.Name;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        /// <summary>
        /// Equals here is object.Equals. Unless the parameters type overrides it, assigning a
        /// different instance with the same values still marks the entity dirty, while changes made
        /// inside the current instance never pass through this setter.
        /// </summary>
        public PortPlanningSearchParameters OverviewSearchParameter
        {
            get
            {
                return Entity?.OverviewSearchParameter;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverviewSearchParameter, value))
                    {
                        Entity.OverviewSearchParameter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverviewSearchParameter);
                }
            }
        }
        public String UserId
        {
            get
            {
                return Entity?.UserId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Both new and existing templates are saved through the same service call with the flag
        /// set to true.
        /// </summary>
        protected override async Task<UpdateResponse<PortPlanningSearchTemplate>> ExecuteSave(PortPlanningSearchTemplate entity, CancellationToken token)
        {
            // The service response is returned as is, and the token is passed on so that
            // cancelling reaches the service call.
            return await VMService.DataService.PortPlanningService.SaveSearchTemplate(entity, true, token);
        }

        /// <summary>
        /// Falls back to a message without a name when the entity is null or its name is blank.
        /// </summary>
        protected override String GetSuccessCreateMessage(PortPlanningSearchTemplate entity)
        {
            // A name of "Asia" gives "Template 'Asia' created successfully.", while a name of "  "
            // gives "Template created successfully."
            return (entity != null && !String.IsNullOrWhiteSpace(entity.Name) ? $"Template '{entity.Name}' created successfully." : $"Template created successfully.");
        }

        /// <summary>
        /// IsNewTemplate decides between the create wording and the update wording. It must
        /// therefore still show the state from before the save when this message is built.
        /// </summary>
        protected override String GetSuccessSaveMessage(PortPlanningSearchTemplate entity)
        {
            // With IsNewTemplate false and the name "Asia", the result is "Template 'Asia' updated
            // successfully."
            return IsNewTemplate ? GetSuccessCreateMessage(entity) : (entity != null && !String.IsNullOrWhiteSpace(entity.Name) ? $"Template '{entity.Name}' updated successfully." : $"Template updated successfully.");
        }
        #endregion Methods

        public Boolean IsNewTemplate
        {
            get { return _isNewTemplate; }
            // The setter raises the change notice on every set without comparing values. It never
            // touches the entity or its dirty state.
            set
            {
                _isNewTemplate = value;
                RaisePropertyChanged(() => IsNewTemplate);
            }
        }
    }
}
