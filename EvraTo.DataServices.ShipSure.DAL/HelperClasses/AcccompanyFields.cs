using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.HelperClasses
{
    /// <summary>
    /// The fields of the accounting company entity that code names; each call gives a new field
    /// whose Name is the key the field is known by, as in a menu item's other identifiers.
    /// </summary>
    public static class AcccompanyFields
    {
        /// <summary>
        /// The accounting company status.
        /// </summary>
        public static EntityField2 AscId
        {
            get { return new EntityField2("AscId", typeof(string), "AcccompanyEntity"); }
        }
    }
}
