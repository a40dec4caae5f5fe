/*
 * Wraps a dashboard inspection-summary entity for binding, exposing three integer counters that
 * read from and write to the wrapped Entity. Each counter getter falls back to 0 when no entity is
 * attached. Each setter compares the boxed values and calls AddConditionalIsDirty only when the
 * number changes. It raises PropertyChanged whenever an entity exists. The two LandingPageDetails
 * properties are plain auto-properties held on the view model itself, outside the entity and
 * without change notification. The constructors that receive or create an entity call
 * OnInitialised after the base constructor; the parameterless constructor does not.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Resource;



namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region DashboardInspectionSummaryViewModel's Region

    public partial class DashboardInspectionSummaryViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Vessel.DashboardInspectionSummary>
    {

        #region Properties
        /// <summary>
        /// Stored on this view model rather than in Entity, so it never takes part in the dirty
        /// call, and replacing it raises no PropertyChanged.
        /// </summary>
        public LandingPageDetails AllOutStandingCount { get; set; }
        public LandingPageDetails AllOverDueCount { get; set; }

        /// <summary>
        /// Gets or sets the inspection overdue.
        /// </summary>
        /// <value>InspectionOverdue.</value>
        /// <history>
        /// 	[Initial]	05/11/2020	Created
        /// </history>
        public Int32 InspectionOverdue
        {
            // The ?? 0 fallback makes a missing entity read as zero, so a reader cannot tell "no
            // entity" from a real count of 0.
            get { return Entity?.InspectionOverdue ?? 0; }

            set
            {
                // With no entity attached, the assignment is discarded and no notification is
                // raised.
                if (Entity != null)
                {
                    // Object.Equals boxes both Int32 values and compares them numerically: setting
                    // 3 over 3 skips the write and the dirty call, while 4 over 3 makes both.
                    if (!Object.Equals(Entity.InspectionOverdue, value))
                    {
                        Entity.InspectionOverdue = value;
                        AddConditionalIsDirty();
                    }

                    // Raised on every assignment while an entity exists, even when the value was
                    // unchanged.
                    RaisePropertyChanged(() => InspectionOverdue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the findings outstanding.
        /// </summary>
        /// <value>FindingsOutstanding.</value>
        /// <history>
        /// 	[Initial]	05/11/2020	Created
        /// </history>
        public Int32 FindingsOutstanding
        {
            // Same zero fallback as InspectionOverdue; a negative value would be stored as given,
            // since nothing here limits the range.
            get { return Entity?.FindingsOutstanding ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FindingsOutstanding, value))
                    {
                        Entity.FindingsOutstanding = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FindingsOutstanding);
                }
            }
        }

        /// <summary>
        /// Gets or sets the findings overdue.
        /// </summary>
        /// <value>FindingsOverdue.</value>
        /// <history>
        /// 	[Initial]	05/11/2020	Created
        /// </history>
        public Int32 FindingsOverdue
        {
            get { return Entity?.FindingsOverdue ?? 0; }

            set
            {
                if (Entity != null)
                {
                    // Boxed numeric comparison again, so only a different number reaches
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.FindingsOverdue, value))
                    {
                        Entity.FindingsOverdue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FindingsOverdue);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>Constructor.</summary>
        /// <history>
        /// 	[Initial]	05/11/2020	Created
        /// </history>
        public DashboardInspectionSummaryViewModel(EvraTo.Contracts.Custom.Vessel.DashboardInspectionSummary entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>Default constructor.</summary>
        /// <history>
        /// 	[Initial]	05/11/2020	Created
        /// </history>
        public DashboardInspectionSummaryViewModel(EvraTo.Contracts.Custom.Vessel.DashboardInspectionSummary entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called last, once base(...) has run with the supplied entity; this applies only on
            // the paths that hand an existing entity to the base.
            OnInitialised();
        }

        /// <summary>Default constructor.</summary>
        /// <history>
        /// 	[Initial]	05/11/2020	Created
        /// </history>
        public DashboardInspectionSummaryViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>Default constructor.</summary>
        /// <history>
        /// 	[Initial]	05/11/2020	Created
        /// </history>
        public DashboardInspectionSummaryViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.Vessel.DashboardInspectionSummary(), context, true, isStartMarkingDirty, true)
        {
            // The same initialisation step for a freshly created DashboardInspectionSummary; the
            // parameterless constructor skips it.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        /// <history>
        /// 	[Initial]	05/11/2020	Created
        /// </history>
        public DashboardInspectionSummaryViewModel()
        {
        }


        #endregion
    }

    #endregion
}
