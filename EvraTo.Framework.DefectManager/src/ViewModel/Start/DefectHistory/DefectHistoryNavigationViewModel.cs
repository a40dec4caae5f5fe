/*
 * Loads and presents the history of one defect work order on a vessel as a set of tabs.
 * RefreshAsync takes the vessel and work order ids from its parameter and runs two batches of
 * service calls. The work order batch fills SharedObject, the document list and the defect header.
 * The vessel batch starts only after it finishes, because the component hierarchy and component
 * lookups read the component and system area ids that the header step stores. InitialiseTabs then
 * rebuilds the tab collection from those results, and Cleanup releases the child view models. Most
 * loaders swallow cancellation and leave their result unset, so the later steps must cope with
 * missing data.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect;
using Contract = EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.DefectHistory
{
    public class DefectHistoryNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Documents of the three requested types for the current work order. The list is replaced
        /// on each refresh and handed to the summary tab.
        /// </summary>
        private List<DefectDocument> _documents;
        private string _vesselId;
        private string _vesselName;
        private string _defectWorkOrderId;
        /// <summary>
        /// Set by GetDefectDetails and read by the vessel batch and by NavigateComponentDetail,
        /// together with _componentId.
        /// </summary>
        private string _systemAreaId;
        private string _componentId;
        private string _damageFormLabel;
        /// <summary>
        /// Decides whether the parts used tab is added, and is passed on to the summary tab.
        /// </summary>
        private bool _isGuaranteeClaim;
        private RelayCommand _navigateComponentDetailCommand;
        #endregion

        #region Command Implementations
        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => this._navigateComponentDetailCommand ?? (this._navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
        #endregion

        #region Properties
        public DefectHeaderDetail DefectAttribute
        {
            get { return this._defectAttribute; }
            set { Set(() => DefectAttribute, ref this._defectAttribute, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return this._vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref this._vesselHeaderDetail, value); }
        }

        public DefectDetail DefectDetail
        {
            get { return this._defectDetail; }
            set { Set(() => DefectDetail, ref this._defectDetail, value); }
        }

        public TabCollectionViewModel Items
        {
            get => this._items;
            private set => Set(() => Items, ref this._items, value);
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return this._componentDetails; }
            set { Set(() => ComponentDetails, ref this._componentDetails, value); }
        }

        public List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> ComponentPathList
        {
            get { return this._componentPathList; }
            set { Set(() => ComponentPathList, ref this._componentPathList, value); }
        }

        public DefectReportWorkOrderSummaryViewModel SharedObject
        {
            get { return this._sharedObject; }
            set { Set(() => this.SharedObject, ref this._sharedObject, value); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Outside design mode no tabs exist until RefreshAsync runs InitialiseTabs. In design mode
        /// five sample tabs are built on a design context, including HSE and report form tabs that
        /// InitialiseTabs does not add.
        /// </summary>
        public DefectHistoryNavigationViewModel()
            : base("View Defect History", "View Defect History", null)
        {
            if (IsInDesignMode)
            {
                var subContext = NavigationContext.DesignContext();
                this.Items = new TabCollectionViewModel(subContext, new SummaryHistoryTabViewModel(), new PartsUsedHistoryTabViewModel(), new ReportFormHistoryTabViewModel(), new HSEAssessmentHistoryTabViewModel(), new AdditionalJobHistoryTabViewModel());
            }
        }
        #endregion

        #region Load Data
        /// <summary>
        /// When parameter is not a dictionary, the ids from the previous refresh are kept, so
        /// calling again with null reloads the same work order. A dictionary must hold all five
        /// keys, because the indexer throws for a missing key. IsGuaranteeClaim must be a boxed
        /// bool, because the unboxing cast throws otherwise. A string key holding another type
        /// becomes null through the as cast.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object> refreshParameter)
            {
                this._vesselId = refreshParameter["VesselId"] as string;
                this._vesselName = refreshParameter["VesselName"] as string;
                this._defectWorkOrderId = refreshParameter["DefectWorkOrderId"] as string;
                this._damageFormLabel = refreshParameter["DamageFormLabel"] as string;
                this._isGuaranteeClaim = (bool)refreshParameter["IsGuaranteeClaim"];
            }

            // The previous token is released before a new one is created. The one new token is
            // shared by every cancellable loader in this refresh.
            this.ReleaseCurrentCancelationToken();

            var cancelToken = this.CreateCurrentCancelationToken();

            if (!string.IsNullOrWhiteSpace(this._defectWorkOrderId))
            {
                // This await must complete before the vessel batch, because GetDefectDetails sets
                // _componentId and _systemAreaId, which GetSystemAreaPath and GetComponentDetails
                // read.
                await Task.WhenAll(this.GetDefectReportWOSummary(cancelToken), this.GetWorkOrderDocuments(cancelToken), this.GetDefectDetails(cancelToken));
            }

            // With no vessel id, the hierarchy, vessel header and component details keep whatever
            // an earlier refresh left in them.
            if (!string.IsNullOrWhiteSpace(this._vesselId))
            {
                await Task.WhenAll(this.GetSystemAreaPath(cancelToken), this.GetVesselHeaderDetail(this._vesselId), this.GetComponentDetails(cancelToken));
            }

            // Tabs are rebuilt even when loads were skipped or cancelled, and are then refreshed
            // with SharedObject, which may be null.
            this.InitialiseTabs();
            this.Items.Refresh(this.SharedObject);
        }

        /// <summary>
        /// Uses the vessel and component ids from the last refresh; before any refresh they are
        /// null.
        /// </summary>
        private void NavigateComponentDetail()
        {
            var vessel = new Contract.UserMenuItem();
            vessel.Identifier = this._vesselId;
            vessel.DisplayText = this._vesselName;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, this._systemAreaId, this._componentId, null, vessel, null, true, false, false, null, false);
        }
        #endregion

        #region Get Data From Services
        /// <summary>
        /// On cancellation the local stays null and SharedObject keeps its previous value. The busy
        /// count is lowered in finally, so it stays balanced when the call throws.
        /// </summary>
        private async Task GetDefectReportWOSummary(CancellationToken token)
        {
            DefectReportWorkOrderSummary sharedObject = null;
            AddIsBusy();
            try
            {
                sharedObject = await VMService.DataService.VesselServiceCoreAPI.GetDefectReportWOSummary(this._defectWorkOrderId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (sharedObject != null)
            {
                 if (sharedObject != null)
                 {
                     this.SharedObject = new DefectReportWorkOrderSummaryViewModel(sharedObject, this.NavigationContext);
                 }
            }
        }

        /// <summary>
        /// The result is stored in the field directly, so no change notification is raised for
        /// DefectDetail, while DefectAttribute goes through its setter. On cancellation
        /// _defectDetail keeps the previous refresh's value, and the block below runs on it again.
        /// </summary>
        private async Task GetDefectDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _defectDetail = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(this._defectWorkOrderId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_defectDetail != null && _defectDetail.HeaderDetail != null)
            {
                DefectAttribute = _defectDetail.HeaderDetail;
                // With a PtrId, only _componentId changes. Otherwise the parent component and
                // PgrId are taken: PtrId null, ParentComponentId "C1" and PgrId "S1" give
                // _componentId "C1" and _systemAreaId "S1".
                if (!string.IsNullOrWhiteSpace(DefectAttribute.PtrId))
                {
                    this._componentId = DefectAttribute.PtrId;
                }
                else
                {
                    this._componentId = DefectAttribute.ParentComponentId;
                    this._systemAreaId = DefectAttribute.PgrId;
                }
            }
        }

        /// <summary>
        /// Unlike the other loaders this one leaves the busy count alone. ComponentDetails is reset
        /// to null when there is no component id or the lookup was cancelled, so an earlier
        /// component is not kept.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this._componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                this.ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, this.NavigationContext);
            }
            else
            {
                this.ComponentDetails = null;
            }
        }

        private async Task GetSystemAreaPath(CancellationToken token)
        {
            // Mirrors GetDefectDetails: a defect on a component sends that component alone, one
            // on a system area sends its parent component with the system area.
            AddIsBusy();

            try
            {
                // If the call is cancelled, the assignment is skipped and ComponentPathList keeps
                // its earlier value.
                this.ComponentPathList = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new EvraTo.Framework.Common.Model.VesselDetails.GetComponentHierarchyRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = this._componentId,
                    SystemAreaId = this._systemAreaId
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (this.ComponentPathList != null && this.ComponentPathList.Any())
            {
                // Sorted by Index from high to low: entries with Index 0, 1 and 2 end up as 2, 1,
                // 0. A null or empty list is left as it is.
                this.ComponentPathList = this.ComponentPathList.OrderByDescending(x => x.Index).ToList();
            }
        }

        /// <summary>
        /// One header view model is reused across refreshes; only its VesselId is swapped before
        /// reloading. No cancellation token is taken, so this reload is not tied to the refresh
        /// token.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (this.VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetWorkOrderDocuments(CancellationToken token)
        {
            // The previous list is dropped first, so if the call below is cancelled _documents
            // stays null rather than holding the last load's documents.
            if (this._documents != null)
            {
                this._documents.Clear();
                this._documents = null;
            }

            // All three document types are requested in a single call.
            var documentTypes = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderDocumentType>()
                { EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderDocumentType.DwoiDocument, EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderDocumentType.ReportFormDocument, EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderDocumentType.GcrDocument };

            AddIsBusy();
            try
            {
                this._documents = await this.VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDocument(new EvraTo.Framework.Common.Model.VesselDetails.GetDefectWorkOrderDocumentRequest() { DocumentType = documentTypes, DwoId = this._defectWorkOrderId }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// DefectAttribute and SharedObject may be null if either load failed or was cancelled;
        /// StaffType is then null and DwoId falls back to the work order id.
        /// </summary>
        private void InitialiseTabs()
        {
            // The old collection is cleaned up only when it holds tabs; an empty one is simply
            // replaced.
            if (this.Items != null && this.Items.Any())
            {
                this.Items.Cleanup();
                this.Items = null;
            }

            // The summary tab is always first. Then come parts used unless the work order is a
            // guarantee claim, additional jobs only when the summary lists any, and the audit log
            // last.
            this.Items = new TabCollectionViewModel(this.NavigationContext, new SummaryHistoryTabViewModel(NavigationContext, this.SharedObject, _damageFormLabel, this.DefectAttribute?.StaffType, _vesselId, _defectWorkOrderId, _documents, _isGuaranteeClaim));
            if (!this._isGuaranteeClaim)
            {
                this.Items.Add(new PartsUsedHistoryTabViewModel(NavigationContext, SharedObject));
            }

            if (this.SharedObject?.Entity != null && this.SharedObject.Entity.AdditionalJobs != null
                                 && this.SharedObject.Entity.AdditionalJobs.Any())
            {
                this.Items.Add(new AdditionalJobHistoryTabViewModel(NavigationContext, SharedObject));
            }
            this.Items.Add(new DefectAuditLogTabViewModel(NavigationContext, SharedObject?.DwoId ?? _defectWorkOrderId));
        }
        #endregion

        #region Additional methods
        /// <summary>
        /// Each child that owns resources is cleaned before its reference is dropped.
        /// _vesselHeaderDetail and _defectAttribute are cleared through their fields, so no change
        /// notification is raised for them; the others go through their setters. The work order ids
        /// and _documents are left as they are.
        /// </summary>
        public override void Cleanup()
        {
            if (this.SharedObject != null)
            {
                this.SharedObject.Cleanup();
                this.SharedObject = null;
            }

            if (this.ComponentPathList != null)
            {
                this.ComponentPathList.Clear();
                this.ComponentPathList = null;
            }

            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }

            if (this._defectAttribute != null)
            {
                this._defectAttribute = null;
            }

            if (this.DefectDetail != null)
            {
                this.DefectDetail = null;
            }

            if (this.Items != null)
            {
                this.Items.Cleanup();
                this.Items = null;
            }

            if (this.ComponentDetails != null)
            {
                this.ComponentDetails.Cleanup();
                this.ComponentDetails = null;
            }

            // The next access to NavigateComponentDetailCommand then builds a new command.
            this._navigateComponentDetailCommand = null;
           
            base.Cleanup();
        }
        #endregion

        #region Privates
        /// <summary>
        /// Backing fields for the notifying properties above; the loaders and Cleanup write some of
        /// them directly, without notification.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private DefectDetail _defectDetail;
        private TabCollectionViewModel _items;

        private DefectHeaderDetail _defectAttribute;

        private ComponentSearchResponseViewModel _componentDetails;

        private List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> _componentPathList;

        private DefectReportWorkOrderSummaryViewModel _sharedObject;
        #endregion
    }
}
