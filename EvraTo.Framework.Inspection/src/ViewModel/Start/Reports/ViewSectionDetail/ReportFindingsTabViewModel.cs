/*
 * Backs the findings tab of a report section view. The constructor reads the navigation parameter
 * to set the rating id, whether findings can be added and whether the buttons are enabled. Refresh
 * builds the findings collection on first use and reloads it on every call. Selecting the tab
 * notifies any OnTabSelected subscriber before the base selection logic runs, and Cleanup tears
 * down the findings collection and drops the subscriber.
 */
using System;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Module.Patterns.Tabs;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.ViewSectionDetail
{
    public class ReportFindingsTabViewModel:TabItemViewModel
    {
        #region Action
        /// <summary>
        /// Invoked with true each time the tab is selected; Cleanup sets it to null.
        /// </summary>
        public System.Action<bool> OnTabSelected;
        #endregion

        #region Members

        private string _ratingId;
        private string _vesselName;
        private string _systemAreaId;
        private InspectionNavigationParameter _inspectionNavigationParameter;
        private bool _areButtonEnable;
        /// <summary>
        /// Created lazily by Refresh, so it stays null until the first refresh, except at design
        /// time; Cleanup disposes and nulls it.
        /// </summary>
        private RatingFindingCollectionViewModel _findingsList;
        private bool _isAddFindingButtonVisible;

        #endregion


        public bool AreButtonEnable
        {
            get
            {
                return this._areButtonEnable;
            }
            set
            {
                this.Set(() => AreButtonEnable, ref _areButtonEnable, value);
            }
        }

        public RatingFindingCollectionViewModel FindingsList
        {
            get
            {
                return _findingsList;
            }
            set
            {
                Set(() => FindingsList, ref _findingsList, value);
            }
        }
        /// <summary>
        /// Gets a value indicating whether [visible setting].
        /// </summary>
        /// <value>
        /// <c>true</c> if [visible setting]; otherwise, <c>false</c>.
        /// </value>
        public bool IsAddFindingButtonVisible
        {
            get { return _isAddFindingButtonVisible; }
            set { this.Set(() => IsAddFindingButtonVisible, ref _isAddFindingButtonVisible, value); }
        }



        #region Constructors

        public ReportFindingsTabViewModel(INavigationContext navigationContext, InspectionNavigationParameter navigationParameters, string vesselName, string systemAreaId)
            : base(navigationContext, "FINDINGS", false, false)
        {

            if(navigationParameters!=null)
            {
                _inspectionNavigationParameter = navigationParameters;
                this._ratingId = navigationParameters.RatingId;
                // Adding findings is hidden only when the report status id equals the key of the
                // Finalize status; a blank or any other status leaves it visible. The field is
                // written directly, so the change notification is raised by hand.
                if (!string.IsNullOrWhiteSpace(navigationParameters.InspectionReportStatusId)
                   && navigationParameters.InspectionReportStatusId == EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Finalize))
                {
                    _isAddFindingButtonVisible = false;
                    RaisePropertyChanged(() => IsAddFindingButtonVisible);
                }
                else
                {
                    _isAddFindingButtonVisible = true;
                    RaisePropertyChanged(() => IsAddFindingButtonVisible);
                }

                // Enabled unless AreAccessible is explicitly false or the inspection is deleted. A
                // null parameter skips this whole block, leaving both flags false and the rating
                // id null.
                this.AreButtonEnable = !(navigationParameters.AreAccessible == false) && !navigationParameters.IsInspectionDeleted;
            }

            this._vesselName = vesselName;
            this._systemAreaId = systemAreaId;
            



            // The rating id becomes the tab's parameter; it is null when no navigation parameter
            // was given.
            base.Parameter = _ratingId;
        }

        /// <summary>
        /// Parameterless constructor on a design context; it only fills FindingsList with an empty
        /// collection when running in design mode.
        /// </summary>
        public ReportFindingsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "FINDINGS", false, false)
        {
            if(this.IsInDesignMode)
            {
                FindingsList = new RatingFindingCollectionViewModel();

            }
        }
        #endregion

        #region Private Method


        #endregion


        #region Public Method


        #endregion

        #region Overriden Method

        public override void Refresh(object parameter)
        {
            // The collection is built once from the stored navigation parameter, vessel name and
            // system area id; later calls reuse it and only reload its data.
            if (FindingsList == null)
                FindingsList = new RatingFindingCollectionViewModel(this.NavigationContext, _inspectionNavigationParameter)
                {
                    VesselName = this._vesselName,
                    SystemAreaId = this._systemAreaId
                };
                
            this.FindingsList.Refresh();
        }

        #endregion

        #region Event Members

        protected override void OnSelected()
        {
            // Subscribers are notified before the base selection handling runs.
            RaiseOnTabSelected();
            base.OnSelected();
        }

        #endregion

        #region Event Handler


        /// <summary>
        /// Raises the on tab selected.
        /// </summary>
        private void RaiseOnTabSelected()
        {
            if (OnTabSelected != null)
                OnTabSelected(true);
        }



        #endregion



        public override void Cleanup()
        {
            // Cleanup goes through the field rather than the property, so no change notification
            // is raised.
            if(_findingsList!=null)
            {
                _findingsList.Cleanup();
                _findingsList = null;
            }
            OnTabSelected = null;

            base.Cleanup();
        }
    }
}
