/*
 * Adds the updated-on, volume and weight properties, the validation rules, the save call and the
 * command-refresh plumbing to the freight details view model. The rules are closures over the
 * wrapper's properties, so each check reads the current Entity value when the base runs it. Saving
 * sends the entity to the purchasing data service and turns the reply into an UpdateResponse that
 * carries only a success flag. RaiseCommandChanges calls the public RaiseCommandChange callback
 * before the base, and Cleanup clears that callback before base cleanup.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// ViewModel for OrderFreightEntityDetails
    /// </summary>
    public partial class OrderFreightEntityDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<OrderFreightEntityDetails>
    {
        #region Properties

        /// <summary>
        /// Action to invoke RaiseCommandChange event
        /// </summary>
        public Action RaiseCommandChange;

        
        

        public DateTime OtdUpdatedOn
        {
            get 
            {             
                return this.Entity != null ? this.Entity.OtdUpdatedOn : default(DateTime);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OtdUpdatedOn, value))
                    {
                        this.Entity.OtdUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => OtdUpdatedOn);
                }
            }
        }
        
        public decimal OtdTotalCbm
        {
            get
            {             
                return this.Entity != null ? this.Entity.OtdTotalCbm : default(decimal);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    // Decimal equality compares value, not scale, so 1.5 and 1.50 count as equal
                    // here; this is what ends the extra pass through the setter when the rounding
                    // hook assigns a value that is already rounded.
                    if (!object.Equals(this.Entity.OtdTotalCbm, value))
                    {
                        this.Entity.OtdTotalCbm = value;
                        this.AddConditionalIsDirty();
                        // The change hooks run only when the value really changes.
                        OnOtdTotalCbmChanged();
                    }
                RaisePropertyChanged(() => OtdTotalCbm);
                }
            }
        }
        
        public decimal OtdWeight
        {
            get
            {             
                return this.Entity != null ? this.Entity.OtdWeight : default(decimal);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OtdWeight, value))
                    {
                        this.Entity.OtdWeight = value;
                        this.AddConditionalIsDirty();
                        OnOtdWeightChanged();
                    }
                RaisePropertyChanged(() => OtdWeight);
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Each rule returns null when its field passes and a message when it fails. The keys use
        /// nameof, so renaming a property keeps its rule key in step.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(nameof(OtdMasterAwb), () =>
            {
                // IsNullOrWhiteSpace rejects null, empty and blank text such as "   "; with no
                // Entity the getter returns null, so this rule fails too.
                if (string.IsNullOrWhiteSpace(OtdMasterAwb))
                {
                    return "Master AWB / reference number is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(nameof(TmdId), () =>
            {
                if (string.IsNullOrWhiteSpace(TmdId))
                {
                    return "Transport mode is mandatory.";
                }
                return null;
            });

            // A weight of zero counts as missing, so a real zero weight cannot pass.
            ValidationRules.Add(nameof(OtdWeight), () =>
            {
                // Because the weight hook rounds to two places, an entry of 0.004 is stored as
                // 0.00 and then fails here, while any value that stays non-zero after rounding
                // passes.
                if (OtdWeight == default(decimal))
                {
                    return "Weight is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(nameof(OtdPieces), () =>
            {
                // Zero pieces is treated as not entered.
                if (OtdPieces == 0)
                {
                    return "Pieces are mandatory.";
                }
                return null;
            });
        }

        #region OverridesAndCollectionEvents
        /// <summary>
        /// Asks the save to refetch the entity, then reports success only when the service returns
        /// a response with a result. The returned entity is not put into the response.
        /// </summary>
        protected override async Task<UpdateResponse<OrderFreightEntityDetails>> ExecuteSave(OrderFreightEntityDetails entity, System.Threading.CancellationToken token)
        {
            entity.RefetchAfterSave = true;
            // The token goes straight to the service call, so any cancellation is handled by that
            // call.
            var result = await VMService.DataService.PurchasingDataserviceAPI.SaveFreightOrderTransportDetails(entity, token);
            return new UpdateResponse<OrderFreightEntityDetails>() { OperationSuccess = result != null && result.Result != null };
        }

        /// <summary>
        /// Invoke RaiseCommandChange
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // RaiseCommandChange is a public field, so any holder can replace or clear it; when it
            // is null only the base refresh runs.
            if (RaiseCommandChange != null)
            {
                RaiseCommandChange();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// CleanUp resources
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseCommandChange != null)
            {
                // Clearing the callback drops the reference to whatever was assigned, so later
                // property changes on this instance stop calling it.
                RaiseCommandChange = null;
            }
            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
