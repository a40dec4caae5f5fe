/*
 * Wraps a RemainingPartsInVesselResponse for binding and adds a part detail that is loaded on
 * demand. The plain properties forward to Entity under the same equality, dirty-marking and notice
 * rules as the other wrappers. GetVesselPartDetailCommand runs GetVesselPartDetail, which starts
 * GetVesselPartDetailAsync without awaiting it. That method sends VesselPartId to the purchasing
 * data service, wraps the answer in a PartDetailViewModel and stores it in PartDetail. Busy state
 * is counted with AddIsBusy and RemoveIsBusy around each remote call, and Cleanup cleans up the
 * part detail and drops the cached command before handing over to the base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Model.Purchasing;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RemainingPartsInVesselResponseViewModel : BaseEntityWrapper<RemainingPartsInVesselResponse>
    {
        /// <summary>
        /// The part detail is created lazily on first load and owned by this wrapper, which cleans
        /// it up.
        /// </summary>
        private PartDetailViewModel _partDetail;

        /// <summary>
        /// VesselPartId is the key for the detail load, and GetVesselPartDetailAsync does nothing
        /// while it is null, empty or whitespace. Changing it after a detail has loaded does not
        /// trigger a reload, because PartDetail is then non-null.
        /// </summary>
        public string VesselPartId
        {
            get { return Entity == null ? default(string) : Entity.VesselPartId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselPartId, value))
                    {
                        Entity.VesselPartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselPartId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity == null ? default(string) : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// VesselId and VesselName are stored separately; setting one neither checks nor updates
        /// the other.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string CompanyName
        {
            get { return Entity == null ? default(string) : Entity.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        /// <summary>
        /// The value is stored as given, and the comparison is ordinal, so a change in letter case
        /// alone counts as an edit.
        /// </summary>
        public string MakerReferenceNumber
        {
            get { return Entity == null ? default(string) : Entity.MakerReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string VesselOwnerId
        {
            get { return Entity == null ? default(string) : Entity.VesselOwnerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselOwnerId, value))
                    {
                        Entity.VesselOwnerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselOwnerId);
                }
            }
        }

        /// <summary>
        /// PartId is separate from VesselPartId; only VesselPartId feeds the detail request and the
        /// barcode text.
        /// </summary>
        public string PartId
        {
            get { return Entity == null ? default(string) : Entity.PartId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }

        public string PartName
        {
            get { return Entity == null ? default(string) : Entity.PartName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        /// <summary>
        /// Stock figures here are plain ints with no range check; negative values pass through.
        /// </summary>
        public int RemainingOnBoard
        {
            get { return Entity == null ? default(int) : Entity.RemainingOnBoard; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }

        /// <summary>
        /// Object.Equals boxes both ints and compares their values, so setting 4 over 4 leaves the
        /// record clean but still raises the notice.
        /// </summary>
        public int PendingSparesCount
        {
            get { return Entity == null ? default(int) : Entity.PendingSparesCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PendingSparesCount, value))
                    {
                        Entity.PendingSparesCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingSparesCount);
                }
            }
        }

        /// <summary>
        /// TechMin and OprMin are stored as given; nothing here compares them with RemainingOnBoard
        /// or with each other.
        /// </summary>
        public int TechMin
        {
            get { return Entity == null ? default(int) : Entity.TechMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechMin, value))
                    {
                        Entity.TechMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechMin);
                }
            }
        }

        public int OprMin
        {
            get { return Entity == null ? default(int) : Entity.OprMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OprMin, value))
                    {
                        Entity.OprMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OprMin);
                }
            }
        }

        public string DrawingPosition
        {
            get { return Entity == null ? default(string) : Entity.DrawingPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        /// <summary>
        /// Nullable flags: Object.Equals treats null and false as different, so switching between
        /// them marks the record dirty.
        /// </summary>
        public bool? ShowMarketPlaceIcon
        {
            get { return Entity == null ? default(bool?) : Entity.ShowMarketPlaceIcon; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ShowMarketPlaceIcon, value))
                    {
                        Entity.ShowMarketPlaceIcon = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShowMarketPlaceIcon);
                }
            }
        }

        /// <summary>
        /// This flag is independent of ShowMarketPlaceIcon; setting one does not change or notify
        /// the other.
        /// </summary>
        public bool? IsMarketPlacePart
        {
            get { return Entity == null ? default(bool?) : Entity.IsMarketPlacePart; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsMarketPlacePart, value))
                    {
                        Entity.IsMarketPlacePart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMarketPlacePart);
                }
            }
        }

        /// <summary>
        /// The command is built without a CanExecute test, so it is always enabled; the guard
        /// against reloading lives inside GetVesselPartDetailAsync.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _getVesselPartDetailCommand;
        /// <summary>
        /// The command is created on first access and cached; after Cleanup it is rebuilt if
        /// accessed again.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand GetVesselPartDetailCommand { get { return _getVesselPartDetailCommand ?? (_getVesselPartDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GetVesselPartDetail)); } }

        /// <summary>
        /// Returns null when the call is cancelled, so callers must handle a null list as well as
        /// an empty one.
        /// </summary>
        private async Task<List<PurchaseOrderSearchResponse>> GetOutstandingPurchaseOrders(string vesselPartId)
        {
            List<PurchaseOrderSearchResponse> outstandingPurchaseOrders = null;
            // Busy count is raised before the call and always lowered in finally, so a failed or
            // cancelled request cannot leave the screen busy.
            AddIsBusy();
            // Only OperationCanceledException is caught here. Any other failure from the data
            // service reaches the awaiting caller after the busy count has been lowered.
            try
            {
                // A new default CancellationToken never signals, so this request cannot be
                // cancelled from here.
                var token = new CancellationToken();
                // The vessel part id is passed as given, with no check for null or whitespace,
                // unlike the detail load.
                outstandingPurchaseOrders = await VMService.DataService.PurchasingDataserviceAPI.GetOutstandingPurchaseOrders(vesselPartId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return outstandingPurchaseOrders;
        }
      
        /// <summary>
        /// Repeated command runs do nothing once a detail exists. While a first load is still
        /// awaiting, however, PartDetail is still null, so a second run releases the first token
        /// and starts a new request.
        /// </summary>
        private async Task GetVesselPartDetailAsync()
        {
            // Loads only once: an existing PartDetail, even an empty one from a failed load,
            // prevents reloading.
            if (!String.IsNullOrWhiteSpace(VesselPartId) && PartDetail == null)
            {
                // Releasing the earlier token first means a new load supersedes any request still
                // running for this wrapper.
                ReleaseCurrentCancelationToken();
                // This token is passed to the service call, and a cancellation surfaces as
                // OperationCanceledException, which is caught below.
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                PartDetail response = null;
                // The busy count is raised after the token is set up and lowered in finally, so it
                // stays balanced whether the call returns, is cancelled or throws.
                AddIsBusy();

                try
                {
                    // The request object carries only VesselPartId; no other field of this wrapper
                    // affects what is asked for.
                    response = await VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(new GetVesselPartDetailRequest() { VesselPartId = this.VesselPartId }, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled or empty response still yields an empty detail wrapper, so bindings
                // get a non-null object and the load is not retried.
                if (response != null)
                {
                    // The detail wrapper is built with the same NavigationContext as this wrapper.
                    PartDetail = new PartDetailViewModel(response, this.NavigationContext);
                    // Barcode text is the part id with an SPK prefix: VesselPartId "123" gives
                    // "SPK123".
                    PartDetail.BarcodeText = "SPK" + VesselPartId;
                }
                else
                {
                    // This detail is built from the navigation context alone, with no part data
                    // and no BarcodeText set.
                    PartDetail = new PartDetailViewModel(this.NavigationContext);
                }
            }
        }

        /// <summary>
        /// The part detail is cleaned before the base so its own handlers go before the wrapper's
        /// shared state is released.
        /// </summary>
        public override void Cleanup()
        {
            // The field is cleared directly rather than through PartDetail, so no change notice is
            // raised for it. A wrapper used again after Cleanup would therefore load the detail
            // afresh.
            if (_partDetail != null)
            {
                _partDetail.Cleanup();
                _partDetail = null;
            }
            if(_getVesselPartDetailCommand != null)
            {
                _getVesselPartDetailCommand = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// The setter stores any value, null included, and always notifies. Only the detail held at
        /// Cleanup time is cleaned up there, so a caller that assigns a new detail over an old one
        /// is responsible for cleaning up the old one.
        /// </summary>
        public PartDetailViewModel PartDetail
        {
            get { return _partDetail; }
            set
            {
                _partDetail = value;
                RaisePropertyChanged(() => PartDetail);
            }
        }

        /// <summary>
        /// Bridges the synchronous RelayCommand to the async load. The task is kept in a local and
        /// never awaited, so the command returns as soon as the load has started.
        /// </summary>
        private void GetVesselPartDetail()
        {
            var task = GetVesselPartDetailAsync();
        }
    }
}
