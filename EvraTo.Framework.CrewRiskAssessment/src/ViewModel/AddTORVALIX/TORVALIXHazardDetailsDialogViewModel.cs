/*
 * Shows one hazard in a details dialog. Refresh wraps the given hazard's underlying entity in a
 * new detail view model bound to this dialog's navigation context. Reset drops the selection, and
 * Cleanup releases the selected view model before the base cleanup. The parameterless constructor
 * uses a design context and fills sample data only in design mode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Resources;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    /// <summary>
    /// A dialog showing the details of an TORVALIX hazard.
    /// </summary>
    public class TORVALIXHazardDetailsDialogViewModel : BaseDetailsViewModel<TorvalixHazardDetailViewModel>
    {
        #region Private Variables

        private TorvalixHazardDetailViewModel _selectedHazard;

        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// Get or Set Selected Hazard.
        /// </summary>
        public TorvalixHazardDetailViewModel SelectedHazard { get => _selectedHazard; set => Set(() => SelectedHazard, ref _selectedHazard, value); }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Constructor for TORVALIX Hazard Details Dialog View Model
        /// </summary>
        public TORVALIXHazardDetailsDialogViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            // The caller decides whether the dialog starts visible.
            IsVisible = isVisible;
        }

        /// <summary>
        /// Constructor for Design Mode
        /// </summary>
        public TORVALIXHazardDetailsDialogViewModel() : base(NavigationContext.DesignContext())
        {
            // Sample data fills the designer preview only; at run time the selection stays null
            // until Refresh supplies a hazard.
            if (IsInDesignMode)
            {
                GetDummyData();
            }
        }

        #endregion Constructors

        #region Overridden Methods

        /// <summary>
        /// Reset view model.
        /// </summary>
        protected override void Reset()
        {
            // Unlike Cleanup, Reset clears the selection without calling its Cleanup.
            if (SelectedHazard != null)
            {
                SelectedHazard = null;
            }
        }

        /// <summary>
        /// Refresh the selected hazard in the dialog.
        /// </summary>
        /// <param name="entity">hazard detail</param>
        /// <param name="token">Cancellation Token</param>
        /// <returns></returns>
        protected override Task Refresh(TorvalixHazardDetailViewModel entity, CancellationToken token)
        {
            // The dialog builds its own instance from the entity's Entity instead of holding the
            // passed view model; entity must not be null.
            SelectedHazard = new TorvalixHazardDetailViewModel(entity.Entity, NavigationContext);
            // The task is already completed, since nothing is awaited and the token is not used.
            return Task.FromResult(SelectedHazard);
        }

        /// <summary>
        /// Fixed sample values, with ReportedDate taken from the current time on each call.
        /// </summary>
        public void GetDummyData()
        {
            SelectedHazard = new TorvalixHazardDetailViewModel
            {
                Description = "Crew unfamiliar with company procedures",
                RiskFactorDescription = "5. Significant Risk",
                ReportedDate = DateTime.Now,
                Consequences = "Life threatening injuries from single exposure.",
                ControlMeasures = "a) Maintenance procedures - SSTRB / SEP 9 / Makers manual / MSC Circ 1206 Rev1 \n b) Use of Fall Preventer devices - SEP 9 If no FPDs in use, boat to be lowered / raised without personnel. \n c) Inspection by Competent person - SEP 9 & Flag requirements"
            };
        }

        public override void Cleanup()
        {
            if (SelectedHazard != null)
            {
                // The selected hazard releases its own resources before the reference is cleared
                // and the base cleanup runs.
                SelectedHazard.Cleanup();
                SelectedHazard = null;
            }

            base.Cleanup();
        }

        #endregion Overridden Methods
    }
}
