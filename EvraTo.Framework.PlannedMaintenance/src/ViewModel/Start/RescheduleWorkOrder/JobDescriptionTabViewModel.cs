/*
 * Tab titled "JOB DESCRIPTION" that shows the office job description as HTML. The constructor
 * joins the header's guideline text and description with a newline and converts the result through
 * SharedFunctions.GetJobDescriptionInHtmlFormat. Nothing later in the class changes that text.
 * Selecting the tab invokes Selected with true, Refresh only defers to the base, and Cleanup drops
 * the callback.
 */
using System;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class JobDescriptionTabViewModel:TabItemViewModel<RescheduleWorkOrderDetailViewModel>
    {
        #region Public Members

        /// <summary>
        /// Owner's callback, invoked with true on selection and cleared in Cleanup so the handler
        /// is no longer referenced.
        /// </summary>
        public Action<bool> Selected;

        private string _officeJobDescription;
        /// <summary>
        /// Holds the HTML form of the text once the constructor has converted it. It stays null
        /// when no header is given.
        /// </summary>
        public string OfficeJobDescription
        {
            get
            {
                return _officeJobDescription;
            }
            set
            {
                Set(() => OfficeJobDescription, ref _officeJobDescription, value);
            }
        }

        #endregion Public Members

        #region Constructors

        /// <summary>
        /// The base receives the tab title and the flags true and false. A null header leaves
        /// OfficeJobDescription null.
        /// </summary>
        public JobDescriptionTabViewModel(INavigationContext navigationContext, WorkOrderRescheduleHeaderDetailViewModel headerDetail)
            : base(navigationContext, "JOB DESCRIPTION", true, false)
        {
            if (headerDetail != null)
            {
                // Guideline "A" and description "B" become "A", a newline, then "B". C#
                // concatenation treats a null part as an empty string, so a missing guideline
                // still leaves a leading newline.
                OfficeJobDescription = headerDetail.GuidelineText + Environment.NewLine + headerDetail.Description;
                // The plain text is overwritten with its HTML form, so the property only ever
                // exposes the converted text.
                OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OfficeJobDescription);
            }
        }

        public JobDescriptionTabViewModel()
            : base(NavigationContext.DesignContext(), "JOB DESCRIPTION", false)
        {
            // Sample text is set only in design mode and goes through the same HTML conversion as
            // live data.
            if (IsInDesignMode)
            {
                OfficeJobDescription = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***" + Environment.NewLine + " Manufacturer's Instruction/Maintenance Manual and any relevant Service\n Bulletins to be referred to prior to and during maintenance.\nTo conduct a failure drill as per report form and confirm no deficiencies exist.\nResponsible ship personnel to be familiar with their duties vis a vis emergency\nsituations.Following to be monitored closely\n1. Proper communication from bridge to ECR\n2. Telegraph orders properly monitored.\n3. Starting air pressure low alarm\n4. Change over of control from Bridge to ECR\n5. Proper operation of emergency stopping device to the main propulsion\n machinery.\n 6. Alarm and restarting after starting failure.\n7. Change over of control station at black out. [Bridge-ECR-Local]\n8. Operation and maneouvring from engine side control.\n9. Operate ME manual trip from Bridge/ECR";
                OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OfficeJobDescription);
            }
        }

        #endregion Constructors

        #region Base Methods

        /// <summary>
        /// The description is fixed at construction, so refreshing with another request does not
        /// change it.
        /// </summary>
        public override void Refresh(RescheduleWorkOrderDetailViewModel parameter)
        {
            base.Refresh(parameter);
        }

        /// <summary>
        /// The owner is told before the base selection handling runs.
        /// </summary>
        protected override void OnSelected()
        {
            Selected?.Invoke(true);
            base.OnSelected();
        }

        #endregion Base Methods

        #region Dispose Methods

        public override void Cleanup()
        {
            if (Selected != null)
            {
                Selected = null;
            }

            base.Cleanup();
        }

        #endregion Dispose Methods
    }
}
