/*
 * Details panel that shows one reschedule record fetched by its PorId. The Refresh override
 * receives an entity and a cancellation token, asks the vessel service for the full detail, and
 * wraps a non-null result in RescheduleDetail. Reset and Cleanup clean up and drop that wrapper.
 * Visibility comes from the constructor flag, while the parameterless constructor only fills
 * sample data in design mode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class HistoryDetailsViewModel : BaseDetailsViewModel<RescheduleWorkOrderDetail>
    {
        #region Public Members

        /// <summary>
        /// Null until a fetch returns data, and null again after Reset or Cleanup.
        /// </summary>
        private RescheduleWorkOrderDetailViewModel _rescheduleDetail;
        public RescheduleWorkOrderDetailViewModel RescheduleDetail
        {
            get
            {
                return _rescheduleDetail;
            }
            set
            {
                Set(() => RescheduleDetail, ref _rescheduleDetail, value);
            }
        }

        #endregion Public Members

        #region Constructor

        public HistoryDetailsViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            // IsVisible belongs to the base class, so the caller decides whether the panel shows.
            IsVisible = isDetailVisible;
        }

        public HistoryDetailsViewModel()
           : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // Design mode forces the panel visible so the sample record can be seen.
                IsVisible = true;

                RescheduleDetail = new RescheduleWorkOrderDetailViewModel(
                    new RescheduleWorkOrderDetail
                    {
                        ApprovedBy = "Robin Hale",
                        NewDueDate = new DateTime(2017, 10, 5),
                        ApprovedOn = new DateTime(2017, 10, 1),
                        ApproverComment = "Approved",
                        RequestedBy = "Alex Morgan",
                        RequestedDueDate = new DateTime(2017, 10, 5),
                        RequesterComment = "No spares.",
                        RequestedOn = new DateTime(2017, 9, 28)
                    }, NavigationContext.DesignContext());
            }
        }

        #endregion Constructor

        #region Base Methods

        /// <summary>
        /// Reset Action
        /// </summary>
        protected override void Reset()
        {
            // Cleans up and drops the current wrapper so a previous record is not left on screen.
            // A null wrapper makes this a no-op.
            if (RescheduleDetail != null)
            {
                RescheduleDetail.Cleanup();
                RescheduleDetail = null;
            }
        }

        /// <summary>
        /// Refresh Action
        /// </summary>
        protected async override Task Refresh(RescheduleWorkOrderDetail entity, CancellationToken token)
        {
            // Stays null when the entity is null, its PorId is blank, or the call is cancelled. In
            // those cases RescheduleDetail is left as it was.
            RescheduleWorkOrderDetail data = null;
            try
            {
                if (entity != null && !string.IsNullOrWhiteSpace(entity.PorId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRescheduleDetail(entity.PorId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (data != null)
            {
                // Only a non-null result replaces RescheduleDetail, wrapped with this panel's
                // navigation context.
                RescheduleDetail = new RescheduleWorkOrderDetailViewModel(data, NavigationContext);
            }
        }

        #endregion Base Methods

        #region Dispose Methods

        /// <summary>
        /// Releases the wrapper before base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (RescheduleDetail != null)
            {
                RescheduleDetail.Cleanup();
                RescheduleDetail = null;
            }

            base.Cleanup();
        }

        #endregion Dispose Methods
    }
}
