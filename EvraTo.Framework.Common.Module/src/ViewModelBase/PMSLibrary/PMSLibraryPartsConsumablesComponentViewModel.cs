/*
 * Wraps a parts and consumables component. NumberFitted writes through to the entity, with
 * changing and changed hooks and dirty marking. A single SelectionChanged callback is invoked by
 * RaiseSelectionChanged.
 */
#region namespaces
using System;
using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    public partial class PMSLibraryPartsConsumablesComponentViewModel : BaseEntityWrapper<PMSLibraryPartsConsumablesComponent>
    {
        #region Model Change
        public int? NumberFitted
        {
            // Returns null when no entity is attached.
            get => this.Entity?.NumberFitted;
            set
            {
                if (this.Entity != null)
                {
                    // The hook can replace the value before the comparison. Only a differing value
                    // marks the wrapper dirty.
                    OnNumberFittedChanging(ref value);
                    if (!Equals(this.Entity.NumberFitted, value))
                    {
                        this.Entity.NumberFitted = value;
                        base.AddConditionalIsDirty();
                        OnNumberFittedChanged();
                    }

                    RaisePropertyChanged(() => this.NumberFitted);
                }
            }
        }
        #endregion

        #region Methods
        private void RaiseSelectionChanged()
        {
            // With no handler assigned, raising selection does nothing.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        /// <summary>
        /// This is a plain delegate field, so assigning it replaces any earlier handler instead of
        /// adding one.
        /// </summary>
        public Action SelectionChanged;
        #endregion

        #region Fields
        private string _componentName;
        private string _makerName;
        private string _modelType;
        private string _systemAreaName;
        private bool _isSelected;
        #endregion
    }
}
