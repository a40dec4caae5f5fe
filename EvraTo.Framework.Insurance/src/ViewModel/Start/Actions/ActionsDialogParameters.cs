/*
 * Holds a close callback and a claim action for an actions dialog. The constructor sets both, they
 * are exposed through get-only properties, and null is accepted for either one.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Actions
{
    public class ActionsDialogParameters
    {
        private Action _closeAction;
        private InsuranceClaimActions _action;

        public Action CloseAction
        {
            get { return _closeAction; }
        }

        public InsuranceClaimActions Action
        {
            get { return _action; }
        }

        public ActionsDialogParameters(Action closeAction, InsuranceClaimActions claimsAction)
        {
            _closeAction = closeAction;
            _action = claimsAction;
        }
    }
}
