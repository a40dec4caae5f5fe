using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// ViewModel class representing SeniorityBandingDetails.
    /// </summary>
    public partial class SeniorityBandingDetailsViewModel : BaseEntityWrapper<SeniorityBandingDetails>
    {
        private Lookup _selectedRank;

        /// <summary>
        /// Gets or Sets From Year.
        /// </summary>
        public Nullable<int> FromYear
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.FromYear;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FromYear, value))
                    {
                        Entity.FromYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromYear);
                }
            }
        }

        /// <summary>
        /// Gets or Sets To Year.
        /// </summary>
        public Nullable<int> ToYear
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.ToYear;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToYear, value))
                    {
                        Entity.ToYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToYear);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Amount.
        /// </summary>
        public Nullable<decimal> Amount
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.Amount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Seniority Type.
        /// </summary>
        public Nullable<int> SeniorityType
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.SeniorityType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SeniorityType, value))
                    {
                        Entity.SeniorityType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeniorityType);
                }
            }
        }

        partial void OnInitialised()
        {
            // The selected rank is built from the entity's rank fields so the rank lookup starts
            // on the saved rank.
            SelectedRank = new Lookup()
            {
                Identifier = RankId,
                Description = RankDescription
            };

            // The rules are added after the rank is set, and each one is guarded by a key check so
            // a repeated initialisation does not register it twice.
            AddValidationRules();
        }

        /// <summary>
        /// Adds Validation Rules.
        /// </summary>
        private void AddValidationRules()
        {
            // Description Validation
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => RankDescription)))
            {
                AddPropertyValidation(() => RankDescription,
                     () => string.IsNullOrWhiteSpace(RankDescription) ? "Rank cannot be blank." : null);
            }

            // From Year Validation
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => FromYear)))
            {
                AddPropertyValidation(() => FromYear,
                    () =>
                    {
                        if (!FromYear.HasValue)
                        {
                           return "Value cannot be blank.";
                        }
                        // Years must be in the range 1 to 99.
                        if (FromYear <= 0)
                        {
                            return "Value should be greater than 0.";
                        }
                        if (FromYear > 99)
                        {
                            return $"Value cannot be greater than {99}.";
                        }
                        // Both messages can point out the same ordering fault, one on From and one
                        // on To; a null To year compares false and passes.
                        if (ToYear < FromYear)
                        {
                            return "From value cannot be greater than to value";
                        }
                        return null;
                    });
            }

            // To Year Validation
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => ToYear)) && 
                (!SeniorityType.HasValue || SeniorityType.Value == (int)CrewSeniorityDetailType.OpenEnded))
            {
                AddPropertyValidation(() => ToYear,
                    () =>
                    {
                        if (!ToYear.HasValue)
                        { 
                            return "Value cannot be blank.";
                        }
                        if (ToYear <= 0)
                        {
                            return "Value should be greater than 0.";
                        }
                        // The order of the checks decides which message is shown; for example, To
                        // 0 with From 5 reports "greater than 0" rather than the ordering message.
                        if (ToYear < FromYear)
                        {
                            return $"Value cannot be less than {FromYear}.";
                        }
                        if (ToYear > 99)
                        {
                            return $"Value cannot be greater than {99}.";
                        }
                        return null;
                    });
            }

            // Amount Validation
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => Amount)))
            {
                AddPropertyValidation(() => Amount,
                    () =>
                    {
                        if (!Amount.HasValue)
                        {
                            return "Value cannot be blank.";
                        }
                        // The amount must be strictly positive, so zero is rejected.
                        if (Amount <= decimal.Zero)
                        {
                            return "Value should be greater than 0.";
                        }
                        return null;
                    });
            }
        }

        public override void Cleanup()
        {
            // Only the reference is dropped here; the lookup has no cleanup of its own to call.
            if (_selectedRank != null)
            {
                _selectedRank = null;
            }
            base.Cleanup();
        }
    }
}
