/*
 * Keeps a vessel identifier and a task date as settable properties, each setter handing its new
 * value to the base class Set together with a property expression and the backing field.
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

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Vessel identifier and task date used as the entity behind a work-planning list row.
    /// </summary>
    public class WorkPlanningListItemEntity : BaseViewModel
    {
        #region Local Variables

        string _vesId;
        /// <summary>
        /// TaskDate defaults to DateTime.MinValue until it is set.
        /// </summary>
        DateTime _taskDate;

        #endregion
        #region Constructors
        /// <summary>
        /// The parameterless constructor calls the base constructor without a navigation context,
        /// while the overload below passes the given context on to the base class.
        /// </summary>
        public WorkPlanningListItemEntity() : base() { }
        public WorkPlanningListItemEntity(INavigationContext context) : base(context) { }

        #endregion

        #region Properties

        public string VesId
        {
            get { return _vesId; }
            set
            {
                // The lambda names the property itself, so renaming VesId also changes the name
                // passed to Set.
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
