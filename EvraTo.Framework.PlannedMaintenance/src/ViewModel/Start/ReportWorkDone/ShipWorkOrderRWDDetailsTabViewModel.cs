/*
 * Backs the "Details" tab of a report-work-done screen as a tab over a ReportWorkOrderViewModel
 * parameter. It exposes one change-notifying text property and a delegate field that callers may
 * assign, and Cleanup drops that delegate before the base teardown runs.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Model;
using EvraTo.Framework.Resource.Properties;
using System;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Resource.Localisation;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class ShipWorkOrderRWDDetailsTabViewModel : TabItemViewModel<ReportWorkOrderViewModel>
    {
        /// <summary>
        /// Callback that a caller may assign. No code in this class invokes it, and Cleanup sets it
        /// to null so the tab stops holding the caller's delegate.
        /// </summary>
        public Action RaiseCommandAction;


        private string _officeJobDescription;
        public string OfficeJobDescription
        {
            get
            {
                return _officeJobDescription;
            }
            set
            {
                Set(nameof(OfficeJobDescription), ref _officeJobDescription, value);
            }
        }

        /// <summary>
        /// Registers the tab under the title "Details" and marks it as needing initialisation and
        /// validation. No other setup is done here.
        /// </summary>
        public ShipWorkOrderRWDDetailsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Details", mustBeInitialised: true, isValidationRequired: true)
        {
        }

        public override void Cleanup()
        {
            // Cleared before base.Cleanup so the delegate, and anything it captures, is released
            // together with the tab.
            RaiseCommandAction = null;
          
            base.Cleanup();
        }
    }
}
