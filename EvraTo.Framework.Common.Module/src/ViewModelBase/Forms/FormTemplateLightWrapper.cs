/*
 * Opens the shared form template editor dialog in the Common context for a form template, with no
 * completion callback.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using Unity;
using Unity.Resolution;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Forms
{
    public partial class FormTemplateLightWrapper : FormTemplateLightViewModel
    {

        protected override void ExecuteEdit(FormTemplateLight entity)
        {
            // The first argument is the completion callback; null leaves the editor with nothing
            // to notify when it finishes.
            var templateParameter = new EditFormTemplateViewModelParameters(null, entity);
            var parameterConfiguration = new ParameterOverrides() { { "parameters", templateParameter }, { "navigationContext", NavigationContext } };
            VMService.DialogService.ShowInContext(@"Common", "EditFormTemplateView", templateParameter, NavigationContext);
        }
    }
}
