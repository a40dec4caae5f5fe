/*
 * Wraps an inspection report summary record so a view can bind to its vessel, header, standard
 * scale and three general-condition readings, each property reading from and writing to the
 * entity. Setters change the entity and mark it dirty only when the value differs, yet raise
 * PropertyChanged on every assignment while an entity exists. The constructor then compares the
 * current report with the standard scale once to set a flag, and later edits to either reading do
 * not recompute it.
 */
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionReportSummaryDetailViewModel : BaseEntityWrapper<InspectionReportSummaryDetail>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public InspectionReportSummaryDetailViewModel(InspectionReportSummaryDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Called after the base constructor has taken the entity, so the comparison reads the
            // values the wrapper was built with; a null entity makes both readings null and leaves
            // the flag false.
            OnInitialised();
        }

        /// <summary>
        /// The operational and average flags are declared here but not set in this file.
        /// </summary>
        private bool _isGeneralStandardScaleBelowAverage;
        private bool _isOperationalStandardScaleBelowAverage;
        private bool _isAverage;

        #region Properties

        public string VesselId
        {
            // Returns null rather than throwing when there is no entity.
            get => Entity?.VesselId;
            set
            {
                // With no entity the assignment is dropped silently and no change notice is
                // raised.
                if (Entity != null)
                {
                    // Static Equals also handles null on either side, so setting null over null
                    // counts as no change.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string Header
        {
            get => Entity?.Header;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Header, value))
                    {
                        Entity.Header = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Header);
                }
            }
        }

        public decimal? StandardScale
        {
            get => Entity?.StandardScale;
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so assigning 4.50 over a stored 4.5 is
                    // treated as no change and does not mark the record dirty.
                    if (!Equals(Entity.StandardScale, value))
                    {
                        Entity.StandardScale = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StandardScale);
                }
            }
        }

        public decimal? GeneralConditionPreviousReading
        {
            get => Entity?.GeneralConditionPreviousReading;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralConditionPreviousReading, value))
                    {
                        Entity.GeneralConditionPreviousReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralConditionPreviousReading);
                }
            }
        }

        public decimal? GeneralConditionSecondLastReading
        {
            get => Entity?.GeneralConditionSecondLastReading;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralConditionSecondLastReading, value))
                    {
                        Entity.GeneralConditionSecondLastReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralConditionSecondLastReading);
                }
            }
        }

        public decimal? GeneralConditionCurrentReport
        {
            get => Entity?.GeneralConditionCurrentReport;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralConditionCurrentReport, value))
                    {
                        Entity.GeneralConditionCurrentReport = value;
                        // Runs before the change notice below, so PropertyChanged handlers act
                        // after any dirty marking it performs.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralConditionCurrentReport);
                }
            }
        }

        /// <summary>
        /// Runs once, so the flag reflects the values at initialisation only. A current report of
        /// 4.0 against a standard scale of 4.5 sets it true; if either value is null the flag keeps
        /// its default of false.
        /// </summary>
        private void OnInitialised()
        {
            if (this.GeneralConditionCurrentReport.HasValue && this.StandardScale.HasValue)
            {
                // The comparison is strict: a current report of 4.5 against a scale of 4.5 gives
                // false, so a reading equal to the scale is not flagged.
                this.IsGeneralStandardScaleBelowAverage =
                    (this.GeneralConditionCurrentReport < this.StandardScale) &&
                    (this.GeneralConditionCurrentReport.HasValue && this.StandardScale.HasValue);
            }
        }
        #endregion

        public bool IsGeneralStandardScaleBelowAverage
        {
            get { return _isGeneralStandardScaleBelowAverage; }
            set
            {
                // Only the backing field changes; the flag lives outside the entity, so setting it
                // does not mark the record dirty.
                _isGeneralStandardScaleBelowAverage = value;
                RaisePropertyChanged(() => IsGeneralStandardScaleBelowAverage);
            }
        }
    }
}
