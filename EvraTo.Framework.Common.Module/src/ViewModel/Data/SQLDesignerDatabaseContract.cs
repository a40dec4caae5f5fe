/*
 * Carries one designer record with its name, id, active flag and update details; UpdatedOn is
 * nullable, so it may be absent.
 */
using System;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class SQLDesignerDatabaseContract
    {
        public string DesignerName { get; set; }

        public string DesignerId { get; set; }
        public bool IsActive { get; set; }

        public string UpdatedBy { get; set; }
        public string UpdatedById { get; set; }
        public DateTime? UpdatedOn { get; set; }

    }
}
