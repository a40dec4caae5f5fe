/*
 * Adapts one CategoryDetail entity for data binding: each public property reads from the entity
 * and writes back into it, and every write raises a change notice for the bound view. Two
 * constructors wrap an entity the caller supplies, and the third creates a new empty entity. Every
 * constructor path ends in CreateValidationRules, which attaches the rule for a missing category
 * name. The validator reads CategoryName through the same getter the view uses, so it sees the
 * entity's current value after each set.
 */
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one purchasing category. Setters apply only with an entity attached, mark dirty on a
    /// real change and always raise the change notice.
    /// </summary>
    public class CategoryDetailViewModel : BaseEntityWrapper<CategoryDetail>
    {
        /// <summary>
        /// Wraps an entity the caller supplies. It differs from the new-entity constructor only in
        /// where the entity comes from and in the third base argument: false here, true there.
        /// </summary>
        public CategoryDetailViewModel(CategoryDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has finished, so the rule is added to a fully built
            // wrapper. The two-argument constructor chains here, so it does not call this again.
            CreateValidationRules();
        }

        /// <summary>
        /// Shorthand that fixes isStartMarkingDirty to true and takes its validation rule from the
        /// chained constructor.
        /// </summary>
        public CategoryDetailViewModel(CategoryDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Builds a new CategoryDetail itself, so callers creating a category need not supply one.
        /// It passes true where the wrapping constructor passes false.
        /// </summary>
        public CategoryDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CategoryDetail(), context, true, isStartMarkingDirty, true)
        {
            CreateValidationRules();
        }

        public string CategoryId
        {
            // With no entity attached, reads return null, and writes are dropped by the check in
            // the setter.
            get { return this.Entity != null ? this.Entity.CategoryId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares string contents, so assigning the same text again
                    // does not mark dirty. Two nulls count as equal.
                    if (!object.Equals(this.Entity.CategoryId, value))
                    {
                        this.Entity.CategoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CategoryId);
                }
            }
        }
        public string CategoryName
        {
            get { return this.Entity != null ? this.Entity.CategoryName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }
        public bool IsActive
        {
            // With no entity attached, the category reads as inactive.
            get { return this.Entity != null ? this.Entity.IsActive : false; }
            set
            {
                if (this.Entity != null)
                {
                    // The bool values are boxed but compared by value, so setting false over false
                    // leaves the dirty flag unchanged.
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }
        /// <summary>
        /// Zero when no entity is attached.
        /// </summary>
        public int CategoryLevel
        {
            get { return this.Entity != null ? this.Entity.CategoryLevel : default(int); }
            set
            {
                if (this.Entity != null)
                {
                    // The same value comparison applies to the int. For example, setting level 2
                    // over an existing 2 only raises the notice.
                    if (!object.Equals(this.Entity.CategoryLevel, value))
                    {
                        this.Entity.CategoryLevel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CategoryLevel);
                }
            }
        }
        /// <summary>
        /// Parent id and name are separate fields; changing one does not update the other.
        /// </summary>
        public string ParentCategoryId
        {
            get { return this.Entity != null ? this.Entity.ParentCategoryId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ParentCategoryId, value))
                    {
                        // Only the id changes here; ParentCategoryName keeps its old text until it
                        // is set on its own.
                        this.Entity.ParentCategoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentCategoryId);
                }
            }
        }
        public string ParentCategoryName
        {
            get { return this.Entity != null ? this.Entity.ParentCategoryName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ParentCategoryName, value))
                    {
                        this.Entity.ParentCategoryName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentCategoryName);
                }
            }
        }
        /// <summary>
        /// Level-one ancestor id and name are stored values, not derived from the parent chain
        /// here.
        /// </summary>
        public string Level1ParentCategoryId
        {
            get { return this.Entity != null ? this.Entity.Level1ParentCategoryId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Level1ParentCategoryId, value))
                    {
                        // The stored ancestor is not checked against ParentCategoryId or
                        // CategoryLevel, so a caller changing the parent must set these as well.
                        this.Entity.Level1ParentCategoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Level1ParentCategoryId);
                }
            }
        }
        public string Level1ParentCategoryName
        {
            get { return this.Entity != null ? this.Entity.Level1ParentCategoryName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Level1ParentCategoryName, value))
                    {
                        this.Entity.Level1ParentCategoryName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Level1ParentCategoryName);
                }
            }
        }
        /// <summary>
        /// The rule for CategoryName is declared here; no caller appears in this file.
        /// </summary>
        private void CreateValidationRules()
        {
            // An empty result means valid; any non-empty string is the error text shown for the
            // field.
            this.AddPropertyValidation(() => this.CategoryName, () => {
                // Starts as valid, and only the check below can replace it with an error.
                string result = string.Empty;
                // Whitespace-only names count as missing, as do null and empty ones, also when no
                // entity is attached.
                if (string.IsNullOrWhiteSpace(this.CategoryName))
                {
                    // Example: a name of three spaces fails here. " A" passes, because
                    // IsNullOrWhiteSpace rejects only strings made entirely of whitespace.
                    result = "Name is mandatory.";
                }
                // Runs each time the validator is evaluated. The result reflects CategoryName at
                // that moment, not its value when the rule was registered.
                return result;
            });
        }
    }
}
