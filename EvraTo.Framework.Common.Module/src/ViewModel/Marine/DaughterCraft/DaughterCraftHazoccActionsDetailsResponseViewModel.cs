/*
 * Adds constructors and one navigation command to the partial view model that wraps a
 * DaughterCraftHazoccActionsDetailsResponse. The command opens the HazOcs module at the incident
 * named by ImrId, filtered to the current vessel and to the calendar day of OccurenceDate.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    /// <summary>
    /// <see cref="DaughterCraftHazoccActionsDetailsResponse"/> entity wrapper class for View Model
    /// </summary>
    public partial class DaughterCraftHazoccActionsDetailsResponseViewModel : BaseEntityWrapper<DaughterCraftHazoccActionsDetailsResponse>
    {
        #region Constructor

        /// <summary>
        /// Wraps a new empty entity and passes true as the third base argument, where the
        /// constructor below, which wraps a given entity, passes false.
        /// </summary>
        public DaughterCraftHazoccActionsDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new DaughterCraftHazoccActionsDetailsResponse(), context, true, isStartMarkingDirty)
        {
        }

        public DaughterCraftHazoccActionsDetailsResponseViewModel(DaughterCraftHazoccActionsDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #endregion

        RelayCommand _navigateShipRefIncidentReportingCommand;

        /// <summary>
        /// The command is cached on first access and can always execute. For incomplete records,
        /// the method's guard turns it into a no-op.
        /// </summary>
        public RelayCommand NavigateShipRefIncidentReportingCommand { get { return _navigateShipRefIncidentReportingCommand ?? (_navigateShipRefIncidentReportingCommand = new RelayCommand(NavigateShipRefIncidentReporting)); } }
        private void NavigateShipRefIncidentReporting()
        {
            // Both ImrId and OccurenceDate must be present, as the .Value reads below need a date.
            if (!string.IsNullOrWhiteSpace(ImrId) && OccurenceDate.HasValue)
            {
                HazOcsParameter param = new HazOcsParameter();

                // Only the date part is kept. For example, an occurrence at 14:30 gives a start of
                // 00:00:00 and an end of 23:59:59 on that same day.
                param.IncidentFilter.StartDateTime = new DateTime(OccurenceDate.Value.Year, OccurenceDate.Value.Month, OccurenceDate.Value.Day, 0, 0, 0);
                param.IncidentFilter.EndDateTime = new DateTime(OccurenceDate.Value.Year, OccurenceDate.Value.Month, OccurenceDate.Value.Day, 23, 59, 59);
                // ImrId is both preselected and used as the sole incident filter, and the vessel
                // filter holds just the current VesselId.
                param.SelectedIncidentId = ImrId;
                param.IncidentFilter.VesselIds = new List<string> { VesselId };
                param.IncidentFilter.IncidentIds = new List<string> { ImrId };
                param.IsFromPendingActions = true;
                VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(param);
            }
        }

    }
}
