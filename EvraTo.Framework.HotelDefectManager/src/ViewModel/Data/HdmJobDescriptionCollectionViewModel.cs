/*
 * Searches one vessel's job descriptions page by page, filtered by job name and job type. The
 * constructor stores the vessel id and starting job type id and begins loading the hotel-defect
 * job types. When the job types arrive, they are added to JobTypeList and the entry matching the
 * starting id is selected. Choosing a job type copies its identifier into the job type filter and
 * raises SelectedJobTypeChanged, and a change of selected row raises SelectedItemChanged. GetItems
 * sends the vessel id, JobName and JobTypeId with each page request, so filter changes apply from
 * the next load; without a vessel id, nothing is fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HdmJobDescriptionCollectionViewModel : BaseScrollCollection<HotelDefectJobDescriptionResponseViewModel>
    {
        /// <summary>
        /// Callbacks for the owning view; each is raised only when it is non-null and is cleared in
        /// Cleanup.
        /// </summary>
        public Action SelectedItemChanged;
        public Action SelectedJobTypeChanged;

        private string _vesselId;

        private SpecialisedObservableCollection<Lookup> _jobTypeList;
        public SpecialisedObservableCollection<Lookup> JobTypeList { get { return _jobTypeList; } set { Set(() => JobTypeList, ref _jobTypeList, value); } }

        private Lookup _selectedJobType;
        /// <summary>
        /// OnSelectedJobTypeChanged runs only when Set reports a real change, so assigning the same
        /// Lookup again raises nothing.
        /// </summary>
        public Lookup SelectedJobType { get { return _selectedJobType; } set { if (Set(() => SelectedJobType, ref _selectedJobType, value)) OnSelectedJobTypeChanged(); } }

        private string _jobName;
        public string JobName { get { return _jobName; } set { Set(() => JobName, ref _jobName, value); } }

        private string _jobTypeId;
        /// <summary>
        /// Shares its backing field with the job type selection, and OnSelectedJobTypeChanged
        /// writes _jobTypeId directly, so that update raises no property-changed event for
        /// JobTypeId.
        /// </summary>
        public string JobTypeId { get { return _jobTypeId; } set { Set(() => JobTypeId, ref _jobTypeId, value); } }

        private string _jobIntervalTypeId;
        public string JobIntervalTypeId { get { return _jobIntervalTypeId; } set { Set(() => JobIntervalTypeId, ref _jobIntervalTypeId, value); } }

        private string _jobDescription;
        public string JobDescription { get { return _jobDescription; } set { Set(() => JobDescription, ref _jobDescription, value); } }


        /// <summary>
        /// GetJobTypeList is started but not awaited, so the constructor returns before the job
        /// types load and SelectedJobType is set later.
        /// </summary>
        public HdmJobDescriptionCollectionViewModel(INavigationContext context, string vesselId, string jobTypeId) : base(context, false)
        {
            _vesselId = vesselId;
            _jobTypeId = jobTypeId;

            GetJobTypeList();
        }


        /// <summary>
        /// Design-time constructor with no vessel id, so every GetItems call returns an empty
        /// result.
        /// </summary>
        public HdmJobDescriptionCollectionViewModel() : base(false)
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Forwards the base class's selection change to the SelectedItemChanged callback.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseSelectedItemChanged();
        }

        protected override async Task<ScrollResult<List<HotelDefectJobDescriptionResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a vessel id, the service is not called and no busy indicator is added.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Paired with RemoveIsBusy in the finally block, so the indicator clears on
                // cancellation and on exceptions as well.
                AddIsBusy();
                PagedResponse<List<HotelDefectJobDescriptionResponse>> result = null;
                // Filters are read when each page is requested, and null values for JobName or
                // JobTypeId are sent as null.
                var searchRequest = new HotelDefectJobDescriptionRequest()
                {
                    VesselId = _vesselId,
                    JobName = JobName,
                    JobTypeId = JobTypeId
                };
                try
                {
                    result = await VMService.DataService.VesselHDMService.GetJobForCopyDescription(new CorePagedRequest<HotelDefectJobDescriptionRequest>(request, searchRequest), token);
                }
                catch (OperationCanceledException)
                {


                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves result null and falls through to the empty result.
                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new HotelDefectJobDescriptionResponseViewModel(x, NavigationContext)).ToList();

                    return new ScrollResult<List<HotelDefectJobDescriptionResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<HotelDefectJobDescriptionResponseViewModel>>.EmptyResult();
        }

        private void OnSelectedJobTypeChanged()
        {
            // A null selection leaves _jobTypeId as it was, so the old job type filter stays in
            // force, but the callback is still raised.
            if (SelectedJobType != null)
            {
                _jobTypeId = SelectedJobType.Identifier;
            }

            RaiseSelectedJobTypeChanged();
        }

        private void RaiseSelectedJobTypeChanged()
        {
            if (SelectedJobTypeChanged != null)
            {
                SelectedJobTypeChanged();
            }
        }

        private async Task GetJobTypeList()
        {
            List<Lookup> jobTypeList = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This load does not get its token from a page request, so it takes the base class's
            // current token after releasing the previous one.
            CancellationToken token = GetCurrentCancellationToken();

            try
            {
                jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.HotelDefect, token);
            }
            catch (OperationCanceledException)
            {


            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty reply leaves JobTypeList as it was, which may still be null.
            if (jobTypeList != null && jobTypeList.Any())
            {
                if (JobTypeList == null)
                {
                    JobTypeList = new SpecialisedObservableCollection<Lookup>();
                }

                // Items are appended to any list that already exists.
                JobTypeList.AddRange(jobTypeList);

                // Selects the entry whose Identifier equals the stored job type id, or null if
                // none matches; the assignment goes through the setter, so a change raises
                // SelectedJobTypeChanged.
                SelectedJobType = JobTypeList.FirstOrDefault(x => x.Identifier == _jobTypeId);
            }
        }

        /// <summary>
        /// The order matters: clearing SelectedJobType raises the callback but leaves _jobTypeId
        /// unchanged, so JobTypeId has to be cleared afterwards to remove the job type filter.
        /// </summary>
        public void ResetSearchParameters()
        {
            JobName = null;
            SelectedJobType = null;
            JobTypeId = null;
            JobIntervalTypeId = null;
            JobDescription = null;
        }

        private void RaiseSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }

        public override void Cleanup()
        {
            SelectedItemChanged = null;

            // Writing the field directly skips the setter, so no job-type callback fires while
            // cleanup runs.
            _selectedJobType = null;
            SelectedJobTypeChanged = null;

            if (_jobTypeList != null)
            {
                _jobTypeList.Cleanup();
                _jobTypeList = null;
            }

            base.Cleanup();
        }
    }
}
