/*
 * Backs the defect history tab of the work order details screen with a nested defect history
 * details view model and a fixed two-row list of defect entries. The navigation-context
 * constructor fills both. OnInitialised, through CreateDummyHistory, replaces both with a details
 * view model built with a true flag and an identical list. Cleanup tears down the details view
 * model, then the base tab, then the list.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
    /// <summary>
    /// ViewModel for the ViewCWODetailsDefectHistoryTabView
    /// </summary>
    public class ViewWODetailsDefectHistoryTabViewModel : TabItemViewModel
    {
        #region Properties

        #region DefectHistoryView

        /// <summary>
        /// Owned by this tab: Cleanup calls its Cleanup and drops the reference, so nothing else
        /// should keep using it after the tab is cleaned up.
        /// </summary>
        private HotelDefectManagerDefectHistoryDetailsViewModel _defectHistoryView;

        /// <summary>
        /// Gets or Sets DefectHistoryView
        /// </summary>
        public HotelDefectManagerDefectHistoryDetailsViewModel DefectHistoryView
        {
            get { return _defectHistoryView; }
            set
            {
                Set(() => DefectHistoryView, ref _defectHistoryView, value);
            }
        }
        #endregion

     

        #region DefectHistoryData

        /// <summary>
        /// A plain List, so adding or removing items in place raises no collection change; only
        /// assigning a whole new list goes through Set.
        /// </summary>
        private List<DummyEntityViewModel> _defectHistoryData;

        /// <summary>
        /// Gets or Sets DefectHistoryData
        /// </summary>
        public List<DummyEntityViewModel> DefectHistoryData
        {
            get { return _defectHistoryData; }
            set { Set(() => DefectHistoryData, ref _defectHistoryData, value); }
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ViewWODetailsDefectHistoryTabViewModel()
            : base()
        { }

        /// <summary>
        /// Navigation Context constructor
        /// </summary>
        /// <param name="navigationContext">INavigationContext</param>
        public ViewWODetailsDefectHistoryTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "DEFECT HISTORY", true, /*canCloseTab*/ false)
        {
            // Built with false here, while CreateDummyHistory passes true; the two paths differ
            // only in this flag.
            DefectHistoryView = new HotelDefectManagerDefectHistoryDetailsViewModel(this.NavigationContext, false );
            // The two rows differ in description and type; their due and closed dates are
            // default(DateTime), which is DateTime.MinValue.
            DefectHistoryData = new List<DummyEntityViewModel>
            {
                new DummyEntityViewModel(new DummyEntity{DefectNumber = "E/2018/0003",DueDate=default(DateTime),ClosedDate=default(DateTime),Description = "AC Condenser", Type = "Not working", Responsibility = "Doe, John A", PlannedFor= "At Sea", IsTemporaryFixed=true },false,NavigationContext),new DummyEntityViewModel(new DummyEntity{DefectNumber = "E/2018/0003",DueDate=default(DateTime),ClosedDate=default(DateTime), Description = "AC Blower", Type = "Recoverable", Responsibility = "Roe, Richard", PlannedFor= "At Sea", IsTemporaryFixed=true },false,NavigationContext)};
    }

        #endregion

        #region Initialise

        /// <summary>
        /// Creates the sample defect history
        /// </summary>
        private void OnInitialised()
        {
            // Replaces both properties the constructor set, using the tab's own NavigationContext.
            CreateDummyHistory(NavigationContext);
        }

        /// <summary>
        /// Both values go through the property setters, so the earlier instances are replaced
        /// rather than changed.
        /// </summary>
        private void CreateDummyHistory(INavigationContext context)
        {
            DefectHistoryView = new HotelDefectManagerDefectHistoryDetailsViewModel(this.NavigationContext, true);
            DefectHistoryData = new List<DummyEntityViewModel>
            {
                new DummyEntityViewModel(new DummyEntity{DefectNumber = "E/2018/0003",DueDate=default(DateTime),ClosedDate=default(DateTime),Description = "AC Condenser", Type = "Not working", Responsibility = "Doe, John A", PlannedFor= "At Sea", IsTemporaryFixed=true},false,NavigationContext), new DummyEntityViewModel(new DummyEntity{DefectNumber = "E/2018/0003",DueDate=default(DateTime),ClosedDate=default(DateTime), Description = "AC Blower", Type = "Recoverable", Responsibility = "Roe, Richard", PlannedFor= "At Sea", IsTemporaryFixed=true},false,NavigationContext)};
        }
        #endregion



        #region IDisposable Support

        /// <summary>
        /// Implementation of the IDisposable Pattern
        /// Can be overridden in derrived classes to dispose of extra objects and/or set non inteneded for
        /// garbage collection but won't use this function unless there is an under lying error (has to be done in code).
        /// </summary>
        public override void Cleanup()
        {
            // The null check lets Cleanup run when the parameterless constructor left this unset,
            // or when Cleanup runs a second time.
            if (DefectHistoryView != null)
            {
                DefectHistoryView.Cleanup();
                DefectHistoryView = null;
            }
            // Base cleanup runs between the two child teardowns, so the list is still in place
            // while the base tab cleans up.
            base.Cleanup();
            if (DefectHistoryData != null)
            {
                // Clearing before nulling also empties the list for anything else that still holds
                // the same List reference.
                DefectHistoryData.Clear();
                DefectHistoryData = null;
            }
        }
        #endregion
    }
}
