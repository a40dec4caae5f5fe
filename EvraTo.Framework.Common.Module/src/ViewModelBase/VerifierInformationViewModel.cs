/*
 * Adds blank-field validation rules for four verifier text fields, and a hook that notifies an
 * outside listener of changes, as part of a view model wrapping a VerifierInformation entity.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VerifierInformationViewModel : BaseEntityWrapper<VerifierInformation>
    {
        #region Public Events

        /// <summary>
        /// A public delegate field rather than an event, so any holder can assign or invoke it
        /// directly.
        /// </summary>
        public Action ExternalChanges;

        #endregion

        #region Private Methods

        private void CreateValidations()
        {
            // Each rule yields a message for null, empty or whitespace-only text, and an empty
            // string otherwise.
            AddPropertyValidation(() => VerifierName, () => string.IsNullOrWhiteSpace(VerifierName) ? "Verifier name cannot be blank." : string.Empty);
            AddPropertyValidation(() => Accreditation, () => string.IsNullOrWhiteSpace(Accreditation) ? "Accreditation no. cannot be blank." : string.Empty);
            AddPropertyValidation(() => VerifierStatement, () => string.IsNullOrWhiteSpace(VerifierStatement) ? "Verifier statement cannot be blank." : string.Empty);
            AddPropertyValidation(() => PostalCode, () => string.IsNullOrWhiteSpace(PostalCode) ? "Postal / Zip code cannot be blank." : string.Empty);
        }

        private void RaiseExternalChanges()
        {
            // Skipping the call when no handler is attached avoids a NullReferenceException.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        #endregion

    }
}
