/*
 * Shows a job description passed in through navigation in a read-only dialog and titles it from
 * the caller's label. Refresh copies the description and label from a PMSNavigationParameter,
 * falling back to a default label when the title is blank, then sets Title and Description to View
 * followed by the label.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class AwaitingApprovalJobDescriptionDialogViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        private string _jobDescription;

        public string JobDescription
        {
            get { return _jobDescription; }
            set { Set(() => JobDescription, ref _jobDescription, value); }
        }

        private string _commentLabel;

        public string CommentLabel
        {
            get { return _commentLabel; }
            set { Set(() => CommentLabel, ref _commentLabel, value); }
        }

        public AwaitingApprovalJobDescriptionDialogViewModel() : base("View Job Description", "View Job Description", null)
        {
           
        }

        protected override void Refresh(object parameter)
        {
            ExtractParameter(parameter);
        }

        private void ExtractParameter(object parameter)
        {
            if (parameter != null && parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter navigationParameter = (PMSNavigationParameter)parameter;

                JobDescription = navigationParameter.JobDescription;

                // A title of Comments, for example, gives the label Comments and then the dialog
                // title View Comments.
                CommentLabel = !string.IsNullOrWhiteSpace(navigationParameter.Title) ? navigationParameter.Title : "View Job Description";
            }
            // SetTitle runs even when the parameter is not a PMSNavigationParameter; on a first
            // refresh the label is then still null, and the constructor's title stays.
            SetTitle();
        }

        private void SetTitle()
        {
            if (!string.IsNullOrWhiteSpace(CommentLabel))
            {
                Title = "View " + CommentLabel;
                Description = "View " + CommentLabel;
            }
        }
    }
}
