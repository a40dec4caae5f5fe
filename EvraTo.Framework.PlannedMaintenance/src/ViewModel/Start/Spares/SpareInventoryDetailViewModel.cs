/*
 * Shows one spare part's details above its paged usage history. RefreshAsync takes the vessel
 * inventory id as a string and loads the light part detail first. It creates the scroll collection
 * for that id only on the first refresh, then refreshes it. Later refreshes reuse that collection,
 * which keeps the id it was built with.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SpareInventoryDetailViewModel : BaseNavigationViewModel
    {
        private SpareInventoryScrollCollectionViewModel _spareInventoryCollection;
        private SparePartDetailViewModel _spareDetails;

        public SpareInventoryScrollCollectionViewModel SpareInventoryCollection
        {
            get => _spareInventoryCollection;
            set => Set(() => SpareInventoryCollection, ref _spareInventoryCollection, value);
        }
        public SparePartDetailViewModel SpareDetails
        {
            get => _spareDetails;
            set => Set(() => SpareDetails, ref _spareDetails, value);
        }

        public SpareInventoryDetailViewModel() : base("Usage History", "Usage History", null)
        {
            if (IsInDesignMode)
            {
                // Design-time sample objects only; at runtime both properties stay null until
                // RefreshAsync.
                SpareInventoryCollection = new SpareInventoryScrollCollectionViewModel();
                SpareDetails = new SparePartDetailViewModel(new SparePartDetail()
                {
                    VivId = "CHEN00013021",
                    VesselInventoryName = "EPSON PRINTER LQ-300+II",
                    MakerReferenceNumber = "RECORDING PAPER"
                }, NavigationContext.DesignContext());
            }
        }
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a string becomes null. GetSparePartDetail then does nothing,
            // and a new collection built with that null id returns empty pages.
            var vesselInventoryId = parameter as string;
            await GetSparePartDetail(vesselInventoryId);
            // Built only once, so an id passed to a later refresh updates SpareDetails but not the
            // history list.
            if (SpareInventoryCollection == null)
            {
                SpareInventoryCollection = new SpareInventoryScrollCollectionViewModel(NavigationContext, vesselInventoryId);
            }
            SpareInventoryCollection.Refresh();

        }
        private async Task GetSparePartDetail(string vesselInventoryId)
        {
            // A blank id leaves SpareDetails unchanged, including null on the first refresh.
            if (!string.IsNullOrWhiteSpace(vesselInventoryId))
            {
                SparePartDetail partDetail = null;
                // The previous token is released before a new one is created for this request.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    partDetail = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetailLight(vesselInventoryId, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A failed or cancelled load still assigns an empty detail view model, so bindings
                // get a non-null object.
                if (partDetail != null)
                {
                    SpareDetails = new SparePartDetailViewModel(partDetail, NavigationContext);
                }
                else
                {
                    SpareDetails = new SparePartDetailViewModel(NavigationContext);
                }
            }
        }
        public override void Cleanup()
        {
            // Clears the backing fields directly, which avoids the change notifications the
            // property setters would raise.
            if (_spareInventoryCollection != null)
            {
                _spareInventoryCollection.Cleanup();
                _spareInventoryCollection = null;
            }
            if (_spareDetails != null)
            {
                _spareDetails.Cleanup();
                _spareDetails = null;
            }
            base.Cleanup();
        }
    }
}
