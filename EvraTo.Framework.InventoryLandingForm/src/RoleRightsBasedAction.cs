/*
 * Holds string identifiers for role rights that gate actions in this module.
 */
namespace EvraTo.Framework.InventoryLandingForm
{
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// Compared as an opaque text constant.
        /// </summary>
        public const string EditReturnOfGoodsLanding = "D54B4C63-D54D-454A-8DF0-88EB0C9F3D7D";
    }
}
