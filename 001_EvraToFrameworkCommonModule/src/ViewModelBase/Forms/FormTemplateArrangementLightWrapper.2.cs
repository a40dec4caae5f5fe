#nullable disable
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Services;
using Microsoft.Practices.Unity;
using System.ComponentModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Forms
{
    /// <summary>
    /// Arrangement row that opens the form-template editor and records whether an edit was
    /// completed.
    /// </summary>
    public class FormTemplateArrangementLightWrapper : FormTemplateArrangementLightViewModel
    {
        #region Fields

        private bool _edited;

        private bool _isEditVisible = true;

        #endregion

        #region Public Properties

        public bool Edited
        {
            get => _edited;
            set => Set(() => Edited, ref _edited, value);
        }

        public bool IsEditVisible
        {
            get => _isEditVisible;
            set => Set(() => IsEditVisible, ref _isEditVisible, value);
        }
        #endregion

        #region Constructors

        public FormTemplateArrangementLightWrapper(FormTemplateArrangementLight form,
            INavigationContext context)
            : base(form, context)
        {
            // Computed once, here: editing is offered only for a template that is not deleted on a
            // form that is not active. Later changes to the form do not update it.
            _isEditVisible = !form.IsTemplateDeleted && !form.FormIsActive;
            PropertyChanged += FormTemplateArrangementLightWrapper_PropertyChanged;
        }

        /// <summary>
        /// With no form, IsEditVisible keeps its default of true.
        /// </summary>
        public FormTemplateArrangementLightWrapper()
        {

        }

        private void FormTemplateArrangementLightWrapper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Does nothing for a null entity. Edited is reset through the field, so no PropertyChanged
        /// is raised. It turns true, with notification, only when the dialog calls EditComplete.
        /// </summary>
        protected override void ExecuteEdit(FormTemplateArrangementLight entity)
        {
            if (entity == null) return;
            _edited = false;
            var formTemplateLight = new FormTemplateLight
            {
                FormTemplateId = entity.TemplateId,
                Name = entity.TemplateName,
                TemplateXaml = entity.TemplateTemplateXaml
            };
            var parameters = new EditFormTemplateViewModelParameters(EditComplete, formTemplateLight);

            // Override keys must match constructor parameter names of the dialog's view model as
            // Unity resolves it.
            var overrides = new ParameterOverrides
            {
                { "parameters", parameters },
                {"navigationContext", NavigationContext },
            };

            VMService.DialogService.ShowInContext("Common", "EditFormTemplateView", overrides, NavigationContext);
        }

        private void EditComplete()
        {
            Edited = true;
        }
    }

}
