/*
 * Tears down the dashboard view model when it is discarded. It drops the print-report message
 * subscription and the navigation activation handler, asks each child view model, filter and
 * detail collection to clean itself up, and releases references so they can be collected. Each
 * step is guarded by a null check, so Cleanup tolerates members that were never created and a
 * second call after the fields were nulled. The base class cleanup runs only at the very end,
 * after all dashboard-specific state has been released.
 */
using DevExpress.Mvvm;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Start.AddInspections;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public partial class DashboardViewModel : BaseNavigationViewModel
    {
        #region Methods

        public override void Cleanup()
        {
            // Unregisters only this recipient's registration with this token and this handler, so
            // print-report messages are no longer routed to PrintOverviewReport on a discarded
            // dashboard.
            Messenger.Default.Unregister<String>(this, "PrintInspectionReport", PrintOverviewReport);

            // Detaching Activated stops the navigation context from holding a delegate to this
            // instance and calling back into it.
            if (NavigationContext != null)
                NavigationContext.Activated -= NavigationContext_Activated;
            if (_analyticsButtons != null)
            {
                _analyticsButtons.Cleanup();
                _analyticsButtons = null;
            }

            if (DashboardSideView != null)
            {
                DashboardSideView.Cleanup();
                DashboardSideView = null;
            }

            // AddInspection gets no Cleanup call here; only the reference is released.
            if (AddInspection != null)
            {
                AddInspection = null;
            }

            if (Inspections != null)
            {
                // Items are cleaned before the list is emptied, because once Clear runs the
                // individual item view models are no longer reachable through the collection.
                Inspections.CleanupItems();
                Inspections.Clear();
                Inspections = null;
            }

            // The chart line collections are emptied but stay assigned, unlike most members in
            // this method.
            if (SystemFindingsLineData != null)
            {
                SystemFindingsLineData.Clear();
            }
            if (LineData != null)
            {
                LineData.Clear();
            }

            // Each detail collection goes through three steps in turn: item cleanup, the
            // collection's own cleanup, then emptying. The collection objects themselves remain
            // referenced afterwards.
            if (ActionsDetail != null)
            {
                this.ActionsDetail.CleanupItems();
                this.ActionsDetail.Cleanup();
                this.ActionsDetail.Clear();
            }

            if (FindingsDetail != null)
            {
                FindingsDetail.CleanupItems();
                FindingsDetail.Cleanup();
                FindingsDetail.Clear();
            }

            if (InspectionsDetail != null)
            {
                InspectionsDetail.CleanupItems();
                InspectionsDetail.Cleanup();
                InspectionsDetail.Clear();
            }

            if (_headerStatistics != null)
            {
                _headerStatistics = null;
            }

            if (_inspectionManagerReportList != null)
            {
                _inspectionManagerReportList.Cleanup();
                _inspectionManagerReportList = null;
            }

            if (_selectedReportItem != null)
            {
                _selectedReportItem.Cleanup();
                _selectedReportItem = null;
            }

            if (_inspectionTypeFilterList != null)
            {
                _inspectionTypeFilterList.Clear();
                _inspectionTypeFilterList = null;
            }

            if (_inspectionTypeIdList != null)
            {
                _inspectionTypeIdList.Clear();
                _inspectionTypeIdList = null;
            }

            if (HeaderTypeInspectionTypeTree != null)
            {
                HeaderTypeInspectionTypeTree.Cleanup();
                // Removing the ApplyFilterAction handler takes the tree's delegate to
                // SetInspectionTypeIdList away, so the tree can no longer reach back into this
                // view model.
                HeaderTypeInspectionTypeTree.ApplyFilterAction -= SetInspectionTypeIdList;
                HeaderTypeInspectionTypeTree = null;
            }

            if (_otherFilter != null)
            {
                _otherFilter.Cleanup();
                _otherFilter = null;
            }

            if (DueInTypeList != null)
            {
                DueInTypeList.Clear();
                DueInTypeList = null;
            }

            if (SelectedLandingPageDetail != null)
            {
                // Each landing page detail panel runs its own Cleanup before its reference is
                // nulled, while it is still reachable.
                SelectedLandingPageDetail.Cleanup();
                SelectedLandingPageDetail = null;
            }

            if (PlanningDetails != null)
            {
                PlanningDetails.Cleanup();
                PlanningDetails = null;
            }

            if (PendingDetails != null)
            {
                PendingDetails.Cleanup();
                PendingDetails = null;
            }

            if (StatisticDetails != null)
            {
                StatisticDetails.Cleanup();
                StatisticDetails = null;
            }

            if (COCDetails != null)
            {
                COCDetails.Cleanup();
                COCDetails = null;
            }

            if (_dashboardDetails != null)
            {
                _dashboardDetails = null;
            }

            // The command fields are only nulled; no other teardown is done on them.
            _dueInDaysCommand = null;
            _viewPlanningCommand = null;
            _viewOutstandingFindingCommand = null;

            // Runs last so the base navigation teardown happens after every dashboard-specific
            // member above has been released.
            base.Cleanup();
        }

        #endregion Methods
    }
}
