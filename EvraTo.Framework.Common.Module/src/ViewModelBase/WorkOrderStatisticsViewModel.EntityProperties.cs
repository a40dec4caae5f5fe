namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// bindable model class for WorkOrderStatistics
    /// </summary>
    public partial class WorkOrderStatisticsViewModel : BaseEntityWrapper<WorkOrderStatistics>
    {

        #region bindable variables
        #endregion bindable variables

        #region bindable properties

        /// <summary>
        /// Gets or sets Vessel Id
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.VesselId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Label
        /// </summary>
        public string Label
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.Label;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Label, value))
                    {
                        this.Entity.Label = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Label);
                }
            }
        }

        /// <summary>
        /// Gets or sets StatCount
        /// </summary>
        public int StatCount
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.StatCount;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StatCount, value))
                    {
                        this.Entity.StatCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets Sort Order
        /// </summary>
        public int SortOrder
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.SortOrder;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SortOrder, value))
                    {
                        this.Entity.SortOrder = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }
        #endregion bindable properties

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatisticsViewModel"/> class. 
        /// </summary>
        /// <param name="entity"> WorkOrderStatistics entity  </param>
        /// <param name="context"> INavigationContext context </param>
        public WorkOrderStatisticsViewModel(WorkOrderStatistics entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatisticsViewModel"/> class. 
        /// </summary>
        /// <param name="entity"> WorkOrderStatistics entity  </param>
        /// <param name="context"> INavigationContext context </param>
        /// <param name="isStartMarkingDirty"> indicate whether to mark dirty </param>
        public WorkOrderStatisticsViewModel(WorkOrderStatistics entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The brushes are derived once here, from the Label the entity arrived with.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatisticsViewModel"/> class. 
        /// </summary>
        /// <param name="context"> INavigationContext context </param>
        public WorkOrderStatisticsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatisticsViewModel"/> class. 
        /// </summary>
        /// <param name="context"> INavigationContext context </param>
        /// <param name="isStartMarkingDirty"> indicate whether to mark dirty </param>
        public WorkOrderStatisticsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkOrderStatistics(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatisticsViewModel"/> class. 
        /// </summary>
        public WorkOrderStatisticsViewModel()
        {
        }

        #endregion constructor
        #region private methods
        #endregion private methods

        #region additional bindable variables

        /// <summary>
        /// Gets or sets the Brush Name.
        /// </summary>
        public string BrushName
        {
            get
            {
                return this._brushName;
            }

            set
            {
                this.Set(() => this.BrushName, ref this._brushName, value);
            }
        }

        /// <summary>
        /// Gets or sets the Separator Brush Name.
        /// </summary>
        public string SeparatorBrushName
        {
            get
            {
                return this._separatorBrushName;
            }

            set
            {
                this.Set(() => this.SeparatorBrushName, ref this._separatorBrushName, value);
            }
        }
        #endregion additional bindable variables
    }
}
