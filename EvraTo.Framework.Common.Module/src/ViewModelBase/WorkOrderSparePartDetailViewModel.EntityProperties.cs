namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// List model class for Work Order Spare Part Details
    /// </summary>
    public partial class WorkOrderSparePartDetailViewModel : BaseEntityWrapper<WorkOrderSparePartDetail>
    {
        #region bindable properties

        /// <summary>
        /// Gets or sets Vessel Inventory Detail.
        /// </summary>
        public VesselInventoryDetail VesselInventoryDetail
        {
            get
            {
                return this.Entity == null ? default(VesselInventoryDetail) : this.Entity.VesselInventoryDetail;
            }

            set
            {
                // Without an Entity the setter does nothing, not even raise PropertyChanged. The
                // getter then falls back to the type default.
                if (this.Entity != null)
                {
                    // Only a real change marks the wrapper dirty. Assigning the same value still
                    // raises PropertyChanged below, so bindings refresh either way.
                    if (!Equals(this.Entity.VesselInventoryDetail, value))
                    {
                        this.Entity.VesselInventoryDetail = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselInventoryDetail);
                }
            }
        }

        /// <summary>
        /// Gets or sets Required in next 30 days.
        /// </summary>
        public int RequiredInNext30Days
        {
            get
            {
                // A missing Entity reads as zero, which a view cannot tell apart from a real need
                // of zero parts in the next 30 days.
                return this.Entity == null ? default(int) : this.Entity.RequiredInNext30Days;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The int is boxed for Equals, but the comparison is still by value, so
                    // writing the same count does not mark the record dirty.
                    if (!Equals(this.Entity.RequiredInNext30Days, value))
                    {
                        this.Entity.RequiredInNext30Days = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RequiredInNext30Days);
                }
            }
        }

        #endregion bindable properties

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderSparePartDetailViewModel"/> class. 
        /// </summary>
        /// <param name="entity"> WorkOrderSparePartDetail entity  </param>
        /// <param name="context"> INavigationContext context </param>
        public WorkOrderSparePartDetailViewModel(WorkOrderSparePartDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderSparePartDetailViewModel"/> class. 
        /// </summary>
        /// <param name="entity"> WorkOrderSparePartDetail entity  </param>
        /// <param name="context"> INavigationContext context </param>
        /// <param name="isStartMarkingDirty"> indicate whether to mark dirty </param>
        public WorkOrderSparePartDetailViewModel(WorkOrderSparePartDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderSparePartDetailViewModel"/> class. 
        /// </summary>
        /// <param name="context"> INavigationContext context </param>
        public WorkOrderSparePartDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderSparePartDetailViewModel"/> class. 
        /// </summary>
        /// <param name="context"> INavigationContext context </param>
        /// <param name="isStartMarkingDirty"> indicate whether to mark dirty </param>
        public WorkOrderSparePartDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkOrderSparePartDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderSparePartDetailViewModel"/> class. 
        /// </summary>
        public WorkOrderSparePartDetailViewModel()
        {
        }

        #endregion constructor
    }
}
