/*
 * Bundles a list of crew travel detail responses with a callback that receives a bool.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class AlertSaveDialogParameter
    {
        public List<CrewTravelDetailResponse> CrewTravelDetails { get; set; }
        public Action<bool> ClosedAction { get; set; }  
    }
}
