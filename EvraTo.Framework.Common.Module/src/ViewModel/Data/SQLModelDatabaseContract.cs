/*
 * Carries one model record with its name, id, active flag and last update; UpdatedOn is nullable.
 */
using System;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class SQLModelDatabaseContract
    {
        public string ModelName { get; set; }

        public bool IsActive { get; set; }

        public string ModelId { get; set; }

        public string UpdatedBy { get; set; }
        public DateTime? UpdatedOn { get; set; }

    }
}
