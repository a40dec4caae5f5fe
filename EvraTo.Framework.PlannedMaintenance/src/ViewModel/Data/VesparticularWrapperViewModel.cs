/*
 * Wraps a vessel particular entity for binding. It exposes whether the entity has notes, a
 * component type that falls back from the particular type record to the entity's own type text,
 * and maker details loaded on demand. The maker command ignores blank ids and starts the load
 * without awaiting it. The result replaces MakerDetail, which starts as an empty object and is
 * dropped along with the command on Cleanup.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class VesparticularWrapperViewModel : BaseWrapper<VesparticularEntity>
    {
        private PpmMakerDetails _makerDetail;
        private RelayCommand<string> _getMakerDetailCommand;

        public bool HasNotes
        {
            get
            {
                // True only when an entity exists and its PtrDetails text is not blank.
                return Entity != null && !string.IsNullOrWhiteSpace(Entity.PtrDetails);
            }
        }

        public string ComponentType
        {
            get
            {
                // Prefers ParticularType.PptType when that record exists and its text is not
                // blank, else PtrType, which may itself be null or blank; gives null when there is
                // no entity.
                return Entity != null
                    ? (Entity.ParticularType != null && !string.IsNullOrWhiteSpace(Entity.ParticularType.PptType)
                        ? Entity.ParticularType.PptType
                        : Entity.PtrType)
                    : null;
            }
        }

        public PpmMakerDetails MakerDetail
        {
            get
            {
                return _makerDetail;
            }

            set
            {
                Set(() => MakerDetail, ref _makerDetail, value);
            }
        }

        public RelayCommand<string> GetMakerDetailCommand
        {
            get { return _getMakerDetailCommand ?? (_getMakerDetailCommand = new RelayCommand<string>(GetMakerDetail)); }
        }

        private void GetMakerDetail(string makerId)
        {
            if (!string.IsNullOrWhiteSpace(makerId))
            {
                #pragma warning disable 4014
                GetMakerDetailById(makerId);
                #pragma warning restore 4014
            }
        }

        private async Task GetMakerDetailById(string makerId)
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                // Replaces the view model's current cancellation token before the request; a
                // cancelled request leaves MakerDetail at its previous value.
                var cancelToken = CreateCurrentCancelationToken();

                MakerDetail = await VMService.DataService.PurchasingDataserviceAPI.GetMakerDetailById(makerId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs after a result, a cancellation or any other exception.
                RemoveIsBusy();
            }
        }

        public VesparticularWrapperViewModel(VesparticularEntity entity)
            : base(entity)
        {
            // Starts with an empty PpmMakerDetails, so bindings have an object before any load.
            MakerDetail = new PpmMakerDetails();
        }

        public override void Cleanup()
        {
            if (MakerDetail != null)
            {
                MakerDetail = null;
            }
    
            if (_getMakerDetailCommand != null)
            {
                _getMakerDetailCommand = null;
            }

            base.Cleanup();
        }
    }
}
