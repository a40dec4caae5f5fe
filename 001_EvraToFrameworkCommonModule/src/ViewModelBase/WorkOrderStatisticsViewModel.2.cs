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
    public class WorkOrderStatisticsViewModel : BaseEntityWrapper<WorkOrderStatistics>
    {
        #region bindable variables
        /// <summary>
        /// Stays null when no rule in OnInitialised matched the label.
        /// </summary>
        private string _brushName;

        private string _separatorBrushName;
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
        /// <summary>
        /// Maps the label text to the brush resource names the view binds to. It runs only from the
        /// constructors that take a context. The parameterless constructor leaves both brushes
        /// null, and later Label changes do not recompute them.
        /// </summary>
        private void OnInitialised()
        {
            // A null, empty or whitespace label leaves both BrushName and SeparatorBrushName null.
            if (!string.IsNullOrWhiteSpace(this.Label))
            {
                // Every non-blank label gets the border separator, even one that matches no rule
                // below. Only the OverDue rule overrides it.
                this.SeparatorBrushName = "BrushBorder";
                // The first six labels must match exactly and case-sensitively. For example,
                // "total" or "Total " falls through to the substring checks and can end with no
                // brush at all.
                if (Label.Equals("Planned For"))
                {
                    this.BrushName = "BrushVividOrange";
                }
                else if (Label.Equals("Total"))
                {
                    this.BrushName = "BrushBlack";
                }
                else if (Label.Equals("Req. Resch."))
                {
                    this.BrushName = "BrushOrange";
                }
                else if (Label.Equals("Scheduled"))
                {
                    this.BrushName = "BrushGray";
                }
                else if (Label.Equals("Reported"))
                {
                    this.BrushName = "BrushGreen";
                }
                else if (Label.Equals("Completed"))
                {
                    this.BrushName = "BrushGreen";
                }
                else if (Label.Contains("Ships WO"))
                {
                    this.BrushName = "BrushPurple";
                }
                else if (Label.Contains("Defect WO"))
                {
                    this.BrushName = "BrushPurple";
                }
                else if (Label.Contains("OverDue"))
                {
                    this.BrushName = "BrushRed";
                    // Overdue is the only entry drawn with a black separator instead of the border
                    // one.
                    this.SeparatorBrushName = "BrushBlack";
                }
                else if (Label.Contains("Draft Report E-Form"))
                {
                    this.BrushName = "BrushOrange";
                }
            }
        }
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
