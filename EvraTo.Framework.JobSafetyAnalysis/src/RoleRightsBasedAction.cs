/*
 * Holds GUID strings identifying five role-rights actions: editing crew lists, deleting, adding or
 * editing JSAs, viewing the library, and completing tasks.
 */
namespace EvraTo.Framework.JobSafetyAnalysis
{
    /// <summary>
    ///     Identifiers of the role rights based actions
    /// </summary>
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// Upper-case GUID text; compare case-insensitively or parse as Guid.
        /// </summary>
        public const string EditCrewList = "89AEDB72-D44F-4F5E-94AE-710E8C9D9892";

        public const string DeleteJSA = "A047DD86-B246-4E45-8CA1-6FDC12D18163";

        public const string AddEditJSA = "AB47C153-B5C7-48E9-81AC-FD621BD7C165";

        public const string ViewLibrary = "FE33E1F0-4109-43CB-9457-935135634822";

        public const string CompleteTask = "5137C592-709B-4E85-9F2B-E40A19134A6E";
    }
}
