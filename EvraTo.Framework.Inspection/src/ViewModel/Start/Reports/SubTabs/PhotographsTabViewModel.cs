/*
 * Hosts a photographs-and-documents tab that shows a vessel inspection's camera-survey images
 * through a CommonPhotographViewModel. Each Refresh reads identifiers from the tab's Parameter,
 * creates the child view model if none exists, then asks it to reload. The child is reused across
 * refreshes until Cleanup releases it and clears the field, so a later Refresh builds a new one.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System.Collections.Generic;



namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.SubTabs
{
    public class PhotographsTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        #region Field

        private string _vesselId;
        private string _inspectionId;
        private string _templateId;
        private string _inspectionTypeId;
        private string _vesselName;
        /// <summary>
        /// Null until the first Refresh and again after Cleanup; InitialisePhotographs relies on
        /// this to decide whether to create the child.
        /// </summary>
        private CommonPhotographViewModel _photographs;
        private bool _isVesselInManagement;

        #endregion
        #region Property

        public CommonPhotographViewModel Photographs
        {
            get { return _photographs; }
            set { Set(() => Photographs, ref _photographs, value); }
        }

        /// <summary>
        /// Copied to the child only when it is created, so it must be set before the first Refresh
        /// to reach it.
        /// </summary>
        public bool IsVesselInManagement
        {
            get { return _isVesselInManagement; }
            set { Set(() => IsVesselInManagement, ref _isVesselInManagement, value); }
        }


        #endregion

        #region Constructor

        public PhotographsTabViewModel(INavigationContext context) : base(context, "PHOTOGRAPHS & DOCS", false)
        {
        }
        /// <summary>
        /// Parameterless constructor that uses a design-time navigation context.
        /// </summary>
        public PhotographsTabViewModel() : base(NavigationContext.DesignContext(), "PHOTOGRAPHS & DOCS", false)
        {
        }

        #endregion

        public override void Refresh(VesselInspectionItemViewModel parameter)
        {

            // Extract parameters
            ExtractParameters();

            InitialisePhotographs();

            RefreshPhotographs();
        }

        private void ExtractParameters()
        {
            // Reads from the Parameter property rather than the Refresh argument; if Parameter or
            // its Entity is null, the fields keep their previous values.
            if (Parameter != null && Parameter.Entity != null)
            {
                _vesselId = Parameter.Entity.VesselId;
                _vesselName = Parameter.Entity.VesselName;
                _inspectionId = Parameter.Entity.InspectionId;
                _templateId = Parameter.Entity.TplId;
                _inspectionTypeId = Parameter.Entity.InspectionTypeId;
            }
        }
        private void InitialisePhotographs()
        {
            // Only the camera-survey image type is requested for this tab.
            var listImageType = new List<string>
            {
                InspectionReportAttribute.CAMERA_SURVEY.GetKeyValue(),
            };

            // Later refreshes keep the existing child, so identifiers read after its creation are
            // not passed to it.
            if (_photographs == null)
            {
                Photographs = new CommonPhotographViewModel(NavigationContext, _vesselId, _inspectionId, listImageType, true)
                {
                    VesselName = _vesselName,
                    IsVesselInManagement = IsVesselInManagement
                };
            }

        }

        private void RefreshPhotographs()
        {
            if (_photographs != null)
            {
                _photographs.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (_photographs != null)
            {
                _photographs.Cleanup();
                // Clearing the field lets the next Refresh create a fresh child.
                _photographs = null;
            }
            base.Cleanup();
        }
    }
}
