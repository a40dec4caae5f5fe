/*
 * Wraps an AlternativePartNumber entity, exposing its deleted flag with a write-through setter and
 * registering validation rules for the part type and the part value.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;

    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Alternative part number view model
    /// </summary>
    public partial class AlternativePartNumberViewModel : BaseEntityWrapper<AlternativePartNumber>
    {
        /// <summary>
        /// Backs IsDuplicate, which the part type rule reads to report a repeated type.
        /// </summary>
        private bool _isDuplicate;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value>
        /// true if this instance is deleted; otherwise, false.
        /// </value>
        public bool? IsDeleted
        {
            get { return Entity == null ? default(bool?) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    // The nullable comparison treats a move between null and false as a change, so
                    // it marks the wrapper dirty.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        private void CreateValidations()
        {
            // The checks run in order, so a blank type reports the blank message even when
            // IsDuplicate is also true; only a filled-in duplicate gets the duplicate message.
            this.AddPropertyValidation(() => this.MlaId, () => string.IsNullOrWhiteSpace(this.MlaId)
                                                    ? "Alternative part type cannot be blank."
                                                    : this.IsDuplicate
                                                    ? "Alternate part type already exists."
                                                    : string.Empty);

            this.AddPropertyValidation(() => this.ApnValue, () => string.IsNullOrWhiteSpace(this.ApnValue)
                                                    ? "Alternative part value cannot be blank."
                                                    : string.Empty);
        }
    }
}
