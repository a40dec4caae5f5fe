/*
 * Runs a "Search Service" screen listing vessel services for an order line, built only on the
 * first RefreshAsync that receives OrderLineParameters. In a certificate flow it first loads the
 * certificate header into CertificateDetail and tags it with the certificate log id. The scroll
 * collection receives the navigation context and parameters, and its close request closes this
 * screen after a save.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselService
{
    public class VesselServiceListingViewModel : BaseNavigationViewModel
    {
        VesselServiceScrollCollection _vesselServiceList;
        private bool _isFromCertificate;
        private CertificatePreviewViewModel _certificateDetail;

        public VesselServiceScrollCollection VesselServiceList
        {
            get { return _vesselServiceList; }
            set
            {
                this.Set(() => VesselServiceList, ref _vesselServiceList, value);
            }
        }

        public bool IsFromCertificate
        {
            get { return _isFromCertificate; }
            set
            {
                this.Set(() => IsFromCertificate, ref _isFromCertificate, value);
            }
        }

        public CertificatePreviewViewModel CertificateDetail
        {
            get { return _certificateDetail; }
            set
            {
                this.Set(() => CertificateDetail, ref _certificateDetail, value);
            }
        }

        public VesselServiceListingViewModel()
            : base("Search Service", "Search Service")
        {
            if (IsInDesignMode)
            {
                VesselServiceList = new VesselServiceScrollCollection();
            }
        }

        public async override Task RefreshAsync(object parameter)
        {
            OrderLineParameters orderLineParameter = parameter as OrderLineParameters;
            // Later refreshes are ignored once the list exists, so the certificate and list are
            // loaded only once per screen instance.
            if (VesselServiceList == null && orderLineParameter != null)
            {
                IsFromCertificate = orderLineParameter.IsFromCertificate;
                if (IsFromCertificate && !string.IsNullOrWhiteSpace(orderLineParameter.VesselCertificateId))
                {
                    await GetVesselCertificateDetails(orderLineParameter.VesselCertificateId);
                    // A completed load always assigns CertificateDetail, either from the fetched
                    // certificate or as an empty preview, so this check only guards against it
                    // being unset.
                    if(CertificateDetail != null)
                    {
                        CertificateDetail.VesselCertificateLogId = orderLineParameter.VesselCertificateLogId;
                    }
                }
                VesselServiceList = new VesselServiceScrollCollection(NavigationContext, orderLineParameter);
                VesselServiceList.RaiseCloseCalled += OnRaiseCloseCalled;
                // The list is refreshed straight away only when a parent component id is given.
                // Otherwise it is created without loading.
                if (!string.IsNullOrWhiteSpace(orderLineParameter.ParentComponentId))
                {
                    VesselServiceList.Refresh();
                }
            }
        }

        private async Task GetVesselCertificateDetails(string vesselCertificateId)
        {
            // Releases any earlier token and creates a fresh one before this request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            EvraTo.Framework.Common.Model.Marine.CertificateManager.VescertificateDetails certificate = null;
            AddIsBusy();
            try
            {
                certificate = await VMService.DataService.SSCertificateManagerAPI.GetVesselCertificateForEdit(vesselCertificateId, token);
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or empty response still produces an empty preview, so the view always
            // has a CertificateDetail to bind to.
            if (certificate != null)
            {
                CertificateDetail = new CertificatePreviewViewModel(new DataServices.Shared.Contracts.Common.CertificatePreview()
                {
                    VesselCertificateId = certificate.ScrId,
                    Name = certificate.ScrCertificate,
                    Validity = certificate.ScrValidity,
                    DateFrom = certificate.ScrIssueDate,
                    DateTo = certificate.ScrExpiryDate
                }, NavigationContext);
            }
            else
            {
                CertificateDetail = new CertificatePreviewViewModel(NavigationContext);
            }
        }

        private void OnRaiseCloseCalled(bool canClose)
        {
            // Only a true close request closes the screen; a false one is ignored.
            if (canClose)
            {
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            if (VesselServiceList != null)
            {
                VesselServiceList.Cleanup();
                VesselServiceList = null;
            }
            // The backing field is cleared directly, so no property-changed notification is raised
            // for CertificateDetail here.
            if (_certificateDetail != null)
            {
                _certificateDetail.Cleanup();
                _certificateDetail = null;
            }
            base.Cleanup();
        }
    }
}
