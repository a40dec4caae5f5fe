/*
 * Wraps a PurchaseOrderTextDetail entity, which holds a company, a vessel and two free-text
 * fields, so it can be edited and saved. Every property passes through to the entity. A change to
 * a property marks the wrapper dirty only when the new value differs from the stored one.
 * ExecuteSave validates the entity, sends it to the purchasing data service through
 * AddEditPOTextDetails and turns the returned flag into an UpdateResponse. The validation rules
 * require a company and a first text, and limit both texts to 512 characters.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PurchaseOrderTextDetailViewModel : BaseEntityWrapper<PurchaseOrderTextDetail>
    {
        #region Fields

        public string PotId
        {
            get => Entity?.PotId;
            // The same setter pattern is used for every property here. Nothing happens while
            // Entity is null. A value equal to the stored one raises PropertyChanged but does not
            // set the dirty flag.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PotId, value))
                    {
                        Entity.PotId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PotId);
                }
            }
        }
        
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string Text1
        {
            get => Entity?.Text1;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Text1, value))
                    {
                        Entity.Text1 = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Text1);
                }
            }
        }

        public string Text2
        {
            get => Entity?.Text2;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Text2, value))
                    {
                        Entity.Text2 = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Text2);
                }
            }
        }
        public DateTime? UpdatedOn
        {
            get => Entity?.UpdatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        public string UpdatedBy
        {
            get => Entity?.UpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string CoyName
        {
            get => Entity?.CoyName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyName);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns null in three cases: validation fails, the service reports false, or the call is
        /// canceled. Only a true result produces a response. Exceptions other than cancellation go
        /// to the caller.
        /// </summary>
        protected override async Task<UpdateResponse<PurchaseOrderTextDetail>> ExecuteSave(PurchaseOrderTextDetail entity, CancellationToken token)
        {
            UpdateResponse<PurchaseOrderTextDetail> response = null;

            if (this.Validate())
            {
                bool result = false;
                try
                {
                    // The service returns only a success flag, so the saved entity is reported
                    // back exactly as it was sent.
                    result = await this.VMService.DataService.PurchasingDataserviceAPI.AddEditPOTextDetails(entity, token);
                }
                catch (OperationCanceledException) { /*ignore because it is expected to occur http call canceled*/ }
            if (result)
            {
                response = new UpdateResponse<PurchaseOrderTextDetail>();
                response.Result = entity;
                // Fixed at 1 because a single text-detail record is written per call.
                response.RecordsAffected = 1;
                response.OperationSuccess = result;

            }
             }

            return response;
        }

        #region Validation

        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message when it is not.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => CoyId,
            () =>
            {
                string result = string.Empty;
                if (string.IsNullOrWhiteSpace(this.CoyId))
                {
                    result = "Select company.";
                }
                return result;
            });

            this.AddPropertyValidation(() => Text1,
            () =>
            {
                string result = string.Empty;
                // Empty text and text that is too long are separate cases. A blank Text1 can never
                // also fail the length test.
                if (string.IsNullOrWhiteSpace(this.Text1))
                {
                    result = "Text1 is compulsory for purchase order";
                }
                // The limit is inclusive. A text of exactly 512 characters passes, while 513
                // characters gives the length message.
                if (!string.IsNullOrWhiteSpace(this.Text1) && this.Text1.Length > 512)
                {
                    result = "Maximum length exceeded for text";
                }
                return result;
            });

            this.AddPropertyValidation(() => Text2,
            () =>
            {
                string result = string.Empty;
                // Text2 is optional. Only its length is checked, against the same 512-character
                // limit as Text1.
                if (!string.IsNullOrWhiteSpace(this.Text2) && this.Text2.Length > 512)
                {
                    result = "Maximum length exceeded for text";
                }
                return result;
            });
        }
        #endregion
    }
}
