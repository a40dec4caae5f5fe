/*
 * Wraps an ExtraordinaryItemDetails entity for binding. The deletion flag is read and written
 * straight through to the entity, and OnInitialised registers the one validation rule, which
 * requires a non-blank description.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public partial class ExtraordinaryItemDetailsViewModel : BaseEntityWrapper<ExtraordinaryItemDetails>
    {

        #region Public Properties
        public bool? IsDeleted
        {
            get
            {
                // With no entity wrapped, the getter yields false rather than null, and the setter
                // does nothing.
                return base.Entity != null ? base.Entity.IsDeleted : false;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.IsDeleted, value)))
                    {
                        base.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        private void OnInitialised()
        {
            AddPropertyValidation(() => this.Description, () =>
            {
                // Whitespace-only text fails as well; returning null marks the description as
                // valid.
                return string.IsNullOrWhiteSpace(this.Description) ? "Item description is missing." : null;
            });
        }

    }
}
