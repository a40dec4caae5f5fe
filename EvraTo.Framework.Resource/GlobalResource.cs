using System.Configuration;

namespace EvraTo.Framework.Resource
{
    /// <summary>
    /// Values shared by every module that the installation keeps in its settings.
    /// </summary>
    public static class GlobalResource
    {
        /// <summary>
        /// The key of a master data row (for example an attachment type), as set in the
        /// application settings under "MasterDataKey.{tableId}.{rowId}"; null when not set.
        /// </summary>
        public static string GetMasterDataKeyValue(int tableId, int rowId)
        {
            return ConfigurationManager.AppSettings[string.Format("MasterDataKey.{0}.{1}", tableId, rowId)];
        }
    }
}
