/*
 * Wraps one SEEMP vessel parameter and validates its fuel type and value according to flags kept
 * in the view model. A fuel type is required only when IsFuelTypeNeedToValidate is set; a value is
 * required only when IsParameterValueNeedToValidate is set, and a trim parameter may not be zero.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SeempVesParameterViewModel : BaseEntityWrapper<Contracts.Custom.EnvironmentalManagement.SEEMP.SeempVesParameter>
    {
        #region Fields

        private string _parameterName;

        #endregion
        #region Methods

        private bool _isTrim;


        #region Methods

        #region Private
        /// <summary>
        /// CreateValidations
        /// </summary>
        private void CreateValidations()
        {
            // Passing rules return an empty string here, not null; fuel is required only when the
            // flag asks for it.
            AddPropertyValidation(() => FuelTypeId, () => !IsFuelTypeNeedToValidate || FuelTypeId != null ? string.Empty : "Fuel cannot be blank.");
            // Checks run in order: a missing required value comes first; a zero value is then
            // rejected whenever IsTrim is set, even if value validation is off. A null value never
            // matches the zero test.
            AddPropertyValidation(() => ParameterValue, () => IsParameterValueNeedToValidate && ParameterValue == null ? "Value cannot be blank." : IsTrim && ParameterValue == 0 ? "Trim value cannot be equal to zero." : string.Empty);
        }
        #endregion

        #endregion

        #endregion



        #region Entity Properties

        public decimal? ParameterValue
        {
            #region Getter & Setter

            get { return Entity != null ? Entity.ParameterValue : null; }
            set
            {
                if (Entity != null)
                {
                    // Dirty marking happens only on a real change; the value is announced either
                    // way.
                    if (!object.Equals(Entity.ParameterValue, value))
                    {
                        Entity.ParameterValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParameterValue);
                }
            }

            #endregion
        }

        #endregion
    }
}
