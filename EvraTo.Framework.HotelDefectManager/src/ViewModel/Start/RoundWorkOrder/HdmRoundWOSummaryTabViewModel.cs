/*
 * A summary tab view model that wraps a work order contract in an HDMReportWorkOrderViewModel and
 * builds one office job description text from it. The properties raise change notifications
 * through Set.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RoundWorkOrder
{
    public class HdmRoundWOSummaryTabViewModel : TabItemViewModel
    {
        HDMReportWorkOrderViewModel _workOrderDetail;
        string _officeJobDescription;

        public HDMReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public HdmRoundWOSummaryTabViewModel(Contracts.Custom.HotelDefectManager.HDMReportWorkOrder workOrderDetail, INavigationContext navigationContext)
            : base(navigationContext, "SUMMARY", true)
        {
            if (workOrderDetail != null)
            {
                WorkOrderDetail = new HDMReportWorkOrderViewModel(workOrderDetail, NavigationContext);
                // The guideline text comes first, then a newline, then the job description. String
                // concatenation treats a null part as empty, so the newline is present even when
                // one part is missing.
                OfficeJobDescription = $"{WorkOrderDetail.JobGuidelineText + System.Environment.NewLine + WorkOrderDetail.JobDescription}";
            }
            else
            {
                // Without a contract, an empty detail model is created, so WorkOrderDetail is
                // still set after construction. OfficeJobDescription stays null in this case.
                WorkOrderDetail = new HDMReportWorkOrderViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// This parameterless constructor builds the tab with the design-time navigation context
        /// rather than a real one.
        /// </summary>
        public HdmRoundWOSummaryTabViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", true)
        {
            if (IsInDesignMode)
            {
            }
        }

        public override void Cleanup()
        {

            // The child is cleaned up before base cleanup. Clearing the field directly skips the
            // change notification that the setter would raise.
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            base.Cleanup();
        }

    }

}
