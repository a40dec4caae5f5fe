/*
 * Wraps a SystemLink entity for binding, with one constructor that passes the entity and
 * navigation context to the base wrapper along with two true flags.
 */
using EvraTo.Contracts.Custom.UserTask.DataTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class SystemLinkViewModel : BaseEntityWrapper<SystemLink>
    {

        #region Properties
        #endregion
        #region Constructors

        public SystemLinkViewModel(SystemLink entity, INavigationContext context) : base(entity, context, true, true)
        {
        }

        #endregion
        #region Methods
        #endregion
    }
}
