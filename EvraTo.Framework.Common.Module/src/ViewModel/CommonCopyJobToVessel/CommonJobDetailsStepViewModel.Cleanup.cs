/*
 * Releases the job details step of the copy-job-to-vessel wizard when it is torn down. It empties
 * and drops its lists, clears its selections and cached commands, and calls Cleanup on the job
 * description and source list view models it holds. It then removes its messenger subscriptions
 * and finally passes on to the base step's Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public partial class CommonJobDetailsStepViewModel : EvraTo.Framework.Common.Module.Patterns.Wizard.WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {
        public override void Cleanup()
        {
            // The list is cleared before it is dropped, so anything still bound to the same
            // instance sees it empty.
            if (CBMTestList != null)
            {
                CBMTestList.Clear();
                CBMTestList = null;
            }

            if (_selectedCbmTest != null)
            {
                _selectedCbmTest = null;
            }

            if (_selectedJobType != null)
            {
                _selectedJobType = null;
            }

            if (SelectedSchedule != null)
            {
                SelectedSchedule = null;
            }

            if (SelectedGuidelineTemplate != null)
            {
                SelectedGuidelineTemplate = null;
            }


            if (_copyDescriptionCommand != null)
            {
                _copyDescriptionCommand = null;
            }

            if (_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }

            // These two hold view models that have their own Cleanup, so they are cleaned up
            // rather than just released.
            if (_selectedJobDescription != null)
            {
                _selectedJobDescription.Cleanup();
                _selectedJobDescription = null;
            }

            if (_originalSourceList != null)
            {
                _originalSourceList.Cleanup();
                _originalSourceList = null;
            }

            _selectRecommendedPermitsCommand = null;

            // These removals use the step's ID or a named constant as the token, so only the
            // handlers registered under that recipient, token and handler are detached.
            Messenger.Default.Unregister<string>(this, ID, SetCategoryId);
            Messenger.Default.Unregister<GenericJobDescriptionResponseViewModel>(this, ID, SetCopiedStandardDescription);
            Messenger.Default.Unregister<string>(this, Constant.CopyDecriptionToken, SetJobType);
            // Unlike the others, this removal names the selected interval type object as the
            // recipient, so it detaches that object's registration under the component mapping
            // token.
            Messenger.Default.Unregister<Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup>(SelectedJobIntervalType, Constant.ComponentMappingTabToken);
            Messenger.Default.Unregister<bool>(this, "CheckIntervalTypes", CheckIntervalTypes);
            // Base cleanup runs last, after this step's own references are gone.
            base.Cleanup();
        }
    }
}
