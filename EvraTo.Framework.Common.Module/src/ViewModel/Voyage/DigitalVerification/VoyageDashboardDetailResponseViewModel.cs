/*
 * Rewrites dashboard status names equal to the Proposed activity status description by appending a
 * suffix, once on each construction.
 */
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class VoyageDashboardDetailResponseViewModel
    {
        private void OnInitialised()
        {
            // Only an exact match is rewritten, so a name that already carries the suffix is left
            // as it is.
            if (FromActivityStatusName != null && FromActivityStatusName == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(Framework.Common.Module.ViewModel.Data.Enumerations.POSActivityStatus.Proposed))
            {
                // Written through the setter, so this runs the hooks, AddConditionalIsDirty and
                // PropertyChanged like any edit.
                FromActivityStatusName = FromActivityStatusName + " port call activity.";
            }

            if (ToActivityStatusName != null && ToActivityStatusName == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(Framework.Common.Module.ViewModel.Data.Enumerations.POSActivityStatus.Proposed))
            {
                ToActivityStatusName = ToActivityStatusName + " port call activity.";
            }
        }

    }
}
