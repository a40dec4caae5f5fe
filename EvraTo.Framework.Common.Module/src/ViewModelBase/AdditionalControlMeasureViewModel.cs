/*
 * Wraps an AdditionalControlMeasure entity for binding. The date properties read through to the
 * entity. Each setter passes the value through a changing hook, writes it and marks the wrapper
 * dirty only when it differs, then runs a changed hook. With no entity attached, getters return
 * the default and setters do nothing. A validation rule keeps the further control measure text
 * from being blank.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;

    using EvraTo.Contracts.Custom.Risk_Assessment;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Additional control measure view model
    /// </summary>
    public partial class AdditionalControlMeasureViewModel : BaseEntityWrapper<AdditionalControlMeasure>
    {
        private string _decimalSerialNumber;

        /// <summary>
        /// Gets or sets the review date.
        /// </summary>
        /// <value>
        /// The review date.
        /// </value>
        public DateTime ReviewDate
        {
            get { return Entity == null ? default(DateTime) : Entity.ReviewDate; }
            set
            {
                if (Entity != null)
                {
                    // The hook takes the value by reference, so it may replace it before the
                    // comparison and the write below.
                    OnReviewDateChanging(ref value);
                    if (!object.Equals(Entity.ReviewDate, value))
                    {
                        Entity.ReviewDate = value;
                        AddIsDirty();
                        OnReviewDateChanged();
                    }

                    // Raised even when the value was unchanged, as long as an entity is present.
                    RaisePropertyChanged(() => this.ReviewDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the action date.
        /// </summary>
        /// <value>
        /// The action date.
        /// </value>
        public DateTime ActionDate
        {
            get { return Entity == null ? default(DateTime) : Entity.ActionDate; }
            set
            {
                if (Entity != null)
                {
                    OnActionDateChanging(ref value);
                    if (!object.Equals(Entity.ActionDate, value))
                    {
                        Entity.ActionDate = value;
                        AddIsDirty();
                        OnActionDateChanged();
                    }

                    RaisePropertyChanged(() => this.ActionDate);
                }
            }
        }

        private void CreateValidation()
        {
            // The rule returns an empty string when the field passes; null, empty or
            // whitespace-only text yields the error message.
            this.AddPropertyValidation(() => this.FurtherRisk, () => string.IsNullOrWhiteSpace(this.FurtherRisk) ? "Further control measure cannot be blank." : string.Empty);
        }
    }
}
