/*
 * Typed observable collection of EmissionDetailResponseViewModel items. One constructor takes the
 * runtime navigation context. The parameterless one supplies a design-time context, so the
 * collection can be created without arguments.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class EmissionDetailCollection : SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.EmissionDetailResponseViewModel>
    {
        public EmissionDetailCollection(INavigationContext context) : base(context)
        {
        }
        public EmissionDetailCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }
    }
}
