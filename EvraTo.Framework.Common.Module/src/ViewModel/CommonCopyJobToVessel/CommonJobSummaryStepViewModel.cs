/*
 * Defines the summary step of the copy-job-to-vessel wizard, registered as step index 3 over the
 * shared copy data. It adds no behaviour of its own and relies on the base wizard step for
 * navigation.
 */
using GalaSoft.MvvmLight.Command;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public class CommonJobSummaryStepViewModel : EvraTo.Framework.Common.Module.Patterns.Wizard.WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {
        #region Constructor
        /// <summary>
        /// The last step of the copy, over the shared copy data.
        /// </summary>
        public CommonJobSummaryStepViewModel(INavigationContext context, System.Action commandChangesAction, CommonJobCopyToVesselViewModel sharedObject)
            : base(context, "Summary", commandChangesAction, sharedObject, 3)
        {
        }

        /// <summary>
        /// Designer constructor that passes no command-changes action or shared data and, unlike
        /// the runtime constructor, no step index.
        /// </summary>
        public CommonJobSummaryStepViewModel() : base(NavigationContext.DesignContext(), "Summary", null, null)
        {
            if (IsInDesignMode)
            {
                //// Code runs in Blend --> create design time data.
            }
        }
        #endregion

    }
}
