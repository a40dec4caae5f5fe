/*
 * Entity collection of port planning task items; the parameterless constructor serves the
 * designer.
 */
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CommonPortPlanningTaskCollection : BaseEntityCollection<CommonPortPlanningTaskItem>
    {
         /// <summary>
         /// The tasks of a port call shown on the given screen.
         /// </summary>
         public CommonPortPlanningTaskCollection(INavigationContext navigationContext) : base(navigationContext)
        {
        }

         public CommonPortPlanningTaskCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
               // Design-time sample only; an OrdersPortPlanningTaskItem is added as a
               // CommonPortPlanningTaskItem.
               Add(new OrdersPortPlanningTaskItem(NavigationContext,new PortOrderDetailViewModel(new PortOrderDetail(){OrderName = "Intel Core i511500K"},NavigationContext)));
            }
        }
    }
}
