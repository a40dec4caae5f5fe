/*
 * Represents one allowance column or cell in the crew allowance tracker and writes its edits back
 * into the parent view model's entity. Changing AllowanceValue adds or updates the matching
 * DynamicColumns entry, keyed by Identifier as PSN_ID. Changing AllowanceDynamicDaysValue does the
 * same for PayscaleDays. The entity is only written while the parent reports IsLoaded, so a value
 * assigned before that changes only the property. After a relevant change the parent recomputes
 * its totals through CalculateTotal.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.GrossPayroll
{
    using System;
    using System.Linq;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Resource.Controls;

    public class AllowanceGenericColumn : GenericColumn
    {
        /// <summary>
        /// Keeps the parent tracking view model, whose Entity collections and totals every later
        /// value change reads and writes.
        /// </summary>
        public AllowanceGenericColumn(EvraTo.Framework.Common.Services.INavigationContext navigationContext, CrewAllowanceTrackingDetailsViewModel parent)
            : base(navigationContext)
        {
            _parent = parent;
        }


        #region Fields

        /// <summary>
        /// Copied into PSNCode when a new PayscaleDays entry is created.
        /// </summary>
        string _identifierPSNCode;

        /// <summary>
        /// Day columns never create a new DynamicColumns entry, and under the Custom tracker type
        /// they never trigger a total recalculation from AllowanceValue.
        /// </summary>
        bool _isDayColumn;

        CrewAllowanceTrackingDetailsViewModel _parent;

        decimal? _allowanceValue;

        string _dayIdentifier;

        decimal? _allowanceDynamicDaysValue;

        /// <summary>
        /// Copied into TotalHeaderId of a newly created DynamicColumns entry.
        /// </summary>
        string _totalID;

        bool _isReadOnly;

        string _cellStyle;

        #endregion Fields

        #region Properties

        public string IdentifierPSNCode
        {
            get { return _identifierPSNCode; }
            set { Set(() => IdentifierPSNCode, ref _identifierPSNCode, value); }
        }

        public bool IsDayColumn
        {
            get { return _isDayColumn; }
            set { Set(() => IsDayColumn, ref _isDayColumn, value); }
        }

        public decimal? AllowanceValue
        {
            get { return _allowanceValue; }
            set
            {
                // The handler runs only when Set reports a change, so assigning an equal value
                // again writes nothing back into the entity.
                if (Set(() => AllowanceValue, ref _allowanceValue, value))
                {
                    OnAllowanceValueChanged();
                }
            }
        }

        public string DayIdentifier
        {
            get { return _dayIdentifier; }
            set { Set(() => DayIdentifier, ref _dayIdentifier, value); }
        }

        public decimal? AllowanceDynamicDaysValue
        {
            get { return _allowanceDynamicDaysValue; }
            set
            {
                // As with AllowanceValue, reassigning an equal value skips both the entity update
                // and the total recalculation.
                if (Set(() => AllowanceDynamicDaysValue, ref _allowanceDynamicDaysValue, value))
                {
                    OnAllowanceDynamicDaysValueChanged();
                }
            }
        }

        public string TotalId
        {
            get { return _totalID; }
            set { Set(() => TotalId, ref _totalID, value); }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { Set(() => IsReadOnly, ref _isReadOnly, value); }
        }

        public string CellStyle
        {
           get { return _cellStyle; }
           set { Set(() => CellStyle, ref _cellStyle, value); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the day count into the PayscaleDays entry whose PSN_ID equals Identifier,
        /// creating the entry when none exists, and then recalculates totals.
        /// </summary>
        void OnAllowanceDynamicDaysValueChanged()
        {
            if (!_parent.Entity.PayscaleDays.Any(m => Identifier == m.PSN_ID) && _parent.IsLoaded)
            {
                // A null value is stored as 0 days, so clearing the cell creates an entry with
                // PCD_Days = 0; this branch adds the entry without calling AddIsDirty.
                _parent.Entity.PayscaleDays.Add(new EvraTo.Contracts.Custom.ZENNOZA.CrewAllowanceTrackerPayscaleDays()
                {
                    PSN_ID = Identifier,
                    PSNCode = IdentifierPSNCode,
                    PCD_ID = _parent.Entity.PCD_ID,
                    PCD_Days = AllowanceDynamicDaysValue ?? 0
                });
            }
            else if (_parent.AllowanceTrackerType == AllowanceTrackerType.Custom
                && _parent.Entity.PayscaleDays != null
                && _parent.Entity.PayscaleDays.Any() && _parent.IsLoaded)
            {
                // Reaching this branch while loaded means an entry with this PSN_ID already
                // exists, so the first match is updated in place.
                var existingPayScaleDay = _parent.Entity.PayscaleDays.Where(X => X.PSN_ID == Identifier).FirstOrDefault();

                if (existingPayScaleDay != null)
                {
                    existingPayScaleDay.PCD_Days = AllowanceDynamicDaysValue ?? 0;
                }

                AddIsDirty();
            }

            // Totals are recomputed after either branch, and also for non-Custom types, where an
            // existing entry is left as it is.
            if (_parent.IsLoaded)
            {
                _parent.CalculateTotal();
            }
        }

        void OnAllowanceValueChanged()
        {
            // A new entry is only created for a non-day column that has no entry yet and a
            // positive value; a null, zero or negative value never creates one.
            if (!(IsDayColumn) && !(_parent.Entity.DynamicColumns.Any(x => x.PSN_ID == Identifier)) && _parent.IsLoaded && AllowanceValue != null && AllowanceValue > 0)
            {
                // The value goes into a field chosen by type and header: Custom with an ordinary
                // header fills PerDayCost only, Payscale fills PCP_Value only, and a "Total"
                // header fills PCP_Value only.
                _parent.Entity.DynamicColumns.Add(new EvraTo.Contracts.Custom.ZENNOZA.CrewAllowanceTrackerPayscaleColumns()
                {
                    PSN_ID = Identifier,
                    PSN_Name = Header,
                    PerDayCost = (Header == "Total" || _parent.AllowanceTrackerType != AllowanceTrackerType.Custom ? null : AllowanceValue),
                    PCP_Value = (Header != "Total" && _parent.AllowanceTrackerType != AllowanceTrackerType.Payscale ? null : AllowanceValue),
                    PCD_ID = _parent.PCD_ID,
                    TotalHeaderId = TotalId
                });
            }

            // The lookup runs again so that a column created just above is also updated by the
            // next step.
            var column = _parent.Entity.DynamicColumns.Where(x => x.PSN_ID == Identifier).FirstOrDefault();

            // Under Custom the value overwrites PerDayCost, with null stored as 0, including on a
            // column just created with PerDayCost left null; for example, a new Custom "Total"
            // column ends with both fields set.
            if (_parent.AllowanceTrackerType == AllowanceTrackerType.Custom && column != null && _parent.IsLoaded)
            {
                column.PerDayCost = AllowanceValue ?? 0;
                AddIsDirty();
            }
            else if (_parent.AllowanceTrackerType == AllowanceTrackerType.Payscale && column != null && _parent.IsLoaded)
            {
                column.PCP_Value = AllowanceValue ?? 0;
                AddIsDirty();
            }

            // Totals are recomputed only for columns whose Identifier does not contain "Total",
            // and under Custom only for non-day columns, so editing a total cell does not trigger
            // a recalculation.
            if (_parent.IsLoaded && ((_parent.AllowanceTrackerType == AllowanceTrackerType.Payscale && !Identifier.Contains("Total")) || (_parent.AllowanceTrackerType == AllowanceTrackerType.Custom && (!IsDayColumn && !Identifier.Contains("Total")))))
            {
                _parent.CalculateTotal();
            }
        }
        /// <summary>
        /// Call this only once the column gets no more value changes, since both change handlers
        /// dereference the parent.
        /// </summary>
        public override void Cleanup()
        {
            if (_parent != null)
                _parent = null;
        }
        #endregion Methods
    }
}
