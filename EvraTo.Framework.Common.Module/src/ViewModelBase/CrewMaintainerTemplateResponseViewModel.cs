/*
 * Presents a CrewMaintainerTemplateResponse as two bindable strings. Each getter reads the entity,
 * and each setter copies a new value to it, calls AddConditionalIsDirty only on an actual change,
 * then raises a notification. When no entity is present, reads return null and writes are ignored
 * without notifying.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// A crew maintainer template (relief rule or combined experience) in a side list.
    /// </summary>
    public class CrewMaintainerTemplateResponseViewModel : BaseEntityWrapper<CrewMaintainerTemplateResponse>
    {
        public CrewMaintainerTemplateResponseViewModel()
        {
        }

        public CrewMaintainerTemplateResponseViewModel(CrewMaintainerTemplateResponse entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        public string TemplateId
        {
            get { return Entity != null ? Entity.TemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and handles null, so setting null
                    // over an existing id, or an id over null, counts as a change.
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateId);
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
                    if (!object.Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateName);
                }
            }
        }
    }
}
