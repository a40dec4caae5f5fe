/*
 * Adds the Remark validation rule that the constructors taking a navigation context register
 * through OnInitialised.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using static Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;

    public partial class ChangeWasteDischargeStatusRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.ChangeWasteDischargeStatusRequest>
    {       
        /// <summary>
        /// IsNullOrWhiteSpace is true for null, empty and whitespace, so all three return the
        /// message. Any remark with visible text returns string.Empty.
        /// </summary>
        private void OnInitialised()
        {
            // An empty string counts as valid; a remark of only whitespace fails.
            this.AddPropertyValidation(() => this.Remark, () => !string.IsNullOrWhiteSpace(this.Remark) ? string.Empty : "Comments cannot be blank");            
        }
    }
}
