/*
 * Details view model whose entity is a placeholder DummyEntityViewModel, and whose only runtime
 * effect is to set IsVisible from the constructor argument. Refresh and Reset hold no loading or
 * clearing logic, so the view has no data to show.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.NonCBMJobs;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start
{
    public class HotelDefectManagerDefectHistoryDetailsViewModel : BaseDetailsViewModel<DummyEntityViewModel>
    {
        public HotelDefectManagerDefectHistoryDetailsViewModel(INavigationContext context, bool isVisible)
            : base(context) 
        {
            // Visibility is fixed once here, and nothing in this class changes it afterwards.
            IsVisible = isVisible;
        }
        protected override Task Refresh(DummyEntityViewModel entity, CancellationToken token)
        {
            return null;
        }
        protected override void Reset()
        {
        }
    }
}
