/*
 * Loads the pending defect work-order reviews (completed work orders awaiting closure and
 * reschedule requests) for one vessel or for the user's responsibilities group, and groups them
 * into one summary row per vessel with review counts. The constructor registers a messenger
 * refresh handler and starts the first load. Each load clears a shared flat list, runs the two
 * fetches concurrently into it, then rebuilds ReviewSummary from it. The Show commands later
 * filter that same flat list by vessel and status, and only one vessel row stays expanded at a
 * time. The review command opens a close or approve-reschedule screen, gated by security keys, and
 * Cleanup undoes the registration and releases the collections.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.PendingReviews
{
    public class DefectPendingReviewsViewModel : BaseViewModel
    {
        #region Properties
        /// <summary>
        /// Public delegate fields that outside code can assign; they are invoked only through the
        /// Raise helpers below, which skip them when unset, and Cleanup sets both to null.
        /// </summary>
        public Action OnWorkOrderClosing;
        public Action OnWorkOrderClosed;

        #region Private Property Members
        /// <summary>
        /// Flat list of every pending review from both fetches across all vessels. It is the source
        /// for the per-vessel grouping and for every status filter in the Show commands, and it is
        /// reused between loads by being cleared rather than replaced.
        /// </summary>
        private SpecialisedObservableCollection<PendingDefectWorkOrderDetailViewModel> _vesselPendingReviews;
        /// <summary>
        /// The review last passed to ReviewAction; the navigation methods read its vessel and
        /// work-order ids from here.
        /// </summary>
        private PendingDefectWorkOrderDetailViewModel _selectedReview;
        /// <summary>
        /// Read only in vessel view, where GetGenericVessel uses it as the request identifier.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set to false before each navigation away from a review.
        /// </summary>
        private bool _isOpen;
        private SpecialisedObservableCollection<DefectPendingVesselViewModel> _reviewSummary;
        private int _totalReviewsCount;
        #endregion Private Property Members

        #region Public Property Members

        public bool IsOpen
        {
            get { return _isOpen; }
            set { Set(() => IsOpen, ref _isOpen, value); }
        }

        public SpecialisedObservableCollection<DefectPendingVesselViewModel> ReviewSummary
        {
            get { return _reviewSummary; }
            set { Set(() => ReviewSummary, ref _reviewSummary, value); }
        }

        public int TotalReviewsCount
        {
            get { return _totalReviewsCount; }
            set { Set(() => TotalReviewsCount, ref _totalReviewsCount, value); }
        }
        #endregion Public Property Members

        #region Constructors
        public DefectPendingReviewsViewModel(INavigationContext context, string vesselId) : base(context)
        {
            Messenger.Default.Register<bool>(this, "RefreshPendingReviewToken", RefreshPendingReview);
            // Assigned before OnInitialised because the load calls GetGenericVessel synchronously,
            // before its first await, and reads this value there.
            _vesselId = vesselId;
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the DefectPendingReviewsViewModel class.
        /// </summary>
        public DefectPendingReviewsViewModel() : base(NavigationContext.DesignContext())
        {
            // The parameterless constructor neither registers for messages nor loads data, so
            // ReviewSummary stays null on this path.
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }
        #endregion Constructors

        #region Public Relay Commands

        private RelayCommand<PendingDefectWorkOrderDetailViewModel> _reviewActionCommand;
        public RelayCommand<PendingDefectWorkOrderDetailViewModel> ReviewActionCommand
        {
            // Created once on first access; CanReviewAction is evaluated per item, so each row's
            // button can be enabled or disabled on its own.
            get { return _reviewActionCommand ?? (_reviewActionCommand = new RelayCommand<PendingDefectWorkOrderDetailViewModel>(ReviewAction, CanReviewAction)); }
        }

        private RelayCommand<DefectPendingVesselViewModel> _showCloseWOReviewsCommand;
        public RelayCommand<DefectPendingVesselViewModel> ShowCloseWOReviewsCommand
        {
            get { return _showCloseWOReviewsCommand ?? (_showCloseWOReviewsCommand = new RelayCommand<DefectPendingVesselViewModel>(ShowCompletedWorkOrderReviews)); }
        }

        private RelayCommand<DefectPendingVesselViewModel> _showRescheduledWOCommand;
        public RelayCommand<DefectPendingVesselViewModel> ShowRescheduledWOCommand
        {
            get { return _showRescheduledWOCommand ?? (_showRescheduledWOCommand = new RelayCommand<DefectPendingVesselViewModel>(ShowRescheduledWorkOrderReviews)); }
        }

        private RelayCommand<DefectPendingVesselViewModel> _showAllReviewsCommand;
        public RelayCommand<DefectPendingVesselViewModel> ShowAllReviewsCommand
        {
            get { return _showAllReviewsCommand ?? (_showAllReviewsCommand = new RelayCommand<DefectPendingVesselViewModel>(ShowAllReviews)); }
        }

        private RelayCommand<DefectPendingVesselViewModel> _collapseOtherReviewsCommand;
        public RelayCommand<DefectPendingVesselViewModel> CollapseOtherReviewsCommand
        {
            get { return _collapseOtherReviewsCommand ?? (_collapseOtherReviewsCommand = new RelayCommand<DefectPendingVesselViewModel>(CollapseOtherReviews)); }
        }
        #endregion Public Relay Commands
        #endregion Properties

        #region Pending Reviews

        /// <summary>
        /// Messenger callback for the refresh token; true starts a reload and false is ignored.
        /// </summary>
        private void RefreshPendingReview(bool shouldRefresh)
        {
            if (shouldRefresh)
            {
                // The reload is started without awaiting, so the messenger callback returns at
                // once while the fetch runs.
                var task = GetVesselsWithPendingReviews();
            }
        }

        private void OnInitialised()
        {
            var task = GetVesselsWithPendingReviews();
        }

        /// <summary>
        /// Waits for both fetches, then groups the flat list by vessel. Example: two completed
        /// reviews for vessel A and one reschedule request for vessel B give two rows with counts 2
        /// and 1, and TotalReviewsCount becomes 3. ReviewSummary is replaced with a new collection
        /// each time, so expanded or filtered state from before is not kept.
        /// </summary>
        private async Task GetVesselsWithPendingReviews()
        {
            await GetAllPendingWorkOrders();

            if (_vesselPendingReviews != null && _vesselPendingReviews.Any())
            {
                // GroupBy orders groups by the first occurrence of each vessel in the flat list,
                // and that list's order depends on which fetch appended first.
                var data = _vesselPendingReviews.GroupBy(pendingReview => pendingReview.VesId)
                              .Select(pendingReviews => CreateVesselWithPendingReviews(pendingReviews.ToList())).ToList();
                ReviewSummary = new SpecialisedObservableCollection<DefectPendingVesselViewModel>(NavigationContext, data);
            }
            else
            {
                // An empty result or a cancelled load still yields an empty collection rather than
                // null, so the Sum below and the Show commands can use ReviewSummary.
                ReviewSummary = new SpecialisedObservableCollection<DefectPendingVesselViewModel>(NavigationContext);
            }

            // Sum over an empty summary is 0.
            TotalReviewsCount = ReviewSummary.Sum(vessel => vessel.ReviewsCount);
        }

        /// <summary>
        /// GroupBy never yields an empty group, so FirstOrDefault here always returns an item, and
        /// the vessel id and name are taken from it. Each flag is true when at least one review in
        /// the group has that status, and Reviews starts with all of the vessel's reviews.
        /// </summary>
        private DefectPendingVesselViewModel CreateVesselWithPendingReviews(List<PendingDefectWorkOrderDetailViewModel> pendingReviews)
        {
            return new DefectPendingVesselViewModel(NavigationContext)
            {
                VesselId = pendingReviews.FirstOrDefault().VesId,
                VesselName = pendingReviews.FirstOrDefault().VesselName,
                ReviewsCount = pendingReviews.Count(),
                HasClosedWOReview = pendingReviews.Any(review => review.StatusId == DefectWorkOrderStatus.Close.GetKeyValue()) ,
                HasApproveRescheduleWORequest = pendingReviews.Any(review => review.StatusId == DefectWorkOrderStatus.EvraToPMLead.GetKeyValue()),
                Reviews = new SpecialisedObservableCollection<PendingDefectWorkOrderDetailViewModel>(NavigationContext, pendingReviews),
            };
        }

        /// <summary>
        /// Resets the flat list, swaps the cancellation token, and runs both fetches in parallel.
        /// </summary>
        private async Task GetAllPendingWorkOrders()
        {
            if (_vesselPendingReviews == null)
            {
                _vesselPendingReviews = new SpecialisedObservableCollection<PendingDefectWorkOrderDetailViewModel>(NavigationContext);
            }

            // The items are cleaned up before they are removed, because Clear alone would drop
            // them without calling their cleanup.
            _vesselPendingReviews.CleanupItems();
            _vesselPendingReviews.Clear();
            // This busy mark is paired with the RemoveIsBusy in finally. Each fetch adds and
            // removes its own mark too, so the counter rises by three during a load and returns to
            // where it started.
            AddIsBusy();
            // The previous load's token is released before a new one is created for this load.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            try
            {
                // Both fetches append to the same _vesselPendingReviews, and WhenAll finishes only
                // after both do. A cancellation is swallowed, so the caller still groups whatever
                // items were added.
                await Task.WhenAll(new Task[] { GetCompletedDefectWorkOrder(token), GetRescheduledDefectWorkOrder(token) });
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Fetches completed work orders for the current scope. If the call is cancelled the list
        /// stays null and nothing is added; the busy mark is removed before the items are appended.
        /// </summary>
        private async Task GetCompletedDefectWorkOrder(CancellationToken token)
        {
            AddIsBusy();
            List<PendingDefectWorkOrderDetail> completedWorkOrders = null;
            try
            {
                completedWorkOrders = await VMService.DataService.VesselServiceCoreAPI.GetCompletedDefectWorkOrder(GetGenericVessel(), token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (completedWorkOrders != null && completedWorkOrders.Any())
            {
                _vesselPendingReviews.AddRange(completedWorkOrders.Select(workOrder => new PendingDefectWorkOrderDetailViewModel(workOrder, NavigationContext)));
            }
        }

        /// <summary>
        /// Same pattern as GetCompletedDefectWorkOrder, for reschedule requests.
        /// </summary>
        private async Task GetRescheduledDefectWorkOrder(CancellationToken token)
        {
            AddIsBusy();
            List<PendingDefectWorkOrderDetail> rescheduledWorkOrders = null;
            try
            {
                rescheduledWorkOrders = await VMService.DataService.VesselServiceCoreAPI.GetRescheduledDefectWorkOrder(GetGenericVessel(), token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (rescheduledWorkOrders != null && rescheduledWorkOrders.Any())
            {
                _vesselPendingReviews.AddRange(rescheduledWorkOrders.Select(workOrder => new PendingDefectWorkOrderDetailViewModel(workOrder, NavigationContext)));
            }
        }

        /// <summary>
        /// Builds the request scope: in vessel view, a Vessel item keyed by _vesselId; otherwise a
        /// Group item that has display text but no identifier.
        /// </summary>
        private UserMenuItem GetGenericVessel()
        {
            UserMenuItem vessel = null;

            if (IsVesselView)
            {
                vessel = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, Identifier = _vesselId };
            }
            else
            {
                vessel = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Group, DisplayText = "Responsibilities" };
            }

            return vessel;
        }
        #endregion Pending Reviews

        #region Actions
        /// <summary>
        /// A null parameter disables the command. Reschedule requests and other reviews are checked
        /// against two different security keys of the DefectManager module, and the result is that
        /// key's Permission flag.
        /// </summary>
        private bool CanReviewAction(PendingDefectWorkOrderDetailViewModel selectedReview)
        {
            if (selectedReview == null)
            {
                return false;
            }

            if (selectedReview.IsRescheduleWorkOrder)
            {
                return VMService.ModuleService.GetSecurityKey("DefectManager", "E95C9BFD-BCEC-495A-8AB0-96FFB76C1679").Permission;
            }
            else
            {
                return VMService.ModuleService.GetSecurityKey("DefectManager", "431CDCDE-5274-4266-A719-0245E568AD06").Permission;
            }
        }

        /// <summary>
        /// Stores the review first, because both navigation methods read it, then takes the same
        /// branch CanReviewAction used to check permission.
        /// </summary>
        private void ReviewAction(PendingDefectWorkOrderDetailViewModel selectedReview)
        {
            _selectedReview = selectedReview;
            if (selectedReview.IsRescheduleWorkOrder)
            {
                ApproveRescheduleWorkOrder();
            }
            else
            {
                CloseWorkDone();
            }
        }

        /// <summary>
        /// The global reschedule-rules setting is read at the moment of the click and passed along
        /// with the vessel, work order, reschedule count and ID.
        /// </summary>
        private void ApproveRescheduleWorkOrder()
        {
            IsOpen = false;
            var checkDefectRescheduleRules = VMService.ModuleService.GlobalSettings.CheckDefectRescheduleRules;
            VMService.ModuleNavigationService.DefectManager.NavigateDefectApproveReschedule(NavigationContext, _selectedReview.VesId, _selectedReview.VesselName, _selectedReview.DwoId, _selectedReview.RescheduleCount, ID, checkDefectRescheduleRules);
        }

        /// <summary>
        /// Unlike the reschedule path, this navigation passes no reschedule count and no rules
        /// setting.
        /// </summary>
        private void CloseWorkDone()
        {
            IsOpen = false;
            VMService.ModuleNavigationService.Common.NavigateCloseDefectWorkOrder(NavigationContext, _selectedReview.VesId, _selectedReview.DwoId, ID);
        }

        /// <summary>
        /// Expands the chosen vessel in close-review mode and collapses every other vessel. Then
        /// Reviews is rebuilt with only that vessel's Close-status items. If no review in the whole
        /// flat list has Close status, Reviews is left as it was.
        /// </summary>
        private void ShowCompletedWorkOrderReviews(DefectPendingVesselViewModel selectedVessel)
        {
            selectedVessel.IsExpanded = true;
            selectedVessel.ShowCloseReviews = true;
            selectedVessel.ShowAllReviews = false;
            selectedVessel.ShowRescheduleReviews = false;

            // ToList takes a snapshot before ForEach; vessels are matched by VesselId, not by
            // reference.
            ReviewSummary.Where(vessel => vessel.VesselId != selectedVessel.VesselId).ToList().ForEach(vessel =>
            {
                vessel.IsExpanded = false;
                vessel.ShowCloseReviews = false;
                vessel.ShowAllReviews = false;
                vessel.ShowRescheduleReviews = false;
            });

            if (_vesselPendingReviews != null && _vesselPendingReviews.Any(review=> review.StatusId == DefectWorkOrderStatus.Close.GetKeyValue()))
            {
                // Example: vessel A holds two Close items and one reschedule request, so this
                // filter shows 2, the reschedule view shows 1, and ShowAllReviews shows 3.
                selectedVessel.Reviews = new SpecialisedObservableCollection<PendingDefectWorkOrderDetailViewModel>(NavigationContext,
                                                                        _vesselPendingReviews.Where(review => review.VesId == selectedVessel.VesselId && review.StatusId == DefectWorkOrderStatus.Close.GetKeyValue()));
            }
        }

        /// <summary>
        /// Mirrors ShowCompletedWorkOrderReviews for the reschedule-request status.
        /// </summary>
        private void ShowRescheduledWorkOrderReviews(DefectPendingVesselViewModel selectedVessel)
        {
            selectedVessel.IsExpanded = true;
            selectedVessel.ShowCloseReviews = false;
            selectedVessel.ShowAllReviews = false;
            selectedVessel.ShowRescheduleReviews = true;

            ReviewSummary.Where(vessel => vessel.VesselId != selectedVessel.VesselId).ToList().ForEach(vessel =>
            {
                vessel.IsExpanded = false;
                vessel.ShowCloseReviews = false;
                vessel.ShowAllReviews = false;
                vessel.ShowRescheduleReviews = false;
            });

            if (_vesselPendingReviews != null && _vesselPendingReviews.Any(review=> review.StatusId == DefectWorkOrderStatus.EvraToPMLead.GetKeyValue()))
            {
                selectedVessel.Reviews = new SpecialisedObservableCollection<PendingDefectWorkOrderDetailViewModel>(NavigationContext,
                                                                        _vesselPendingReviews.Where(review => review.VesId == selectedVessel.VesselId && review.StatusId == DefectWorkOrderStatus.EvraToPMLead.GetKeyValue()));
            }
        }

        /// <summary>
        /// Expands the vessel showing all of its reviews, from both statuses, and collapses the
        /// others.
        /// </summary>
        private void ShowAllReviews(DefectPendingVesselViewModel selectedVessel)
        {
            selectedVessel.IsExpanded = true;
            selectedVessel.ShowCloseReviews = false;
            selectedVessel.ShowAllReviews = true;
            selectedVessel.ShowRescheduleReviews = false;

            ReviewSummary.Where(vessel => vessel.VesselId != selectedVessel.VesselId).ToList().ForEach(vessel =>
            {
                vessel.IsExpanded = false;
                vessel.ShowCloseReviews = false;
                vessel.ShowAllReviews = false;
                vessel.ShowRescheduleReviews = false;
            });

            if (_vesselPendingReviews != null && _vesselPendingReviews.Any())
            {
                selectedVessel.Reviews = new SpecialisedObservableCollection<PendingDefectWorkOrderDetailViewModel>(NavigationContext,
                                                                        _vesselPendingReviews.Where(review => review.VesId == selectedVessel.VesselId));
            }
        }

        /// <summary>
        /// A null vessel is ignored. The selected vessel's mode is reset to all reviews while its
        /// IsExpanded flag and current Reviews are left untouched, and every other vessel is fully
        /// collapsed.
        /// </summary>
        private void CollapseOtherReviews(DefectPendingVesselViewModel selectedVessel)
        {
            if (selectedVessel != null)
            {
                selectedVessel.ShowCloseReviews = false;
                selectedVessel.ShowAllReviews = true;
                selectedVessel.ShowRescheduleReviews = false;

                ReviewSummary.Where(vessel => vessel.VesselId != selectedVessel.VesselId).ToList().ForEach(vessel =>
                {
                    vessel.IsExpanded = false;
                    vessel.ShowCloseReviews = false;
                    vessel.ShowAllReviews = false;
                    vessel.ShowRescheduleReviews = false;
                });
            }
        }
        #endregion Actions

        #region Action Callbacks
        /// <summary>
        /// The null check means raising with no subscriber does nothing instead of throwing.
        /// </summary>
        private void RaiseOnWorkOrderClosing()
        {
            if (OnWorkOrderClosing != null)
            {
                OnWorkOrderClosing();
            }
        }
        private void RaiseOnWorkOrderClosed()
        {
            if (OnWorkOrderClosed != null)
            {
                OnWorkOrderClosed();
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Release memory
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token and handler as the constructor's Register, so this exact
            // subscription is removed.
            Messenger.Default.Unregister<bool>(this, "RefreshPendingReviewToken", RefreshPendingReview);
            // The cached commands are dropped; a later getter access would create new ones.
            _reviewActionCommand = null;
            _showCloseWOReviewsCommand = null;
            _showRescheduledWOCommand = null;
            _showAllReviewsCommand = null;
            _collapseOtherReviewsCommand = null;

            OnWorkOrderClosing = null;
            OnWorkOrderClosed = null;

            // Each collection is cleaned up before its reference is dropped, and the null checks
            // cover the design-time path, where nothing was loaded.
            if (_vesselPendingReviews != null)
            {
                _vesselPendingReviews.Cleanup();
                _vesselPendingReviews = null;
            }

            if (_reviewSummary != null)
            {
                _reviewSummary.Cleanup();
                _reviewSummary = null;
            }

            // The last selected review is cleaned up as well.
            if (_selectedReview != null)
            {
                _selectedReview.Cleanup();
                _selectedReview = null;
            }

            // Runs after this class's own release.
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
