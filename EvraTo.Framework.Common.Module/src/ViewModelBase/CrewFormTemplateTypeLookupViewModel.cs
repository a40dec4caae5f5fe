/*
 * Wraps a CrewFormTemplateTypeLookup entity as a bindable view model exposing its FttId,
 * Description and ShortCode. Each property passes reads and writes through to the wrapped Entity
 * and calls AddConditionalIsDirty only when the value actually changes. It raises a change
 * notification on every assignment while an entity exists.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives


    using EvraTo.Framework.Common.Model.Crew;
    using EvraTo.Framework.Common.ViewModel;

    #endregion


    public class CrewFormTemplateTypeLookupViewModel : BaseEntityWrapper<CrewFormTemplateTypeLookup>
    {

        #region Property Declaration

        /// <summary>
        /// The getter returns null when there is no entity, and the setter then does nothing, not
        /// even notify. Assigning the current value skips the dirty call but still raises
        /// PropertyChanged.
        /// </summary>
        public string FttId
        {
            get
            {
                return Entity != null ? Entity.FttId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FttId, value))
                    {
                        Entity.FttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FttId);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string ShortCode
        {
            get
            {
                return Entity != null ? Entity.ShortCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }




        #endregion
    }
}
