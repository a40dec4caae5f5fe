/*
 * Loads the reviews waiting on vessels, both closed work orders and reschedule requests, from the
 * marine work basket service, and groups them into one summary row per vessel. On construction,
 * and whenever a true bool arrives under the "RefreshPendingReviews" message token, it fetches
 * both kinds, groups them by vessel and totals the counts. The row commands expand one vessel,
 * collapse the rest, refetch one kind of review and give that vessel's matches to its row. Every
 * fetch goes through GetPendingReviewWorkOrders, which appends to the shared VesselPendingReviews
 * collection, so each caller must first replace that collection with an empty one.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard
{
    public class PendingReviewsViewModel : BaseViewModel
    {
        #region Private variables
        /// <summary>
        /// One entry per vessel with at least one pending review; rebuilt only when a full load
        /// returns reviews.
        /// </summary>
        private SpecialisedObservableCollection<PendingReviewsSummary> _reviewSummary;
        /// <summary>
        /// Sum of ReviewsCount over all summary rows.
        /// </summary>
        private int _totalReviewsCount;
        /// <summary>
        /// Flat list of every review from the latest fetch, across all vessels; every fetch path
        /// refills it.
        /// </summary>
        private SpecialisedObservableCollection<VesselPendingReviews> _vesselPendingReviews;
        private bool _isOpen;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<PendingReviewsSummary> ReviewSummary
        {
            get
            {
                return _reviewSummary;
            }
            set
            {
                this.Set(() => this.ReviewSummary, ref _reviewSummary, value);
            }
        }

        public int TotalReviewsCount
        {
            get
            {
                return _totalReviewsCount;
            }
            set
            {
                this.Set(() => this.TotalReviewsCount, ref _totalReviewsCount, value);
            }


        }

        public SpecialisedObservableCollection<VesselPendingReviews> VesselPendingReviews
        {
            get
            {
                return _vesselPendingReviews;
            }
            set
            {
                this.Set(() => this.VesselPendingReviews, ref _vesselPendingReviews, value);
            }
        }

        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                this.Set(() => this.IsOpen, ref _isOpen, value);
            }
        }
        #endregion

        #region Commands
        private RelayCommand<PendingReviewsSummary> _showCloseWOReviewsCommand;
        /// <summary>
        /// Each command is created on first read and cached, so the view always binds to the same
        /// instance; Cleanup drops the cached instances.
        /// </summary>
        public RelayCommand<PendingReviewsSummary> ShowCloseWOReviewsCommand
        {
            get
            {
                return _showCloseWOReviewsCommand ?? (_showCloseWOReviewsCommand = new RelayCommand<PendingReviewsSummary>(ShowCloseWorkOrderReviews));
            }
        }
        private RelayCommand<PendingReviewsSummary> _showRescheduledWOCommand;
        public RelayCommand<PendingReviewsSummary> ShowRescheduledWOCommand
        {
            get
            {
                return _showRescheduledWOCommand ?? (_showRescheduledWOCommand = new RelayCommand<PendingReviewsSummary>(ShowRescheduledWorkOrderReviews));
            }
        }
        private RelayCommand<PendingReviewsSummary> _showAllReviewsCommand;
        public RelayCommand<PendingReviewsSummary> ShowAllReviewsCommand
        {
            get
            {
                return _showAllReviewsCommand ?? (_showAllReviewsCommand = new RelayCommand<PendingReviewsSummary>(ShowAllReviews));
            }
        }
        private RelayCommand<PendingReviewsSummary> _collapseOtherReviewsCommand;
        public RelayCommand<PendingReviewsSummary> CollapseOtherReviewsCommand
        {
            get
            {
                return _collapseOtherReviewsCommand ?? (_collapseOtherReviewsCommand = new RelayCommand<PendingReviewsSummary>(CollapseOtherReviews));
            }
        }
        #endregion

        #region Constructor(s)

        public PendingReviewsViewModel(INavigationContext context) : base(context)
        {
            // Refresh requests arrive as a bool under this token; Cleanup unregisters the same
            // handler and token.
            Messenger.Default.Register<bool>(this, "RefreshPendingReviews", RefreshPendingReviews);
            // The task is not awaited, so the constructor returns before the data arrives, and the
            // view fills in as the properties change.
            var task = GetPendingReviewsSummary();
        }

        /// <summary>
        /// Parameterless form for the designer; it builds its base with a design-time navigation
        /// context and loads no data.
        /// </summary>
        public PendingReviewsViewModel() : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods

        private void RefreshPendingReviews(bool shouldRefresh)
        {
            // A false message is ignored; a true one reruns the full load without awaiting it.
            if (shouldRefresh)
            {
                var task = GetPendingReviewsSummary();
            }
        }

        /// <summary>
        /// Expands the chosen row in close mode, collapses every other row, fetches only UPD-status
        /// reviews and hands the chosen vessel's matches to its Reviews.
        /// </summary>
        private async void ShowCloseWorkOrderReviews(PendingReviewsSummary selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsExpanded = true;
                selectedItem.ShowCloseReviews = true;
                selectedItem.ShowAllReviews = false;
                selectedItem.ShowRescheduleReviews = false;

                ReviewSummary.Where(x => x.VesselId != selectedItem.VesselId).ToList().ForEach(x =>
                {
                    x.IsExpanded = false;
                    x.ShowCloseReviews = false;
                    x.ShowAllReviews = false;
                    x.ShowRescheduleReviews = false;
                });

                // Needed because GetCompletedWorkOrders does not clear the collection and the
                // fetch appends to it; without this, reviews from the earlier fetch would mix in.
                VesselPendingReviews = new SpecialisedObservableCollection<VesselPendingReviews>(NavigationContext);

                await GetCompletedWorkOrders();

                // If the fetch returned nothing or was cancelled, the row keeps its previous
                // Reviews; if other vessels had reviews but this one had none, it gets an empty
                // collection.
                if (VesselPendingReviews != null && VesselPendingReviews.Any())
                {
                    selectedItem.Reviews = new SpecialisedObservableCollection<VesselPendingReviews>(NavigationContext, VesselPendingReviews.Where(x => x.VesselId == selectedItem.VesselId));
                }
            }
        }

        /// <summary>
        /// Same sequence as the close command, but in reschedule mode and filtered to APVA-status
        /// reviews.
        /// </summary>
        private async void ShowRescheduledWorkOrderReviews(PendingReviewsSummary selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsExpanded = true;
                selectedItem.ShowCloseReviews = false;
                selectedItem.ShowAllReviews = false;
                selectedItem.ShowRescheduleReviews = true;

                ReviewSummary.Where(x => x.VesselId != selectedItem.VesselId).ToList().ForEach(x =>
                {
                    x.IsExpanded = false;
                    x.ShowCloseReviews = false;
                    x.ShowAllReviews = false;
                    x.ShowRescheduleReviews = false;
                });

                // Cleared for the same reason as in the close command, since
                // GetRescheduledWorkOrders also appends.
                VesselPendingReviews = new SpecialisedObservableCollection<VesselPendingReviews>(NavigationContext);

                await GetRescheduledWorkOrders();

                if (VesselPendingReviews != null && VesselPendingReviews.Any())
                {
                    selectedItem.Reviews = new SpecialisedObservableCollection<VesselPendingReviews>(NavigationContext, VesselPendingReviews.Where(x => x.VesselId == selectedItem.VesselId));
                }
            }
        }

        /// <summary>
        /// Show-all mode needs no clearing here because GetAllPendingReviews replaces the
        /// collection itself; the summary rows are not rebuilt, so their counts and flags stay as
        /// they were.
        /// </summary>
        private async void ShowAllReviews(PendingReviewsSummary selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsExpanded = true;
                selectedItem.ShowCloseReviews = false;
                selectedItem.ShowAllReviews = true;
                selectedItem.ShowRescheduleReviews = false;

                ReviewSummary.Where(x => x.VesselId != selectedItem.VesselId).ToList().ForEach(x =>
                {
                    x.IsExpanded = false;
                    x.ShowCloseReviews = false;
                    x.ShowAllReviews = false;
                    x.ShowRescheduleReviews = false;
                });

                await GetAllPendingReviews();

                if (VesselPendingReviews != null && VesselPendingReviews.Any())
                {
                    selectedItem.Reviews = new SpecialisedObservableCollection<VesselPendingReviews>(NavigationContext, VesselPendingReviews.Where(x => x.VesselId == selectedItem.VesselId));
                }
            }
        }

        /// <summary>
        /// Switches the chosen row to show-all mode without fetching and without touching its
        /// IsExpanded or Reviews, then collapses every other row.
        /// </summary>
        private void CollapseOtherReviews(PendingReviewsSummary selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.ShowCloseReviews = false;
                selectedItem.ShowAllReviews = true;
                selectedItem.ShowRescheduleReviews = false;

                ReviewSummary.Where(x => x.VesselId != selectedItem.VesselId).ToList().ForEach(x =>
                {
                    x.IsExpanded = false;
                    x.ShowCloseReviews = false;
                    x.ShowAllReviews = false;
                    x.ShowRescheduleReviews = false;
                });
            }
        }

        /// <summary>
        /// Fetches both kinds and groups them by VesselId, taking the name from the first review in
        /// each group, counting the group and setting each flag if any member has the matching
        /// status. Example: reviews A/UPD, A/APVA and B/UPD give row A (count 2, both flags), row B
        /// (count 1, closed flag only) and a total of 3.
        /// </summary>
        private async Task GetPendingReviewsSummary()
        {
            await GetAllPendingReviews();

            // With no reviews, the summary and total keep their earlier values rather than being
            // emptied.
            if (VesselPendingReviews != null && VesselPendingReviews.Any())
            {
                var data = from item in VesselPendingReviews
                           group item by item.VesselId into g
                           select new PendingReviewsSummary()
                           {
                               VesselId = g.Key,
                               VesselName = g.FirstOrDefault().VesselName,
                               ReviewsCount = g.Count(),
                               HasClosedWOReview = g.Any(x => x.JobStatusId == EnumsHelper.GetKeyValue(JobStatus.UPD)),
                               HasApproveRescheduleWORequest = g.Any(x => x.JobStatusId == EnumsHelper.GetKeyValue(JobStatus.APVA)),
                               Reviews = new SpecialisedObservableCollection<VesselPendingReviews>(NavigationContext, g)
                           };

                ReviewSummary = new SpecialisedObservableCollection<PendingReviewsSummary>(NavigationContext, data);
                TotalReviewsCount = ReviewSummary.Sum(x => x.ReviewsCount);
            }
        }

        private async Task GetAllPendingReviews()
        {
            VesselPendingReviews = new SpecialisedObservableCollection<VesselPendingReviews>(NavigationContext);

            // Both statuses go together, so one request returns closed and reschedule reviews.
            List<string> statusIds = new List<string>() { EnumsHelper.GetKeyValue(JobStatus.UPD), EnumsHelper.GetKeyValue(JobStatus.APVA) };

            await GetPendingReviewWorkOrders(statusIds);
        }

        private async Task GetPendingReviewWorkOrders(List<string> statusIds)
        {
            // StatusIds is sent as a single string, so two status ids become one value with a
            // comma between them.
            var request = new PendingReviewWorkOrderRequest()
            {
                MenuType = "R",
                StatusIds = string.Join(",", statusIds)
            };

            PendingReviewWorkOrderResponse result = null;

            // The busy marker is added before the call and removed in finally, so it is cleared
            // even when the call throws or is cancelled.
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // A cancelled call is swallowed and leaves result null, so nothing is appended; any
            // other exception reaches the caller after the busy marker is removed.
            try
            {
                result = await VMService.DataService.SSMarineWorkBasketAPI.GetPendingReviewWorkOrders(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Each review here gets only a completed detail, and each one below gets only a
                // reschedule detail; PendingReviewTemplateSelector picks the row template by which
                // detail is set.
                if (result.CompletedWorkOrdersToReview != null && result.CompletedWorkOrdersToReview.Any())
                {
                    foreach (CompletedWorkOrderDetail item in result.CompletedWorkOrdersToReview)
                    {
                        var review = new VesselPendingReviews()
                        {
                            VesselId = item.VesId,
                            VesselName = item.VesselName,
                            JobStatusId = item.JobStatusId,
                            CompletedWorkOrderDetail = new CompletedWorkOrderDetailViewModel(item, NavigationContext)
                        };

                        // A non-empty DwoId marks the entry as a defect work order close.
                        if (!string.IsNullOrWhiteSpace(item.DwoId))
                        {
                            review.ReviewType = "Close Defect Work Order";
                        }
                        else
                        {
                            review.ReviewType = "Close Work Order";
                        }

                        VesselPendingReviews.Add(review);
                    }
                }

                if (result.RescheduledWorkOrdersToReview != null && result.RescheduledWorkOrdersToReview.Any())
                {
                    foreach (RescheduleWODetailForApproval item in result.RescheduledWorkOrdersToReview)
                    {
                        var review = new VesselPendingReviews()
                        {
                            VesselId = item.VesId,
                            VesselName = item.VesselName,
                            JobStatusId = item.JobStatusId,
                            RescheduledWorkOrderDetail = new RescheduleWODetailForApprovalViewModel(item, NavigationContext)
                        };

                        // An empty or WO reschedule type counts as a plain reschedule; a type
                        // other than WO or RWO leaves ReviewType unset.
                        if (string.IsNullOrWhiteSpace(item.RescheduleTypeId)
                            || item.RescheduleTypeId == EnumsHelper.GetKeyValue(RescheduleType.WO))
                        {
                            review.ReviewType = "Process Reschedule Work Order";
                        }

                        else if (item.RescheduleTypeId == EnumsHelper.GetKeyValue(RescheduleType.RWO))
                        {
                            review.ReviewType = "Process Performance (Range Work Order)";
                        }

                        VesselPendingReviews.Add(review);
                    }
                }
            }
        }

        /// <summary>
        /// Requests only the UPD status and, unlike GetAllPendingReviews, does not reset the
        /// collection before appending.
        /// </summary>
        private async Task GetCompletedWorkOrders()
        {
            List<string> statusIds = new List<string>() { EnumsHelper.GetKeyValue(JobStatus.UPD) };

            await GetPendingReviewWorkOrders(statusIds);
        }

        /// <summary>
        /// Requests only the APVA status and, like GetCompletedWorkOrders, appends without
        /// resetting.
        /// </summary>
        private async Task GetRescheduledWorkOrders()
        {
            List<string> statusIds = new List<string>() { EnumsHelper.GetKeyValue(JobStatus.APVA) };

            await GetPendingReviewWorkOrders(statusIds);
        }
        #endregion

        #region Resource cleanup
        /// <summary>
        /// Unregisters from the messenger first, so later refresh messages no longer reach this
        /// instance. It then cleans up and drops both collections and the cached commands before
        /// running the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshPendingReviews", RefreshPendingReviews);

            if (_reviewSummary != null)
            {
                _reviewSummary.Cleanup();
                _reviewSummary = null;
            }

            if (_vesselPendingReviews != null)
            {
                _vesselPendingReviews.Cleanup();
                _vesselPendingReviews = null;
            }

            _collapseOtherReviewsCommand = null;
            _showAllReviewsCommand = null;
            _showCloseWOReviewsCommand = null;
            _showRescheduledWOCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
