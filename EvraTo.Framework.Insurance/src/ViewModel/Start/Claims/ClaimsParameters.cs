/*
 * Holds one insurance claim and a callback taking a claim, both fixed in the constructor and
 * exposed read-only.
 */
using System;
using EvraTo.Contracts.DtoClasses;

#region ClaimsParameters
namespace EvraTo.Framework.Insurance.ViewModel.Start.Claims
{
    public class ClaimsParameters
    {
        private Action<InsuranceClaim> _closeAction;
        private InsuranceClaim _claim;
        public Action<InsuranceClaim> CloseAction { get { return _closeAction; } }
        public InsuranceClaim Claim { get { return _claim; } }

        public ClaimsParameters(InsuranceClaim claim, Action<InsuranceClaim> closeAction)
        {
            _closeAction = closeAction;
            _claim = claim;
        }
    }
}
#endregion ClaimsParameters
