/*
 * Dialog view model, marked Obsolete, that holds a fixed six-row table for the potential severity
 * matrix. The constructor builds the rows and Cleanup drops the list.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Summary
{
    [Obsolete]
    public class RiskMatrixViewModel : BaseDialogViewModel
    {
        private List<RiskSeverity> _riskSeverities;

        public List<RiskSeverity> RiskSeverities
        {
            get => _riskSeverities;
            set => Set(() => RiskSeverities, ref _riskSeverities, value);
        }

        public RiskMatrixViewModel(INavigationContext navigationContext, string reportId)
            : base(navigationContext, "Potential Severity - Matrix")
        {
            // Each row is a label plus six numbers, ordered from most to least likely; every row
            // rises or stays level left to right, and every column falls or stays level top to
            // bottom.
            RiskSeverity highly_Likely = new RiskSeverity("Highly Likely", 3, 3, 4, 5, 6, 6);
            RiskSeverity likely = new RiskSeverity("Likely", 3, 3, 4, 5, 5, 6);
            RiskSeverity occasional = new RiskSeverity("Occasional", 2, 3, 4, 4, 5, 5);
            RiskSeverity remote = new RiskSeverity("Remote", 2, 3, 3, 4, 4, 4);
            RiskSeverity unlikely = new RiskSeverity("Unlikely", 1, 2, 3, 3, 3, 3);
            RiskSeverity very_Unlikely = new RiskSeverity("Very Unlikely", 1, 1, 2, 2, 2, 3);
            // The list keeps the rows in that order, from most to least likely.
            RiskSeverities = new List<RiskSeverity> { highly_Likely, likely, occasional, remote, unlikely, very_Unlikely };
        }

        public override void Cleanup()
        {
            // Going through the setter raises a change notification before the base cleanup runs.
            RiskSeverities = null;
            base.Cleanup();
        }
    }
}
