using EvraTo.Contracts.Custom.UserTask.DataTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Wraps a link. With no entity, reads give an empty string rather than null.
    /// </summary>
    public class SystemLinkViewModel : BaseEntityWrapper<SystemLink>
    {
        #region Properties

        public string Url
        {
            get
            {
                return Entity != null ? Entity.Url : string.Empty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Url, value))
                    {
                        Entity.Url = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Url);
                }
            }
        }
        public string Text
        {
            get
            {
                return Entity != null ? Entity.Text : string.Empty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Text);
                }
            }
        }
        #endregion
        #region Constructors

        public SystemLinkViewModel(SystemLink entity, INavigationContext context) : base(entity, context, true, true)
        {
        }
        #endregion
        #region Methods

        /// <summary>
        /// Goes through the setters, so a value is marked dirty only if it actually loses
        /// whitespace. " Help " becomes "Help" and marks dirty, while "Help" stays clean. A null
        /// value stays null.
        /// </summary>
        public void TrimAll()
        {
            Text = Text?.Trim();
            Url = Url?.Trim();
        }
        #endregion
    }
}
