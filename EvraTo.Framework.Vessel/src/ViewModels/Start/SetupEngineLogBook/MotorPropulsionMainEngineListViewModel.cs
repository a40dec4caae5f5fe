/*
 * A bindable collection of CylinderDetailViewModel entries. The parameterless constructor uses the
 * design context and adds three design-time entries, each with two cylinder units, air coolers and
 * turbochargers. The other constructors pass the context, and optionally a starting list, straight
 * to the base collection.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Windows.Documents;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class MotorPropulsionMainEngineListViewModel: SpecialisedObservableCollection<CylinderDetailViewModel>
    {
        public MotorPropulsionMainEngineListViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            Add(new CylinderDetailViewModel());
            Add(new CylinderDetailViewModel());
            Add(new CylinderDetailViewModel());
        }

        public MotorPropulsionMainEngineListViewModel(INavigationContext context) : base(context)
        {
        }

        public MotorPropulsionMainEngineListViewModel(INavigationContext context, List<CylinderDetailViewModel> itemsCollection) : base(context, itemsCollection)
        {
        }
    }
}
