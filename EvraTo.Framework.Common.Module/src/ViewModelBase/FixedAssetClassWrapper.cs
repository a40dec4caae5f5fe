/*
 * Adds a selection flag to LookupViewModel for fixed asset class lookups. IsSelected lives in a
 * field on the wrapper, not in the Lookup entity, so it is never written back to the entity, and
 * its changes go through the base class's Set.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.CommandWpf;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FixedAssetClassWrapper : LookupViewModel
    {
        #region Constructors

        public FixedAssetClassWrapper(Lookup entity, INavigationContext context) : base(entity, context)
        {
        }

        #endregion

        #region Private Members
        private bool _isSelected;
        #endregion

        #region Public Properties
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }
        #endregion

    }
}
