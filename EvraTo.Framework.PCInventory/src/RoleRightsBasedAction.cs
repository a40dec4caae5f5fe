/*
 * Gives each permission-checked action in the module (add, edit, delete, import, scan and vessel
 * document) a fixed GUID string that identifies it as a right.
 */
namespace EvraTo.Framework.PCInventory
{
    public class RoleRightsBasedAction
    {
        public const string AddPcInventory = "15B65968-243E-4F21-B20F-8AF77285C112";

        public const string EditPcInventory = "D8C30635-B52C-4A1D-958D-F622678ADFFF";

        public const string DeletePcInventory = "577FEE3F-BBA2-4E67-BD65-E7B65BC50A28";

        public const string ImportPcInventory = "405FC0D8-67FF-46D8-8E1E-6CF60AFCCB48";

        public const string ScanPcInventory = "A6685DF8-CCC9-43F9-A982-E012E1E94A3F";
        
        public const string VesselDocument = "D30139FF-4C1D-4A06-BBF8-29F113C08B15";
    }
}
