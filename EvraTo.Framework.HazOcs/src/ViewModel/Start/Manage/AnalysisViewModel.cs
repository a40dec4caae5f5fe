/*
 * An obsolete dialog view model for report analysis. The main constructor hands the navigation
 * context and the fixed dialog name "ReportAnalysis" to BaseDialogViewModel, and the parameterless
 * constructor adds nothing beyond the base type's own default construction.
 */
using System;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Manage
{
    [Obsolete]
    public class AnalysisViewModel : BaseDialogViewModel
    {

        public AnalysisViewModel()
        {

        }

        /// <summary>
        /// Of the two arguments, only the navigation context is forwarded to the base constructor.
        /// </summary>
        public AnalysisViewModel(INavigationContext navigationContext,HazOccPreviewResponseViewModel incident)
            : base(navigationContext, "ReportAnalysis")
        {
        }
    }
}
