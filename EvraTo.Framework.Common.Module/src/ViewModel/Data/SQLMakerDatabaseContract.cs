/*
 * Carries one maker record with its name, country, id, contact details and active flag, plus
 * counts of mapped suppliers, designers and models and a usage count.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class SQLMakerDatabaseContract
    {
        public string MakerName { get; set; }

        public string CountryName { get; set; }
        public string CntId { get; set; }

        public string MakerId { get; set; }

        /// <summary>
        /// These counts are plain ints, so a missing value reads as 0.
        /// </summary>
        public int MappedSupplierCount { get; set; }

        public int MappedDesignerCount { get; set; }

        public int MappedModelCount { get; set; }

        public int UsageCount { get; set; }

        public bool IsActive { get; set; }

        public string Email { get; set; }

        public string Mobile { get; set; }

        public string Telephone { get; set; }
    }
}
