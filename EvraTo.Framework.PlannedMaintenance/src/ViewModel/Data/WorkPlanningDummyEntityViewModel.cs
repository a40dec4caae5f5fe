/*
 * Holds a vessel id and a task date as bindable properties, each set through the base Set helper,
 * which raises change notification. The class has no other logic and can be built with or without
 * a navigation context.
 */
using System;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Module.Constants.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkPlanningDummyEntityViewModel : BaseViewModel
    {
        #region Local Variables

        string _vesId;
        /// <summary>
        /// Holds default(DateTime), that is DateTime.MinValue, until TaskDate is assigned.
        /// </summary>
        DateTime _taskDate;

        #endregion
        #region Constructors
        /// <summary>
        /// This constructor passes no navigation context to the base class, unlike the overload
        /// below.
        /// </summary>
        public WorkPlanningDummyEntityViewModel() : base() { }
        public WorkPlanningDummyEntityViewModel(INavigationContext navigationContext) : base(navigationContext) { }
        #endregion

        #region Properties

        public string VesId
        {
            get { return _vesId; }
            set
            {
                Set(() => VesId, ref _vesId, value);
            }
        }
        public DateTime TaskDate
        {
            get { return _taskDate; }
            set
            {
                Set(() => TaskDate, ref _taskDate, value);
            }
        }
        #endregion
    }
}
