/*
 * Loads and shows the certificates and training mapped to the schedule tasks of one job on one
 * vessel, next to the job header, the system-area path and the vessel header. RefreshAsync copies
 * the navigation parameter into private fields. It then runs the job, area-path and certificate
 * loaders in parallel on one cancellation token, and afterwards refreshes the vessel header. The
 * loaders share only those fields and the busy counter, and each writes its own bound property.
 * Cleanup releases every child view model and collection.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PMSJobs;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs
{
  public class MappedCertificatesWithScheduleTaskDialogViewModel : BaseNavigationViewModel
  {

    /// <summary>
    /// Set only by ExtractNavigationParameter; the loaders read these fields when they build their
    /// service calls.
    /// </summary>
    private string _jobId;


    private string _selectedSystemAreaId;


    private string _vesselId;

    private string _jobType;

    private string _scheduleTaskId;


    private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;


    private JobHeaderDetailViewModel _sharedObject;

    private VesselHeaderDetailViewModel _vesselHeaderDetail;

    public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
    {
      get { return _systemAreaHierarchyList; }
      set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
    }

    public JobHeaderDetailViewModel SharedObject
    {
      get { return _sharedObject; }
      set { Set(() => SharedObject, ref _sharedObject, value); }
    }

    public VesselHeaderDetailViewModel VesselHeaderDetail
    {
      get { return _vesselHeaderDetail; }
      set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
    }

    private SpecialisedObservableCollection<MappedCertificatesWithScheduleTaskResponseViewModel> _mapppedCertificatesList;

    public SpecialisedObservableCollection<MappedCertificatesWithScheduleTaskResponseViewModel> MappedCertificatesList
    {
      get { return _mapppedCertificatesList; }
      set { Set(() => MappedCertificatesList, ref _mapppedCertificatesList, value); }
    }

    private string _jobName;
    /// <summary>
    /// Has no setter, so ExtractNavigationParameter raises the change notification by hand after
    /// writing the backing field.
    /// </summary>
    public string JobName
    {
      get { return _jobName; }
    }



    public MappedCertificatesWithScheduleTaskDialogViewModel() : base("View Required Certification / Training", "View Required Certification / Training", null)
    {
    }

    public override async Task RefreshAsync(object parameter)
    {
      ExtractNavigationParameter(parameter);


      // Gets a fresh token for this refresh; the same token goes to all three parallel loaders.
      ReleaseCurrentCancelationToken();
      var token = GetCurrentCancellationToken();

      AddIsBusy();
      try
      {
        // Each loader swallows OperationCanceledException, so a cancelled load completes quietly
        // instead of failing WhenAll.
        await Task.WhenAll(GetJobDetails(token), GetSystemAreaPath(token), GetMappedCertificatesList(token));
        // Runs only after all three loads finish, and gets no token.
        await GetVesselHeaderDetail();
      }
      finally
      {
        RemoveIsBusy();
      }
    }


    protected override void Initialise()
    {
      // Built with NavigationContext before base initialisation, so the property is never null
      // when a refresh first fills it.
      MappedCertificatesList = new SpecialisedObservableCollection<MappedCertificatesWithScheduleTaskResponseViewModel>(NavigationContext);
      base.Initialise();
    }

    private void ExtractNavigationParameter(object parameter)
    {
      // A parameter of any other type leaves every field with its value from the previous refresh.
      if (parameter != null && parameter is PMSNavigationParameter navParameter)
      {
        _jobId = navParameter.JobId;
        _selectedSystemAreaId = navParameter.SystemAreaId;
        _vesselId = navParameter.VesselId;
        _jobType = navParameter.JobType;
        _scheduleTaskId = navParameter.ScheduleTaskId;
        _jobName = navParameter.JobName;
        RaisePropertyChanged(()=> JobName);
      }
    }

    private async Task GetJobDetails(CancellationToken cancelToken)
    {
      AddIsBusy();
      Contracts.Custom.Job.JobHeaderDetail jobDetails = null;
      try
      {
        // With a blank job or vessel id no call is made, and the previous SharedObject stays in
        // place.
        if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(_vesselId))
        {
          jobDetails = await VMService.DataService.VesselPMSService.GetJobHeaderDetail(_vesselId, _jobId, cancelToken);
        }
      }
      catch (OperationCanceledException) { }
      finally
      {
        RemoveIsBusy();
      }

      // Reached as null on cancellation or skipped input, so SharedObject is replaced only by a
      // successful load.
      if (jobDetails != null)
      {
        SharedObject = new JobHeaderDetailViewModel(jobDetails, NavigationContext);
      }
    }

    private async Task GetVesselHeaderDetail()
    {
      //vessel details
      if (VesselHeaderDetail == null)
      {
        // Created once and reused; later refreshes only change VesselId before reloading.
        VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
      }
      VesselHeaderDetail.VesselId = _vesselId;
      AddIsBusy();
      await VesselHeaderDetail.RefreshDetail();
      RemoveIsBusy();
    }

    private async Task GetSystemAreaPath(CancellationToken cancelToken)
    {
      List<SystemAreaHierarchyResponse> areaPathList = null;
      try
      {
        // A blank area id skips the call and falls through to clearing the list.
        if (!String.IsNullOrWhiteSpace(_selectedSystemAreaId))
        {
          areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(
            _selectedSystemAreaId, cancelToken);
        }
      }
      catch (OperationCanceledException)
      {
      }

      if (areaPathList != null && areaPathList.Any())
      {
        // Sorted by Index, highest first. Unlike the job header, a skipped, cancelled or empty
        // load clears this list to null.
        SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
      }
      else
      {
        SystemAreaHierarchyList = null;
      }
    }

    private async Task GetMappedCertificatesList(CancellationToken token)
    {
      AddIsBusy();
      MappedCertificatesWithScheduleTaskRequest request = new MappedCertificatesWithScheduleTaskRequest
      {
        JobId = _jobId,
        VesselId = _vesselId,
        ScheduleTaskId = _scheduleTaskId
      };
      List<MappedCertificatesWithScheduleTaskResponse> result = null;
      try
      {
        // JobId and VesselId must both be set; ScheduleTaskId is passed even when blank.
        if (request != null && !String.IsNullOrWhiteSpace(request.JobId) && !String.IsNullOrWhiteSpace(request.VesselId))
        {
          result = await VMService.DataService.SSMarinePMSJobAPI.GetMappedCertificatesWithScheduleTaskList(request,
                     token);
        }
      }
      catch (OperationCanceledException) { }
      finally
      {
        RemoveIsBusy();
      }

      if (result != null && result.Any())
      {
        SetMappedCertificatesList(result);
      }
      else
      {
        // A skipped, cancelled or empty load replaces the collection with a new empty one,
        // dropping earlier rows.
        MappedCertificatesList = new SpecialisedObservableCollection<MappedCertificatesWithScheduleTaskResponseViewModel>();
      }
    }

    private void SetMappedCertificatesList(List<MappedCertificatesWithScheduleTaskResponse> mappedCertificates)
    {
      // Groups rows by schedule task and then by DocId within it, making one view-model row per
      // pair. For example, (T1,D1,"A"), (T1,D1,"B") and (T2,D1,"C") give two rows: T1/D1 with "A,
      // B" and T2/D1 with "C".
      var distinctScheduleTaskIds = mappedCertificates.Select(y => y.ScheduleTaskId).Distinct();
      MappedCertificatesList.Clear();
      foreach (var scheduleTaskId in distinctScheduleTaskIds)
      {
        // Rows are appended to the existing collection, which is cleared above. A second
        // refresh with results therefore replaces the rows already shown.
        List<MappedCertificatesWithScheduleTaskResponse> distinctSchedules = new List<MappedCertificatesWithScheduleTaskResponse>();
        distinctSchedules = mappedCertificates.Where(x => x.ScheduleTaskId == scheduleTaskId).Select(x => x).ToList();
        var docIdList = distinctSchedules.Select(y => y.DocId).Distinct();
        foreach (var cert in docIdList)
        {
          List<MappedCertificatesWithScheduleTaskResponse> docIds = new List<MappedCertificatesWithScheduleTaskResponse>();
          docIds = mappedCertificates.Where(x => x.ScheduleTaskId == scheduleTaskId && x.DocId == cert).Select(x => x).ToList();
          if (docIds.Any())
          {
            // Component name, description and vessel come from the first row of the group;
            // ScheduleTaskId is not copied into the new response.
            MappedCertificatesWithScheduleTaskResponseViewModel model = new MappedCertificatesWithScheduleTaskResponseViewModel(
              new MappedCertificatesWithScheduleTaskResponse
              {
                ComponentName = docIds.Select(x => x.ComponentName).FirstOrDefault(),
                DocId = cert,
                DocDesc = docIds.Select(x => x.DocDesc).FirstOrDefault(),
                VesselId = docIds.Select(x => x.VesselId).FirstOrDefault(),

              }, NavigationContext, false);
            // Joined in response order, and repeated descriptions are kept.
            model.CertificatesRequiredByDesc = string.Join(", ", docIds.Select(x => x.RequiredByDesc).ToList());
            MappedCertificatesList.Add(model);
          }
        }
      }

    }

    /// <summary>
    /// Each child is cleaned up before its property is nulled, and base cleanup runs last.
    /// </summary>
    public override void Cleanup()
    {
      if (SharedObject != null)
      {
        SharedObject.Cleanup();
        SharedObject = null;
      }
      
      if (SystemAreaHierarchyList != null)
      {
        SystemAreaHierarchyList.Clear();
        SystemAreaHierarchyList = null;
      }
      if (VesselHeaderDetail != null)
      {
        VesselHeaderDetail.Cleanup();
        VesselHeaderDetail = null;
      }
      if (MappedCertificatesList != null)
      {
        MappedCertificatesList.Cleanup();
        MappedCertificatesList = null;
      }
      base.Cleanup();
    }
  }
}
