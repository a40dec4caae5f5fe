/*
 * Loads and holds the specific detail rows for one machinery item. Refresh receives a
 * VesselMachineryViewModel, fetches rows by its PtrId only while the view model is visible, and
 * wraps each row in a VesselParticularSpecificDetailViewModel. Reset empties the current list.
 * Cleanup also releases the collection and drops it. IsVisible is fixed once, from the flag passed
 * to the constructor.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Equipment
{
    public class EquipmentDetailViewModel : BaseDetailsViewModel<VesselMachineryViewModel>
    {

        #region Variables

        private SpecialisedObservableCollection<VesselParticularSpecificDetailViewModel> _equipmentDetail;

        #endregion Variables


        #region Public Properties

        public SpecialisedObservableCollection<VesselParticularSpecificDetailViewModel> EquipmentDetail
        {
            get { return _equipmentDetail; }
            set { Set(() => EquipmentDetail, ref _equipmentDetail, value); }
        }

        #endregion Public Properties

        #region Constructor

        public EquipmentDetailViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            // IsVisible gates Refresh: when it is false, no fetch is made and the list is replaced
            // with an empty collection.
            IsVisible = isDetailVisible;
        }

        #endregion Constructor

        #region Private Method
        protected override void Reset()
        {
            if (EquipmentDetail != null)
            {
                // CleanupItems runs before Clear, while the rows are still reachable through the
                // collection.
                EquipmentDetail.CleanupItems();
                EquipmentDetail.Clear();
            }
        }

        protected override async Task Refresh(VesselMachineryViewModel entity, CancellationToken token)
        {
            AddIsBusy();
            try
            {
            // When visible but the fetch returns nothing or is cancelled, EquipmentDetail keeps
            // its previous value rather than being emptied.
            if (IsVisible && entity != null && !string.IsNullOrWhiteSpace(entity.PtrId))
            {
                System.Collections.Generic.List<DataServices.Shared.Contracts.Vessel.VesselParticularSpecificDetail> equipmentDetail = null;
                try
                {
                    // On cancellation equipmentDetail stays null, so the existing collection is
                    // left untouched.
                    equipmentDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesParticularSpecificDetail(entity.PtrId, token);
                }
                catch (OperationCanceledException) { }

                if (equipmentDetail != null && equipmentDetail.Any())
                {
                    EquipmentDetail =
                        new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<VesselParticularSpecificDetailViewModel>(
                            Enumerable.Select(equipmentDetail, x => new VesselParticularSpecificDetailViewModel(x, NavigationContext)).ToList());
                }
            }
            else
                EquipmentDetail = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<VesselParticularSpecificDetailViewModel>();

            }
            finally
            {
                // Runs even if the service call throws something other than cancellation, so every
                // AddIsBusy is matched.
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (EquipmentDetail != null)
            {
                EquipmentDetail.CleanupItems();
                EquipmentDetail.Cleanup();
                EquipmentDetail.Clear();

                // Assigning through the property raises change notification for the cleared
                // reference.
                EquipmentDetail = null;
            }
            base.Cleanup();
        }

        #endregion Private Method
    }
}
