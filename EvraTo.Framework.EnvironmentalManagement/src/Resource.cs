/*
 * Holds fixed English captions and messages as static get-only properties that return string
 * literals, so the text cannot change at run time.
 */
namespace EvraTo.Framework.EnvironmentalManagement
{
    /// <summary>
    /// Captions and messages of the ballasting of dedicated clean ballast tank screens.
    /// </summary>
    public static class Resource
    {
        public static string AddBallastingOfDedicatedCleanBallastTank => "Add Ballasting Of Dedicated Clean Ballast Tank";

        /// <summary>
        /// The dialog caption is the Add caption without its leading verb.
        /// </summary>
        public static string AddBallastingOfDedicatedCleanBallastTankDialog => "Ballasting Of Dedicated Clean Ballast Tank";

        /// <summary>
        /// Validation text for when no tank has a quantity entered.
        /// </summary>
        public static string AtleastOneTankQtyReq => "Please enter the quantity of at least one tank.";

        public static string BallastingOfDedicatedCleanBallastTankSavingFailed => "Saving the ballasting of dedicated clean ballast tank failed.";

        public static string EditBallastingOfDedicatedCleanBallastTank => "Edit Ballasting Of Dedicated Clean Ballast Tank";

        public static string ItemCodeCannotBeBlank => "Item code cannot be blank.";

        public static string ViewBallastingOfDedicatedCleanBallastTank => "View Ballasting Of Dedicated Clean Ballast Tank";
    }
}
