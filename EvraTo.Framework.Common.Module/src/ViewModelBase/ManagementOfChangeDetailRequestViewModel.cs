/*
 * Wraps a management-of-change detail request entity and exposes its vessel id, temporary flag and
 * filter text as bindable properties that write through to the entity. Each setter ignores the
 * assignment when no entity is attached. It marks the entity dirty only when the value actually
 * changes, and raises PropertyChanged whenever an entity is present.
 */
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Defines the <see cref="ManagementOfChangeDetailRequestViewModel" />.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{ManagementOfChangeDetailRequest}" />
    public class ManagementOfChangeDetailRequestViewModel : BaseEntityWrapper<ManagementOfChangeDetailRequest>
    {
        /// <summary>
        /// Gets or sets the VesselId.
        /// </summary>
        public string VesselId
        {
            get => this.Entity?.VesselId;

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
        /// Gets or sets a value indicating whether IsTemporary.
        /// </summary>
        public bool? IsTemporary
        {
            // The flag is nullable, so null is a third state besides true and false. The getter
            // also returns null when no entity is attached.
            get => this.Entity?.IsTemporary;

            set
            {
                if (this.Entity != null)
                {
                    // Equals on two null values returns true, so assigning null over null leaves
                    // the entity clean.
                    if (!Equals(this.Entity.IsTemporary, value))
                    {
                        this.Entity.IsTemporary = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsTemporary);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FilterText.
        /// </summary>
        public string FilterText
        {
            get => this.Entity?.FilterText;

            set
            {
                if (this.Entity != null)
                {
                    // Strings are compared by ordinal equality, so a change only in letter case
                    // still counts as a change and marks the entity dirty.
                    if (!Equals(this.Entity.FilterText, value))
                    {
                        this.Entity.FilterText = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FilterText);
                }
            }
        }
    }
}
