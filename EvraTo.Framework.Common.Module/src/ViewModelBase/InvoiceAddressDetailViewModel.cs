/*
 * Wraps one invoice address record for data binding, exposing its vessel, company and six address
 * lines as properties that read from and write to the underlying entity. Each setter writes
 * through only when an entity is present, calls AddConditionalIsDirty only on a real change, and
 * raises a change notification on every write. ExecuteSave runs Validate first, sends the entity
 * in a save request, and hands back the response only when the service reports success with at
 * least one affected record; in every other case it returns null. AddValidationRules requires a
 * company and a vessel and caps each address line at 80 characters.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property here forwards to the same-named field on Entity; none holds a value of its
    /// own.
    /// </summary>
    public class InvoiceAddressDetailViewModel : BaseEntityWrapper<InvoiceAddressDetail>
    {
        /// <summary>
        /// With no entity, the getter returns null and the setter discards the assigned value, so a
        /// later read still gives null.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null over null, or
                    // "V1" over "V1", skips the dirty call.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound views refresh after
                    // every assignment while an entity is loaded.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Same guarded pass-through as VesselId; unlike the vessel id, no validation rule below
        /// checks this value.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Same pattern; the first rule in AddValidationRules requires this value to be non-blank.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity == null ? null : Entity.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// First of six address lines that share one pattern; each has its own 80-character rule
        /// below.
        /// </summary>
        public string InvoiceAddress1
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceAddress1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceAddress1, value))
                    {
                        Entity.InvoiceAddress1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceAddress1);
                }
            }
        }

        /// <summary>
        /// Second address line, with the same guard, change check and notification as
        /// InvoiceAddress1.
        /// </summary>
        public string InvoiceAddress2
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceAddress2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceAddress2, value))
                    {
                        Entity.InvoiceAddress2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceAddress2);
                }
            }
        }

        /// <summary>
        /// Third address line; same pattern.
        /// </summary>
        public string InvoiceAddress3
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceAddress3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceAddress3, value))
                    {
                        Entity.InvoiceAddress3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceAddress3);
                }
            }
        }

        /// <summary>
        /// Fourth address line; same pattern.
        /// </summary>
        public string InvoiceAddress4
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceAddress4;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceAddress4, value))
                    {
                        Entity.InvoiceAddress4 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceAddress4);
                }
            }
        }

        /// <summary>
        /// Fifth address line; same pattern.
        /// </summary>
        public string InvoiceAddress5
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceAddress5;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceAddress5, value))
                    {
                        Entity.InvoiceAddress5 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceAddress5);
                }
            }
        }

        /// <summary>
        /// Sixth and last address line; same pattern.
        /// </summary>
        public string InvoiceAddress6
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceAddress6;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceAddress6, value))
                    {
                        Entity.InvoiceAddress6 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceAddress6);
                }
            }
        }

        /// <summary>
        /// Returns null in three distinct cases: failed validation, a cancelled call, or a response
        /// that is unsuccessful or affected no rows. A caller cannot tell these cases apart from
        /// the return value alone.
        /// </summary>
        protected async override System.Threading.Tasks.Task<UpdateResponse<InvoiceAddressDetail>> ExecuteSave(InvoiceAddressDetail entity, System.Threading.CancellationToken token)
        {
            UpdateResponse<InvoiceAddressDetail> response = null;
            // A failed check means no request is built and nothing is sent to the data service.
            if (Validate())
            {
                try
                {
                    // The request carries the entity argument, not the wrapped Entity property,
                    // and RefetchAfterSave is true on every save.
                    var request = new SaveInvoiceAddressRequest()
                    {
                        Request = entity,
                        RefetchAfterSave = true
                    };
                    response = await VMService.DataService.PurchasingDataserviceAPI.SaveInvoiceAddress(request, token);
                }
                catch (OperationCanceledException)
                { }
                // All three conditions must hold. For example, OperationSuccess true with
                // RecordsAffected 0 still ends in the null return below.
                if (response != null && response.RecordsAffected > 0 && response.OperationSuccess)
                {
                    return response;
                }
            }
            return null;
        }

        /// <summary>
        /// Each rule returns an empty string when the value passes and a message string when it
        /// fails.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                string statusMessage = string.Empty;
                // Whitespace counts as missing, so "  " produces "Select company." just as null or
                // "" does.
                if (string.IsNullOrWhiteSpace(AccountingCompanyId))
                {
                    statusMessage = "Select company.";
                }
                return statusMessage;
            });

            AddPropertyValidation(() => VesselId, () =>
            {
                string statusMessage = string.Empty;
                // Same rule as the company check: null, empty or all-whitespace vessel ids fail.
                if (string.IsNullOrWhiteSpace(VesselId))
                {
                    statusMessage = "Select vessel.";
                }
                return statusMessage;
            });
            AddPropertyValidation(() => InvoiceAddress1, () =>
            {
                string statusMessage = string.Empty;
                // Length is measured on the raw string, spaces included. A line of exactly 80
                // characters passes and 81 fails, while any all-whitespace value is skipped,
                // however long it is.
                if (!string.IsNullOrWhiteSpace(InvoiceAddress1) && InvoiceAddress1.Length > 80)
                {
                    statusMessage = "Maximum length exceeded for text";
                }
                return statusMessage;
            });

            AddPropertyValidation(() => InvoiceAddress2, () =>
            {
                string statusMessage = string.Empty;
                // Same 80-character limit, applied to the second line.
                if (!string.IsNullOrWhiteSpace(InvoiceAddress2) && InvoiceAddress2.Length > 80)
                {
                    statusMessage = "Maximum length exceeded for text";
                }
                return statusMessage;
            });

            AddPropertyValidation(() => InvoiceAddress3, () =>
            {
                string statusMessage = string.Empty;
                // Same limit for the third line.
                if (!string.IsNullOrWhiteSpace(InvoiceAddress3) && InvoiceAddress3.Length > 80)
                {
                    statusMessage = "Maximum length exceeded for text";
                }
                return statusMessage;
            });

            AddPropertyValidation(() => InvoiceAddress4, () =>
            {
                string statusMessage = string.Empty;
                // Same limit for the fourth line.
                if (!string.IsNullOrWhiteSpace(InvoiceAddress4) && InvoiceAddress4.Length > 80)
                {
                    statusMessage = "Maximum length exceeded for text";
                }
                return statusMessage;
            });

            AddPropertyValidation(() => InvoiceAddress5, () =>
            {
                string statusMessage = string.Empty;
                // Same limit for the fifth line.
                if (!string.IsNullOrWhiteSpace(InvoiceAddress5) && InvoiceAddress5.Length > 80)
                {
                    statusMessage = "Maximum length exceeded for text";
                }
                return statusMessage;
            });

            AddPropertyValidation(() => InvoiceAddress6, () =>
            {
                string statusMessage = string.Empty;
                // Same limit for the sixth line; an empty or null line is always accepted.
                if (!string.IsNullOrWhiteSpace(InvoiceAddress6) && InvoiceAddress6.Length > 80)
                {
                    statusMessage = "Maximum length exceeded for text";
                }
                return statusMessage;
            });
        }
    }
}
