/*
 * Shows the job description for a past work order in two HTML-formatted strings, an office text
 * and a vessel text, both passed through SharedFunctions.GetJobDescriptionInHtmlFormat. The
 * runtime constructor builds the office text by joining the guideline and description with a
 * newline and takes the vessel text from the vessel guideline. The parameterless constructor
 * serves the designer with sample text.
 */
#region using directives

using System;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Enumerations;
#endregion using directives

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    public class HdmHistoryWOJobDescTabViewModel : TabItemViewModel
    {
        #region Inherides
        #endregion Inherides

        #region Member Variables
        #endregion Member Variables

        #region Constructors
        /// <summary>
        /// With a null history record both texts stay null; the tab title is fixed and
        /// changeTabOnDirty is passed straight to the base.
        /// </summary>
        public HdmHistoryWOJobDescTabViewModel(INavigationContext context, bool changeTabOnDirty, HDMReportWorkOrder workOrderHistoryDetails)
            : base(context, "JOB DESCRIPTION", changeTabOnDirty, false)
        {
            if (workOrderHistoryDetails != null)
            {
                // For example, a guideline "Check seals" and a description "Replace pump" give
                // "Check seals", a newline, then "Replace pump"; null parts are treated as empty
                // by string concatenation, leaving just the newline.
                OfficeJobDescription= workOrderHistoryDetails.JobGuidelineText + Environment.NewLine + workOrderHistoryDetails.JobDescription;
                OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OfficeJobDescription);
                VesselJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(workOrderHistoryDetails.VesselGuideline);
            }
        }

        /// <summary>
        /// Uses the design navigation context, and fills sample text only when running in the
        /// designer.
        /// </summary>
        public HdmHistoryWOJobDescTabViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "JOB DESCRIPTION", false)
        {
            if (IsInDesignMode)
            {
                GetDummyDetails();
            }
        }

        #endregion Constructors

        #region Base Properties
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

        #endregion Base Base Properties

        #region RelayCommands
        #endregion RelayCommands

        #region Base Methods
        #endregion Base Methods

        #region Methods
        /// <summary>
        /// Passes the sample text through the same HTML formatter as real data, so the designer
        /// renders it the same way.
        /// </summary>
        private void GetDummyDetails()
        {
            OfficeJobDescription = "Office Job Desc";
            OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OfficeJobDescription);
            VesselJobDescription = "Vessel Job Desc";
            VesselJobDescription= SharedFunctions.GetJobDescriptionInHtmlFormat(VesselJobDescription);
        }
        #endregion

        #region ICleanable
        /// <summary>
        /// The tab holds no resources of its own, so cleanup is left entirely to the base.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion ICleanable
    }
}
