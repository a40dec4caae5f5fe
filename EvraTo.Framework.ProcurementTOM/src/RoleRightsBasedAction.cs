using System;

namespace EvraTo.Framework.ProcurementTOM
{
    /// <summary>
    /// Defines the <see cref="RoleRightsBasedAction" />.
    /// </summary>
    public class RoleRightsBasedAction
    {

        #region TOM Category

        /// <summary>
        /// Defines the AddPTOMCategory.
        /// </summary>
        public const string AddPTOMCategory = "FB705E9D-0DEE-4AF3-A7D3-FCC0246B93F8";

        /// <summary>
        /// Defines the EditPTOMCategory.
        /// </summary>
        public const string EditPTOMCategory = "256BB0C0-ADC2-4253-9CEA-DE35F9CDD62F";

        /// <summary>
        /// Defines the UnmapSystemAreaToPTOMCategory.
        /// </summary>
        public const string UnmapSystemAreaToPTOMCategory = "62E5EAAE-B96B-44E5-8742-CD7404A75DA4";

        /// <summary>
        /// Defines the MapSystemAreaToPTOMCategory.
        /// </summary>
        public const string MapSystemAreaToPTOMCategory = "EC9683ED-660C-43DD-9CAD-E2AE019F8C74";

        /// <summary>
        /// Defines the MapRoleToPTOMCategory.
        /// </summary>
        public const string MapRoleToPTOMCategory = "347E21C4-6C31-48D4-A493-F81777959032";

        #endregion TOM Category

        #region TOM Role

        /// <summary>
        /// Defines the Add TOM Role.
        /// </summary>
        public const string AddPTOMRole = "C2E35904-693D-4AC4-948E-AA143D9D976F";

        /// <summary>
        /// Defines the Edit TOM Role.
        /// </summary>
        public const string EditPTOMRole = "F8337D3A-8CC3-4F2D-B65E-0855CFE4500B";

        /// <summary>
        /// Defines the Map Category To TOM Role.
        /// </summary>
        public const string MapPTOMCategoryToPTOMRole = "C4E5A4C6-F47C-4207-AA44-960A6C774771";

        /// <summary>
        /// Defines the Map User to TOM Role.
        /// </summary>
        public const string MapUserToPTOMRole = "958CCE25-98F4-4B23-9105-DE931B7F8069";
        #endregion TOM Role

        #region TOM Type
        /// <summary>
        /// Defines the Add TOM Type.
        /// </summary>
        public const string AddPTOMType = "91A2CC35-AA16-42F1-A7A4-AE598016AEC1";

        /// <summary>
        /// Defines the Edit TOM Type.
        /// </summary>
        public const string EditPTOMType = "8638172C-55F2-4971-88C5-C33F54C3815B";


        /// <summary>
        /// Defines the Map category and type to Parts.
        /// </summary>
        public const string MapCategoryAndTypeToPart = "9FFB3E0E-D401-4C0E-A4FD-6C639B8D3A07";

        /// <summary>
        /// Defines the System Area To TOM Type.
        /// </summary>
        public const string MapSystemAreaToPTOMType = "15582647-E3F0-4DA3-8D74-A73793B77895";

        /// <summary>
        /// Defines the UnMap System Area to TOM Type.
        /// </summary>
        public const string UnmapSystemAreaToPTOMType = "153FB34B-4081-4E87-98E3-5C1EBC84B7EA";
        #endregion TOM Type
    }
}
