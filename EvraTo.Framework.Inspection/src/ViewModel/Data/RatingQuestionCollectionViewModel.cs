/*
 * Loads the rating questions for one vessel and rating into a collection of detail view models.
 * Refresh builds a request from the stored vessel and rating ids, calls the vessel service only
 * when both are non-blank, wraps each returned question in a view model, then raises
 * OnRefreshComplete. ResetIds changes the rating id that the next refresh uses, and Cleanup drops
 * the subscriber.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModelBase;

using EvraTo.Contracts.Custom.Inspections;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class RatingQuestionCollectionViewModel : BaseEntityCollection<InspectionRatingQuestionDetailViewModel>
    {
        #region Constructor
        public RatingQuestionCollectionViewModel(INavigationContext context, string vesselId, string ratingId) : base(context)
        {
            _vesselId = vesselId;
            _ratingId = ratingId;
        }
        #endregion

        #region Variables
        public Action OnRefreshComplete;

        private string _vesselId;
        private string _ratingId;
        private string _sectionId;
        #endregion

        #region Internal Methods
        protected override async Task Refresh(CancellationToken token)
        {
            // The busy marker is removed in the finally block, so a cancellation or a service
            // error still clears it; errors other than cancellation propagate after that.
            AddIsBusy();
            List<InspectionRatingQuestionDetail> result = null;

            var request = GetRequest();
            try
            {
                // A blank vessel or rating id skips the call, which leaves result null, so nothing
                // is added.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.RatingId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetRatingQuestionList(request,token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Items are appended to whatever the collection already holds, because Refresh itself
            // clears nothing.
            if (result != null && result.Any())
                AddRange(result.Select(question => new InspectionRatingQuestionDetailViewModel(question, NavigationContext)));

            // The notice fires after the new items are added, and also after a cancelled load or
            // a skipped call, so handlers cannot rely on the list being filled.
            RaiseOnRefreshComplete();
        }
        /// <summary>
        /// Only the rating id changes; the vessel id set in the constructor stays the same.
        /// </summary>
        public void ResetIds(string ratingId)
        {
            _ratingId = ratingId;
        }
        #endregion

        #region Service Calls
        private InspectionRatingQuestionRequest GetRequest()
        {

            return new InspectionRatingQuestionRequest()
            {
                RatingId = _ratingId,
                VesselId = _vesselId
            };
        }
        #endregion

        #region Event Trigger
        private void RaiseOnRefreshComplete()
        {
            OnRefreshComplete?.Invoke();
        }
        #endregion

        public override void Cleanup()
        {
            // Clearing the handler releases the subscriber's reference, so no notice reaches it
            // after cleanup.
            OnRefreshComplete = null;
            base.Cleanup();
        }
    }
}
