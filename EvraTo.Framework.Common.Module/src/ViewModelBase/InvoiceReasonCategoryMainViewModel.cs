/*
 * Exposes an InvoiceReasonCategoryMain entity as bindable properties for its active flag, category
 * id and name, and lets two such wrappers be matched by category id. The setters share one
 * pattern: they ignore the assignment when there is no entity, update and mark dirty only on a
 * real change, and then raise PropertyChanged.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvoiceReasonCategoryMainViewModel : BaseEntityWrapper<InvoiceReasonCategoryMain>
    {
        #region Properties

        public bool IsActive
        {
            get
            {
                // Reports inactive when no entity is wrapped.
                return this.Entity?.IsActive ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        public string ReasonCategoryId
        {
            get
            {
                return this.Entity?.ReasonCategoryId;
            }

            set
            {
                if (this.Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so changing "ab" to
                    // "AB" marks the wrapper dirty.
                    if (!object.Equals(this.Entity.ReasonCategoryId, value))
                    {
                        this.Entity.ReasonCategoryId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReasonCategoryId);
                }
            }
        }

        public string ReasonCategoryName
        {
            get
            {
                return this.Entity?.ReasonCategoryName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReasonCategoryName, value))
                    {
                        this.Entity.ReasonCategoryName = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReasonCategoryName);
                }
            }
        }

        /// <summary>
        /// Identity is the category id alone. Wrappers with different names but the same id "7"
        /// compare equal, and so do two wrappers whose ids are both null. vm must not be null,
        /// because its property is read directly.
        /// </summary>
        public bool Equals(InvoiceReasonCategoryMainViewModel vm)
        {
            return object.Equals(vm.ReasonCategoryId, this.ReasonCategoryId);
        }

        #endregion Properties
    }
}
