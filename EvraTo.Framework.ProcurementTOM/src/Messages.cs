using System;

namespace EvraTo.Framework.ProcurementTOM
{
    /// <summary>
    /// Defines the <see cref="Messages" />.
    /// </summary>
    public class Messages
    {
        #region Parts

        /// <summary>
        /// Defines the PartsUpdatedSuccessfully.
        /// </summary>
        public const string PartsUpdatedSuccessfully = "Part(s) updated successfully.";

        /// <summary>
        /// Defines the UnableToUpdateParts.
        /// </summary>
        public const string UnableToUpdateParts = "Part(s) update failed.";

        /// <summary>
        /// Defines the SystemAreaUpdatedSuccessfully.
        /// </summary>
        public const string SystemAreaUpdatedSuccessfully = "System area(s) updated successfully.";

        #endregion


        /// <summary>
        /// Defines the ParentCategoryIsMandatory.
        /// </summary>
        public const string ParentCategoryIsMandatory = "Parent category is mandatory.";
        /// <summary>
        /// Shown when a sub-parent category is required but none is chosen, alongside the parent
        /// category check above.
        /// </summary>
        public const string SubParentCategoryIsMandatory = "Sub-parent category is mandatory.";
        /// <summary>
        /// Defines the CategorySaveSuccessfully.
        /// </summary>
        public const string CategorySaveSuccessfully = "Category saved successfully.";

        /// <summary>
        /// Defines the RoleSaveSuccessfully.
        /// </summary>
        public const string RoleSaveSuccessfully = "Role saved successfully.";

        /// <summary>
        /// Defines the CategoryNameIsRequired.
        /// </summary>
        public const string CategoryNameIsRequired = "Category name is required.";

        /// <summary>
        /// Defines the CategoryNameAlreadyExists.
        /// </summary>
        public const string CategoryNameAlreadyExists = "Category name already exists.";

        /// <summary>
        /// Defines the TypeSaveSuccess.
        /// </summary>
        public const string TypeSaveSuccess = "Type saved successfully.";

        /// <summary>
        /// Defines the CategoriesMappedSuccessfully.
        /// </summary>
        public const string CategoriesMappedSuccessfully = "Category(s) mapped successfully.";

        /// <summary>
        /// Defines the CouldNotMapCategories.
        /// </summary>
        public const string CouldNotMapCategories = "At least one category should be mapped.";
        

        /// <summary>
        /// Defines the RolesMappedSuccessfully.
        /// </summary>
        public const string RolesMappedSuccessfully = "Role(s) mapped successfully.";


        /// <summary>
        /// Defines the CouldNotMapRoles.
        /// </summary>
        public const string CouldNotMapRoles = "At least one role should be mapped.";

        /// <summary>
        /// Defines the UserMappedSuccessfully.
        /// </summary>
        public const string UserMappedSuccessfully = "User(s) mapping updated successfully.";

        /// <summary>
        /// Defines the AtLeastOneUserShouldBeMapped.
        /// </summary>
        public const string AtLeastOneUserShouldBeMapped = "At least one user should be mapped.";

        /// <summary>
        /// Defines the SystemAreasMappedSuccessfully.
        /// </summary>
        public const string SystemAreasMappedSuccessfully = "System area(s) mapped successfully.";


        /// <summary>
        /// Defines the CouldNotMapSystemAreas.
        /// </summary>
        public const string CouldNotMapSystemAreas = "At least one system area should be mapped.";


        /// <summary>
        /// Shown when an action that needs a selected category is started with no category
        /// selected.
        /// </summary>
        public const string AtleastOneCategoryShouldBeSelected= "At least one category should be selected.";
        /// <summary>
        /// Success and empty-selection texts for unmapping, paired with the mapping texts above so
        /// both directions report the same way.
        /// </summary>
        public const string SystemAreasUnMappedSuccessfully = "System area(s) unmapped successfully.";
        public const string CouldNotUnMapSystemAreas = "At least one system area should be unmapped.";
        /// <summary>
        /// Has no question mark, unlike a typical prompt, so any caller that appends one controls
        /// the final punctuation.
        /// </summary>
        public const string UnmapSystemAreaConfirmation = "Are you sure you want to unmap selected system area(s)";
        /// <summary>
        /// Locking a part mapping needs a category or type chosen first; this text names both
        /// because either one is enough.
        /// </summary>
        public const string PartMappingLockAlert = "To lock the mapping on the selected part(s), select either category or type.";
    }


}
