/*
 * Gives empty bodies to the two hooks the Comments setter calls.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model.Marine.PMSComponent;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// Partial to the PMSComponentRequestViewModel
    /// </summary>
    public partial class PMSComponentRequestViewModel
    {
        #region Extensibility methods.


        /// <summary>
        /// Runs only after a different value is stored, before the change notification.
        /// </summary>
        partial void OnCommentsChanged()
        {
        }

        /// <summary>
        /// May rewrite value before the equality check; matching the stored text skips the update.
        /// </summary>
        partial void OnCommentsChanging(ref string value)
        {
        }

        #endregion
    }
}
