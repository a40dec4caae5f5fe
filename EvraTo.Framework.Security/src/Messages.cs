/*
 * Holds the user-facing text for the security screens as string constants: success and failure
 * notices, validation messages and confirmation prompts. A few contain a {0} placeholder that the
 * caller fills by formatting, and several prompts have an embedded newline. Because these are
 * const fields, C# copies their values into every assembly that references them at compile time,
 * so a changed text only shows up where callers are rebuilt.
 */
namespace EvraTo.Framework.Security
{
    /// <summary>
    /// Static class with only const string members and no behaviour, so a message can be looked up
    /// without creating an instance and can be used wherever a compile-time constant is required.
    /// </summary>
    public static class Messages
    {
        public const string ModuleSavedSuccessfully = "Module saved successfully.";
        public const string ControlSavedSuccessfully = "Control saved successfully.";
        public const string FleetSavedSuccessfully = "Fleet saved successfully.";
        public const string UserPCNChangedSuccessfully = "PCN Number changed successfully.";
        public const string SelectValidOffice = "Please select valid office.";
        public const string SelectValidSite = "Please select valid site.";
        public const string OfficeIsMandatory = "Office is mandatory.";
        public const string UserPCNChangedFailed = "PCN changed failed.";
        public const string UserSiteChangedFailed = "Site changed failed.";
        public const string PCNNumberIsMandatory = "PCN Number is mandatory.";
        public const string SiteIsMandatory = "Site is mandatory.";
        /// <summary>
        /// The {0} placeholder is replaced by the caller through composite formatting, and the text
        /// keeps it in single quotes, so a value of "Main" reads 'Main'.
        /// </summary>
        public const string YouCanResetPasswordForSiteNameUserAlertMessage = "You can reset password only for '{0}' site user.";
        /// <summary>
        /// Takes one {0} argument, like the reset-password alert above, but without quotes around
        /// the inserted value.
        /// </summary>
        public const string YouCanMapRoleForSiteNameUserAlertMessage = "You can only map role for {0} user";
        public const string EditSiteInfoConfirmationMessage = "Are you sure you want to change user site?";
        public const string UserDeactivateConfirmMessage = "Are you sure you want to deactivate selected user?";
        /// <summary>
        /// The text sends the user to the Sign Off function instead, so it belongs where
        /// deactivation is refused for a user tied to a crew member.
        /// </summary>
        public const string InvalidUserDeactivateMessage = "Cannot deactivate the user which is mapped to a crew member, please use the Sign Off functionality.";
        public const string ResetPasswordConfirmationMessage = "Are you sure you want to reset user password?";
        public const string UserSiteDetailChangedSuccessfully = "Site detail changed successfully.";
        public const string UserDetailSavedSuccessfully = "User saved successfully.";
        public const string UserDetailSavedFailed = "User saved failed.";
        public const string UserActivatedSuccess = "User activated successfully.";
        public const string UserDeactivatedSuccess = "User deactivated successfully.";
        public const string PasswordUpdatedSuccessfully = "Password updated successfully.";
        public const string PasswordUpdationFailed = "Password updation failed.";
        public const string FleetSavedFailed = "Fleet saved failed.";
        public const string RoleSavedSuccessfully = "Role saved successfully.";
        public const string RoleMappedSuccessfully = "Role mapped successfully.";
        public const string PasswordIsMandatory = "Password is mandatory.";
        /// <summary>
        /// The number 8 is literal text, and no check in this file is linked to it, so any
        /// password-length rule that shows this message must be changed along with it.
        /// </summary>
        public const string PasswordLengthShouldBeGreaterThanEightCharacter = "Password should be greater than 8 character.";
        public const string CouldNotMapRoles = "Could not map roles.";
        public const string CouldNotMapUser = "Could not map User.";
        public const string ModuleMappedSuccessfully = "Module role permission saved successfully.";
        public const string ControlMappedSuccessfully = "Control role permission saved successfully.";
        public const string VesselMappedSuccessfully = "Vessel mapped successfully.";
        public const string UserMappedSuccessfully = "User mapped successfully.";
        public const string PrimaryRoleValidation = "At least one primary role is required";
        public const string VesselAdminRoleRightMessage = "Vessel Admin role cannot be assigned to any user other than vessel admin, please remove the vessel admin role to save.";
        public const string VesselAdminRolePasswordNotResetableMessage = "Password for Vessel Admin can not be changed or reset.";
        public const string AddVesselAdminRoleRightMessage = "Vessel Admin role cannot be assigned to any user other than vessel admin.";
        /// <summary>
        /// The \n splits the prompt over two lines, with the warning about mapped vessels on the
        /// second, and the client and department prompts below follow the same pattern.
        /// </summary>
        public const string AreYouSureYouWantToChangeOffice = "Are you sure you want to change office? \nAll Mapped vessels will be removed";
        public const string AreYouSureYouWantToRemoveAllRoles = "Are you sure you want to remove all roles? \nUser will not be able to access the application";
        public const string AreYouSureYouWantToChangeClient = "Are you sure you want to change client? \nAll Mapped vessels will be removed";
        public const string AreYouSureYouWantToChangeDepartment = "Are you sure you want to change department? \nAll Mapped vessels will be removed";
        public const string HomepageModuleCannotBeRemoved = "Homepage module cannot be removed.";
        public const string RolesMappedToHomepageModuleCannotBeRemoved = "Roles mapped to homepage module cannot be removed.";
        public const string FleetNameExistMessage = "Fleet Name Already Exist";
        public const string MapVesselMessage = "Map atleast on vessel";

        public const string YouCannotMapCategory = "You cannot map catgory.";
        public const string CategoryMappedSuccessfully = "Category mapped successfully.";
        public const string UnableToMapCategory = "Unable to map category";

        /// <summary>
        /// Formatted with one {0} argument, which is placed before the closing question mark.
        /// </summary>
        public const string ResetTempPinMessage = "Are you sure you want to reset temporary PIN for {0}?";
        public const string TempPinGenerationSuccessful = "Temporary PIN is generated successfully.";
        public const string TempPinGenerationFailed = "Failed to generate temporary PIN.";
    }

    
}
