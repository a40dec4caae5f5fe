/*
 * Wraps a form template arrangement for editing. The edit action is shown only when the template
 * is not deleted and the form is not active, and editing opens the shared template editor dialog
 * on a copy of the arrangement's template data.
 */
using Unity;
using Unity.Resolution;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Forms
{
    public partial class FormTemplateArrangementLightWrapper : FormTemplateArrangementLightViewModel
    {
        private bool _edited = false;
        private bool _isEditVisible = true;

        public FormTemplateArrangementLightWrapper(FormTemplateArrangementLight form, INavigationContext context) : base(form, context)
        {
            _isEditVisible = !form.IsTemplateDeleted && !form.FormIsActive;
            PropertyChanged += FormTemplateArrangementLightWrapper_PropertyChanged;
        }

        protected override void ExecuteEdit(FormTemplateArrangementLight entity)
        {
            if (entity == null)
            {
                return;
            }

            // The edit flag is cleared at the start of each edit, so its value belongs to the
            // dialog about to open.
            _edited = false;
            // The template id, name and XAML are copied into a new FormTemplateLight, so the
            // editor works on that object rather than on the arrangement.
            var formTemplateLightDtoClasses = new FormTemplateLight() { FormTemplateId = entity.TemplateId, Name = entity.TemplateName, TemplateXaml = entity.TemplateTemplateXaml };
            var templateParameter = new EditFormTemplateViewModelParameters(EditComplete, formTemplateLightDtoClasses);
            // Unity matches these override names against constructor parameter names, so they must
            // stay "parameters" and "navigationContext".
            var parameterConfiguration = new ParameterOverrides() { { "parameters", templateParameter }, { "navigationContext", NavigationContext } };

            VMService.DialogService.ShowInContext(@"Common", "EditFormTemplateView", parameterConfiguration, NavigationContext);
        }
    }
}
