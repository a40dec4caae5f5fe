/*
 * Builds and drives a pending-reviews panel that lists hotel defect work orders awaiting review,
 * grouped by vessel. Two service calls feed one flat list, VesselPendingReviews: completed work
 * orders awaiting close approval and rescheduled work orders awaiting approval.
 * GetPendingReviewsSummary groups that list into one summary row per vessel for ReviewSummary.
 * Expanding a row, or choosing one of its three filters (close, reschedule, all), collapses the
 * other vessels' rows and refetches only the matching kind of review. A review action checks a
 * module security permission, then opens either the approve-reschedule screen or the
 * close-work-order dialog and closes the panel.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using HotelDefectWorkBasketResponse = EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse;

namespace EvraTo.Framework.HotelDefectManager.ViewModel
{
    public class HmmPendingReviewsViewModel : BaseViewModel
    {
        #region FIELDS
        private string _workOrderId;
        /// <summary>
        /// Holds the vessel id of the row last expanded or collapsed by the user, so
        /// ExpandedChanged can tell whether a newly expanded row belongs to a different vessel and
        /// the other rows must be collapsed.
        /// </summary>
        private string _previousVesselId;
        /// <summary>
        /// Written only by GetIsCounterUpdated: false when the vessel has components with
        /// non-updated counters, true otherwise.
        /// </summary>
        private bool _isComponentCounterUpdated;
        /// <summary>
        /// One summary row per distinct vessel id, rebuilt from VesselPendingReviews each time
        /// GetPendingReviewsSummary finds data.
        /// </summary>
        private SpecialisedObservableCollection<HmmPendingReviewsSummary> _reviewSummary;
        private int _totalReviewsCount;
        /// <summary>
        /// Flat list of reviews shared by every fetch path; each fetch replaces it with a new empty
        /// collection and then both loaders append into it.
        /// </summary>
        private SpecialisedObservableCollection<HmmVesselPendingReviews> _vesselPendingReviews;
        /// <summary>
        /// Cleared by ReviewAction after it starts a navigation, which closes the panel bound to
        /// this flag.
        /// </summary>
        private bool _isOpen;
        private RelayCommand<HmmVesselPendingReviews> _reviewActionCommand;
        private RelayCommand<HmmPendingReviewsSummary> _showCloseWOReviewsCommand;
        private RelayCommand<HmmPendingReviewsSummary> _showRescheduledWOCommand;
        private RelayCommand<HmmPendingReviewsSummary> _showAllReviewsCommand;
        #endregion

        #region Properties        

        public SpecialisedObservableCollection<HmmPendingReviewsSummary> ReviewSummary
        {
            get { return this._reviewSummary; }
            set { this.Set(() => this.ReviewSummary, ref this._reviewSummary, value); }
        }

        /// <summary>
        /// Sum of ReviewsCount over all summary rows, which equals the number of entries in
        /// VesselPendingReviews when the summary was built.
        /// </summary>
        public int TotalReviewsCount
        {
            get { return this._totalReviewsCount; }
            set { this.Set(() => this.TotalReviewsCount, ref this._totalReviewsCount, value); }
        }

        public SpecialisedObservableCollection<HmmVesselPendingReviews> VesselPendingReviews
        {
            get { return this._vesselPendingReviews; }
            set { this.Set(() => this.VesselPendingReviews, ref this._vesselPendingReviews, value); }
        }

        public bool IsOpen
        {
            get { return this._isOpen; }
            set { this.Set(() => this.IsOpen, ref this._isOpen, value); }
        }

        /// <summary>
        /// Lazily created on first access, so the same command instance, with its execute and
        /// can-execute delegates, is reused for every binding.
        /// </summary>
        public RelayCommand<HmmVesselPendingReviews> ReviewActionCommand
        {
            get
            {
                return _reviewActionCommand ?? (_reviewActionCommand = new RelayCommand<HmmVesselPendingReviews>(ReviewAction, CanReviewAction));
            }
        }

        /// <summary>
        /// Each of the three Show commands toggles one filter on a vessel row; pressing the same
        /// filter a second time collapses the row.
        /// </summary>
        public RelayCommand<HmmPendingReviewsSummary> ShowCloseWOReviewsCommand
        {
            get
            {
                return _showCloseWOReviewsCommand ?? (_showCloseWOReviewsCommand = new RelayCommand<HmmPendingReviewsSummary>((selectedItem) => ShowCloseWorkOrderReviews(selectedItem)));
            }
        }

        public RelayCommand<HmmPendingReviewsSummary> ShowRescheduledWOCommand
        {
            get
            {
                return _showRescheduledWOCommand ?? (_showRescheduledWOCommand = new RelayCommand<HmmPendingReviewsSummary>((selectedItem) => ShowRescheduledWorkOrderReviews(selectedItem)));
            }
        }

        public RelayCommand<HmmPendingReviewsSummary> ShowAllReviewsCommand
        {
            get
            {
                return _showAllReviewsCommand ?? (_showAllReviewsCommand = new RelayCommand<HmmPendingReviewsSummary>((selectedItem) => ShowAllReviews(selectedItem)));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Registration must happen before the first load so a refresh message sent while loading
        /// still reaches this instance; the load itself is started and not awaited.
        /// </summary>
        public HmmPendingReviewsViewModel(INavigationContext context) : base(context)
        {
            // Any bool message sent with the "RefreshPendingReviews" token reaches
            // RefreshPendingReviews; Cleanup unregisters with the same token.
            Messenger.Default.Register<bool>(this, "RefreshPendingReviews", RefreshPendingReviews);
            Task _ = GetPendingReviewsSummary();
        }

        /// <summary>
        /// Parameterless constructor for the designer; it uses a design-time navigation context and
        /// neither registers for messages nor loads data.
        /// </summary>
        public HmmPendingReviewsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
           if (this.IsInDesignMode)
           {               
           }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Only a true message reloads; a false message is ignored. The reload runs
        /// fire-and-forget, so the sender is not held up by the service calls.
        /// </summary>
        private void RefreshPendingReviews(bool shouldRefresh)
        {
            if (shouldRefresh)
            {
                Task _ = GetPendingReviewsSummary();
            }
        }

        /// <summary>
        /// When the close filter is not yet on, it becomes the only active filter on this row,
        /// every row for another vessel is collapsed and its filters cleared, and this row is
        /// expanded. When it is already on, the filter is turned off, the row collapses and its
        /// vessel id is remembered in _previousVesselId.
        /// </summary>
        private void ShowCloseWorkOrderReviews(HmmPendingReviewsSummary selectedItem)
        {
            if (selectedItem != null && !selectedItem.ShowCloseReviews)
            {
                selectedItem.ShowAllReviews = false;
                selectedItem.ShowRescheduleReviews = false;
                selectedItem.ShowCloseReviews = true;

                (ReviewSummary.Where(x => x.VesselId != selectedItem.VesselId)).ToList().ForEach(x =>
                {
                    x.IsExpanded = false;
                    x.ShowCloseReviews = false;
                    x.ShowAllReviews = false;
                    x.ShowRescheduleReviews = false;
                });
                selectedItem.IsExpanded = true;
                // Raises a change notification named IsExpanded on this view model, not on the
                // summary row.
                RaisePropertyChanged(() => selectedItem.IsExpanded);
            }
            else if (selectedItem != null && selectedItem.ShowCloseReviews)
            {
                selectedItem.ShowCloseReviews = false;
                selectedItem.IsExpanded = false;
                RaisePropertyChanged(() => selectedItem.IsExpanded);
                // Remembering the collapsed row's vessel lets ExpandedChanged skip collapsing the
                // other rows if the same vessel is expanded again next.
                _previousVesselId = selectedItem.VesselId;
            }
        }

        /// <summary>
        /// Same toggle as ShowCloseWorkOrderReviews, but for the reschedule filter: turning it on
        /// clears the close and all filters on this row and collapses other vessels; turning it off
        /// collapses this row.
        /// </summary>
        private void ShowRescheduledWorkOrderReviews(HmmPendingReviewsSummary selectedItem)
        {
            if (selectedItem != null && !selectedItem.ShowRescheduleReviews)
            {
                selectedItem.ShowCloseReviews = false;
                selectedItem.ShowAllReviews = false;
                selectedItem.ShowRescheduleReviews = true;

                (ReviewSummary.Where(x => x.VesselId != selectedItem.VesselId)).ToList().ForEach(x =>
                {
                    x.IsExpanded = false;
                    x.ShowCloseReviews = false;
                    x.ShowAllReviews = false;
                    x.ShowRescheduleReviews = false;
                });
                selectedItem.IsExpanded = true;
                RaisePropertyChanged(() => selectedItem.IsExpanded);
            }
            else if (selectedItem != null && selectedItem.ShowRescheduleReviews)
            {
                selectedItem.ShowRescheduleReviews = false;
                selectedItem.IsExpanded = false;
                RaisePropertyChanged(() => selectedItem.IsExpanded);
                _previousVesselId = selectedItem.VesselId;
            }
        }

        /// <summary>
        /// Same toggle for the all filter; with the all filter on, GetReviewItems reloads both
        /// kinds of reviews for the vessel.
        /// </summary>
        private void ShowAllReviews(HmmPendingReviewsSummary selectedItem)
        {
            if (selectedItem != null && !selectedItem.ShowAllReviews)
            {
                selectedItem.ShowCloseReviews = false;
                selectedItem.ShowAllReviews = true;
                selectedItem.ShowRescheduleReviews = false;

                (ReviewSummary.Where(x => x.VesselId != selectedItem.VesselId)).ToList().ForEach(x =>
                {
                    x.IsExpanded = false;
                    x.ShowCloseReviews = false;
                    x.ShowAllReviews = false;
                    x.ShowRescheduleReviews = false;
                });
                selectedItem.IsExpanded = true;
                RaisePropertyChanged(() => selectedItem.IsExpanded);
            }
            else if (selectedItem != null && selectedItem.ShowAllReviews)
            {
                selectedItem.ShowAllReviews = false;
                selectedItem.IsExpanded = false;                
                RaisePropertyChanged(() => selectedItem.IsExpanded);
                _previousVesselId = selectedItem.VesselId;
            }
        }

        /// <summary>
        /// Gets the summary for pending reviews
        /// </summary>
        private async Task GetPendingReviewsSummary()
        {
            // Fills VesselPendingReviews from both services before grouping; if both calls return
            // nothing, ReviewSummary and TotalReviewsCount keep their previous values.
            await GetAllPendingReviews();

            if (VesselPendingReviews != null && VesselPendingReviews.Any())
            {
                // Example: reviews A (close status), A (reschedule status) and B (close status)
                // give two rows: A with ReviewsCount 2 and both flags true, and B with
                // ReviewsCount 1, HasClosedWOReview true and HasApproveRescheduleWORequest false.
                // VesselName comes from the first review in each group.
                var data = VesselPendingReviews.GroupBy(item => item.VesselId).Select((g) => new HmmPendingReviewsSummary
                {
                    VesselId = g.Key,
                    VesselName = g.FirstOrDefault().VesselName,
                    ReviewsCount = g.Count(),
                    HasClosedWOReview = g.Any(x => x.JobStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.WORK_ORDER_CLOSED_FOR_APPROVAL)),
                    HasApproveRescheduleWORequest = g.Any(x => x.JobStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.APPROVE_SCHEDULED_WORK_ORDER)),
                    Reviews = new SpecialisedObservableCollection<HmmVesselPendingReviews>(this.NavigationContext, g),
                    OnIsExpandedChanged = ExpandedChanged,
                });

                // Replacing the whole collection, rather than editing it, raises one change
                // notification for ReviewSummary and drops every row's expanded and filter state.
                ReviewSummary = new SpecialisedObservableCollection<HmmPendingReviewsSummary>(this.NavigationContext, data);
                // With the example above the total is 2 + 1 = 3.
                TotalReviewsCount = ReviewSummary.Sum(x => x.ReviewsCount);
            }
        }

        /// <summary>
        /// Event to handle row expansion changed
        /// </summary>
        /// <param name="selectedItem">Selected child grid row context</param>
        private void ExpandedChanged(HmmPendingReviewsSummary selectedItem)
        {
            // On expand, the all filter is chosen only when neither the close nor the reschedule
            // filter is already on, so a row expanded by a Show command keeps that command's
            // filter.
            if (selectedItem != null && selectedItem.IsExpanded)
            {
                selectedItem.ShowAllReviews = !selectedItem.ShowCloseReviews && !selectedItem.ShowRescheduleReviews;

                // Other rows are collapsed when no vessel has been remembered yet or when the
                // remembered vessel differs from this one; re-expanding the vessel that was last
                // collapsed leaves the other rows as they are.
                if (selectedItem != null && (string.IsNullOrWhiteSpace(_previousVesselId) || !string.IsNullOrWhiteSpace(_previousVesselId) && _previousVesselId != selectedItem.VesselId))
                {
                    (ReviewSummary.Where(x => x.VesselId != selectedItem.VesselId)).ToList().ForEach(x =>
                    {
                        x.IsExpanded = false;
                        x.ShowCloseReviews = false;
                        x.ShowAllReviews = false;
                        x.ShowRescheduleReviews = false;
                    });
                    _previousVesselId = selectedItem.VesselId;
                }

                // Loads the rows for whichever filter is now active; this is not awaited, so the
                // row shows its old Reviews until the call finishes.
                Task _ = GetReviewItems(selectedItem);
            }
            else if (selectedItem != null && !selectedItem.IsExpanded)
            {
                // On collapse every filter is cleared, so the next plain expand falls back to the
                // all filter.
                selectedItem.ShowCloseReviews = false;
                selectedItem.ShowAllReviews = false;
                selectedItem.ShowRescheduleReviews = false;
            }
        }

        /// <summary>
        /// Gets the review items for type of reviews, vessel
        /// </summary>
        /// <param name="selectedItem">Selected child grid row context</param>
        private async Task GetReviewItems(HmmPendingReviewsSummary selectedItem)
        {
            // Exactly one branch runs, chosen in the order all, close, reschedule; when no filter
            // is on, nothing is fetched.
            if (selectedItem.ShowAllReviews)
            {
                // Refetches both kinds of reviews for every vessel, then keeps only the selected
                // vessel's reviews.
                await GetAllPendingReviews();

                if (VesselPendingReviews != null && VesselPendingReviews.Any())
                {
                    selectedItem.Reviews = new SpecialisedObservableCollection<HmmVesselPendingReviews>(this.NavigationContext, VesselPendingReviews.Where(x => x.VesselId == selectedItem.VesselId));
                }
            }
            else if (selectedItem.ShowCloseReviews)
            {
                AddIsBusy();
                // Cancels the previous token before a new one is created, so an older fetch still
                // running is abandoned in favour of this one.
                ReleaseCurrentCancelationToken();
                var canceltoken = CreateCurrentCancelationToken();
                // Clearing the shared list first means that afterwards it holds only completed
                // work orders, not a mix left from an earlier fetch.
                VesselPendingReviews = new SpecialisedObservableCollection<HmmVesselPendingReviews>(this.NavigationContext);

                // The request is not tied to a vessel; it asks by responsibilities, and the vessel
                // filter is applied locally afterwards.
                var selectedVessel = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Responsibilities,
                    DisplayText = "Responsibilities"
                };

                try
                {
                    await GetCompletedWorkOrders(selectedVessel, canceltoken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // When the fetch returns nothing or is cancelled, the row keeps its previous
                // Reviews instead of showing an empty list.
                if (VesselPendingReviews != null && VesselPendingReviews.Any())
                {
                    selectedItem.Reviews = new SpecialisedObservableCollection<HmmVesselPendingReviews>(this.NavigationContext, VesselPendingReviews.Where(x => x.VesselId == selectedItem.VesselId));
                }
            }
            else if (selectedItem.ShowRescheduleReviews)
            {
                // Same flow as the close branch, but only rescheduled work orders are fetched into
                // the shared list.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var canceltoken = CreateCurrentCancelationToken();
                VesselPendingReviews = new SpecialisedObservableCollection<HmmVesselPendingReviews>(this.NavigationContext);

                var selectedVessel = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Responsibilities,
                    DisplayText = "Responsibilities"
                };

                try
                {
                    await GetRescheduledWorkOrders(selectedVessel, canceltoken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (VesselPendingReviews != null && VesselPendingReviews.Any())
                {
                    selectedItem.Reviews = new SpecialisedObservableCollection<HmmVesselPendingReviews>(this.NavigationContext, VesselPendingReviews.Where(x => x.VesselId == selectedItem.VesselId));
                }
            }
        }

        /// <summary>
        /// Resets the shared list, marks the view busy, replaces the current cancellation token and
        /// runs both loaders at once; both append into the same VesselPendingReviews collection.
        /// </summary>
        private async Task GetAllPendingReviews()
        {
            var selectedVessel = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Responsibilities,
                DisplayText = "Responsibilities"
            };

            VesselPendingReviews = new SpecialisedObservableCollection<HmmVesselPendingReviews>(this.NavigationContext);
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var canceltoken = CreateCurrentCancelationToken();
            try
            {
                // WhenAll waits for both loaders; a cancellation from either is swallowed here,
                // and RemoveIsBusy always balances the earlier AddIsBusy.
                await Task.WhenAll(
                      GetCompletedWorkOrders(selectedVessel, canceltoken)
                      , GetRescheduledWorkOrders(selectedVessel, canceltoken)
                      );
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Appends one review per completed work order returned by the service. The appending sits
        /// in finally, but result is still null after a cancellation or any other failure, so
        /// nothing is added then, and a non-cancellation exception still propagates after the
        /// finally block.
        /// </summary>
        private async Task GetCompletedWorkOrders(UserMenuItem selectedVessel, CancellationToken cancelToken)
        {
            List<CompletedHMMWODetailForApproval> result = null;
            try
            {
                result = await VMService.DataService.VesselHDMService.GetCompletedHMMWorkOrder(selectedVessel, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                if (result != null && result.Any())
                {
                    foreach (var item in result)
                    {
                        // ReviewType is "Approve Reschedule Work Order" for the approve-scheduled
                        // status, "Close Work Order" for the closed-for-approval status, and null
                        // for any other status. Completed orders carry CompletedDate but no
                        // DueDate or RescheduleCount.
                        var review = new HmmVesselPendingReviews()
                        {
                            PwoId = item.HdwId,
                            JobName = item.JobName,
                            ComponentName = item.ComponentName,
                            CompletedDate = item.CompletedDate,
                            ComponentId = item.PtrId,
                            JobId = item.HjbId,
                            VesselId = item.VesId,
                            VesselName = item.VesselName,
                            JobStatusId = item.WorkOrderStatusId,
                            ReviewType = item.WorkOrderStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.APPROVE_SCHEDULED_WORK_ORDER) ? "Approve Reschedule Work Order" : item.WorkOrderStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.WORK_ORDER_CLOSED_FOR_APPROVAL) ? "Close Work Order" : null
                        };
                        VesselPendingReviews.Add(review);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as GetCompletedWorkOrders for rescheduled work orders. These entries carry
        /// DueDate and RescheduleCount, which ReviewAction passes on to the approve-reschedule
        /// screen.
        /// </summary>
        private async Task GetRescheduledWorkOrders(UserMenuItem selectedVessel, CancellationToken cancelToken)
        {
            List<RescheduleHMMWODetailForApproval> result = null;
            try
            {                
                result = await VMService.DataService.VesselHDMService.GetRescheduleHMMWorkOrder(selectedVessel, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {               
                if (result != null && result.Any())
                {
                    foreach (var item in result)
                    {
                        var review = new HmmVesselPendingReviews()
                        {
                            PwoId = item.HdwId,
                            JobName = item.JobName,
                            ComponentName = item.ComponentName,
                            ComponentId = item.PtrId,
                            JobId = item.HjbId,
                            DueDate = item.DueDate,
                            VesselId = item.VesId,
                            VesselName = item.VesselName,
                            JobStatusId = item.WorkOrderStatusId,
                            RescheduleCount = item.RescheduleCount,
                            ReviewType = item.WorkOrderStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.APPROVE_SCHEDULED_WORK_ORDER) ? "Approve Reschedule Work Order" : item.WorkOrderStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.WORK_ORDER_CLOSED_FOR_APPROVAL) ? "Close Work Order" : null
                        };
                        VesselPendingReviews.Add(review);
                    }
                }
            }
        }

        /// <summary>
        /// Can-execute check for ReviewActionCommand: each of the two review statuses is gated by
        /// the Permission flag of its own module security key; a null item or any other status
        /// returns true.
        /// </summary>
        private bool CanReviewAction(HmmVesselPendingReviews workOrder)
        {
            if (workOrder != null)
            {
                if (workOrder.JobStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.APPROVE_SCHEDULED_WORK_ORDER))
                {
                    return VMService.ModuleService.GetSecurityKey("HotelDefectManager", "9FD7B91A-587E-49E6-ABEB-238B20A248C1").Permission;
                }
                else if (workOrder.JobStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.WORK_ORDER_CLOSED_FOR_APPROVAL))
                {
                    return VMService.ModuleService.GetSecurityKey("HotelDefectManager", "D6116394-1EA9-41E1-832E-5BD514D9775F").Permission;
                }
            }
            return true;
        }

        /// <summary>
        /// A null item does nothing. Any other item closes the panel, but only the two review
        /// statuses start a navigation.
        /// </summary>
        private void ReviewAction(HmmVesselPendingReviews workOrder)
        {
            if (workOrder != null)
            {
                if (workOrder.JobStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.APPROVE_SCHEDULED_WORK_ORDER))
                {
                    // Opens the approve-reschedule screen with this view model's ID as parent, an
                    // hours interval type and the item's reschedule count and due date.
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateHotelDefectApproveReschedule(NavigationContext, workOrder.VesselId, workOrder.PwoId, workOrder.ComponentId, workOrder.DueDate, this.ID, EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Hours), workOrder.RescheduleCount);
                }
                else if (workOrder.JobStatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.WORK_ORDER_CLOSED_FOR_APPROVAL))
                {
                    // Records the work order id and opens the close dialog fire-and-forget.
                    _workOrderId = workOrder.PwoId;                    
                    CompleteWorkDone(workOrder);
                }
                this.IsOpen = false;
            }
        }

        private void CompleteWorkDone(HmmVesselPendingReviews workOrder)
        {
            Task _ = NavigateToCloseWorkOrderAsync(workOrder);
        }

        private async Task NavigateToCloseWorkOrderAsync(HmmVesselPendingReviews workOrder)
        {
            // Runs synchronously despite being async: the dialog parameters are built and
            // navigation is requested in one step.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateHmmCloseWorkOrderDialog(this.NavigationContext, GetCloseWorkOrderDialogParameters(workOrder));
        }

        /// <summary>
        /// Builds the named parameters for the close dialog: a vessel menu item, a work basket row
        /// built from the review, this view model's ID as parent, and IsComponentCounterUpdated,
        /// always set to true here.
        /// </summary>
        private Dictionary<string, object> GetCloseWorkOrderDialogParameters(HmmVesselPendingReviews workOrder)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("SelectedVessel", GetSelectedVessel(workOrder));
            parameters.Add("SelectedWorkOrder", TransformTOWBDetails(workOrder));
            parameters.Add("ParentId", this.ID);
            parameters.Add("IsComponentCounterUpdated", true);
            return parameters;
        }

        /// <summary>
        /// Maps review fields onto a work basket response: ComponentId to PtrId, JobId to HjbId,
        /// ComponentName to EquipmentName, JobName to DefectDescription and PwoId to HdwId.
        /// </summary>
        private HotelDefectWorkBasketResponseViewModel TransformTOWBDetails(HmmVesselPendingReviews workOrder)
        {
            return new HotelDefectWorkBasketResponseViewModel(new HotelDefectWorkBasketResponse()
            {
                PtrId = workOrder.ComponentId,
                HjbId = workOrder.JobId,
                EquipmentName = workOrder.ComponentName,
                DefectDescription = workOrder.JobName,
                HdwId = workOrder.PwoId,
                StatusId = workOrder.JobStatusId,
                RescheduleCount = workOrder.RescheduleCount,
            },
            this.NavigationContext);
        }

        /// <summary>
        /// Wraps the review's vessel in a vessel-type menu item, using VesselId as the identifier
        /// and VesselName as the display text.
        /// </summary>
        private UserMenuItem GetSelectedVessel(HmmVesselPendingReviews workOrder)
        {
            return new UserMenuItem
            {
                DisplayText = workOrder.VesselName,
                Identifier = workOrder.VesselId,
                UserMenuItemType = UserMenuItemType.Vessel
            };
        }

        /// <summary>
        /// Asks the core vessel service for the vessel's components with non-updated counters and
        /// records in _isComponentCounterUpdated whether the list came back empty. A cancelled call
        /// leaves componentList null, so the flag is set to true.
        /// </summary>
        private async Task GetIsCounterUpdated(HmmVesselPendingReviews workOrder)
        {
            var request = new NonUpdatedCounterComponentRequest
            {
                VesselId = workOrder.VesselId,
                IsFromHotelMaintenance = true
            };

            AddIsBusy();
            List<NonUpdatedCounterComponentResponse> componentList = null;
            try
            {
                componentList = await VMService.DataService.VesselServiceCoreAPI.GetNonUpdatedCounterComponent(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (componentList != null && componentList.Any())
            {
                _isComponentCounterUpdated = false;
            }
            else
            {
                _isComponentCounterUpdated = true;

            }
        }
        #endregion


        /// <summary>
        /// Unregistering the messages from the inbox and also setting the view model objects to null
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering with the same token and handler stops the messenger from calling back
            // into this instance after cleanup.
            Messenger.Default.Unregister<bool>(this, "RefreshPendingReviews", RefreshPendingReviews);
            if (ReviewSummary != null)
            {
                // Each collection's items are cleaned up before the collection is cleared and
                // cleaned up itself, and then the property is set to null.
                ReviewSummary.CleanupItems();
                ReviewSummary.Clear();
                ReviewSummary.Cleanup();
                ReviewSummary = null;
            }
            if (VesselPendingReviews != null)
            {
                VesselPendingReviews.CleanupItems();
                VesselPendingReviews.Clear();
                VesselPendingReviews.Cleanup();
                VesselPendingReviews = null;
            }
            base.Cleanup();
        }
    }
}
