/*
 * Makes a CrewAllotmentDetailsResponse bindable by mirroring its fields as properties over the
 * base class's Entity. The string properties are names, ids, currencies and frequency; the flags
 * cover activity, invoice approval and the APS settings. Reads fall back to null or false when no
 * entity is wrapped. Each setter follows one order: it stops if there is no entity, compares with
 * Equals, writes and calls AddConditionalIsDirty only on a difference, and then raises
 * PropertyChanged. Because the entity is the only store, changes made to it elsewhere show up on
 * the next read, but this class raises no notification for them.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewAllotmentDetailsResponseViewModel : BaseEntityWrapper<CrewAllotmentDetailsResponse>
    {

        #region PROPERTIES

        public string PayId
        {
            // Reads the entity on every access and caches nothing, so the value is current even if
            // the entity was changed without going through this setter.
            get => Entity?.PayId;
            set
            {
                // Without an entity the value is discarded and no notification fires.
                if (Entity != null)
                {
                    if (!Equals(Entity.PayId, value))
                    {
                        Entity.PayId = value;
                        AddConditionalIsDirty();
                    }

                    // Fires after the conditional write, so a listener that reads PayId gets the
                    // new value; it also fires for an unchanged assignment.
                    RaisePropertyChanged(() => PayId);
                }
            }
        }

        public string PayPeriod
        {
            get => Entity?.PayPeriod;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayPeriod, value))
                    {
                        Entity.PayPeriod = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayPeriod);
                }
            }
        }

        public string PayrollStatus
        {
            get => Entity?.PayrollStatus;
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal and case-sensitive, so "a" over "A" counts as a
                    // change and marks the wrapper dirty.
                    if (!Equals(Entity.PayrollStatus, value))
                    {
                        Entity.PayrollStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayrollStatus);
                }
            }
        }

        public string CompanyName
        {
            get => Entity?.CompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public bool IsActive
        {
            // No entity reads as inactive, the same as a stored false.
            get => Entity?.IsActive ?? false;
            set
            {
                if (Entity != null)
                {
                    // The write and the dirty mark happen only when the flag actually flips;
                    // assigning true over true only re-notifies.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string AccountingCompanyName
        {
            get => Entity?.AccountingCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }

        public string FrequencyIdentifier
        {
            get => Entity?.FrequencyIdentifier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FrequencyIdentifier, value))
                    {
                        Entity.FrequencyIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FrequencyIdentifier);
                }
            }
        }

        public string FrequencyDescription
        {
            get => Entity?.FrequencyDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FrequencyDescription, value))
                    {
                        Entity.FrequencyDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FrequencyDescription);
                }
            }
        }

        public string ClientCurr
        {
            get => Entity?.ClientCurr;
            set
            {
                if (Entity != null)
                {
                    // Values compare case-sensitively, so a value that differs only in letter case
                    // is written and marks dirty.
                    if (!Equals(Entity.ClientCurr, value))
                    {
                        Entity.ClientCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientCurr);
                }
            }
        }

        public string VesselAccountingOffice
        {
            get => Entity?.VesselAccountingOffice;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselAccountingOffice, value))
                    {
                        Entity.VesselAccountingOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselAccountingOffice);
                }
            }
        }

        public string ChartHeaderId
        {
            get => Entity?.ChartHeaderId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        public string ClientName
        {
            get => Entity?.ClientName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        /// <summary>
        /// Kept separate from ClientCurr; setting one neither changes nor re-notifies the other.
        /// </summary>
        public string AccCompanyCurr
        {
            get => Entity?.AccCompanyCurr;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccCompanyCurr, value))
                    {
                        Entity.AccCompanyCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccCompanyCurr);
                }
            }
        }

        public bool IsInvoiceApprovalRequired
        {
            get => Entity?.IsInvoiceApprovalRequired ?? false;
            set
            {
                if (Entity != null)
                {
                    // Notifies only this property; no other property here is recalculated or
                    // re-raised when the flag changes.
                    if (!Equals(Entity.IsInvoiceApprovalRequired, value))
                    {
                        Entity.IsInvoiceApprovalRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsInvoiceApprovalRequired);
                }
            }
        }

        public bool IsVesselRegisteredWithAPS
        {
            get => Entity?.IsVesselRegisteredWithAPS ?? false;
            set
            {
                if (Entity != null)
                {
                    // Setting this flag does not change or re-notify IsImportAllowedOnAPSVessel;
                    // this class keeps no link between the two flags.
                    if (!Equals(Entity.IsVesselRegisteredWithAPS, value))
                    {
                        Entity.IsVesselRegisteredWithAPS = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsVesselRegisteredWithAPS);
                }
            }
        }

        public bool IsImportAllowedOnAPSVessel
        {
            get => Entity?.IsImportAllowedOnAPSVessel ?? false;
            set
            {
                if (Entity != null)
                {
                    // Can be set independently of IsVesselRegisteredWithAPS, including to true
                    // while that flag is false; nothing here checks the combination.
                    if (!Equals(Entity.IsImportAllowedOnAPSVessel, value))
                    {
                        Entity.IsImportAllowedOnAPSVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsImportAllowedOnAPSVessel);
                }
            }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Wraps an existing entity with dirty marking on by default.
        /// </summary>
        public CrewAllotmentDetailsResponseViewModel(CrewAllotmentDetailsResponse entity, INavigationContext context) : this(entity, context, true) { }

        public CrewAllotmentDetailsResponseViewModel(CrewAllotmentDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true) { }

        public CrewAllotmentDetailsResponseViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates a new CrewAllotmentDetailsResponse so every setter has a target; the third base
        /// argument is true here and false when an entity is supplied.
        /// </summary>
        public CrewAllotmentDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new CrewAllotmentDetailsResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Passes nothing to the base; if Entity stays null, strings read as null, flags as false,
        /// and all setters are ignored.
        /// </summary>
        public CrewAllotmentDetailsResponseViewModel() { }

        #endregion
    }
}
