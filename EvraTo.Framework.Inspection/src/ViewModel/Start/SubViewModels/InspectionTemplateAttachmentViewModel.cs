/*
 * Shows the guidance documents attached to an inspection template, together with the vessel header
 * and the inspection's report status. RefreshAsync copies the vessel, parent, inspection and
 * template ids from an InspectionNavigationParameter. It then loads the vessel header and the
 * inspection at the same time, and finally builds and refreshes an attachment collection keyed on
 * the template id. The busy indicator works as a counter: each load raises it and lowers it when
 * done. The attachment refresh is lowered by the collection's OnRefreshComplete event rather than
 * in the same method. The inspection's report status string is mapped to a KPI colour shown with
 * the completion date.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels
{
    public class InspectionTemplateAttachmentViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// These four ids are set only by ExtractParameters and keep their earlier values when a
        /// refresh passes some other parameter type.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private string _templateId;
        private string _inspectionId;

        DocumentDetailCollectionViewModel _attachments;
        public DocumentDetailCollectionViewModel Attachments
        {
            get => _attachments;
            set => Set(() => Attachments, ref _attachments, value);
        }
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        InspectionLiteViewModel _inspectionDetail;
        public InspectionLiteViewModel InspectionDetail
        {
            get => _inspectionDetail;
            set => Set(() => InspectionDetail, ref _inspectionDetail, value);
        }
        KPI _inspectionReportStatusColor;
        public KPI InspectionReportStatusColor
        {
            get => _inspectionReportStatusColor;
            set => Set(() => InspectionReportStatusColor, ref _inspectionReportStatusColor, value);
        }
        DateTime? _inspectionDoneDate;
        public DateTime? InspectionDoneDate
        {
            get => _inspectionDoneDate;
            set => Set(() => InspectionDoneDate, ref _inspectionDoneDate, value);
        }


        #endregion
        public InspectionTemplateAttachmentViewModel() : base("Guidance Documents", "Guidance Documents")
        {
        }

        #region Commands and Methods

        public override async Task RefreshAsync(object parameter)
        {
            // The ids must be read first, because GetData and InitialiseAttachments depend on
            // them.
            ExtractParameters(parameter);
            await GetData();
            InitialiseAttachments();
            RefreshAttachments();
        }
        private void ExtractParameters(object parameter)
        {
            if (parameter is InspectionNavigationParameter)
            {
                InspectionNavigationParameter navigationParameter = parameter as InspectionNavigationParameter;
                if (navigationParameter != null)
                {
                    _vesselId = navigationParameter.VesselId;
                    _parentId = navigationParameter.ParentId;
                    _inspectionId = navigationParameter.InspectionId;
                    _templateId = navigationParameter.TplId;
                }
            }
        }
        private async Task GetData()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // The new token reaches only GetInspectionData; the vessel header refresh does not
            // receive it.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Both loads run concurrently, and the outer busy count stays raised until both
                // have finished.
                await Task.WhenAll(GetVesselHeaderDetail(), GetInspectionData(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            // The vessel id comes straight from the navigation parameter, not from the loaded
            // inspection.
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        private async Task GetInspectionData(CancellationToken cancelToken)
        {
            Contracts.DtoClasses.Inspection inspection = null;
            try
            {
                // With a blank inspection id no call is made, inspection stays null and the detail
                // properties keep their previous values.
                if (!string.IsNullOrWhiteSpace(_inspectionId))
                {
                    inspection = await VMService.DataService.VesselServiceCoreAPI.GetInspectionByInspectionId(_inspectionId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            if (inspection != null)
            {
                InspectionDetail = new InspectionLiteViewModel(inspection, NavigationContext);
                // EndDate is preferred; when it is missing, the FromDate is shown instead.
                InspectionDoneDate = inspection.EndDate ?? inspection.FromDate;
                // A missing status is shown the same way as Pending.
                if (string.IsNullOrWhiteSpace(inspection.IalIdReportStatus))
                {
                    InspectionReportStatusColor = KPI.NotEffective;
                }
                else 
                {
                    // Statuses are compared as key strings from EnumsHelper: Pending maps to
                    // NotEffective, Saved to NotAppicable and Submitted to Good. Any other value
                    // leaves the previous colour unchanged.
                    if (inspection.IalIdReportStatus == (EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Pending)))
                        InspectionReportStatusColor = KPI.NotEffective;
                    else if (inspection.IalIdReportStatus == (EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Saved)))
                        InspectionReportStatusColor = KPI.NotAppicable;
                    else if (inspection.IalIdReportStatus == (EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Submitted)))
                        InspectionReportStatusColor = KPI.Good;
                }
            }
        }

        private void InitialiseAttachments()
        {
            // The collection is built only on the first refresh, so its SourceId stays the
            // template id read at that time, even if later refreshes bring a different one.
            if (_attachments == null)
            {
                var parameter = new AttachmentParameters
                {
                    DocumentSubModule = SubModule.TemplateDescription,
                    Category = DocumentCategory.InspectionTemplateDocument,
                    SourceId = _templateId,
                    EtxId = "GLAS00000155"
                };

                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, parameter);
                // This lowers the busy count that RefreshAttachments raises, which pairs one
                // increment with each completed refresh.
                Attachments.OnRefreshComplete += () =>
                {
                    RemoveIsBusy();
                };
            }
        }
        private void RefreshAttachments()
        {
            // The count is raised before the null check and is lowered only by OnRefreshComplete.
            AddIsBusy();
            if (_attachments != null)
            {
                Attachments.Refresh();
            }
        }

        /// <summary>
        /// Each child view model is cleaned up and then released before base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_inspectionDetail != null)
            {
                _inspectionDetail.Cleanup();
                _inspectionDetail = null;
            }
            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }
            base.Cleanup();
        }
        #endregion 
    }
}
