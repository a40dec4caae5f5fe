#nullable disable
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Services;
using Microsoft.Practices.Unity;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Forms
{
    /// <summary>
    /// Template list row that opens the form-template editor for its entity.
    /// </summary>
    public class FormTemplateLightWrapper : FormTemplateLightViewModel
    {
        public FormTemplateLightWrapper(FormTemplateLight form,
            INavigationContext context)
            : base(form, context)
        {

        }

        public FormTemplateLightWrapper()
        {

        }

        protected override void ExecuteEdit(FormTemplateLight entity)
        {
            // The completion callback is null, so this row is not notified when the dialog
            // finishes.
            EditFormTemplateViewModelParameters parameters = new EditFormTemplateViewModelParameters(null, entity);

            var overrides = new ParameterOverrides
            {
                { "parameters", parameters },
                {"navigationContext", NavigationContext },
            };
            VMService.DialogService.ShowInContext("Common", "EditFormTemplateView", parameters, NavigationContext);
        }
    }

}
