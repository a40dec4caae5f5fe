/*
 * Supplies an unpaged, scrollable list of EventLogDetailViewModel rows built from an in-memory set
 * of event log records. SetFilters stores a new EventLogSearchRequest with a date range and
 * description. GetItems builds two fixed EventLogDetail records, narrows them with that request,
 * wraps each one with the navigation context and returns one page. Refresh turns AutoPage on
 * before the base reload, and Reset turns it off before the base reset.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Replication;
using System.Threading.Tasks;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs
{
    public class VesselEventLogCollectionViewModel : BaseScrollCollection<EventLogDetailViewModel>
    {

        #region Fields
        /// <summary>
        /// Read by GetDummyData; when null no filtering is applied. SetFilters replaces it
        /// wholesale, and Cleanup sets it to null.
        /// </summary>
        private EventLogSearchRequest _siteSearchFilter;
        #endregion

        #region Properties

        public EventLogSearchRequest SiteSearchFilter
        {
            get
            {
                return _siteSearchFilter;
            }
            set
            {
                Set(() => SiteSearchFilter, ref _siteSearchFilter, value);
            }
        }

        #endregion

        /// <summary>
        /// dataIsPaged is false, so the base collection treats results as one block; AutoPage
        /// starts on.
        /// </summary>
        public VesselEventLogCollectionViewModel(INavigationContext context, Action onVesselEventLogSelectionChanged) :
            base(context, dataIsPaged: false)
        {
            AutoPage = true;
        }

        /// <summary>
        /// Writes the field directly, so no change notification is raised. Each call replaces the
        /// whole request, so a null date or description leaves that criterion off instead of
        /// keeping an earlier one.
        /// </summary>
        public void SetFilters(SiteEventLogStatus? status, DateTime? fromDate, DateTime? toDate, string description)
        {
            _siteSearchFilter = new EventLogSearchRequest();
           
            _siteSearchFilter.FromDate = fromDate;
            _siteSearchFilter.ToDate = toDate;
            _siteSearchFilter.Description = description;
        }
        #region DummyData
        /// <summary>
        /// Both records take LogDate from DateTime.Now when this runs, so a FromDate earlier than
        /// that call keeps them and a ToDate earlier than that call drops them.
        /// </summary>
        private  PagedResponse<List<EventLogDetail>> GetDummyData()
        {
            PagedResponse<List<EventLogDetail>> eventLog = new PagedResponse<List<EventLogDetail>>();
            eventLog.Result = new List<EventLogDetail>();
            eventLog.TotalPages = 1;
            eventLog.TotalRecords = 2;
            eventLog.PageSize = 100;
            eventLog.PageNumber = 1;
            eventLog.Result.AddRange(new List<EventLogDetail>
            {
                new EventLogDetail()
                {
                    EventLogId=1,
                    VesselName="ALYARMOUK",
                    ShortName="MANIT",
                    VesselId="99569059",
                    LogDate=DateTime.Now,
                    EventApplication = "evraToTransporter",
                    RunningPageOrProc = "",
                    Functionality = "Package receiving",
                    Parameter = "",
                    Description = "Access to the path 'C:NewReplicatorInboxHUBACHPRDISK0000000019.RPL.zip' is denied.",
                    StackTrace = "   at System.IO.__Error.WinIOError(Int32 errorCode, String maybeFullPath)  at System.IO.FileStream.Init(String path, FileMode mode, FileAccess access, Int32 rights, Boolean useRights, FileShare share, Int32 bufferSize, FileOptions options, SECURITY_ATTRIBUTES secAttrs, String msgPath, Boolean bFromProxy, Boolean useLongPath, Boolean checkHost) at System.IO.FileStream..ctor(String path, FileMode mode, FileAccess access, FileShare share, Int32 bufferSize) at System.IO.File.Create(String path) at EvraTo.VesselReplicator.Transporter.FileOpration.WriteFileStream(Stream pObjStream, String pStrFileName) at EvraTo.VesselReplicator.Transporter.UploadDownloadPackage.ReceivePackage()",
                    Comment = "Test",
                },
                 new EventLogDetail()
                {
                    EventLogId=2,
                    VesselName="SALARIUM",
                    ShortName="NANTI",
                    VesselId="GLAS00000010",
                    LogDate=DateTime.Now,
                    EventApplication = "evraToTransporter",
                    RunningPageOrProc = "",
                    Functionality = "Package receiving",
                    Parameter = "",
                    Description = "Could not find file 'C:NewReplicatorInboxHUBACHPRDISK0000000019.RPL.zip'.",
                    StackTrace = "   at System.IO.__Error.WinIOError(Int32 errorCode, String maybeFullPath)  at System.IO.FileStream.Init(String path, FileMode mode, FileAccess access, Int32 rights, Boolean useRights, FileShare share, Int32 bufferSize, FileOptions options, SECURITY_ATTRIBUTES secAttrs, String msgPath, Boolean bFromProxy, Boolean useLongPath, Boolean checkHost) at System.IO.FileStream..ctor(String path, FileMode mode, FileAccess access, FileShare share, Int32 bufferSize) at System.IO.File.Create(String path) at EvraTo.VesselReplicator.Transporter.FileOpration.WriteFileStream(Stream pObjStream, String pStrFileName) at EvraTo.VesselReplicator.Transporter.UploadDownloadPackage.ReceivePackage()",
                    Comment = "Test1",
                }
            });
            // Filters run in sequence, each on the previous result, and both date bounds are
            // inclusive.
            if (SiteSearchFilter != null)
            {
                if (SiteSearchFilter.FromDate.HasValue)
                {
                    List<EventLogDetail> filteredLogs = eventLog.Result.Where(x => x.LogDate >= SiteSearchFilter.FromDate.Value).ToList();
                    eventLog.Result = filteredLogs;
                }

                if (SiteSearchFilter.ToDate.HasValue)
                {
                    List<EventLogDetail> filteredLogs = eventLog.Result.Where(x => x.LogDate <= SiteSearchFilter.ToDate.Value).ToList();
                    eventLog.Result = filteredLogs;
                }

                // Whitespace-only text applies no filter; Contains on a string is ordinal, so
                // "could" does not match "Could".
                if (!string.IsNullOrWhiteSpace(SiteSearchFilter.Description))
                {
                    List<EventLogDetail> filteredLogs = eventLog.Result.Where(x => x.Description.Contains(SiteSearchFilter.Description)).ToList(); ;
                    eventLog.Result = filteredLogs;
                }
            }

            return eventLog;
        }
        #endregion

        /// <summary>
        /// Calls GetDummyData and maps each record into a row view model carrying the paging
        /// figures from the response.
        /// </summary>
        protected async override Task<ScrollResult<List<EventLogDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<EventLogDetail>> siteEventLog = null;
            try
            {
                siteEventLog = GetDummyData();
            }
            #region Catch
            catch (OperationCanceledException)
            {
            }
            #endregion

            // A null response, null list or a list filtered down to zero records all end in
            // EmptyResult rather than an empty page.
            if (siteEventLog != null && siteEventLog.Result != null && siteEventLog.Result.Any())
            {
                List<EventLogDetailViewModel> vms = siteEventLog.Result.Select(x => new EventLogDetailViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<EventLogDetailViewModel>>(vms, siteEventLog.TotalPages, siteEventLog.TotalRecords, siteEventLog.PageSize, siteEventLog.PageNumber);
            }

            return ScrollResult<List<EventLogDetailViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<EventLogDetailViewModel> items)
        {
            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// AutoPage is switched on before the base reload so paging resumes after a Reset.
        /// </summary>
        public override void Refresh()
        {
            AutoPage = true;
            base.Refresh();
        }

        /// <summary>
        /// AutoPage stays off after a reset until the next Refresh turns it back on.
        /// </summary>
        public override void Reset()
        {
            AutoPage = false;
            base.Reset();
        }

        public override void Cleanup()
        {
            // Dropping the filter means any later GetItems call returns all records unfiltered;
            // base.Cleanup runs afterwards.
            if (_siteSearchFilter != null)
            {
                _siteSearchFilter = null;
            }

            base.Cleanup();
        }
    }
}
