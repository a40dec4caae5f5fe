/*
 * Loads pages of order lines that are still waiting for certificates for one vessel, and wraps
 * each one in a PendingCertificateOrderLineViewModel for a scrolling list. The base collection
 * calls GetItems with a page request. The _isService flag is fixed at construction and picks
 * either the spare-part query or the service order-line query. Each wrapped row gets the vessel id
 * and a callback to the public ExternalChanges action, so a change in a row reaches whoever owns
 * the collection. HasCertificateDocuments checks the loaded rows, and Cleanup detaches the
 * ExternalChanges subscriber before the base cleanup runs.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders.UpdateCertificates
{
    public class PendingCertificateScrollCollection : BaseScrollCollection<PendingCertificateOrderLineViewModel>
    {
        private string _vesselId;
        /// <summary>
        /// Set once in the constructor: true sends GetItems to the service order-line query, and
        /// false sends it to the spare-part query.
        /// </summary>
        private bool _isService;
        public Action ExternalChanges;

        /// <summary>
        /// autoDownload is false, so nothing loads until the owner calls Refresh.
        /// </summary>
        public PendingCertificateScrollCollection(INavigationContext context,string vesselId, bool isService = false) :
            base(context, autoDownload:false)
        {
            _isService = isService;
            _vesselId = vesselId;
        }

        /// <summary>
        /// Designer-only constructor: it uses a design navigation context and adds one sample row,
        /// but only when IsInDesignMode is true.
        /// </summary>
        public PendingCertificateScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), autoDownload:false)
        {
            if (IsInDesignMode)
            {
                Add(new PendingCertificateOrderLineViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.PendingCertificateOrderLine()
                {
                    CoyId = "3236",
                    OrderNo = "00567",
                    IsCritical = true,
                    DrawingPosition = "P90201-0220",
                    PartName = "ABC Fire Extinguisher",
                    MakerRefNo = "16276",
                    PlateSheetNo = "11014-0500",
                    Unit = "PC",
                    Status = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Open_CertsNotReceived,
                    Priority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Urgent,
                    QuantityOrdered = 5,
                    ReceivedQty = 5
                }, NavigationContext)
                );
            } 
        }

        protected override async Task<ScrollResult<System.Collections.Generic.List<PendingCertificateOrderLineViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A null, empty or whitespace vessel id skips the request and falls through to an
            // empty result.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List< EvraTo.Contracts.Custom.PlannedMaintenance.PendingCertificateOrderLine>> result = null;
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // released even when the call throws or is cancelled.
                AddIsBusy();

                try
                {
                    if(!_isService)
                    {
                        CorePagedRequest<GetPendingCertOrderLineRequest> corePageRequest = new CorePagedRequest<GetPendingCertOrderLineRequest>(request, new GetPendingCertOrderLineRequest()
                        {
                            VesselId = _vesselId
                        });
                        result = await VMService.DataService.PurchasingDataserviceAPI.GetPendingCertOrderLine(corePageRequest, token);
                    } 
                    else
                    {
                        CorePagedRequest<GetPendingCertServiceOrderLineRequest> corePageRequest = new CorePagedRequest<GetPendingCertServiceOrderLineRequest>(request, new GetPendingCertServiceOrderLineRequest()
                        {
                            VesselId = _vesselId
                        });
                        result = await VMService.DataService.PurchasingDataserviceAPI.GetPendingCertServiceOrderLine(corePageRequest, token);
                    }
                    
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null)
                {
                    // Each contract row becomes a view model that carries this collection's vessel
                    // id and uses RaiseExternalChanges as its change callback. The paging figures
                    // are copied unchanged from the response.
                    var data = result.Result.Select(x => new PendingCertificateOrderLineViewModel(x, NavigationContext) { VesselId = _vesselId, ExternalChanges = RaiseExternalChanges })
                    .ToList();
                    return new ScrollResult<System.Collections.Generic.List<PendingCertificateOrderLineViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

           return ScrollResult<System.Collections.Generic.List<PendingCertificateOrderLineViewModel>>.EmptyResult();
        }

        private void RaiseExternalChanges()
        {
            // ExternalChanges stays null until an owner assigns it, so the check prevents a
            // NullReferenceException.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        public bool HasCertificateDocuments()
        {
            // Returns false when any row is marked certificate received but has no attachment that
            // isn't deleted. For example, a received row whose only attachment has IsDeleted set
            // to true fails the check. If Items is null or no such row exists, the method returns
            // true.
            if(Items != null && Items.Any(item=> item.CertificateReceived == true && (item.Attachments == null || !item.Attachments.Any(a=> !a.IsDeleted))))
            {
                return false;
            }

            return true;
        }

        public override void Cleanup()
        {
            // Cleared first so that rows still holding RaiseExternalChanges can no longer reach
            // the former subscriber.
            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
