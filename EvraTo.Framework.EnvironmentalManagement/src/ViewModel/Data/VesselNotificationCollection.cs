/*
 * Observable collection of vessel notification rows that adds nothing to its base; one constructor
 * takes a runtime navigation context, the parameterless one supplies the design context.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    internal class VesselNotificationCollection : SpecialisedObservableCollection<VesselNotificationResponseViewModel>
    {
        public VesselNotificationCollection(INavigationContext context)
            : base(context)
        {

        }

        public VesselNotificationCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

        }
    }
}
