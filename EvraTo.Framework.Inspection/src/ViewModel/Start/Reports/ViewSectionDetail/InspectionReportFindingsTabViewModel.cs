/*
 * Backs the findings tab of an inspection report section with the navigation parameter kept in
 * Parameter. Refresh reads that parameter to show or hide the add-finding button and to enable or
 * disable the action buttons. It then creates the findings collection on first use and refreshes
 * it. Selecting the tab calls OnTabSelected with true, and Cleanup tears down the collection and
 * drops the callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.ViewSectionDetail
{
    public class InspectionReportFindingsTabViewModel : TabItemViewModel
    {
        #region Properties

        #region area button enable

        /// <summary>
        /// Invoked with true each time the tab is selected; set to null in Cleanup, so no call
        /// happens afterwards.
        /// </summary>
        public Action<bool> OnTabSelected;

        private bool _areButtonEnable;

        public bool AreButtonEnable
        {
            get { return _areButtonEnable; }
            set { Set(() => AreButtonEnable, ref _areButtonEnable, value); }
        }

        #endregion area button enable

        #region FindingsList

        /// <summary>
        /// Created on the first Refresh that has a valid parameter and reused by later refreshes,
        /// which only call its Refresh.
        /// </summary>
        private ReportFindingsCollectionViewModel _findingsList;

        public ReportFindingsCollectionViewModel FindingsList
        {
            get { return _findingsList; }
            set { Set(() => FindingsList, ref _findingsList, value); }
        }

        #endregion FindingsList

        #region ClearActionDescription

        /// <summary>
        /// Assigned on every Refresh, even when Parameter is missing or of another type.
        /// </summary>
        string _clearActionDescription;

        public string ClearActionDescription
        {
            get { return _clearActionDescription; }
            set { Set(() => ClearActionDescription, ref _clearActionDescription, value); }
        }

        #endregion ClearActionDescription

        #region IsAddFindingButtonVisible

        /// <summary>
        /// False only when the report status equals the closed status key; any other, empty or null
        /// status shows the button.
        /// </summary>
        private bool _isAddFindingButtonVisible;

        public bool IsAddFindingButtonVisible
        {
            get { return _isAddFindingButtonVisible; }
            set { Set(() => IsAddFindingButtonVisible, ref _isAddFindingButtonVisible, value); }
        }

        #endregion IsAddFindingButtonVisible

        #endregion Properties

        #region Constructors

        /// <summary>
        /// The navigation parameter is stored in Parameter, because Refresh reads it from there
        /// rather than from its own argument.
        /// </summary>
        public InspectionReportFindingsTabViewModel(INavigationContext navigationContext, InspectionNavigationParameter _navigationParameters)
            : base(navigationContext, "FINDINGS", false, false)
        {
            Parameter = _navigationParameters;
        }

        #endregion Constructors

        #region Methods

        public override void Refresh(object parameter)
        {
            // The argument is not used; without a usable Parameter only ClearActionDescription is
            // set and no findings are loaded.
            if (Parameter != null && Parameter is InspectionNavigationParameter)
            {
                var navigationParameter = ((InspectionNavigationParameter)Parameter);

                if (!string.IsNullOrWhiteSpace(navigationParameter.InspectionReportStatusId)
                    && navigationParameter.InspectionReportStatusId == EnumsHelper.GetKeyValue(InspectionManagerReportStatus.CLOSED))
                    IsAddFindingButtonVisible = false;
                else
                    IsAddFindingButtonVisible = true;

                var areAccessable = navigationParameter.AreAccessible;

                // Buttons are enabled unless AreAccessible is false or the inspection is deleted;
                // for example, an accessible but deleted inspection gets disabled buttons.
                AreButtonEnable = areAccessable != false && !navigationParameter.IsInspectionDeleted;

                if (FindingsList == null)
                {
                    FindingsList = new ReportFindingsCollectionViewModel(NavigationContext, navigationParameter);
                }                
                FindingsList.Refresh();
            }

            ClearActionDescription = "This finding cannot be cleared without adding at least one Direct & Root Cause.";
        }

        protected override void OnSelected()
        {
            if (OnTabSelected != null) OnTabSelected(true);
            base.OnSelected();
        }

        public override void Cleanup()
        {
            // Works on the backing field, so tearing down the collection raises no FindingsList
            // change notification.
            if (_findingsList != null)
            {
                _findingsList.Cleanup();
                _findingsList = null;
            }

            OnTabSelected = null;

            base.Cleanup();
        }

        #endregion Methods
    }
}
