/*
 * Holds fixed GUID strings, one for each insurance operation that is granted by role rights.
 * Because they are const, their values are compiled into any code that uses them.
 */
namespace EvraTo.Framework.Insurance
{
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// Claims, actions and attachments each have an add, edit and delete identifier.
        /// </summary>
        public const string AddClaim = "48524129-EC98-4315-A554-78FEF763B686";
        public const string EditClaim = "2D066D78-04E5-4F88-858F-4F3154D6E5D2";
        public const string DeleteClaim = "1F851B46-09C7-44F9-AEDE-FF89F4A04A7A";
        public const string AddActions = "5C3087EE-A691-49DF-9FC4-B83F916C0A24";
        public const string EditActions = "F849CD9E-E465-4F16-A1C3-9C47A91B3CAF";
        public const string DeleteActions = "1EC531F7-C2B0-4194-ACC3-B310AD76E215";
        public const string AddAttachments = "0FBC5163-FAE5-45AE-AECD-3BBE4B1704E3";
        public const string EditAttachments = "9C02ABD7-F2D3-44CE-82ED-5A85CC4C8E37";
        public const string DeleteAttachments = "01EB2593-5CCA-477B-B23D-7C109927EBCE";
        /// <summary>
        /// The last two identifiers stand alone and are not part of an add/edit/delete set.
        /// </summary>
        public const string ProcessInsuranceMaintainer = "E93FC9EE-6BE6-487D-87C4-EE712EEE2FDE";
        public const string EditDefectGuaranteeClaim = "02D1AE79-46BC-4417-B4B9-BD2135B1AE45";
    }
}
