/*
 * Adds an IsLoaded flag to the same partial view model.
 */
#region using directives
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Crew;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents an adapter for CrewTimesheetTrackerDetails
    /// </summary>
    public partial class CrewTimesheetTrackerDetailsViewModel
    {
        #region Private Properties
        #endregion
        /// <summary>
        /// An auto-property that raises no change notification, so bindings do not see updates. The
        /// private _isLoaded field declared in the other part is separate storage that this
        /// property never touches.
        /// </summary>
        public bool IsLoaded { get; set; }
    }
}
