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
        /// Method for adding any properties that require Database Validation.
        /// </summary>
        private void AddValidation()
        {
            // Null, empty or whitespace-only text produces the error message. Any other text
            // produces String.Empty.
            AddPropertyValidation(() => this.ReasonForChange, () => String.IsNullOrWhiteSpace(this.ReasonForChange) ? "Reason for change cannot be blank" : String.Empty);
        }

        partial void OnCommentsChanged()
        {
        }

        /// <summary>
        /// These bodies are empty, so Comments is stored exactly as assigned and nothing extra runs
        /// after it changes.
        /// </summary>
        partial void OnCommentsChanging(ref string value)
        {
        }

        #endregion
    }
}
