/*
 * Carries what the form template edit view model is given: a callback to run when editing closes,
 * the template being edited and, optionally, a form id. Each member is a plain field-backed
 * property with no change notification and no checks.
 */
using EvraTo.Contracts.DtoClasses;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public class EditFormTemplateViewModelParameters
    {
        private Action _closeAction;
        private FormTemplateLight _formTemplate;
        private string _formId;

        public Action CloseAction
        {
            get { return _closeAction; }
            set { _closeAction = value; }
        }
        public FormTemplateLight FormTemplate
        {
            get { return _formTemplate; }
            set { _formTemplate = value; }
        }

        public string FormId
        {
            get { return _formId; }
            set { _formId = value; }
        }

        public EditFormTemplateViewModelParameters(Action closeAction, FormTemplateLight formTemplate)
        {
            _closeAction = closeAction;
            _formTemplate = formTemplate;
        }

        /// <summary>
        /// Use this overload when a form id applies; the two-argument constructor leaves FormId
        /// null.
        /// </summary>
        public EditFormTemplateViewModelParameters(Action closeAction, FormTemplateLight formTemplate, string formId)
        {
            _closeAction = closeAction;
            _formTemplate = formTemplate;
            _formId = formId;
        }
    }
}
