/*
 * Turns one reported work order into a read-only summary. The constructor wraps the order in view
 * models and builds an HTML office description from the guideline text and job description. It
 * also maps the parameters and the ship's work orders and totals the man hours. With a null order,
 * it sets empty defaults instead. Whether any ship's work order exists is fixed once at
 * construction, and Cleanup releases only the detail and the parameter list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class RoundsSummaryTabViewModel : TabItemViewModel
    {
        #region Private Variables
        private ReportWorkOrderViewModel _workOrderDetail;
        private string _officeJobDescription;
        private List<RoundsJobParameterViewModel> _parameterList;
        private bool _hasShipsWorkOrderCreated;
        private SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> _shipsWorkOrder;
        /// <summary>
        /// Stays null when the constructor receives no work order; otherwise it is the summed rank
        /// hours or 0.
        /// </summary>
        private float? _totalManHours;
        #endregion

        /// <summary>
        /// Work Order Details
        /// </summary>
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        /// <summary>
        /// Office Job Description
        /// </summary>
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        /// <summary>
        /// List of Parameters attached to a Job
        /// </summary>
        public List<RoundsJobParameterViewModel> ParameterList
        {
            get { return _parameterList; }
            set { Set(() => ParameterList, ref _parameterList, value); }
        }

        /// <summary>
        /// Has any Ship's Work Order created
        /// </summary>
        public bool HasShipsWorkOrderCreated
        {
            // Has no setter; the backing field is assigned once in the constructor, followed by a
            // manual change notification.
            get
            {
                return _hasShipsWorkOrderCreated;
            }
        }

        /// <summary>
        /// Ship's Work Order created for the Work Order
        /// </summary>
        public SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> ShipsWorkOrder
        {
            get { return _shipsWorkOrder; }
            set { Set(() => ShipsWorkOrder, ref _shipsWorkOrder, value); }
        }

        /// <summary>
        /// Total man hours spent upon the Work Order
        /// </summary>
        public float? TotalManHours
        {
            get { return _totalManHours; }
            set { Set(() => TotalManHours, ref _totalManHours, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="workOrderDetail"></param>
        /// <param name="navigationContext"></param>
        /// <param name="selectedVessel"></param>
        public RoundsSummaryTabViewModel(ReportWorkOrder workOrderDetail, INavigationContext navigationContext, UserMenuItem selectedVessel)
            : base(navigationContext, "SUMMARY", true)
        {
            if (workOrderDetail != null)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(workOrderDetail, NavigationContext);
                // The guideline text is always followed by a line break. A description that is not
                // blank and does not begin with a DOCTYPE declaration is converted to HTML. A
                // blank one, or one already starting with the declaration, is appended unchanged.
                OfficeJobDescription = WorkOrderDetail.JobGuidelineText + "<br/>";
                if (!string.IsNullOrWhiteSpace(WorkOrderDetail.JobDescription) && !WorkOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OfficeJobDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(WorkOrderDetail.JobDescription);
                }
                else
                {
                    OfficeJobDescription += WorkOrderDetail.JobDescription;
                }

                ParameterList = new List<RoundsJobParameterViewModel>(workOrderDetail.Parameters.Select(x => new RoundsJobParameterViewModel(x, NavigationContext)));
                ShipsWorkOrder = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(
                    NavigationContext, workOrderDetail.ShipsWorkOrder.Select(x => new UnplannedWorkOrderDetailViewModel(x, NavigationContext) { SelectedVessel = selectedVessel }));
                // Null or empty ranks give 0; otherwise the ManHours values are added up, for
                // example ranks of 2.5 and 1.5 give 4.
                TotalManHours = (workOrderDetail.WorkOrderRanks != null && workOrderDetail.WorkOrderRanks.Any()) ? workOrderDetail.WorkOrderRanks.Sum(x => x.ManHours) : 0;
            }
            else
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(NavigationContext);
                ParameterList = new List<RoundsJobParameterViewModel>();
                ShipsWorkOrder = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext);
            }
            // Computed once here, so later additions to or removals from ShipsWorkOrder do not
            // change it.
            _hasShipsWorkOrderCreated = ShipsWorkOrder != null && ShipsWorkOrder.Any();
            RaisePropertyChanged(() => HasShipsWorkOrderCreated);
        }

        /// <summary>
        /// Empty Constructor for design purpose only
        /// </summary>
        public RoundsSummaryTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", true)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Works on the fields directly, so no property change notifications are raised while
            // releasing them.
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            if (_parameterList != null)
            {
                _parameterList.Clear();
                _parameterList = null;
            }
            base.Cleanup();
        }
    }
}
