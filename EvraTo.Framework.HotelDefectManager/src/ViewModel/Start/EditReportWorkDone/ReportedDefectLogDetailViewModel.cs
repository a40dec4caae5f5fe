/*
 * Shows the audit log entries of one hotel defect work order in a "LOGS" tab. The runtime
 * constructor stores the work-order id and starts a load, and Refresh runs the same load again.
 * The load asks the vessel hotel-defect data service for audit details keyed by that id against
 * the work-order details table. It then replaces AuditLogsList with a new collection, which is
 * empty when the id is blank, nothing is returned or the request is canceled. The parameterless
 * constructor fills the list with three sample entries only in design mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.EditReportWorkDone
{
    public class ReportedDefectLogDetailViewModel : TabItemViewModel
    {
        /// <summary>
        /// Sent as the request's PrimaryKey. A null or whitespace id skips the service call and
        /// yields an empty list.
        /// </summary>
        string _hotelDefectWorkOrderId;

        #region Properties

        SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel> _auditLogsList;
        public SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel> AuditLogsList
        {
            get { return _auditLogsList; }
            set { Set(() => AuditLogsList, ref _auditLogsList, value); }
        }

        #endregion

        /// <summary>
        /// Parameterless form for the designer. It uses a design-time navigation context and loads
        /// sample data only when IsInDesignMode is true.
        /// </summary>
        public ReportedDefectLogDetailViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                GetDummyData();
            }
        }

        public ReportedDefectLogDetailViewModel(INavigationContext context, string hotelDefectWorkOrderId)
            : base(context, "LOGS", closeable: true, isSaveVisible: false)
        {
            _hotelDefectWorkOrderId = hotelDefectWorkOrderId;
            // Not awaited, so the constructor returns while the load is still running and the busy
            // indicator covers the wait.
            GetDefectAuditLogDetail();
        }

        async Task GetDefectAuditLogDetail()
        {
            List<HotelDefectAuditLogDetail> response = null;

            // Each load releases the current token and creates a new one, which is then passed to
            // the service call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Balanced by RemoveIsBusy in the finally block, so the busy state is removed on
            // success, on cancellation and on any other exception.
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_hotelDefectWorkOrderId))
                {
                    // A cancellation is caught and leaves response null, so the list ends up
                    // empty. Other exceptions propagate after the finally block has run.
                    response = await VMService.DataService.VesselHDMService.GetHDMAuditLogDetail(new Common.Model.VesselHDM.HDMAuditLogDetailRequest { PrimaryKey = _hotelDefectWorkOrderId, HotelDefectTableEnum = HotelDefectTableEnum.Hotel_Defect_Work_Order_Details }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Both branches assign a new collection, so a completed load never leaves
            // AuditLogsList null.
            if (response != null && response.Any())
            {
                AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>(NavigationContext, response.Select(log => new HotelDefectAuditLogDetailViewModel(log, NavigationContext)));
            }
            else
            {
                AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>(NavigationContext);
            }
        }

        void GetDummyData()
        {
            // Reuses an existing collection instead of replacing it.
            if (AuditLogsList == null)
            {
                AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>(Common.Services.Default.NavigationContext.DesignContext());
            }

            AuditLogsList.Add(new HotelDefectAuditLogDetailViewModel(new HotelDefectAuditLogDetail
            {
                LogDateUTC = new DateTime(2019, 4, 3),
                LogDateLocal = new DateTime(2019, 4, 3),
                Action = "Defect Created",
                Description = "",
                NewValue = "Testing defect creation",
                UserName = "Alex Morgan",
                UserRole = "Fleet Manager"
            }, Common.Services.Default.NavigationContext.DesignContext()));

            AuditLogsList.Add(new HotelDefectAuditLogDetailViewModel(new HotelDefectAuditLogDetail
            {
                LogDateUTC = new DateTime(2019, 4, 2),
                LogDateLocal = new DateTime(2019, 4, 2),
                Action = "Defect Created",
                Description = "",
                NewValue = "Testing defect creation",
                UserName = "Alex Morgan",
                UserRole = "Fleet Manager"
            }, Common.Services.Default.NavigationContext.DesignContext()));

            AuditLogsList.Add(new HotelDefectAuditLogDetailViewModel(new HotelDefectAuditLogDetail
            {
                LogDateUTC = new DateTime(2019, 4, 1),
                LogDateLocal = new DateTime(2019, 4, 1),
                Action = "Defect Created",
                Description = "",
                NewValue = "Testing defect creation",
                UserName = "Alex Morgan",
                UserRole = "Fleet Manager"
            }, Common.Services.Default.NavigationContext.DesignContext()));
        }

        /// <summary>
        /// The parameter is ignored; every refresh repeats the full load for the same work-order
        /// id.
        /// </summary>
        public override void Refresh(object parameter)
        {
            GetDefectAuditLogDetail();
        }

        public override void Cleanup()
        {
            // The collection is cleaned up and cleared before the base class cleanup runs.
            if (AuditLogsList != null)
            {
                AuditLogsList.Cleanup();
                AuditLogsList = null;
            }
            base.Cleanup();
        }
    }
}
