/*
 * Registers the validation rules for changing an account code. Each rule is stored in
 * ValidationRules under its property name and returns an error message, or null when the value is
 * valid. The account code must be present and must differ from the previous code. Each auxiliary
 * field is required only when its matching flag in ApplicableAuxFlags is true. Cleanup drops the
 * flags before base cleanup, after which no auxiliary rule reports an error.
 */
using GalaSoft.MvvmLight;
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{ 
public partial class ChangeVesAccountCodeResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Purchasing.ChangeVesAccountCodeResponse>
{
   #region Fields

        private string _prevAccId=null;
        /// <summary>
        /// Flags saying which auxiliary fields are required; while null, every auxiliary rule below
        /// passes.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
    #endregion


    #region Other Functions
        private void AddValidationRules()
        {
            // A blank or whitespace code fails first, so the same-code check only runs on a
            // non-blank code.
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => AccId), () =>
            {
                if (string.IsNullOrWhiteSpace(AccId))
                {
                    return "Account code is mandatory.";
                }
                // The check runs only when a previous code exists, and it uses case-sensitive
                // string equality: PrevAccId "A100" with AccId "A100" fails, but with "a100" it
                // passes.
                if (!string.IsNullOrWhiteSpace(PrevAccId) && PrevAccId == AccId)
                {
                    return "Cannot enter same account code.";
                }
                return null;
            });

            // Each auxiliary rule has the same shape: it fails only when the flag is exactly true
            // and the value is blank. With AuxClaims true and OrdClaims "  " it returns the claim
            // message. A null flags object or a false flag returns null.
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => OrdClaims), () =>
            {
                if (ApplicableAuxFlags?.AuxClaims == true && string.IsNullOrWhiteSpace(OrdClaims))
                {
                    return "Insurance claim is mandatory.";
                }
                return null;
            });
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => OrdSeasonal), () =>
            {
                if (ApplicableAuxFlags?.AuxSeasonal == true && string.IsNullOrWhiteSpace(OrdSeasonal))
                {
                    return "Seasonal is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => OrdNationality), () =>
            {
                if (ApplicableAuxFlags?.AuxNationality == true && string.IsNullOrWhiteSpace(OrdNationality))
                {
                    return "Nationality is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => OrdRank), () =>
            {
                if (ApplicableAuxFlags?.AuxRank == true && string.IsNullOrWhiteSpace(OrdRank))
                {
                    return "Rank is mandatory.";
                }
                return null;
            });
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => OrdAuxvessel), () =>
            {
                if (ApplicableAuxFlags?.AuxVessel == true && string.IsNullOrWhiteSpace(OrdAuxvessel))
                {
                    return "Vessel is mandatory.";
                }
                return null;
            });
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => OrdAuxgen1), () =>
            {
                if (ApplicableAuxFlags?.AuxGeneral1 == true && string.IsNullOrWhiteSpace(OrdAuxgen1))
                {
                    return "General 1 is mandatory.";
                }
                return null;
            });
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => OrdAuxgen3), () =>
            {
                if (ApplicableAuxFlags?.AuxGeneral3 == true && string.IsNullOrWhiteSpace(OrdAuxgen3))
                {
                    return "General 3 is mandatory.";
                }
                return null;
            });
        }
    public override void Cleanup()
    {
        // Once the flags are null, the ?. checks in the auxiliary rules give no errors.
        if (ApplicableAuxFlags != null)
        {
            ApplicableAuxFlags = null;
        }
        base.Cleanup();
    }
    #endregion
}
}
