/*
 * Backs a job-safety-analysis lookup field for one vessel. Typed text is sent with the vessel id
 * to the vessel service's paged JSA lookup, and each result is wrapped in a BaseScrollItem. The
 * lookup button opens the JSA lookup screen for the vessel. The chosen item comes back as a
 * SelectionMessage on the default messenger under the "JSALookupToken" token, not through a
 * callback; this instance registers for that token on construction and unregisters in Cleanup.
 */
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class JSALookupControlViewModel : BaseLookupViewModel<BaseScrollItem<JobSafetyAnalysisLookup>>
    {
        #region Declaration

        public Action OnSelectedItemChange;
        private string _vesselId;
        private string _jobName;
        #endregion Declaration

        #region Properties

        public string JobName
        {
            get => _jobName;
        }

        #endregion Properties

        #region Constructor


        public JSALookupControlViewModel(
            INavigationContext context,
            string vesselId,
            Action<BaseScrollItem<JobSafetyAnalysisLookup>> selectionAction)
            : base(context, selectionAction)
        {
            AllowLookup = true;
            _vesselId = vesselId;
            // This registration ties the instance to the messenger until Cleanup unregisters it
            // with the same token and handler; JSALookupViewModel sends its selection on this
            // token.
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<JobSafetyAnalysisLookup>>>(this, "JSALookupToken", SelectedItemChanged);
        }

        #endregion Constructor

        protected override async System.Threading.Tasks.Task<ScrollResult<List<BaseScrollItem<JobSafetyAnalysisLookup>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            PagedResponse<List<JobSafetyAnalysisLookup>> jsaList = null;
            // Both the search text and the vessel id must be non-blank; otherwise no call is made
            // and the empty result is returned.
            if (!string.IsNullOrWhiteSpace(searchText) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                try
                {
                    var requestJobName = new GetJobSafetyAnalysisLookupRequest()
                    {
                        JobName = searchText,
                        VesselId = _vesselId
                    };
                    // A cancelled request leaves jsaList null, which falls through to the empty
                    // result.
                    jsaList = await VMService.DataService.VesselServiceCoreAPI.GetJobSafetyAnalysisLookup(new CorePagedRequest<GetJobSafetyAnalysisLookupRequest>(request, requestJobName), token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (jsaList != null && jsaList.Result != null)
            {
                // The paging figures are passed through from the service response unchanged.
                var result = jsaList.Result.Select(job => new BaseScrollItem<JobSafetyAnalysisLookup>(job)).ToList();
                return new ScrollResult<List<BaseScrollItem<JobSafetyAnalysisLookup>>>(result, jsaList.TotalPages, jsaList.TotalRecords, jsaList.PageSize, jsaList.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<JobSafetyAnalysisLookup>>>.EmptyResult();

        }

        #region LookupLogic
        protected override void Lookup()
        {

            if (CanLookup())
            {
                // Only the vessel id is passed; the result arrives later through the messenger
                // registration rather than as a return value.
                VMService.ModuleNavigationService.Common.NavigateJsaLookup(NavigationContext, _vesselId);
            }
        }

        #endregion LookupLogic

        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            // This call must use the same token and handler as the constructor's Register call, or
            // the registration stays in place.
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<JobSafetyAnalysisLookup>>>(this, "JSALookupToken", SelectedItemChanged);
            base.Cleanup();
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
