/*
 * Wraps a rounds job parameter, deriving whether its type is text or numeric from MlaIdDataType at
 * initialisation and registering non-blank rules for name and type. RaiseOnSelected marks the
 * wrapper dirty and then invokes the OnSelected callback if one is attached.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Table;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RoundsJobParameterViewModel : BaseEntityWrapper<RoundsJobParameter>
    {
        #region Private Members

        public Action OnSelected;

        private bool _isSelected;
        private bool _isDuplicate;

        private bool _isParameterText;
        private bool _isParameterNumeric;

        private void OnInitialised()
        {
            // With a blank type both flags keep their current values; otherwise each flag is true
            // only when MlaIdDataType equals the key of its enumeration member.
            if (!string.IsNullOrWhiteSpace(MlaIdDataType))
            {
                _isParameterText = this.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Text);
                this.RaisePropertyChanged(() => IsParameterText);

                _isParameterNumeric = this.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Numeric);
                this.RaisePropertyChanged(() => IsParameterNumeric);
            }

            CreateValidations();
        }

        private void RaiseOnSelected()
        {
            // Dirty marking here is unconditional, unlike the property setters, and happens before
            // the callback runs.
            this.AddIsDirty();
            if (this.OnSelected != null)
            {
                this.OnSelected();
            }
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => ParameterName, () =>
            {
                if (string.IsNullOrWhiteSpace(ParameterName))
                {
                    return "Parameter name cannot be blank";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => MlaIdDataType, () =>
            {
                if (string.IsNullOrWhiteSpace(MlaIdDataType))
                {
                    return "Parameter type cannot be blank";
                }
                return string.Empty;
            });
        }

        #endregion
    }
}
