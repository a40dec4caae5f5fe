/*
 * Pairs a collection of form template control contents with a callback that takes a collection of
 * that same type. Unlike the allocation parameters, both values can be replaced after construction
 * through public setters.
 */
using System;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public class EditFormTemplateControlViewModelParameters
    {
        private Action<SpecialisedObservableCollection<FormTemplateControlsContent>> _closeAction;
        private SpecialisedObservableCollection<FormTemplateControlsContent> _controlContents;

        /// <summary>
        /// The callback's argument type matches ControlContents, so whoever receives these
        /// parameters can hand an edited collection back through it.
        /// </summary>
        public Action<SpecialisedObservableCollection<FormTemplateControlsContent>> CloseAction
        {
            get
            {
                return _closeAction;
            }
            set
            {
                _closeAction = value;
            }
        }
        public SpecialisedObservableCollection<FormTemplateControlsContent> ControlContents
        {
            get
            {
                return _controlContents;
            }
            set
            {
                _controlContents = value;
            }
        }

        /// <summary>
        /// Neither argument is checked, so null is stored as given and only surfaces when
        /// CloseAction or ControlContents is used.
        /// </summary>
        public EditFormTemplateControlViewModelParameters(Action<SpecialisedObservableCollection<FormTemplateControlsContent>> closeAction, SpecialisedObservableCollection<FormTemplateControlsContent> controlContents)
        {
            _closeAction = closeAction;
            _controlContents = controlContents;
        }
    }
}
