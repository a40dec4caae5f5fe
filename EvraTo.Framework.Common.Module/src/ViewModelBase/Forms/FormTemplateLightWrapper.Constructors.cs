/*
 * Gives the form template wrapper two constructors: one passes the form and navigation context
 * straight to the base view model, the other takes no arguments.
 */
#nullable disable
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Services;
using Unity;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Forms
{
    public partial class FormTemplateLightWrapper : FormTemplateLightViewModel
    {
        /// <summary>
        /// Adds no state of its own; all setup from form and context is left to the base
        /// constructor.
        /// </summary>
        public FormTemplateLightWrapper(FormTemplateLight form,
            INavigationContext context)
            : base(form, context)
        {

        }

        public FormTemplateLightWrapper()
        {

        }
    }

}
