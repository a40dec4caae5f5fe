/*
 * Wraps an OrderDetailsForQuoteAuthorization entity so a view can bind to it. Most properties read
 * from and write to the wrapped Entity: they mark the wrapper dirty only when a value really
 * changes, and they raise a change notification on every set. A second group of properties, the
 * auxiliary identifiers and ApplicableAuxFlags, live only in fields of this wrapper and never
 * touch the entity. AddValidationRules registers one rule per property name. The Account rule
 * always applies; each identifier rule applies only when the matching flag in ApplicableAuxFlags
 * is true. Cleanup clears the flags before handing off to the base cleanup.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// OrderDetailsForQuoteAuthorizationViewModel class
    /// </summary>
    public partial class OrderDetailsForQuoteAuthorizationViewModel : BaseEntityWrapper<OrderDetailsForQuoteAuthorization>
    {
        #region Variables
        #region Private
        /// <summary>
        /// Flags saying which auxiliary identifiers the current account requires. While this is
        /// null, every identifier rule returns null, so none of those identifiers is required.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;

        /// <summary>
        /// Auxiliary identifier values are kept only on this wrapper, not on the entity, so setting
        /// them neither changes the entity nor calls AddConditionalIsDirty.
        /// </summary>
        private string _claimsIdentifier;
        private string _seasonalIdentifier;
        private string _nationalityIdentifier;
        private string _vesselManagementIdentifier;
        private string _crewRankIdentifier;
        private string _general1Identifier;
        private string _general3Identifier;
        #endregion
        #endregion

        #region Properties
        #region Public

        /// <summary>
        /// Purchase Order
        /// </summary>
        public string OrderId
        {
            // The null-conditional read returns null until an entity is attached, instead of
            // throwing.
            get => this.Entity?.OrderId;
            set
            {
                // With no entity attached the setter does nothing, not even raise a notification,
                // so a value assigned before the entity exists is dropped.
                if (this.Entity != null)
                {
                    // Only a real change calls AddConditionalIsDirty. Assigning the same text
                    // again leaves the dirty state as it is, and the static Equals treats two
                    // nulls as equal.
                    if (!Equals(this.Entity.OrderId, value))
                    {
                        this.Entity.OrderId = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notification sits outside the change check, so it fires on every set
                    // while an entity exists, even when the value is unchanged.
                    this.RaisePropertyChanged(() => this.OrderId);
                }
            }
        }
        
        /// <summary>
        /// Accounting Company ID
        /// </summary>
        public string AccountingCompanyId
        {
            get => this.Entity?.AccountingCompanyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Purchase Order Number
        /// </summary>
        public string OrderNumber
        {
            get => this.Entity?.OrderNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        /// <summary>
        /// Order Title
        /// </summary>
        public string OrderTitle
        {
            get => this.Entity?.OrderTitle;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OrderTitle, value))
                    {
                        this.Entity.OrderTitle = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderTitle);
                }
            }
        }

        /// <summary>
        /// Vessel
        /// </summary>
        public string VesselId
        {
            get => this.Entity?.VesselId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Vessel Currency ID
        /// </summary>
        public string VesselCurrencyId
        {
            get => this.Entity?.VesselCurrencyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselCurrencyId, value))
                    {
                        this.Entity.VesselCurrencyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselCurrencyId);
                }
            }
        }

        /// <summary>
        /// Freight Accrual
        /// </summary>
        public decimal FreightAccrual
        {
            // The ?? 0 fallback turns a missing entity into zero, so readers cannot tell "no
            // entity" from a zero accrual.
            get => this.Entity?.FreightAccrual ?? 0;
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality compares numeric value only. For example, changing 1.0 to
                    // 1.00 counts as no change: the entity keeps 1.0 and nothing is marked dirty.
                    if (!Equals(this.Entity.FreightAccrual, value))
                    {
                        this.Entity.FreightAccrual = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FreightAccrual);
                }
            }
        }

        /// <summary>
        /// Account
        /// </summary>
        public string AccountId
        {
            get => this.Entity?.AccountId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        /// <summary>
        /// Account Description
        /// </summary>
        public string AccountDescription
        {
            get => this.Entity?.AccountDescription;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AccountDescription, value))
                    {
                        this.Entity.AccountDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountDescription);
                }
            }
        }

        /// <summary>
        /// Date Updated
        /// </summary>
        public DateTime? DateUpdated
        {
            // Returns null both when no entity is attached and when the entity has no date.
            get => this.Entity?.DateUpdated;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DateUpdated, value))
                    {
                        this.Entity.DateUpdated = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DateUpdated);
                }
            }
        }

        /// <summary>
        /// Vessel Expenditure Limit
        /// </summary>
        public decimal? VesselExpenditureLimit
        {
            // Unlike FreightAccrual there is no zero fallback. Null means either no entity or no
            // limit, which stays distinct from a limit of 0.
            get => this.Entity?.VesselExpenditureLimit;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselExpenditureLimit, value))
                    {
                        this.Entity.VesselExpenditureLimit = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselExpenditureLimit);
                }
            }
        }

        /// <summary>
        /// Auxiliaries
        /// </summary>
        public AuxiliaryDetail Auxiliaries
        {
            get => this.Entity?.Auxiliaries;
            set
            {
                if (this.Entity != null)
                {
                    // For this reference type, Equals uses AuxiliaryDetail's own Equals. If that
                    // is not overridden, it compares references, so assigning a new instance with
                    // the same contents still marks the wrapper dirty.
                    if (!Equals(this.Entity.Auxiliaries, value))
                    {
                        this.Entity.Auxiliaries = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Auxiliaries);
                }
            }
        }

        /// <summary>
        /// Order Type
        /// </summary>
        /// <value>
        /// Order Type
        /// </value>
        public PurchaseOrderType? OrderType
        {
            get => this.Entity?.OrderType;
            set
            {
                if (this.Entity != null)
                {
                    // Both nullable enum values are boxed before comparison. Two nulls count as
                    // equal, while null against any member counts as a change.
                    if (!Equals(this.Entity.OrderType, value))
                    {
                        this.Entity.OrderType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderType);
                }
            }
        }

        /// <summary>
        /// Packaging Accrual
        /// </summary>
        public decimal PackagingAccrual
        {
            // Uses the same zero fallback as FreightAccrual, so a missing entity reads as 0.
            get => this.Entity?.PackagingAccrual ?? 0;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PackagingAccrual, value))
                    {
                        this.Entity.PackagingAccrual = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PackagingAccrual);
                }
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Private
        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // Each rule is keyed by the property name taken from the lambda and returns an error
            // message, or null when the value is valid. The account rule has no condition: null,
            // "" and "   " all produce the message.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.AccountId), () =>
            {
                if (string.IsNullOrWhiteSpace(this.AccountId))
                {
                    return "Account code is mandatory.";
                }

                return null;
            });

            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.ClaimsIdentifier), () =>
            {
                // A null flags object short-circuits before any flag is read. Only a flag that
                // equals true makes the identifier required. For example, AuxClaims true with
                // ClaimsIdentifier "  " yields the message, while AuxClaims false yields null
                // whatever the identifier holds.
                if (this.ApplicableAuxFlags != null && 
                    this.ApplicableAuxFlags.AuxClaims == true && 
                    string.IsNullOrWhiteSpace(this.ClaimsIdentifier))
                {
                    return "Insurance claim is mandatory.";
                }
                return null;
            });

            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.SeasonalIdentifier), () =>
            {
                // Same pattern as the claims rule, driven by AuxSeasonal.
                if (this.ApplicableAuxFlags != null &&
                    this.ApplicableAuxFlags.AuxSeasonal == true &&
                    string.IsNullOrWhiteSpace(this.SeasonalIdentifier))
                {
                    return "Seasonal is mandatory.";
                }
                return null;
            });

            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.NationalityIdentifier), () =>
            {
                // Same pattern, driven by AuxNationality.
                if (this.ApplicableAuxFlags != null &&
                    this.ApplicableAuxFlags.AuxNationality == true &&
                    string.IsNullOrWhiteSpace(this.NationalityIdentifier))
                {
                    return "Nationality is mandatory.";
                }
                return null;
            });


            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.CrewRankIdentifier), () =>
            {
                // Same pattern, driven by AuxRank. It checks CrewRankIdentifier, not any field of
                // the entity.
                if (this.ApplicableAuxFlags != null &&
                    this.ApplicableAuxFlags.AuxRank == true &&
                    string.IsNullOrWhiteSpace(this.CrewRankIdentifier))
                {
                    return "Rank is mandatory.";
                }
                return null;
            });

            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.VesselManagementIdentifier), () =>
            {
                // Driven by AuxVessel. It checks VesselManagementIdentifier, not the entity-backed
                // VesselId, even though the message says Vessel.
                if (this.ApplicableAuxFlags != null &&
                    this.ApplicableAuxFlags.AuxVessel == true &&
                    string.IsNullOrWhiteSpace(this.VesselManagementIdentifier))
                {
                    return "Vessel is mandatory.";
                }
                return null;
            });

            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.General1Identifier), () =>
            {
                // Same pattern, driven by AuxGeneral1.
                if (this.ApplicableAuxFlags != null &&
                    this.ApplicableAuxFlags.AuxGeneral1 == true &&
                    string.IsNullOrWhiteSpace(this.General1Identifier))
                {
                    return "General 1 is mandatory.";
                }
                return null;
            });

            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.General3Identifier), () =>
            {
                // Same pattern, driven by AuxGeneral3.
                if (this.ApplicableAuxFlags != null &&
                    this.ApplicableAuxFlags.AuxGeneral3 == true &&
                    string.IsNullOrWhiteSpace(this.General3Identifier))
                {
                    return "General 3 is mandatory.";
                }
                return null;
            });
        }
        #endregion

        #region Public
        /// <summary>
        /// This method is automatically invoked when the View gets Unloaded
        /// </summary>
        public override void Cleanup()
        {
            // The guard skips the assignment, and so the notification, when the flags are already
            // null.
            if (this.ApplicableAuxFlags != null)
            {
                // Assigning through the property rather than the field raises a ApplicableAuxFlags
                // notification before base.Cleanup runs.
                this.ApplicableAuxFlags = null;
            }

            base.Cleanup();
        }
        #endregion
        #endregion

        /// <summary>
        /// The rules read these flags each time they are evaluated. This setter has no equality
        /// check, so assigning the same instance still raises a notification, and the setter does
        /// not rerun any rule itself.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set
            {
                _applicableAuxFlags = value;
                RaisePropertyChanged(() => ApplicableAuxFlags);
            }
        }

        /// <summary>
        /// This and the identifier properties below store the value and notify on every set. They
        /// do no equality check, no dirty marking and no write to the entity.
        /// </summary>
        public string ClaimsIdentifier
        {
            get { return _claimsIdentifier; }
            set
            {
                _claimsIdentifier = value;
                RaisePropertyChanged(() => ClaimsIdentifier);
            }
        }

        /// <summary>
        /// Checked by the seasonal rule only when AuxSeasonal is true.
        /// </summary>
        public string SeasonalIdentifier
        {
            get { return _seasonalIdentifier; }
            set
            {
                _seasonalIdentifier = value;
                RaisePropertyChanged(() => SeasonalIdentifier);
            }
        }

        /// <summary>
        /// Checked by the nationality rule only when AuxNationality is true.
        /// </summary>
        public string NationalityIdentifier
        {
            get { return _nationalityIdentifier; }
            set
            {
                _nationalityIdentifier = value;
                RaisePropertyChanged(() => NationalityIdentifier);
            }
        }

        /// <summary>
        /// Checked by the rule driven by AuxVessel.
        /// </summary>
        public string VesselManagementIdentifier
        {
            get { return _vesselManagementIdentifier; }
            set
            {
                _vesselManagementIdentifier = value;
                RaisePropertyChanged(() => VesselManagementIdentifier);
            }
        }

        /// <summary>
        /// Checked by the rank rule only when AuxRank is true.
        /// </summary>
        public string CrewRankIdentifier
        {
            get { return _crewRankIdentifier; }
            set
            {
                _crewRankIdentifier = value;
                RaisePropertyChanged(() => CrewRankIdentifier);
            }
        }

        /// <summary>
        /// Checked only when AuxGeneral1 is true.
        /// </summary>
        public string General1Identifier
        {
            get { return _general1Identifier; }
            set
            {
                _general1Identifier = value;
                RaisePropertyChanged(() => General1Identifier);
            }
        }

        /// <summary>
        /// Checked only when AuxGeneral3 is true.
        /// </summary>
        public string General3Identifier
        {
            get { return _general3Identifier; }
            set
            {
                _general3Identifier = value;
                RaisePropertyChanged(() => General3Identifier);
            }
        }
    }
}
