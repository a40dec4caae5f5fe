/*
 * Builds the permits-and-links section of a job safety analysis summary for one vessel and one
 * selected job. The constructor stores the vessel id and job, then starts four async loaders that
 * share one cancellation token. Each loader fetches one kind of linked record (MOC tasks, work
 * planning, work orders or defects) from the data service, wraps each result in an item view model
 * stamped with the vessel id, publishes the list through a bindable property and adds its size to
 * LinkedCount. In the same pass, the job's own attribute list is filtered into OldEPermitList and
 * its size is added to PermitsCount. Cleanup releases every list and the job reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.JSA;
using EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class SummaryTabPermitsAndLinksDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// The selected job whose JobId keys every request. The loaders read it when they build
        /// their requests, and Cleanup sets it to null.
        /// </summary>
        private JSAJobDetailViewModel _selectedJSADetails;
        /// <summary>
        /// Sent in every request and copied onto every item view model the loaders create.
        /// </summary>
        private readonly string _vesselId;
        /// <summary>
        /// A running total across the four loaders, which each add their own result count to it.
        /// </summary>
        private int _linkedCount;
        private int _permitsCount;
        private SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> _ePermitList;
        private SpecialisedObservableCollection<LinkedJsaDefectDetailResponseViewModel> _defectList;
        private SpecialisedObservableCollection<LinkedMocTaskDetailResponseViewModel> _mocTaskList;
        private SpecialisedObservableCollection<LinkedWorkPlanningDetailResponseViewModel> _workPlanningList;
        private SpecialisedObservableCollection<JsaLinkedWoDetailResponseViewModel> _workOrderList;
        /// <summary>
        /// E-permit rows taken from the job's own attribute list rather than fetched from the
        /// service.
        /// </summary>
        private SpecialisedObservableCollection<JSAAttributeDetailViewModel> _oldEPermitList;

        #region "Properties"

        /// <summary>
        /// LinkedCount
        /// </summary>
        public int LinkedCount
        {
            get => _linkedCount;
            set => Set(() => LinkedCount, ref _linkedCount, value);
        }

        /// <summary>
        /// PermitsCount
        /// </summary>
        public int PermitsCount
        {
            get => _permitsCount;
            set => Set(() => PermitsCount, ref _permitsCount, value);
        }
        /// <summary>
        /// EPermit List
        /// </summary>
        public SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> EPermitList
        {
            get => _ePermitList;
            set => Set(() => EPermitList, ref _ePermitList, value);
        }

        /// <summary>
        /// Defect List
        /// </summary>
        public SpecialisedObservableCollection<LinkedJsaDefectDetailResponseViewModel> DefectList
        {
            get => _defectList;
            set => Set(() => DefectList, ref _defectList, value);
        }

        /// <summary>
        /// MOCTaskList
        /// </summary>
        public SpecialisedObservableCollection<LinkedMocTaskDetailResponseViewModel> MOCTaskList
        {
            get => _mocTaskList;
            set => Set(() => MOCTaskList, ref _mocTaskList, value);
        }

        /// <summary>
        /// WorkPlanningList
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkPlanningDetailResponseViewModel> WorkPlanningList
        {
            get => _workPlanningList;
            set => Set(() => WorkPlanningList, ref _workPlanningList, value);
        }

        /// <summary>
        /// WorkOrderList
        /// </summary>
        public SpecialisedObservableCollection<JsaLinkedWoDetailResponseViewModel> WorkOrderList
        {
            get => _workOrderList;
            set => Set(() => WorkOrderList, ref _workOrderList, value);
        }

        /// <summary>
        /// Old EPermit List
        /// </summary>
        public SpecialisedObservableCollection<JSAAttributeDetailViewModel> OldEPermitList
        {
            get => _oldEPermitList;
            set => Set(() => OldEPermitList, ref _oldEPermitList, value);
        }

        #endregion

        #region "Constructors"
        public SummaryTabPermitsAndLinksDetailsViewModel(INavigationContext navigationContext, JSAJobDetailViewModel selectedJSADetails, string vesselId) : base(navigationContext)
        {
            // Starts at zero because each loader adds to the current value instead of assigning
            // it.
            LinkedCount = 0;
            // Both fields must be set before the refresh, because each loader builds its request,
            // including JobId, synchronously before its first await.
            _vesselId = vesselId;
            _selectedJSADetails = selectedJSADetails;
            RefreshLinksAndPermitsList();
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Get Permits and Linked data
        /// </summary>
        private void RefreshLinksAndPermitsList()
        {
            // Releases any earlier token before taking the current one, so all four loaders below
            // share a single token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();

            // Each loader runs synchronously up to its service call, marking itself busy and
            // building its request, and finishes later when the call completes. The combined task
            // is not awaited, so the old e-permit block below runs before the linked lists are
            // filled.
            Task.WhenAll(GetLinkedWorkPlanningsList(cancelToken), GetLinkedWorkOrderList(cancelToken),
                GetLinkedMocTasksList(cancelToken), GetLinkedDefectsList(cancelToken));

            // Every level is checked because the job, its entity or its attribute list may be
            // missing. In that case OldEPermitList stays unset and PermitsCount keeps its value.
            if (_selectedJSADetails != null && _selectedJSADetails.Entity != null && _selectedJSADetails.Entity.AttributeList != null)
            {
                // Keeps attributes whose type text equals the description of the EPermit lookup
                // type and that are not deleted. For example, four attributes where one is deleted
                // and one has another type yield two items.
                OldEPermitList =
                     new SpecialisedObservableCollection<JSAAttributeDetailViewModel>(
                         _selectedJSADetails.Entity.AttributeList.Where(
                             x => x.AttributeType == EnumsHelper.GetDescription(JSAAttributeLookupType.EPermit) && !x.IsDeleted)
                             .Select(x => new JSAAttributeDetailViewModel(x, NavigationContext, false)));
                
                // Adds the filtered count on top of the current PermitsCount. With the example
                // above, PermitsCount goes from 0 to 2, and an empty filter leaves it unchanged.
                PermitsCount = OldEPermitList != null && OldEPermitList.Any() ? PermitsCount + OldEPermitList.Count : PermitsCount;
            }
        }

        private async Task GetLinkedMocTasksList(CancellationToken cancelToken)
        {
            AddIsBusy();
            // Asks for MOC tasks linked to this job through the JSA association type and the
            // JobSafetyAnalysis table.
            var request = new LinkedMocTaskDetailRequest()
            {
                VesselId = _vesselId,
                VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.JSA),
                LinkedPkId = _selectedJSADetails.JobId,
                LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JobSafetyAnalysis)
            };
            // Stays null if the call is cancelled, which leads to the empty-list branch below.
            List<LinkedMocTaskDetailResponse> response = null;
            try
            {
                if (request != null)
                {
                    response =
                        await this.VMService.DataService.SSMarineAPI.GetLinkedMocTasks(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //task cancelled do nothing
            }
            finally
            {
                // Runs even when the call throws or is cancelled, so each AddIsBusy above is
                // matched. Exceptions other than cancellation still propagate after this point.
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                MOCTaskList = new SpecialisedObservableCollection<LinkedMocTaskDetailResponseViewModel>(
                              response.Select(x => new LinkedMocTaskDetailResponseViewModel(x, NavigationContext, false)
                              {
                                  VesselId = _vesselId
                              }));

                // Adds to the shared total. For example, two MOC tasks, three work plannings, no
                // work orders and one defect give LinkedCount 6, whatever order the loaders finish
                // in.
                LinkedCount = LinkedCount + response.Count;
            }
            else
            {
                // Assigns an empty collection instead of null, so the bound list always has a
                // collection and LinkedCount is left unchanged.
                MOCTaskList = new SpecialisedObservableCollection<LinkedMocTaskDetailResponseViewModel>();
            }
        }

        private async Task GetLinkedWorkPlanningsList(CancellationToken cancelToken)
        {
            AddIsBusy();
            // Same lookup as the MOC request, except the association type is WorkPlanning; the
            // table is still JobSafetyAnalysis.
            var request = new LinkedWorkPlanningDetailRequest()
            {
                VesselId = _vesselId,
                VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning),
                LinkedPkId = _selectedJSADetails.JobId,
                LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JobSafetyAnalysis)
            };
            List<LinkedWorkPlanningDetailResponse> response = null;
            try
            {
                if (request != null)
                {
                    response =
                        await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanning(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //task cancelled do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Every item receives the vessel id, as in the other loaders.
                WorkPlanningList = new SpecialisedObservableCollection<LinkedWorkPlanningDetailResponseViewModel>(
                              response.Select(x => new LinkedWorkPlanningDetailResponseViewModel(x, NavigationContext, false)
                              {
                                  VesselId = _vesselId
                              }));
                LinkedCount = LinkedCount + response.Count;
            }
            else
            {
                WorkPlanningList = new SpecialisedObservableCollection<LinkedWorkPlanningDetailResponseViewModel>();
            }
        }

        private async Task GetLinkedWorkOrderList(CancellationToken cancelToken)
        {
            AddIsBusy();
            // Work orders are looked up by vessel and job id alone, passed as JjdId, with no
            // association type or table.
            var request = new JSALinkedWorkOrderRequest()
            {
                VesselId = _vesselId,
                JjdId = this._selectedJSADetails.JobId
            };
            List<JsaLinkedWoDetailResponse> response = null;
            try
            {
                if (request != null)
                {
                    // Cancellation is caught below and treated the same as an empty result.
                    response =
                        await this.VMService.DataService.SSMarineAPI.GetJSALinkedWorkOrders(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //task cancelled do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                WorkOrderList = new SpecialisedObservableCollection<JsaLinkedWoDetailResponseViewModel>(
                    response.Select(x => new JsaLinkedWoDetailResponseViewModel(x, NavigationContext, false)
                    {
                        VesselId = _vesselId
                    }));

                // Adds the work-order count to the shared total, the same way the other loaders
                // do.
                this.LinkedCount = LinkedCount + response.Count;
            }
            else
            {
                WorkOrderList = new SpecialisedObservableCollection<JsaLinkedWoDetailResponseViewModel>();
            }
        }

        /// <summary>
        /// Unlike the other loaders, this one takes an already-fetched list instead of calling the
        /// service, and it changes neither count.
        /// </summary>
        private void GetLinkedEPermitsList(List<LinkedEPermitDetailResponse> response)
        {
            if (response != null && response.Any())
            {
                // Each response becomes an item view model carrying the vessel id, in the same way
                // as the other lists.
                EPermitList = new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>(
                    response.Select(x => new LinkedEPermitDetailResponseViewModel(x, NavigationContext, false)
                    {
                        VesselId = _vesselId
                    }));
            }
            else
            {
                EPermitList = new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>();
            }
        }

        private async Task GetLinkedDefectsList(CancellationToken cancelToken)
        {
            AddIsBusy();
            // Defects are keyed by vessel and JobId, the same job id the other requests use.
            var request = new LinkedJsaDefectDetailRequest()
            {
                VesselId = _vesselId,
                JobId = _selectedJSADetails.JobId
            };
            List<LinkedJsaDefectDetailResponse> response = null;
            try
            {
                if (request != null)
                {
                    // A cancelled call leaves the response null, so DefectList becomes empty.
                    response = await this.VMService.DataService.SSMarineAPI.GetLinkedJsaDefectDetails(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //task cancelled do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                DefectList = new SpecialisedObservableCollection<LinkedJsaDefectDetailResponseViewModel>(
                              response.Select(x => new LinkedJsaDefectDetailResponseViewModel(x, NavigationContext, false)
                              {
                                  VesselId = _vesselId
                              }));
                // Adds the defect count to the shared total alongside the other three loaders.
                LinkedCount = LinkedCount + response.Count;
            }
            else
            {
                DefectList = new SpecialisedObservableCollection<LinkedJsaDefectDetailResponseViewModel>();
            }
        }
        #endregion

        #region "Cleanup"
        /// <summary>
        /// Each list is cleaned and then nulled through its field rather than its property. The
        /// null checks skip any list that was never loaded or was already released, so a second
        /// call does nothing for that list.
        /// </summary>
        public override void Cleanup()
        {
            if (_defectList != null)
            {
                _defectList.Cleanup();
                _defectList = null;
            }
            if (_mocTaskList != null)
            {
                _mocTaskList.Cleanup();
                _mocTaskList = null;
            }
            if (_workPlanningList != null)
            {
                _workPlanningList.Cleanup();
                _workPlanningList = null;
            }
            if (_workOrderList != null)
            {
                _workOrderList.Cleanup();
                _workOrderList = null;
            }
            if (_ePermitList != null)
            {
                _ePermitList.Cleanup();
                _ePermitList = null;
            }
            if (_oldEPermitList != null)
            {
                _oldEPermitList.Cleanup();
                _oldEPermitList = null;
            }

            // Drops the job reference after the lists are released, then base cleanup runs last.
            _selectedJSADetails = null;
            base.Cleanup();
        }
        #endregion
    }
}
