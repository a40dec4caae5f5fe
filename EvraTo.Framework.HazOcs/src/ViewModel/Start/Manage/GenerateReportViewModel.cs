/*
 * Obsolete dialog view model that only passes the navigation context and the key "ReportClosure"
 * to its dialog base; it keeps no state or commands of its own.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Manage
{
    [Obsolete]
    public class GenerateReportViewModel : BaseDialogViewModel
    {
        public GenerateReportViewModel()
        {
        }

        public GenerateReportViewModel(INavigationContext navigationContext, IncidentPreviewViewModel incident) : base(navigationContext, "ReportClosure")
        {
        }
    }
}
