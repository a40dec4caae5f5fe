/*
 * Registers the single validation rule on ReopenRemark. OnInitialised is called by both
 * constructors that take a navigation context.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{   
    using static Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
    

    public partial class ChangeEnvNotificationStatusRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.ChangeEnvNotificationStatusRequest>
    {        
        /// <summary>
        /// Null, empty and whitespace-only remarks all return the message. Any remark with visible
        /// text returns string.Empty.
        /// </summary>
        private void OnInitialised()
        {
            // An empty string counts as valid; any blank or whitespace remark fails.
            this.AddPropertyValidation(() => this.ReopenRemark, () => !string.IsNullOrWhiteSpace(this.ReopenRemark) ? string.Empty : "Comments cannot be blank");
        }
    }
}
