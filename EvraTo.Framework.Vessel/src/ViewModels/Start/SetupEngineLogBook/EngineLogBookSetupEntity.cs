/*
 * Defines an entity with no members of its own for engine log book setup; both constructors only
 * hand BaseViewModel a navigation context, and the parameterless one uses the design-time context.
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
    /// EngineLogBookSetupEntity
    /// </summary>  
    public class EngineLogBookSetupEntity : BaseViewModel
    {
        public EngineLogBookSetupEntity(INavigationContext context) : base(context)
        {
        }

        public EngineLogBookSetupEntity() : base(NavigationContext.DesignContext())
        {
        }
    }
}
