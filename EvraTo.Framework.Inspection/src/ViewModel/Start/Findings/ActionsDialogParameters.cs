/*
 * Bundles three values handed to an actions dialog. They are set once in the constructor and read
 * through getter-only properties: a callback, the finding action being worked on, and whether root
 * and direct cause are mandatory.
 */
using System;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Findings
{
    public class ActionsDialogParameters
    {
        private Action _closeAction;
        public Action CloseAction
        {
            get { return _closeAction; }
        }

        private FindingActionLite _findingAction;
        public FindingActionLite FindingAction
        {
            get { return _findingAction; }
        }

        private bool _isRootAndDirectCauseMandatory;
        public bool IsRootAndDirectCauseMandatory
        {
            get { return _isRootAndDirectCauseMandatory; }
        }

        /// <summary>
        /// No argument is checked, so a null callback or finding action is stored as given.
        /// </summary>
        public ActionsDialogParameters(Action closeAction, FindingActionLite findingAction, bool isRootAndDirectCauseMandatory)
        {
            _closeAction = closeAction;
            _findingAction = findingAction;
            _isRootAndDirectCauseMandatory = isRootAndDirectCauseMandatory;
        }
    }
}
