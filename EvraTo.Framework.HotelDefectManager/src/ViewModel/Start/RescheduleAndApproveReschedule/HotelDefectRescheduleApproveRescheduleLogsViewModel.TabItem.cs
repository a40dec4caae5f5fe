/*
 * Holds the state for a tab titled "LOGS" that shows a work order header next to its reschedule
 * log entries. The main constructor wraps the header contract in a view model with the passed due
 * date. It keeps every log entry, active or not, as raw contract objects without wrapping them.
 * Selecting the tab invokes Selected with true. Cleanup releases the collection and the header,
 * clears the callback and then runs the base cleanup. The parameterless constructor builds only a
 * sample header, and only in design mode.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

    public partial class HotelDefectRescheduleApproveRescheduleLogsViewModel : TabItemViewModel
    {
        # region Properties & Commands

        #region Public Events

        /// <summary>
        /// Delegate field assigned by the owner; OnSelected invokes it with true, and Cleanup
        /// resets it to null.
        /// </summary>
        public Action<bool> Selected;
        #endregion

        #region Private Variables

        /// <summary>
        /// Holds the contract objects directly rather than view models, so Cleanup only has to
        /// release the collection itself and not its items.
        /// </summary>
        private SpecialisedObservableCollection<RescheduleHMMWorkOrder> _auditLogsList;

        private HotelDefectWORescheduleHeaderDetailViewModel _headerDetail;

        #endregion

        #region Public Properties

        /// <summary>
        /// List of audit logs comparing before and after data.
        /// </summary>
        public SpecialisedObservableCollection<RescheduleHMMWorkOrder> AuditLogsList
        {
            get { return _auditLogsList; }
            set { this.Set(() => AuditLogsList, ref _auditLogsList, value); }
        }

        /// <summary>
        /// Header Details.
        /// </summary>
        public HotelDefectWORescheduleHeaderDetailViewModel HeaderDetail
        {
            get { return _headerDetail; }
            set { this.Set(() => HeaderDetail, ref _headerDetail, value); }
        }

        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the HotelDefectRescheduleApproveRescheduleLogsViewModel class.
        /// </summary>
        public HotelDefectRescheduleApproveRescheduleLogsViewModel(INavigationContext navigationContext, DateTime dueDate,
            HotelDefectWORescheduleHeaderDetail headerDetail, List<RescheduleHMMWorkOrder> logs)
            : base(navigationContext, "LOGS", true, false)
        {
            if (headerDetail != null)
            {
                // Same header setup as the other tabs here: the due date argument overrides the
                // header's own due date before SetStartMarkDirty is called.
                this.HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(headerDetail, navigationContext, false);
                this.HeaderDetail.DueDate = dueDate;
                this.HeaderDetail.SetStartMarkDirty();
            }
            else
            {
                // Create a HeaderDetail with just the data necessary to save
                this.HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(navigationContext);
            }

            // When logs is null or empty, AuditLogsList is left null rather than set to an empty
            // collection, so bindings to it must handle null.
            if (logs != null && logs.Any())
            {
                // Every entry is kept, with no IsActive filter, unlike the request tab.
                this.AuditLogsList = new SpecialisedObservableCollection<RescheduleHMMWorkOrder>(
                    this.NavigationContext, logs);
            }
        }

        /// <summary>
        /// Initializes a new instance of the HotelDefectRescheduleApproveRescheduleLogsViewModel class for the design viewmodel.
        /// </summary>
        public HotelDefectRescheduleApproveRescheduleLogsViewModel()
            : base(DefaultNavigationContext.DesignContext(), "LOGS", false)
        {
            // Outside design mode both properties stay null here.
            if (this.IsInDesignMode)
            {
                this.HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(new HotelDefectWORescheduleHeaderDetail
                {
                    ComponentName = "Main Engine",
                    JobName = "Test job",
                    IntervalTypeShortName = "M",
                    IntervalValue = 1
                }, DefaultNavigationContext.DesignContext());
            }
        }

        #endregion

        #region [Overrides/Event handlers]


        /// <summary>
        /// Refreshes the object.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(object parameter)
        {
            // Refresh this object
            base.Refresh(parameter);
        }

        /// <summary>
        /// Called when [selected].
        /// </summary>
        protected override void OnSelected()
        {
            // Invoked with true; the request tab passes false.
            if (Selected != null)
                this.Selected(true);

            base.OnSelected();
        }

        /// <summary>
        /// Cleanup the object
        /// </summary>
        public override void Cleanup()
        {
            if (this.AuditLogsList != null)
            {
                // Cleanup is called on the collection only, with no CleanupItems call, since its
                // items are plain contracts.
                this.AuditLogsList.Cleanup();
                this.AuditLogsList = null;
            }

            if (this.HeaderDetail != null)
            {
                this.HeaderDetail.Cleanup();
                this.HeaderDetail = null;
            }

            if (Selected != null)
                Selected = null;


            // Base cleanup runs after the collection, header and callback are released.
            base.Cleanup();
        }

        #endregion
    }
}
