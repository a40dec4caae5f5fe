/*
 * Wraps an EngineLogBookSetupEntity through BaseWrapper and adds no members; its three
 * constructors pass the base a design-time context, a given context, or an existing entity
 * together with a context.
 */
using System.Linq.Expressions;

using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    /// <summary>
    /// EngineLogBookSetupViewModel
    /// </summary>  
    public class EngineLogBookSetupViewModel : BaseWrapper<EngineLogBookSetupEntity>
    {
        public EngineLogBookSetupViewModel() : base(NavigationContext.DesignContext())
        {
        }

        public EngineLogBookSetupViewModel(INavigationContext context) : base(context)
        {
        }

        public EngineLogBookSetupViewModel(EngineLogBookSetupEntity entity, INavigationContext context) : base(entity, context)
        {
        }
    }
}
