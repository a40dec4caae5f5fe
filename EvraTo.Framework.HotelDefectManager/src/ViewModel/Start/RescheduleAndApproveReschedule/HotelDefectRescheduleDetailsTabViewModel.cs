/*
 * Holds the state for a tab titled "JOB DESCRIPTION" that shows a work order header and an HTML
 * version of the job's guideline text and description. The main constructor joins the guideline
 * and the description with a newline and passes the result through
 * SharedFunctions.GetJobDescriptionInHtmlFormat. It then wraps the header contract in a view model
 * with the passed due date. Selecting the tab invokes Selected with true. Cleanup releases the
 * header and the callback before the base cleanup. The parameterless constructor builds a sample
 * header and its description only in design mode.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    using System;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

    public class HotelDefectRescheduleDetailsTabViewModel : TabItemViewModel
    {
        # region Properties & Commands

        #region Public Events

        /// <summary>
        /// Delegate field assigned by the owner; invoked with true on selection and reset to null
        /// in Cleanup.
        /// </summary>
        public Action<bool> Selected;
        #endregion

        #region Private Variables

        /// <summary>
        /// After construction this holds the HTML-converted text, not the raw guideline and
        /// description.
        /// </summary>
        private String _officeJobDescription;

        private HotelDefectWORescheduleHeaderDetailViewModel _headerDetail;

        #endregion

        #region Public Properties

        /// <summary>
        /// Description in HTML format.
        /// </summary>
        public String OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { this.Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        /// <summary>
        /// Header Details.
        /// </summary>
        public HotelDefectWORescheduleHeaderDetailViewModel HeaderDetail
        {
            get { return _headerDetail; }
            set { this.Set(() => HeaderDetail, ref _headerDetail, value); }
        }

        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the HotelDefectRescheduleDetailsTabViewModel class.
        /// </summary>
        public HotelDefectRescheduleDetailsTabViewModel(INavigationContext navigationContext, DateTime dueDate, 
            HotelDefectWORescheduleHeaderDetail headerDetail)
            : base(navigationContext, "JOB DESCRIPTION", true, false)
        {
            if (headerDetail != null)
            {
                // The guideline comes first, then a newline, then the description: a guideline "A"
                // and a description "B" give "A", a newline, then "B". A null part concatenates as
                // an empty string, so a missing guideline leaves a leading newline.
                this.OfficeJobDescription = headerDetail.GuidelineText + Environment.NewLine + headerDetail.Description;
                // Overwrites the plain text with its HTML form; both assignments go through the
                // property setter, so each raises its own change notification.
                this.OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(this.OfficeJobDescription);

                this.HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(headerDetail, navigationContext, false);
                this.HeaderDetail.DueDate = dueDate;
                this.HeaderDetail.SetStartMarkDirty();
            }
            else
            {
                // Create a HeaderDetail with just the data necessary to save
                this.HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(navigationContext);
            }
        }

        /// <summary>
        /// Initializes a new instance of the HotelDefectRescheduleDetailsTabViewModel class for the design viewmodel.
        /// </summary>
        public HotelDefectRescheduleDetailsTabViewModel()
            : base(DefaultNavigationContext.DesignContext(), "JOB DESCRIPTION", false)
        {
            // Outside design mode both HeaderDetail and OfficeJobDescription stay null.
            if (this.IsInDesignMode)
            {
                this.HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(new HotelDefectWORescheduleHeaderDetail
                    {
                        ComponentName = "Main Engine",
                        JobName = "Test job",
                        IntervalTypeShortName = "M",
                        IntervalValue = 1,
                        GuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***",
                        Description = " Manufacturer's Instruction/Maintenance Manual and any relevant Service\n Bulletins to be referred to prior to and during maintenance.\nTo conduct a failure drill as per report form and confirm no deficiencies exist.\nResponsible ship personnel to be familiar with their duties vis a vis emergency\nsituations.Following to be monitored closely\n1. Proper communication from bridge to ECR\n2. Telegraph orders properly monitored.\n3. Starting air pressure low alarm\n4. Change over of control from Bridge to ECR\n5. Proper operation of emergency stopping device to the main propulsion\n machinery.\n 6. Alarm and restarting after starting failure.\n7. Change over of control station at black out. [Bridge-ECR-Local]\n8. Operation and maneouvring from engine side control.\n9. Operate ME manual trip from Bridge/ECR"
                    }, DefaultNavigationContext.DesignContext());
                // Repeats the runtime concatenation and conversion, but reads the guideline and
                // description back through the header view model rather than from the contract.
                this.OfficeJobDescription = HeaderDetail.GuidelineText + Environment.NewLine + HeaderDetail.Description;
                this.OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(this.OfficeJobDescription);
            }
        }

        #endregion

        #region [Overrides/Event handlers]


        /// <summary>
        /// Refreshes the object.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(object parameter)
        {
            // Refresh this object
            base.Refresh(parameter);
        }

        /// <summary>
        /// Called when [selected].
        /// </summary>
        protected override void OnSelected()
        {
            // Invoked with true, the same as the logs tab; the request tab passes false.
            if (Selected != null)
                this.Selected(true);

            base.OnSelected();
        }

        /// <summary>
        /// Cleanup the object
        /// </summary>
        public override void Cleanup()
        {
            // The header is cleaned up before its reference is cleared, so its own resources are
            // released first.
            if (this.HeaderDetail != null)
            {
                this.HeaderDetail.Cleanup();
                this.HeaderDetail = null;
            }

            if (Selected != null)
                Selected = null;


            // Base cleanup runs last, after the header and the callback have been released.
            base.Cleanup();
        }

        #endregion
    }
}
