/*
 * Adds an Amount property to an OBAccountHeader wrapper, seeded from the entity's OpeningBalance
 * and validated as required. Amount keeps its own field, so edits to it do not reach the entity.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBAccountHeaderViewModel : BaseEntityWrapper<OBAccountHeader>
    {
        private bool _isInitialLoad;
        private System.Decimal? _amount;
        private void CreateValidations()
        {
            // The flag is true only while the initial Amount is seeded below.
            _isInitialLoad = true;
            AddPropertyValidation(() => this.Amount, () =>
            {
                return this.Amount.HasValue && this.Amount.HasValue ? string.Empty : "Opening balance cannont be blank.";
            });
            // Entity is dereferenced directly here, so this must run only once an entity is
            // attached.
            Amount = Entity.OpeningBalance;
            _isInitialLoad = false;
        }

        public System.Decimal? Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                RaisePropertyChanged(() => Amount);
            }
        }
    }
}
