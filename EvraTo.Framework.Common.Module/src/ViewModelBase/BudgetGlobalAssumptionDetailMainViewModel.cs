/*
 * Wraps a BudgetGlobalAssumptionDetailMain entity so a view can bind to it. EffectiveFrom, GldId
 * and KeyValue read from and write through to that entity. When EffectiveFrom or KeyValue actually
 * changes, the ValidateItem callback runs with this instance. The owner uses that callback to set
 * IsDuplicate, TemplateDataType, IsValidKeyValueForDataType and SelectedNationalityTrading. The
 * rules in AddValidations only read those values and never work them out themselves, so they are
 * only as current as the owner's last callback.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetGlobalAssumptionDetailMainViewModel : BaseEntityWrapper<BudgetGlobalAssumptionDetailMain>
    {
        private bool _isDuplicate;
        private int _rowNumber;
        private string _templateDataType;
        private bool _isValidKeyValueForDataType;
        public string TemplateName;
        private Lookup _selectedNationalityTrading;
        /// <summary>
        /// Callback supplied by the owning code. Both OnEffectiveFromChanged and OnKeyValueChanged
        /// invoke it, and Cleanup clears it.
        /// </summary>
        public Action<BudgetGlobalAssumptionDetailMainViewModel> ValidateItem;

        #region Entity Properties
        /// <summary>
        /// With no entity the getter returns null and the setter does nothing. When the value
        /// really changes, the entity is updated, the dirty state is updated and ValidateItem runs.
        /// The change notification is raised even when the value is unchanged.
        /// </summary>
        public DateTime? EffectiveFrom
        {
            get { return Entity != null ? Entity.EffectiveFrom : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.EffectiveFrom != value)
                    {
                        Entity.EffectiveFrom = value;
                        AddConditionalIsDirty();
                        OnEffectiveFromChanged();
                    }

                    RaisePropertyChanged(() => EffectiveFrom);
                }
            }
        }

        public string GldId
        {
            get { return Entity != null ? Entity.GldId : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.GldId != value)
                    {
                        Entity.GldId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GldId);
                }
            }
        }

        public string KeyValue
        {
            get { return Entity != null ? Entity.KeyValue : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change reaches the callback, so assigning the same text again
                    // does not trigger revalidation by the owner.
                    if (Entity.KeyValue != value)
                    {
                        Entity.KeyValue = value;
                        AddConditionalIsDirty();
                        OnKeyValueChanged();
                    }

                    RaisePropertyChanged(() => KeyValue);
                }
            }
        }
        #endregion

        public BudgetGlobalAssumptionDetailMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BudgetGlobalAssumptionDetailMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnEffectiveFromChanged()
        {
            if (ValidateItem != null)
            {
                ValidateItem(this);
            }
        }

        private void OnKeyValueChanged()
        {
            if (ValidateItem != null)
            {
                ValidateItem(this);
            }
        }

        /// <summary>
        /// Two rows count as equal when their GldId strings match; object.Equals also treats two
        /// null ids as equal. The argument must not be null, because its GldId is read directly.
        /// </summary>
        public bool Equals(BudgetGlobalAssumptionDetailMainViewModel vm)
        {
            return Equals(vm.GldId, GldId);
        }

        /// <summary>
        /// Each rule returns a message for an invalid value and null for a valid one.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => EffectiveFrom, () =>
            {
                // The missing-value check comes first, so a row with no date reports only that
                // message even when it is also flagged as a duplicate.
                if (!EffectiveFrom.HasValue)
                {
                    return "Effective Year cannot be null.";
                }
                else if (IsDuplicate)
                {
                    return "Duplicate Assumption Date.";
                }

                return null;
            });

            AddPropertyValidation(() => KeyValue, () =>
            {
                // Only null fails here. An empty string passes on to the data-type checks.
                if (KeyValue == null)
                {
                    return "Value cannot be null.";
                }
                else
                {
                    // The data-type checks run only when the owner has set TemplateDataType.
                    // Example: if TemplateDataType equals the description of
                    // BudgetDataTypes.Integer and IsValidKeyValueForDataType is false, the result
                    // is "Enter only integer value.".
                    if (TemplateDataType != null)
                    {
                        if ((!IsValidKeyValueForDataType) && (TemplateDataType.Equals(EnumsHelper.GetDescription(BudgetDataTypes.Integer))))
                        {
                            return "Enter only integer value.";
                        }
                        else if ((!IsValidKeyValueForDataType) && (TemplateDataType.Equals(EnumsHelper.GetDescription(BudgetDataTypes.Decimal))))
                        {
                            return "Enter only decimal value.";
                        }
                        else if (((SelectedNationalityTrading == null) && (TemplateDataType.Equals(EnumsHelper.GetDescription(BudgetDataTypes.NationalityType)))))
                        {
                            return "Select data please.";
                        }
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// Drops the callback and the selected lookup before the base cleanup, so this row no
        /// longer holds references to its owner or to the lookup.
        /// </summary>
        public override void Cleanup()
        {
            if (ValidateItem != null)
            {
                ValidateItem = null;
            }
            _selectedNationalityTrading = null;

            base.Cleanup();
        }

        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set
            {
                _isDuplicate = value;
                RaisePropertyChanged(() => IsDuplicate);
            }
        }

        public string TemplateDataType
        {
            get { return _templateDataType; }
            set
            {
                _templateDataType = value;
                RaisePropertyChanged(() => TemplateDataType);
            }
        }

        public bool IsValidKeyValueForDataType
        {
            get { return _isValidKeyValueForDataType; }
            set
            {
                _isValidKeyValueForDataType = value;
                RaisePropertyChanged(() => IsValidKeyValueForDataType);
            }
        }

        public Lookup SelectedNationalityTrading
        {
            get { return _selectedNationalityTrading; }
            set
            {
                _selectedNationalityTrading = value;
                RaisePropertyChanged(() => SelectedNationalityTrading);
            }
        }
    }
}
