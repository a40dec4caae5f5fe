/*
 * Wraps an FRConfigSchedulePaymentRequest entity for binding, mirroring its fleet, identifier,
 * percentage, day count and deletion flag, and defines rules that reject a missing or zero day
 * count or percentage. Each setter writes to the entity only when the value differs and marks the
 * wrapper dirty in that case. A change notification is raised whenever an entity is present.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// An ViewModel for the <see cref="FRConfigSchedulePaymentRequest"/> Entity.
    /// </summary>
    public class FRConfigSchedulePaymentRequestViewModel : BaseEntityWrapper<FRConfigSchedulePaymentRequest>
    {
        private string _dueOn;

        #region Public Properties

        public string FleetId
        {
            get
            {
                return this.Entity?.FleetId;
            }

            set
            {
                // Every setter in this class has the same shape: without an entity the value is
                // discarded; otherwise object.Equals decides whether the entity changes and the
                // wrapper becomes dirty.
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FleetId, value))
                    {
                        this.Entity.FleetId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FleetId);
                }
            }
        }

        public string FspId
        {
            get
            {
                return this.Entity?.FspId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FspId, value))
                    {
                        this.Entity.FspId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FspId);
                }
            }
        }

        public decimal? Percent
        {
            get
            {
                return this.Entity?.Percent;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The comparison is by decimal value, so 25.0 and 25.00 are treated as equal
                    // and leave the entity untouched.
                    if (!Equals(this.Entity.Percent, value))
                    {
                        this.Entity.Percent = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Percent);
                }
            }
        }

        public int? NoOfDays
        {
            get
            {
                return this.Entity?.NoOfDays;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.NoOfDays, value))
                    {
                        this.Entity.NoOfDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NoOfDays);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // Reports false, not null, when no entity is wrapped, so a missing entity reads as
                // not deleted.
                return this.Entity != null && this.Entity.IsDeleted;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Registers the per-property checks with the base wrapper; each lambda returns a message
        /// for a broken rule and string.Empty when the value passes.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => this.NoOfDays, () =>
            {
                if (!this.NoOfDays.HasValue)
                {
                    return "No. of days are missing";
                }

                // Only null and zero are rejected; a negative count such as -3 falls through both
                // checks and returns string.Empty.
                if (this.NoOfDays == 0)
                {
                    return "No. of days cannot be 0";
                }

                return string.Empty;
            });

            this.AddPropertyValidation(() => this.Percent, () =>
            {
                if (!this.Percent.HasValue)
                {
                    return "Split By amount is missing";
                }

                // Percent == 0 is a lifted nullable comparison, so 0.00 also matches and is
                // rejected; negative values and values over 100 are not checked here.
                if (this.Percent == 0)
                {
                    return "Split By amount cannot be 0";
                }

               return string.Empty;
            });
        }

        #endregion
    }
}
