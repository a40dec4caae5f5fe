/*
 * Shows the audit log tab of a defect work order. The work order id is fixed at construction, and
 * Refresh ignores its argument and loads that id's log entries from the HDM data service without
 * awaiting. Each returned entry is wrapped in a detail view model and placed in AuditLogsList. A
 * cancelled, null or empty response yields an empty collection instead. The parameterless
 * constructor fills three sample entries for the designer, and Cleanup disposes of the collection
 * before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    /// <summary>
    ///  ViewModel to implement Logs tab in Work Order Add Edit Page
    /// </summary>
    public class HotelDefectLogTabViewModel : TabItemViewModel<HotelDefectWorkOrderViewModel>
    {
        #region Fields
        private string _hotelDefectWorkOrderId;
        #endregion
        #region Properties
        /// <summary>
        /// Gets and sets the audit log list
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel> AuditLogsList
        {
            get { return _auditLogsList; }
            set { Set(() => AuditLogsList, ref this._auditLogsList, value); }
        }

        private SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel> _auditLogsList;
        #endregion
        #region Ctor
        /// <summary>
        ///  Constructor added for design instances.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214: MethodsShouldNotCallVirtual")]
        [SuppressMessage("Microsoft.Usage", "CA2214: HotelDefectLogTabViewModel() Calls virtual method GetDummyData")]
        public HotelDefectLogTabViewModel()
            : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            // Get dummy data for the temporary view during development.
            if (IsInDesignMode)
            {
                // Sample data is added only in design mode, so a runtime instance built this way
                // starts with a null list.
                this.GetDummyData();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectLogTabViewModel" /> class.
        /// </summary>
        /// <param name="context">Navigation context of the HotelDefectLogTabViewModel</param>
        /// <param name="hotelDefectWorkOrderId">Id of the defect work order whose logs are shown</param>
        public HotelDefectLogTabViewModel(INavigationContext context, string hotelDefectWorkOrderId)
           : base(context, "LOGS", true, false)
        {
            // This id is the only key used for loading; it cannot be changed after construction.
            _hotelDefectWorkOrderId = hotelDefectWorkOrderId;
        }

        #endregion

        /// <summary>
        /// Refresh method that loads the audit logs
        /// </summary>
        /// <param name="parameter">Work Order</param>
        public override void Refresh(HotelDefectWorkOrderViewModel parameter)
        {
            // A null, empty or whitespace id skips loading, so any earlier list stays as it is.
            if (string.IsNullOrWhiteSpace(_hotelDefectWorkOrderId) == false)
            {
                #pragma warning disable CS4014 // Call is not awaited
                // The task is not awaited, so Refresh returns at once and AuditLogsList is
                // replaced later, when the service answers.
                GetDefectAuditLogDetail(_hotelDefectWorkOrderId);
                #pragma warning restore CS4014 // Call is not awaited
            }
        }

        #region Methods

        /// <summary>
        /// Method to get the audit log detail of a defect work order from core 
        /// </summary>
        /// <param name="defectWorkOrderId">Defect WorkOrder Id</param>
        /// <returns>Returns task</returns>
        private async Task GetDefectAuditLogDetail(string defectWorkOrderId)
        {
            List<HotelDefectAuditLogDetail> response = null;

            // The current token is released before a new one is created, and the new token is
            // passed to the service call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // refresh audit log
            AddIsBusy();
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // cleared whether the call succeeds, throws or is cancelled.
                try
                {
                    response = await VMService.DataService.VesselHDMService.GetHDMAuditLogDetail(new HDMAuditLogDetailRequest()
                    {
                        PrimaryKey = defectWorkOrderId,
                        HotelDefectTableEnum = HotelDefectTableEnum.DefectWorkOrder
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

            if (response != null && response.Any())
            {
                // Entries are wrapped in the order the service returns them, so a response of
                // three entries gives three view models in that order.
                AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>(NavigationContext, response.Select(log => new HotelDefectAuditLogDetailViewModel(log, this.NavigationContext)));
            }
            else
            {
                // An empty collection, not null, is assigned so the view always has a list to bind
                // to.
                this.AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Method used to initialise
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214: MethodsShouldNotCallVirtual")]
        private void GetDummyData()
        {
            // The collection is created only when absent, so repeated calls keep appending to it.
            if (AuditLogsList == null)
            {
                AuditLogsList = new SpecialisedObservableCollection<HotelDefectAuditLogDetailViewModel>(NavigationContext.DesignContext());
            }
            // The three sample entries are identical except for their log dates, which fall by one
            // day from each entry to the next.
            AuditLogsList.Add(new HotelDefectAuditLogDetailViewModel(new HotelDefectAuditLogDetail()
            {
                                LogDateUTC = new DateTime(2019,4,3), LogDateLocal
                                        = new DateTime(2019, 4, 3), Action = "Defect Created", Description = "",
                                NewValue = "Testing defect creation", UserName = "Alex Morgan", UserRole = "Fleet Manager"
                            },NavigationContext.DesignContext()));
            AuditLogsList.Add(new HotelDefectAuditLogDetailViewModel(new HotelDefectAuditLogDetail()
            {
                LogDateUTC = new DateTime(2019,4,2),
                LogDateLocal
                    = new DateTime(2019, 4, 2), Action = "Defect Created", Description = "",
                NewValue = "Testing defect creation", UserName = "Alex Morgan", UserRole = "Fleet Manager"
            },NavigationContext.DesignContext()));
            AuditLogsList.Add(new HotelDefectAuditLogDetailViewModel(new HotelDefectAuditLogDetail()
                                    {
                                        LogDateUTC = new DateTime(2019,4,1),
                                        LogDateLocal
                                            = new DateTime(2019, 4, 1), Action = "Defect Created", Description = "",
                                        NewValue = "Testing defect creation", UserName = "Alex Morgan", UserRole = "Fleet Manager"
                                    },NavigationContext.DesignContext()));
        }
        /// <summary>
        /// Clean up method.
        /// </summary>
        public override void Cleanup()
        {
            // Setting the property to null goes through Set, so bound views are notified that the
            // list is gone.
            if(AuditLogsList != null)
            {
                AuditLogsList.Cleanup();
                AuditLogsList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
