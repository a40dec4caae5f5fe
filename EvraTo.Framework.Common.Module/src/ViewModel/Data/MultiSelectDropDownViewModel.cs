/*
 * Adds a checkbox flag to a table-attribute view model for multi-select drop-downs; checking or
 * unchecking marks the entity dirty.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class MultiSelectDropDownViewModel : TableAttributeViewModel
    {
        #region Constructors
        public MultiSelectDropDownViewModel()
        {
        }

        public MultiSelectDropDownViewModel(TableAttribute entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
        #endregion

        #region Fields
        private bool _isChecked;
        #endregion

        #region Properties
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Set returns true only when the value actually changes, so setting the same value
                // again neither raises PropertyChanged nor calls AddConditionalIsDirty.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }
        #endregion
    }
}
