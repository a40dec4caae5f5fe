/*
 * Carries the close callback and the form to edit for the form edit view model, as plain settable
 * properties with no change notification or argument checks.
 */
using EvraTo.Contracts.DtoClasses;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public class EditFormViewModelParameters
    {
        private Action _closeAction;
        private FormLight _form;
        public Action CloseAction
        {
            get { return _closeAction; }
            set { _closeAction = value; }
        }

        public FormLight Form
        {
            get { return _form; }
            set { _form = value; }
        }

        public EditFormViewModelParameters(Action closeAction, FormLight form)
        {
            _closeAction = closeAction;
            _form = form;
        }
    }
}
