/*
 * Builds numbered alert messages for a navigation view from an inspection validation result, and
 * offers commands that switch the inspection tab and close the view. On each Refresh, the
 * parameter's SharedObject is read as a ValidateInspectionReportResponseViewModel. Each failed
 * check raises a running counter and writes its message with that number, so the numbers run on
 * without gaps across failed checks only. The three add commands send a boolean on the
 * "SetSelectedTabToken" messenger channel and then call Close.
 */
using DevExpress.Mvvm;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels
{
    public class WorkflowAlertNavigationViewModel :BaseNavigationViewModel
    {
        string _executiveSummaryPendingMessage;
        public string ExecutiveSummaryPendingMessage
        {
            get { return _executiveSummaryPendingMessage; }
            // Set stores the value and raises a change notification, so bound views pick up the
            // new alert text.
            set { this.Set(() => ExecutiveSummaryPendingMessage, ref _executiveSummaryPendingMessage, value); }
        }
        string _findingPendingMessage;
        public string FindingPendingMessage
        {
            get { return _findingPendingMessage; }
            set { this.Set(() => FindingPendingMessage, ref _findingPendingMessage, value); }
        }
        string _mandatorySectionsPendingMessage;
        public string MandatorySectionsPendingMessage
        {
            get { return _mandatorySectionsPendingMessage; }
            set { this.Set(() => MandatorySectionsPendingMessage, ref _mandatorySectionsPendingMessage, value); }
        }
        RelayCommand _addRatingCommand;
        public RelayCommand AddRatingCommand
        {
            // The command is created on first access and cached, so every later binding gets the
            // same instance.
            get { return _addRatingCommand ?? (_addRatingCommand = new RelayCommand(AddRating)); }
        }
        RelayCommand _addFindingCommand;
        public RelayCommand AddFindingCommand
        {
            get { return _addFindingCommand ?? (_addFindingCommand = new RelayCommand(AddFinding)); }
        }
        RelayCommand _addSummaryCommand;
        public RelayCommand AddSummaryCommand
        {
            get { return _addSummaryCommand ?? (_addSummaryCommand = new RelayCommand(AddSummary)); }
        }
        string _mandatoryPhotographPendingMessage;
        public string MandatoryPhotographPendingMessage
        {
            get { return _mandatoryPhotographPendingMessage; }
            set { this.Set(() => MandatoryPhotographPendingMessage, ref _mandatoryPhotographPendingMessage, value); }
        }
        string _mandatoryQuestionPendingMessage;
        public string MandatoryQuestionPendingMessage
        {
            get { return _mandatoryQuestionPendingMessage; }
            set { this.Set(() => MandatoryQuestionPendingMessage, ref _mandatoryQuestionPendingMessage, value); }
        }
        public WorkflowAlertNavigationViewModel()
            : base("Alert", "Alert", (BaseIconViewModel)null)
        {
            // Sample texts are shown only in the designer; the photograph and question messages
            // get none there.
            if (IsInDesignMode)
            {
                MandatorySectionsPendingMessage = "1. Some Mandatory sections are pending for ratings. ";
                ExecutiveSummaryPendingMessage = "2. Some Mandatory sections are pending for ratings. ";
                FindingPendingMessage = "3. Some Mandatory sections are pending for ratings. ";
            }
        }

        protected override void Refresh(object parameter)
        {
            // The messages are set before the base refresh runs, so they are already in place when
            // it proceeds.
            SetAlertMessages(parameter);
            base.Refresh(parameter);
        }
        private void SetAlertMessages(object parameter)
        {
            // Any other parameter type, or null, leaves all messages as they were.
            if (parameter != null && parameter is InspectionNavigationParameter)
            {
                // The cast with as gives null when SharedObject is some other type, and then
                // nothing is updated.
                var workFlowPermission = ((InspectionNavigationParameter)parameter).SharedObject as ValidateInspectionReportResponseViewModel;

                if (workFlowPermission != null)
                {
                    // The counter numbers only the checks that fail, e.g. rating fine, summary
                    // missing and visible, finding missing gives "1." for the summary and "2." for
                    // findings. Messages for checks that pass are not reassigned and keep any
                    // earlier text.
                    int count = 0;
                    if (workFlowPermission.IsRatingMissing)
                    {
                        count++;
                        MandatorySectionsPendingMessage = count.ToString() + ". Mandatory ratings (shown with red dot) must be completed. ";
                    }

                    // A missing summary counts only while the executive summary is visible.
                    if (workFlowPermission.IsSummaryMissing && workFlowPermission.IsExecutiveSummaryVisible)
                    {
                        count++;
                        // The minimum length in the text is read from the global settings at
                        // refresh time.
                        ExecutiveSummaryPendingMessage = count.ToString() + ". Executive summary should have min " + VMService.ModuleService.GlobalSettings.VIRExecutiveSummaryMinLength.ToString() + " characters. ";
                    }

                    if (workFlowPermission.IsPhotographMissing)
                    {
                        count++;
                        MandatoryPhotographPendingMessage = count.ToString() + ". Photographs are mandatory for low rating. ";
                    }

                    if (workFlowPermission.IsFindingMissing)
                    {
                        count++;
                        FindingPendingMessage = count.ToString() + ". Findings are mandatory for low rating. ";
                    }

                    // This flag is positive, so the alert fires when it is false.
                    if (!workFlowPermission.AllRequiredQuestionsAnswered)
                    {
                        count++;
                        MandatoryQuestionPendingMessage = count.ToString() + ". All Mandatory questions must be answered. ";
                    }
                }
            }
        }
        private void AddSummary()
        {
            // The summary command sends false, while the finding and rating commands send true;
            // subscribers on this token choose the tab from that value.
            Messenger.Default.Send(false, "SetSelectedTabToken");
            Close();
        }
        private void AddFinding()
        {
            Messenger.Default.Send(true, "SetSelectedTabToken");
            Close();
        }
        private void AddRating()
        {
            Messenger.Default.Send(true, "SetSelectedTabToken");
            Close();
        }
        /// <summary>
        /// Adds nothing beyond the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

    }
}
