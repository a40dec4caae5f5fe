/*
 * Holds the job description texts of a work order for display and fills them in Refresh from a
 * dictionary parameter. Refresh reads the "WorkOrderRequest" entry, joins its guideline template
 * and job description into the office text and converts that to HTML through SharedFunctions. It
 * sets the vessel text and its visibility flag from the vessel guidelines. Each property setter
 * goes through Set, which lets the view follow changes.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails
{
    /// <summary>
    /// View model showing the job description of a work order.
    /// </summary>
    public class HdmWOJobDetailsViewModel : BaseNavigationViewModel
    {
        #region fields

        private string _officeJobDescription;
        private string _vesselJobDescription;
        private bool _isVesselGuidelinesVisible;
        #endregion
        #region Properties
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
        public string VesselJobDescription
        {
            get
            {
                return _vesselJobDescription;
            }
            set
            {
                Set(() => VesselJobDescription, ref _vesselJobDescription, value);
            }
        }

        public bool IsVesselGuidelinesVisible
        {
            get
            {
                return _isVesselGuidelinesVisible;
            }
            set
            {
                Set(() => IsVesselGuidelinesVisible, ref _isVesselGuidelinesVisible, value);
            }
        }
        #endregion 
               
      

        #region Constructors

        public HdmWOJobDetailsViewModel()
            : base("Job Description", "Job Description")
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }
        #endregion

        #region methods
        protected override void Refresh(Object parameter)
        {
            // A parameter that is not such a dictionary gives null, and the refresh then changes
            // nothing.
            var param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                // The dictionary indexer throws KeyNotFoundException if "JobId" or
                // "WorkOrderRequest" is absent.
                var parentJobId = param["JobId"] as string;
                var rowWorkOrderDetail = param["WorkOrderRequest"] as HotelDefectWorkOrderDetail;
                if (rowWorkOrderDetail != null)
                {
                    // Concatenation treats null parts as empty: template "A" and description "B"
                    // give "A", a newline, then "B".
                    OfficeJobDescription  = rowWorkOrderDetail.GuidelineTemplate +Environment.NewLine+ rowWorkOrderDetail.JobDescription;
                    OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OfficeJobDescription);

                    //Display the guidelines only if it contains some text.
                    IsVesselGuidelinesVisible = !string.IsNullOrWhiteSpace(rowWorkOrderDetail.VesselGuidelines);
                    // When the guidelines are blank, VesselJobDescription keeps any value from an
                    // earlier refresh, and only the flag hides it.
                    if (IsVesselGuidelinesVisible)
                    {
                        VesselJobDescription = rowWorkOrderDetail.VesselGuidelines;
                    }
                }               
            }
        }
        #endregion
    }
}
