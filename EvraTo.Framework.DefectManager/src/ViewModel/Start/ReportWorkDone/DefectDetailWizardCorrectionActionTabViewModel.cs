/*
 * Backs the Corrective Action tab of the defect work-done wizard and exposes one collection of
 * corrective action details. Nothing in this class fills that collection, so it stays null until
 * it is assigned through CorrectiveActions, and Cleanup releases it before the base cleanup runs.
 */
using System;

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectDetailWizardCorrectionActionTabViewModel : TabItemViewModel<DefectReportWorkOrderViewModel>
    {

        #region Public Properties

        /// <summary>
        /// The collection is replaced as a whole through the setter, which routes the change
        /// through Set.
        /// </summary>
        private MarineCorrectiveActionDetailCollection _correctiveActions;
        public MarineCorrectiveActionDetailCollection CorrectiveActions
        {
            get
            {
                return _correctiveActions;
            }
            set
            {
                Set(() => CorrectiveActions, ref _correctiveActions, value);
            }
        }
        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectDetailWizardCorrectionActionTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public DefectDetailWizardCorrectionActionTabViewModel(INavigationContext context)
            : base(context, "Corrective Action", isSticky: false)
        {

        }

        /// <summary>
        /// Design-time constructor on the design navigation context; passes isSticky true, unlike
        /// the runtime constructor, and creates no collection.
        /// </summary>
        public DefectDetailWizardCorrectionActionTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Corrective Action", isSticky: true)
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion Constructor

        #region Overrides

        /// <summary>
        /// This method perform all cleanup of VM object to avoid memory leak.
        /// </summary>
        public override void Cleanup()
        {
            // The collection is cleaned up before the field is cleared; the field is set directly,
            // so the property setter is not used.
            if (this._correctiveActions != null)
            {
                this._correctiveActions.Cleanup();
                this._correctiveActions = null;
            }

            base.Cleanup();
        }

        #endregion Overrides
    }
}
