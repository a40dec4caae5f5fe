/*
 * Builds the job description tab from a work order history detail. It derives four values: whether
 * the work order is planned, an office description made of the guideline text followed by the job
 * description, the vessel job description, and a collection of supporting notes. Description text
 * goes through SharedFunctions.GetJobDescriptionInHtmlFormat only when it is not blank and does
 * not already start with "<!DOCTYPE html". Text that is blank or already a full HTML document is
 * used as it is. In the designer, one sample note is shown. Cleanup releases the notes collection
 * before the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class JobDescriptionTabViewModel : TabItemViewModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets supporting notes
        /// </summary>
        private SpecialisedObservableCollection<ScheduleTaskSupportingNotesViewModel> _supportingNotes;
        /// <summary>
        /// Null when the work order has no supporting notes; it is never set to an empty
        /// collection.
        /// </summary>
        public SpecialisedObservableCollection<ScheduleTaskSupportingNotesViewModel> SupportingNotes
        {
            get { return _supportingNotes; }
            set
            {
                Set(() => SupportingNotes, ref _supportingNotes, value);
            }
        }

        /// <summary>
        /// HTML fragment: the guideline text, a "&lt;br/&gt;" break, then the job description,
        /// converted or raw.
        /// </summary>
        private string _officeJobDescription;
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set
            {
                Set(() => OfficeJobDescription, ref _officeJobDescription, value);
            }
        }

        private string _vesselJobDescription;
        public string VesselJobDescription
        {
            get { return _vesselJobDescription; }
            set
            {
                Set(() => VesselJobDescription, ref _vesselJobDescription, value);
            }
        }

        private bool _isPlannedWorkOrder;
        /// <summary>
        /// True only when the work order carries a non-blank PstId.
        /// </summary>
        public bool IsPlannedWorkOrder
        {
            get { return _isPlannedWorkOrder; }
            set
            {
                Set(() => IsPlannedWorkOrder, ref _isPlannedWorkOrder, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="JobDescriptionTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="changeTabOnDirty">if set to <c>true</c> [change tab on dirty].</param>
        /// <param name="workOrderHistoryDetails">The work order history details.</param>
        public JobDescriptionTabViewModel(INavigationContext context, bool changeTabOnDirty, WorkOrderHistoryDetail workOrderHistoryDetails)
            : base(context, "JOB DESCRIPTION", changeTabOnDirty)
        {
            // If either the history detail or its WorkOrderDetail is null, every property keeps
            // its default: null strings, false and no notes collection.
            if (workOrderHistoryDetails != null && workOrderHistoryDetails.WorkOrderDetail != null)
            {
                // A PstId of null, "" or "   " all give false.
                IsPlannedWorkOrder = !string.IsNullOrWhiteSpace(workOrderHistoryDetails.WorkOrderDetail.PstId);

                // A null guideline text concatenates as an empty string, so the description then
                // begins directly with "<br/>".
                OfficeJobDescription = workOrderHistoryDetails.WorkOrderDetail.JobGuidelineText + "<br/>";
                // StartsWith here is case-sensitive. For example "<!DOCTYPE html>..." is appended
                // untouched, while "Check fan belts" or a lowercase "<!doctype html>" is passed
                // through the HTML formatter.
                if (!string.IsNullOrWhiteSpace(workOrderHistoryDetails.WorkOrderDetail.JobDescription) && !workOrderHistoryDetails.WorkOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OfficeJobDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(workOrderHistoryDetails.WorkOrderDetail.JobDescription);
                }
                else
                {
                    // Reached for null, blank or full-document text; null appends nothing, and
                    // whitespace or HTML is appended exactly as stored.
                    OfficeJobDescription += workOrderHistoryDetails.WorkOrderDetail.JobDescription;
                }
                // The raw vessel text is assigned first and replaced by its formatted version only
                // when the same two conditions hold, so blank or full-document text stays as
                // stored.
                VesselJobDescription = workOrderHistoryDetails.WorkOrderDetail.VesselJobDescription;
                if (!string.IsNullOrWhiteSpace(workOrderHistoryDetails.WorkOrderDetail.VesselJobDescription) && !workOrderHistoryDetails.WorkOrderDetail.VesselJobDescription.StartsWith("<!DOCTYPE html"))
                {
                    VesselJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(VesselJobDescription);
                }

                // Notes are wrapped only when at least one exists, each in a view model that
                // shares this tab's navigation context.
                if (workOrderHistoryDetails.WorkOrderDetail.SupportingNotes != null && workOrderHistoryDetails.WorkOrderDetail.SupportingNotes.Any())
                {
                    this.SupportingNotes = new SpecialisedObservableCollection<ScheduleTaskSupportingNotesViewModel>(this.NavigationContext,
                          workOrderHistoryDetails.WorkOrderDetail.SupportingNotes.Select(x => new ScheduleTaskSupportingNotesViewModel(x, this.NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobDescriptionTabViewModel"/> class.
        /// </summary>
        public JobDescriptionTabViewModel()
            : base(NavigationContext.DesignContext(), "JOB DESCRIPTION", false)
        {
            // set content for designer for quick prototyping
            if (IsInDesignMode)
            {
                // Design-time sample: one note with text, author and the current time.
                this.SupportingNotes = new SpecialisedObservableCollection<ScheduleTaskSupportingNotesViewModel>(NavigationContext.DesignContext(),
                    new List<ScheduleTaskSupportingNotesViewModel>
                {
                    new ScheduleTaskSupportingNotesViewModel(new ScheduleTaskSupportingNotes{NoteText="Analysis.", CreatedBy="Alex Sample", CreatedDate=System.DateTime.Now }, NavigationContext.DesignContext())
                });
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// <see cref="TabItemViewModel.Cleanup"/>.
        /// </summary>
        public override void Cleanup()
        {
            // The items are cleaned up first, then the collection is emptied and cleaned up, and
            // finally the property is cleared through its setter.
            if (this.SupportingNotes != null)
            {
                this.SupportingNotes.CleanupItems();
                this.SupportingNotes.Clear();
                this.SupportingNotes.Cleanup();
                this.SupportingNotes = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
