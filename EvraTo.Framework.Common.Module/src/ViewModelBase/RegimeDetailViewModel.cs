/*
 * Wraps a RegimeDetail entity for editing. Start and end dates and an extended flag are written
 * through to the entity, and CreateValidationRules registers per-property checks that return error
 * text, or an empty string when valid. Setting IsRegimeExtended to true clears RegimeEndDate
 * through its own setter, so the end date is also marked changed and notified. The property
 * setters do nothing while no entity is wrapped.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using Contracts.Custom.WorkAndRest;
    using EvraTo.Framework.Common.ViewModel;

    public partial class RegimeDetailViewModel : BaseEntityWrapper<RegimeDetail>
    {
        private DateTime? _regimeStartOnDate = null;
        public DateTime RegimeStartDate
        {
            // With no entity the getter returns default(DateTime), which is DateTime.MinValue.
            get { return Entity?.RegimeStartDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RegimeStartDate, value))
                    {
                        Entity.RegimeStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RegimeStartDate);
                }
            }
        }
        /// <summary>
        /// Null for ongoing Regime
        /// </summary>
        public DateTime? RegimeEndDate
        {
            get { return Entity?.RegimeEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RegimeEndDate, value))
                    {
                        Entity.RegimeEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RegimeEndDate);
                }
            }
        }

        public bool? IsRegimeExtended
        {
            get { return Entity?.IsRegimeExtended; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRegimeExtended, value))
                    {
                        Entity.IsRegimeExtended = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change and after the new flag is stored, so the
                        // check in OnIsRegimeExtendedChanged reads the new value.
                        OnIsRegimeExtendedChanged();
                    }
                    RaisePropertyChanged(() => IsRegimeExtended);
                }
            }
        }

        void OnIsRegimeExtendedChanged()
        {
            // A null or false flag leaves the end date alone, and only true clears it; for
            // example, switching from false to true turns a set end date into null.
            if (IsRegimeExtended.GetValueOrDefault())
            {
                RegimeEndDate = null;
            }
        }

        void CreateValidationRules()
        {
            AddPropertyValidation(() => RegimeId, () =>
             {
                 var errorMessage = string.Empty;
                 if (string.IsNullOrWhiteSpace(RegimeId))
                 {
                     errorMessage = "Regime cannot be blank.";
                 }
                 return errorMessage;
             });
            AddPropertyValidation(() => RegimeStartOnDate, () =>
            {
                var errorMessage = string.Empty;
                if (!RegimeStartOnDate.HasValue)
                {
                    errorMessage = "Start On Date cannot be blank.";
                }
                else if (RegimeStartOnDate.HasValue && RegimeEndDate.HasValue && RegimeStartOnDate > RegimeEndDate)
                {
                    return "Start On date cannot be greater than end after date.";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => RegimeEndDate, () =>
            {
                var errorMessage = string.Empty;
                // A blank end date is an error only when IsRegimeExtended is explicitly false, so
                // a null or true flag allows it.
                if (!RegimeEndDate.HasValue && IsRegimeExtended == false)
                {
                    errorMessage = "End after date cannot be blank.";
                }
                else if (RegimeEndDate.HasValue && RegimeEndDate < RegimeStartDate)
                {
                    return "End after date cannot be less than start on date.";
                }
                return errorMessage;
            });

            // A null Comment is valid; otherwise trimmed text of 1 to 3 characters fails, and so
            // does whitespace-only text, because it trims to length 0.
            AddPropertyValidation(() => Comment, () => Comment != null && Comment.Trim().Length < 4 ? string.Format("{0} should be of atleast 4 characters.", "Comments") : string.Empty);

        }
    }
}
