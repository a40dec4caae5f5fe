/*
 * Tab view model titled "PROGRESS" that holds an incident preview; Refresh ignores its argument
 * and passes the current Incident to the base refresh, and Cleanup cleans up the preview before
 * the base does.
 */
using System;

using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using Incident = EvraTo.Contracts.DtoClasses.Incident;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Summary
{
    [Obsolete]
    public class ProgressViewModel : TabItemViewModel
    {
        #region Iv 
        private IncidentPreviewViewModel _incident;
        #endregion

        #region Pv 

        public IncidentPreviewViewModel Incident 
        {
            get => this._incident;
            set => Set(() => Incident, ref this._incident, value);
        }

        #endregion

        #region Ctor
        public ProgressViewModel(INavigationContext navigationContext) :
            base(navigationContext, "PROGRESS", true)
        {

        }
        #endregion

        #region Override 
        public ProgressViewModel()
        {

        }

        public override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// The parameter is discarded; whatever Incident holds at call time is what the base
        /// refresh receives.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            base.Refresh(Incident);
        }
        public override void Cleanup()
        {
            this.CleanupIncident();
            base.Cleanup();
        }
        #endregion

        #region Method
        /// <summary>
        /// Cleans up the preview, then clears the property through its setter so the change is
        /// raised.
        /// </summary>
        private void CleanupIncident() 
        {
            this.Incident?.Cleanup();
            this.Incident = null;
        }
        #endregion
    }
}
