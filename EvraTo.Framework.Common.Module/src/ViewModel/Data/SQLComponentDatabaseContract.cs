/*
 * Carries one row of component data as plain strings: ids such as PtrId, VesId, PgrId and PptId,
 * with codes and names beside them.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class SQLComponentDatabaseContract
    {
        public string PtrId { get; set; }
        public string VesId { get; set; }
        public string PtrCode { get; set; }
        public string PtrName { get; set; }
        public string PgrId { get; set; }
        public string PptId { get; set; }
        public string PptType { get; set; }
        public string PtrManufacturerId { get; set; }
        public string CmpName { get; set; }
    }
}
