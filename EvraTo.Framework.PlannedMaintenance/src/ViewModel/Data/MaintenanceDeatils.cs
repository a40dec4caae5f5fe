/*
 * Defines a plain row type for maintenance job listings and three typed observable collections:
 * two hold those rows and one holds SparePartDetailsEntity. Each collection has a parameterless
 * constructor that passes the context returned by DesignContext(). Each also has a constructor
 * that takes the caller's context.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// A plain class with auto-properties and no view model base, so property edits on a row do not
    /// go through any Set call.
    /// </summary>
    public class MaintenanceDeatils 
    {
        public DateTime? ReportedDate { get; set; }
        public DateTime? OD { get; set; }
        public DateTime? DueDate { get; set; }
        public string ComponentName { get; set; }
        public string JobName { get; set; }
        public string Status { get; set; }
        public string Interval { get; set; }
        public string RESP { get; set; }
        /// <summary>
        /// LeftHours is a non-nullable int, so a row with no value reads 0 rather than empty.
        /// </summary>
        public int LeftHours { get; set; }
        public DateTime? RequestedDueDate { get; set; }
        public DateTime? NewDueDate { get; set; }
        public string Reason { get; set; }
        public string Details { get; set; }
        public string OrderNo { get; set; }
        public string Department { get; set; }
        public string JobDescription { get; set; }
    }

    public class MaintenanceDetailsCollections : SpecialisedObservableCollection<MaintenanceDeatils>
    {
        public MaintenanceDetailsCollections():base(Common.Services.Default.NavigationContext.DesignContext())
        {
            
        }

        public MaintenanceDetailsCollections(INavigationContext context) : base(context)
        {

        }
    }

    public class MaintenanceJobDetailsCollection : SpecialisedObservableCollection<MaintenanceDeatils>
    {
        public MaintenanceJobDetailsCollection() : base(Common.Services.Default.NavigationContext.DesignContext())
        {

        }

        public MaintenanceJobDetailsCollection(INavigationContext context) : base(context)
        {

        }
    }

    public class SparesDetailsCollection: SpecialisedObservableCollection<SparePartDetailsEntity>
    {
        public SparesDetailsCollection() : base(Common.Services.Default.NavigationContext.DesignContext())
        {

        }

        public SparesDetailsCollection(INavigationContext context) : base(context)
        {

        }
    }
}
