/*
 * Shows the revise reschedule history entries given as the navigation parameter. Refresh rebuilds
 * RevisitHistory from a List<ReviseRescheduleHistory>; a parameter of any other type, null or an
 * empty list gives an empty collection, so after Refresh the view always binds to a non-null
 * collection. In design mode two sample entries are shown instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using System.Windows.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using System.Net.NetworkInformation;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Controls.RichTextBoxUI;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Navigation view model that lists the revise reschedule history
    /// </summary>
    public class RevisitHistoryNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Stays null at run time until the first Refresh.
        /// </summary>
        private SpecialisedObservableCollection<ReviseRescheduleHistory> _revisitHistory;

        public SpecialisedObservableCollection<ReviseRescheduleHistory> RevisitHistory
        {
            get { return _revisitHistory; }
            set { Set(() => RevisitHistory, ref _revisitHistory, value); }
        }

        public RevisitHistoryNavigationViewModel()
            : base("View Revise Reschedule History", "View Revise Reschedule History", null)
        {
            // Sample rows only for the designer; at run time nothing is loaded here.
            if (IsInDesignMode)
            {
                RevisitHistory = new SpecialisedObservableCollection<ReviseRescheduleHistory>();
                RevisitHistory.Add(new ReviseRescheduleHistory { PorId = "GLAS00000001", RevisitComment = "Revised", UpdatedBy = "System", UpdatedDate = DateTime.Now});
                RevisitHistory.Add(new ReviseRescheduleHistory { PorId = "GLAS00000002", RevisitComment = "Spares not available", UpdatedBy = "System", UpdatedDate = DateTime.Now });
            }
        }

        protected override void Refresh(object parameter)
        {
            // The as cast yields null for any other parameter type, which falls through to the
            // empty branch.
            var result = parameter as List<ReviseRescheduleHistory>;
            if(result != null && result.Any())
            {
                // The collection is built from the entries of the passed list.
                RevisitHistory = new SpecialisedObservableCollection<ReviseRescheduleHistory>(NavigationContext, result);
            }
            else
            {
                RevisitHistory = new SpecialisedObservableCollection<ReviseRescheduleHistory>(NavigationContext);
            }
        }
        public override void Cleanup()
        {   
            // The field is nulled directly rather than through the property, so no change
            // notification is raised during cleanup.
            if (_revisitHistory != null)
            {
                _revisitHistory.Cleanup();
                _revisitHistory = null;
            }

            base.Cleanup();
        }

    }
}
