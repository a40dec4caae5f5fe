/*
 * Wraps a FundReqNOIDetails entity, passing the amount straight through, and defines validation
 * rules for the description and the amount.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public partial class FundReqNOIDetailsViewModel : BaseEntityWrapper<FundReqNOIDetails>
    {
        #region Public Properties
        public decimal? Amount
        {
            get
            {
                return base.Entity != null ? base.Entity.Amount : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    // A set made while no entity is wrapped is dropped, and a missing entity reads
                    // back as a null amount.
                    if (!(object.Equals(base.Entity.Amount, value)))
                    {
                        base.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        #endregion
        #region Private Functions
        private void AddValidations()
        {
            AddPropertyValidation(() => this.Description, () =>
            {
                // Whitespace-only descriptions are rejected as well.
                if (string.IsNullOrWhiteSpace(this.Description))
                {
                    return "Description cannot be blank.";
                }
                return null;
            });
        
            AddPropertyValidation(() => this.Amount, () =>
            {
                // The amount is checked only when IsNOIDashboard is true; otherwise any value
                // passes, null included.
                if (IsNOIDashboard)
                {
                    // Null and zero both fail, while a negative amount such as -5 passes.
                    if (this.Amount == null || this.Amount == 0)
                    {
                        return "Amount cannot be zero.";                      
                    }
                }

                    return null;
            });
        }
        #endregion
    }
}
