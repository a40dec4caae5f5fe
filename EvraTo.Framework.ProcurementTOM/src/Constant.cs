/*
 * Maps true, false and null to the labels "Active", "Inactive" and "All" through static fields,
 * which stay reassignable because they are not const.
 */
namespace EvraTo.Framework.ProcurementTOM
{
    /// <summary>
    /// Defines the <see cref="Constant" />.
    /// </summary>
    public class Constant
    {
        #region Public Field

        public static string TrueValue = "Active";
        public static string FalseValue = "Inactive";
        public static string NullValue = "All";

        #endregion
    }
}
