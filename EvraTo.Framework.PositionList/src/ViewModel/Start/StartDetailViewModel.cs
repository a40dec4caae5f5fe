/*
 * Shows the detail side of the position list for one vessel. It owns a PositionListFilterViewModel
 * and hands that same instance to its single tab, a PositionListTabViewModel, when the tab
 * collection is built. Refresh takes the chosen vessel preview, runs the base refresh, then loads
 * that vessel's header detail. Cleanup tears down the filter, the vessel and the header detail,
 * then calls the base cleanup.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PositionList.ViewModel.Start.PositionList;
using EvraTo.Framework.PositionList.ViewModel.Start.Wrappers;

namespace EvraTo.Framework.PositionList.ViewModel.Start
{
    public class StartDetailViewModel : DetailViewModel
    {
        private VesselPreviewViewModel _vessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private PositionListFilterViewModel _filter;

        public VesselPreviewViewModel Vessel
        {
            get { return _vessel; }
            private set { Set(() => Vessel, ref _vessel, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public PositionListFilterViewModel Filter
        {
            get { return _filter; }
        }

        public StartDetailViewModel(INavigationContext context)
            : base(context)
        {
            // Only this constructor creates the filter; the design-time constructor leaves _filter
            // null.
            _filter = new PositionListFilterViewModel(context);

        }

        public StartDetailViewModel()
            :base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
             


        }

        protected override INavigationChildCollection InitialiseItems()
        {
            // The Filter passed here is the instance built in the constructor, so the tab and this
            // view model share it.
            return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
          {
              new PositionListTabViewModel(NavigationContext, Filter)
          });


        }

        public override async void Refresh(object parameter)
        {
            // A parameter that is not a VesselPreviewViewModel sets Vessel to null, so the header
            // detail is not reloaded.
            Vessel = parameter as VesselPreviewViewModel;
            base.Refresh(parameter);

            if (Vessel != null)
            {
                await GetVesselHeaderDetail(Vessel.VesselId);
            }
        }

        private async System.Threading.Tasks.Task GetVesselHeaderDetail(string vesselId)
        {
            // The header detail is built on first use and then reused; later refreshes change only
            // its VesselId.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            // AddIsBusy and RemoveIsBusy are paired around the awaited load so the busy state
            // covers it.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }



        public override void Cleanup()
        {
            if (Filter != null)
            {
                // The filter's own Cleanup also saves the configuration through VMService.
                Filter.Cleanup();
                _filter = null;
            }

            Vessel = null;

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            base.Cleanup();
        }

    
    }
}
