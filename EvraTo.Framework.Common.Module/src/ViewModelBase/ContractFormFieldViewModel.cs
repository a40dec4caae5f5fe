/*
 * Wraps a ContractFormField entity so its fields can be bound and edited. Each property reads
 * through to the wrapped Entity and writes back to it. A write flags the wrapper through
 * AddConditionalIsDirty only when the new value differs from the stored one. A separately held
 * scroll item can be selected, and Cleanup releases it before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using GalaSoft.MvvmLight.CommandWpf;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every accessor checks Entity for null, so a wrapper without an entity reads nulls and
    /// silently ignores writes instead of throwing.
    /// </summary>
    public class ContractFormFieldViewModel : BaseEntityWrapper<ContractFormField>
    {
        #region Private Variables
        /// <summary>
        /// Owned by this view model: Cleanup calls its Cleanup and drops the reference.
        /// </summary>
        private BaseScrollItem<ContractFormField> _selectedFormFieldMapping = null;
        #endregion
        #region Public Properties

        /// <summary>
        /// Setter pattern shared by every property below: with no Entity nothing happens, not even
        /// a change notification. Otherwise the value is stored and AddConditionalIsDirty is called
        /// only if object.Equals reports a difference. For example, setting 5 when 5 is already
        /// stored skips the dirty call.
        /// </summary>
        public int? FormFieldId
        {
            get { return Entity != null ? Entity.FormFieldId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormFieldId, value))
                    {
                        Entity.FormFieldId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment while an entity exists.
                    RaisePropertyChanged(() => FormFieldId);
                }
            }
        }
        public string FormFieldName
        {
            get { return Entity != null ? Entity.FormFieldName : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings is ordinal and case-sensitive, so "Name" to "name"
                    // counts as a change, and so does null to "".
                    if (!object.Equals(Entity.FormFieldName, value))
                    {
                        Entity.FormFieldName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormFieldName);
                }
            }
        }
        public string DataBaseFieldName
        {
            get { return Entity != null ? Entity.DataBaseFieldName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DataBaseFieldName, value))
                    {
                        Entity.DataBaseFieldName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DataBaseFieldName);
                }
            }
        }
        public string DisplayName
        {
            get { return Entity != null ? Entity.DisplayName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisplayName, value))
                    {
                        Entity.DisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisplayName);
                }
            }
        }
        public string ContractFieldName
        {
            get { return Entity != null ? Entity.ContractFieldName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractFieldName, value))
                    {
                        Entity.ContractFieldName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractFieldName);
                }
            }
        }
        public string FormFieldValue
        {
            get { return Entity != null ? Entity.FormFieldValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormFieldValue, value))
                    {
                        Entity.FormFieldValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormFieldValue);
                }
            }
        }
        #endregion
        /// <summary>
        /// The selected mapping is cleaned up and cleared before base.Cleanup, so no reference to
        /// it survives after the wrapper is torn down.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedFormFieldMapping != null)
            {
                _selectedFormFieldMapping.Cleanup();
                _selectedFormFieldMapping = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Unlike the entity-backed properties, this value lives only in the view model and is
        /// never written to Entity. Assignment goes through Set with the property expression.
        /// </summary>
        public BaseScrollItem<ContractFormField> SelectedFormFieldMapping
        {
            get { return _selectedFormFieldMapping; }
            set { Set(() => SelectedFormFieldMapping, ref _selectedFormFieldMapping, value); }
        }

        /// <summary>
        /// Starts from a fresh, empty ContractFormField and forwards the navigation context along
        /// with three true flags to the base wrapper.
        /// </summary>
        public ContractFormFieldViewModel(INavigationContext context)
            : base(new ContractFormField(), context, true, true, true)
        {
        }

        /// <summary>
        /// Passes neither an entity nor a context to the base, so the property accessors rely on
        /// their null checks if Entity stays unset.
        /// </summary>
        public ContractFormFieldViewModel()
        {
        }
    }
}
