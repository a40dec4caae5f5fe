/*
 * Exposes the work basket screen's user actions as MVVM Light RelayCommand properties. Each
 * command pairs an execute method with a can-execute predicate, apart from a few that have no
 * predicate. Each getter creates its command on the first read and caches it in a backing field,
 * so every later binding gets the same instance, and a can-execute refresh raised on that instance
 * reaches every control bound to it. A few commands take a typed parameter, either a
 * WorkBasketJobDetailViewModel row or a column wrapper, instead of relying on the current
 * selection. Static attached-property accessors at the end let a view attach a VGridView, and the
 * change callback keeps that grid in a shared static field.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System.Windows;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls.ScheduleView.Agenda;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.Ioc;
using EvraTo.Contracts;
using System.Net.Http.Headers;
using System.Net.Http;
using Telerik.Windows.Controls.Charting;
using EvraTo.DataServices.ShipSure.DAL;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        public RelayCommand SurveyScheduleCommand
        {
            get
            {
                // The ?? assignment runs only while the backing field is null, so
                // NavigateSurveySchedule and CanNavigateSurveySchedule are wired once and the same
                // command object is returned on every later get.
                return _surveyScheduleCommand ?? (_surveyScheduleCommand
                    = new RelayCommand(NavigateSurveySchedule, CanNavigateSurveySchedule));
            }
        }

        public RelayCommand ReactivationWOCommand
        {
            get
            {
                // CanReactivationWO is the predicate bound buttons consult; a control stays
                // disabled while it returns false, and ReactivationWO is not invoked through this
                // command in that state.
                return _reactivationWOCommand ?? (_reactivationWOCommand
                    = new RelayCommand(ReactivationWO, CanReactivationWO));
            }
        }

        public RelayCommand WorkOrderPlanningCommand
        {
            get
            {
                // Same lazy pattern. A second command instance created per get would not receive
                // can-execute refreshes raised on the first, so the caching matters for enable
                // state.
                return _workOrderPlanningCommand ?? (_workOrderPlanningCommand
                    = new RelayCommand(NavigateWorkOrderPlanning, CanNavigateWorkOrderPlanning));
            }
        }

        public RelayCommand RefreshWorkBasket
        {
            get
            {
                // RefreshList performs the reload, while CanRefreshDetails gates it. The predicate
                // name differs from the property name, so search by method name when tracing.
                return _refreshWorkBasket ?? (_refreshWorkBasket = new RelayCommand(RefreshList, CanRefreshDetails));
            }
        }

        public RelayCommand ViewPurchaseBasketCommand
        {
            get
            {
                // No can-execute delegate is supplied, so MVVM Light treats this command as always
                // executable and NavigatePurchaseBasket can run regardless of selection.
                return _viewPurchaseBasketCommand ?? (_viewPurchaseBasketCommand = new RelayCommand(NavigatePurchaseBasket));
            }
        }

        public RelayCommand BulkPostponementCommand
        {
            get
            {
                // Bulk postponement has its own predicate, CanPostponeBulkWorkOrder, separate from
                // the single-item PostponeWorkOrderCommand further down, so the two can be enabled
                // independently.
                return _bulkPostponementCommand ?? (_bulkPostponementCommand = new RelayCommand(PostponeBulkWorkOrder, CanPostponeBulkWorkOrder));
            }
        }

        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder));
            }
        }

        public RelayCommand EditJobCommand
        {
            get
            {
                return _editJobCommand ?? (_editJobCommand = new RelayCommand(EditJob, CanEditJob));
            }
        }

        public RelayCommand EditDefectWorkOrderCommand
        {
            get
            {
                // Defect work orders get their own edit command and predicate instead of sharing
                // EditJobCommand, letting each enable rule differ.
                return _editDefectWorkOrderCommand ?? (_editDefectWorkOrderCommand = new RelayCommand(NavigateEditDefectWorkOrder, CanNavigateEditDefectWorkOrder));
            }
        }

        public RelayCommand ReportWorkDoneCommand
        {
            get
            {
                // Reporting work done and completing work done are separate commands with separate
                // predicates. Changing the workflow means checking both CanNavigateReportWorkDone
                // and CanCompleteWorkDone.
                return _reportWorkDoneCommand ?? (_reportWorkDoneCommand = new RelayCommand(NavigateReportWorkDone, CanNavigateReportWorkDone));
            }
        }

        public RelayCommand CompleteWorkDoneCommand
        {
            get
            {
                return _completeWorkDoneCommand ?? (_completeWorkDoneCommand = new RelayCommand(CompleteWorkDone, CanCompleteWorkDone));
            }
        }

        public RelayCommand CloseWorkCommand
        {
            get
            {
                // CloseWork and ReopenWorkOrder are opposite actions with independent predicates;
                // nothing here links their enable states, which depend only on what each predicate
                // checks.
                return _closeWorkCommand ?? (_closeWorkCommand = new RelayCommand(CloseWork, CanCloseWork));
            }
        }

        public RelayCommand ReOpenWorkOrderCommand
        {
            get
            {
                return _reOpenWorkOrderCommand ?? (_reOpenWorkOrderCommand = new RelayCommand(ReopenWorkOrder, CanReopenWorkOrder));
            }
        }

        public RelayCommand RejectRWDCommand
        {
            get
            {
                return _rejectRWDCommand ?? (_rejectRWDCommand = new RelayCommand(RejectRWD, CanRejectRWD));
            }
        }

        public RelayCommand RescheduleWorkOrderCommand
        {
            get
            {
                // Requesting a reschedule and approving one are two commands, so an item can be
                // enabled for one and not the other depending on their predicates.
                return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(NavigateRescheduleWorkOrder, CanNavigateRescheduleWorkOrder));
            }
        }

        public RelayCommand ApproveRescheduleWorkOrderCommand
        {
            get
            {
                return _approveRescheduleWorkOrderCommand ?? (_approveRescheduleWorkOrderCommand = new RelayCommand(NavigateApproveRescheduleWorkOrder, CanNavigateApproveRescheduleWorkOrder));
            }
        }

        public RelayCommand ChangeResponsibilityCommand
        {
            get
            {
                // The execute and predicate names are spelled NavigateChangeResponsibilty and
                // CanChangeResposibility; keep those spellings when searching for or renaming
                // them.
                return _changeResponsibilityCommand ?? (_changeResponsibilityCommand = new RelayCommand(NavigateChangeResponsibilty, CanChangeResposibility));
            }
        }

        public RelayCommand MapJsaCommand
        {
            get
            {
                // MapJsa and UnmapJsa are paired commands whose predicates decide which of the two
                // is available.
                return _mapJsaCommand ?? (_mapJsaCommand = new RelayCommand(MapJsa, CanMapJsa));
            }
        }

        public RelayCommand UnmapJsaCommand
        {
            get
            {
                return _unmapJsaCommand ?? (_unmapJsaCommand = new RelayCommand(UnmapJsa, CanUnmapJsa));
            }
        }

        public RelayCommand PlanWorkOrderCommand
        {
            get
            {
                return _planWorkOrderCommand ?? (_planWorkOrderCommand = new RelayCommand(PlanWorkOrder, CanPlanWorkOrder));
            }
        }

        public RelayCommand PostponeWorkOrderCommand
        {
            get
            {
                return _postponeWorkOrderCommand ?? (_postponeWorkOrderCommand = new RelayCommand(PostponeWorkOrder, CanPostponeWorkOrder));
            }
        }

        public RelayCommand DeleteWorkOrderCommand
        {
            get
            {
                // DeleteWorkOrder runs only when CanDeleteWorkOrder allows it through the bound
                // control.
                return _deleteWorkOrderCommand ?? (_deleteWorkOrderCommand = new RelayCommand(DeleteWorkOrder, CanDeleteWorkOrder));
            }
        }

        public RelayCommand AllocateSpareCommand
        {
            get
            {
                return _allocateSpareCommand ?? (_allocateSpareCommand = new RelayCommand(NavigateAllocateSpareView, CanNavigateToAllocateSpareView));
            }
        }

        public RelayCommand ReportPerformanceRangeWOCommand
        {
            get
            {
                // Reporting a performance range and processing a reported one are two steps
                // exposed as separate commands with separate predicates.
                return _reportPerformanceRangeWOCommand ?? (_reportPerformanceRangeWOCommand = new RelayCommand(NavigateReportPerformanceRangeWO, CanNavigateReportPerformanceRangeWO));
            }
        }

        public RelayCommand ProcessReportedPerformanceRangeWOCommand
        {
            get
            {
                return _processReportedPerformanceRangeWOCommand ?? (_processReportedPerformanceRangeWOCommand = new RelayCommand(NavigateProcessReportedPerformanceRangeWO, CanNavigateProcessReportedPerformanceRangeWO));
            }
        }

        public RelayCommand RescheduleViaMocCommand
        {
            get
            {
                return _rescheduleViaMocCommand ?? (_rescheduleViaMocCommand = new RelayCommand(RescheduleViaMoc, CanRescheduleViaMoc));
            }
        }

        public RelayCommand ViewHseAssessmentCommand
        {
            get
            {
                return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand(ViewHseAssessment, CanViewHseAssessment));
            }
        }

        public RelayCommand ViewInactiveComponentWorkOrdersCommand
        {
            get
            {
                // Same lazy pattern split over several lines;
                // CanNavigateToInactiveComponentWorkOrders gates the navigation.
                return _viewInactiveComponentWorkOrdersCommand ?? (_viewInactiveComponentWorkOrdersCommand = new RelayCommand(
                    NavigateToInactiveComponentWorkOrders,
                    CanNavigateToInactiveComponentWorkOrders));
            }
        }

        public RelayCommand<WorkBasketJobDetailViewModel> NavigateToHseAssessmentCommand
        {
            get
            {
                // The generic RelayCommand passes the control's CommandParameter, typed as
                // WorkBasketJobDetailViewModel, to NavigateToHseAssessment. With no predicate the
                // command is always executable, so the method receives whatever row the binding
                // supplies.
                return _navigateToHseAssessmentCommand ??
                       (_navigateToHseAssessmentCommand = new RelayCommand<WorkBasketJobDetailViewModel>(NavigateToHseAssessment));
            }
        }

        public RelayCommand EditReportEformCommand
        {
            get
            {
                // EditReportEform is gated by CanEditReportEform.
                return _editReportEformCommand ??
                       (_editReportEformCommand = new RelayCommand(EditReportEform, CanEditReportEform));
            }
        }

        public RelayCommand SpareForecastReportCommand
        {
            get
            {
                // The report commands from here down each pair a Print method with its own Can
                // predicate, so every report button enables independently of the others.
                return _spareForecastReportCommand ?? (_spareForecastReportCommand = new RelayCommand(PrintSpareForecastReport, CanPrintSpareForecastReport));
            }
        }

        public RelayCommand PrintWorkBasketDetailsReportCommand
        {
            get
            {
                return _printWorkBasketDetailsReportCommand ?? (_printWorkBasketDetailsReportCommand = new RelayCommand(PrintWorkBasketDetailsReport, CanPrintWorkBasketDetailsReport));
            }
        }

        public RelayCommand PrintShipsWorkOrderReportCommand
        {
            get
            {
                return _printShipsWorkOrderReportCommand ?? (_printShipsWorkOrderReportCommand = new RelayCommand(PrintShipsWorkOrderReport, CanPrintShipsWorkOrderReport));
            }
        }

        public RelayCommand PrintWorkBasketListingReportCommand
        {
            get
            {
                return _printWorkBasketListingReportCommand ?? (_printWorkBasketListingReportCommand = new RelayCommand(PrintWorkBasketListingReport, CanPrintWorkBasketListingReport));
            }
        }

        public RelayCommand PrintWorkBasketListDetailReportCommand
        {
            get
            {
                return _printWorkBasketListDetailReportCommand ?? (_printWorkBasketListDetailReportCommand = new RelayCommand(PrintWorkBasketListDetailReport, CanPrintWorkBasketListDetailReport));
            }
        }

        public RelayCommand PrintRoundJobCommand
        {
            get
            {
                return _printRoundJobCommand ?? (_printRoundJobCommand = new RelayCommand(PrintRoundJob, CanPrintRoundJob));
            }
        }


        public RelayCommand DefectManagerDetailsReportCommand
        {
            get
            {
                // Defect manager details report follows the same Print/CanPrint pairing.
                return _defectManagerDetailsReportCommand ??
                        (_defectManagerDetailsReportCommand = new RelayCommand(PrintDefectManagerDetailsReport, CanPrintDefectManagerDetailsReport));
            }
        }

        public RelayCommand ToggleGanttChartCommand
        {
            get
            {
                // ToggleGanttChart is a command with a predicate, so the toggle control can be
                // disabled through CanToggleGanttChart.
                return _toggleGanttChartCommand ??
                       (_toggleGanttChartCommand = new RelayCommand(ToggleGanttChart, CanToggleGanttChart));
            }
        }

        public RelayCommand<WorkBasketJobDetailViewModel> ShowDetailsCommand
        {
            get
            {
                // The row to show arrives as the command parameter rather than being read from a
                // selection property; no predicate is supplied, so the command is always enabled.
                return _showDetailsCommand ??
                       (_showDetailsCommand =
                            new RelayCommand<WorkBasketJobDetailViewModel>(NavigateShowWorkOrderDetail));
            }
        }

        public RelayCommand NavigateToGuidanceDocumentCommand
        {
            get
            {
                // No predicate, so NavigateToGuidanceDocument can always be invoked.
                return _navigateToGuidanceDocumentCommand ??
                       (_navigateToGuidanceDocumentCommand = new RelayCommand(NavigateToGuidanceDocument));
            }
        }

        public RelayCommand<WorkBasketAdditionalColumnsWrapper> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                // SetSelectedColumnsNumber receives the WorkBasketAdditionalColumnsWrapper from
                // the command parameter. The same command serves both check and uncheck, so the
                // method must work out the new state from the wrapper itself.
                return _additionalColumnCheckUncheckedCommand ??
                       (_additionalColumnCheckUncheckedCommand =
                            new RelayCommand<WorkBasketAdditionalColumnsWrapper>(SetSelectedColumnsNumber));
            }
        }

        public RelayCommand PrintWorkBasketRescheduleRequestCommand
        {
            get
            {
                // Reschedule request printing has its own predicate, distinct from the approve and
                // reschedule commands.
                return _printWorkBasketRescheduleRequestCommand ?? (_printWorkBasketRescheduleRequestCommand = 
                       new RelayCommand(PrintWorkBasketRescheduleRequest, CanPrintWorkBasketRescheduleRequest));
            }
        }

        public RelayCommand LinkRequisitionCommand
        {
            get
            {
                // LinkRequisition, UnLinkRequisition and CreateRequisition each have their own
                // predicate. Linking and unlinking are separate commands, so their enable rules
                // are checked separately.
                return _linkRequisitionCommand ?? (_linkRequisitionCommand = new RelayCommand(LinkRequisition, CanLinkRequisition));
            }
        }

        public RelayCommand UnLinkRequisitionCommand
        {
            get
            {
                return _unLinkRequisitionCommand ?? (_unLinkRequisitionCommand = new RelayCommand(UnLinkRequisition, CanUnLinkRequisition));
            }
        }

        public RelayCommand CreateRequisitionCommand
        {
            get
            {
                return _createRequisitionCommand ?? (_createRequisitionCommand = new RelayCommand(CreateRequisition, CanCreateRequisition));
            }
        }

        #region attached properties

        /// <summary>
        /// WPF resolves an attached property set in markup through static Set and Get accessors
        /// named after it. This one stores the grid in VGridViewProperty on the given element.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            // GetValue returns the property's default when nothing was set on the element. The
            // direct cast throws if a value of another type was stored there.
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Keeps the element whose property changed, not args.NewValue. The as cast yields null
            // when that element is not a VGridView. Because the field is static, one grid
            // reference is shared by every WorkBasketViewModel instance, and the most recent
            // change overwrites it.
            dataGrid = obj as VGridView;
        }

        #endregion
    }
}
