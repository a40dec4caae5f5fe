/*
 * Exposes the string fields of a wrapped VesselManagementBasicInfoDetail entity as bindable
 * properties. These cover a business establishment's contact details, the owner, registered owner
 * and beneficial owner names with their ids, the management type and the accounting office. Every
 * getter reads straight from Entity and every setter writes straight back to it, so the entity is
 * the only state and the view model keeps no copy. A setter compares the incoming value with the
 * stored one, and only when they differ does it write and call AddConditionalIsDirty; it then
 * calls RaisePropertyChanged for that property. While Entity is null, getters return null and
 * setters do nothing.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No constructor is declared here, so the class has only the implicit public parameterless
    /// one, which calls the base's parameterless constructor; Entity is whatever the base sets up
    /// from there.
    /// </summary>
    public class VesselManagementBasicInfoDetailViewModel: BaseEntityWrapper<VesselManagementBasicInfoDetail>
    {

        #region BusinessEstablishmentName
        public string BusinessEstablishmentName
        {
            // Returns null both when there is no Entity and when the entity's own value is null,
            // so a binding cannot tell those two cases apart.
            get { return Entity != null ? Entity.BusinessEstablishmentName : null; }
            set
            {
                // With no Entity the assignment is dropped silently: nothing is stored, nothing
                // reaches AddConditionalIsDirty and no change is raised.
                if (Entity != null)
                {
                    // The static Object.Equals treats two nulls as equal and otherwise uses string
                    // equality, which is ordinal and case sensitive. For example, "north" to
                    // "North" counts as a change, but assigning the current text again does not.
                    if (!Object.Equals(Entity.BusinessEstablishmentName, value))
                    {
                        Entity.BusinessEstablishmentName = value;
                        // Reached only after a real change, so re-entering an unchanged name never
                        // touches the dirty tracking.
                        AddConditionalIsDirty();
                    }
                    // Sits outside the equality check, so listeners are notified of every
                    // assignment made while an Entity exists, including one that left the value
                    // unchanged.
                    RaisePropertyChanged(() => this.BusinessEstablishmentName);
                }
            }
        }
        #endregion

        #region BusinessEstablishmentVATNumber
        /// <summary>
        /// Stored exactly as given; this setter does no format check on the VAT number.
        /// </summary>
        public string BusinessEstablishmentVATNumber
        {
            get { return Entity != null ? Entity.BusinessEstablishmentVATNumber : null; }
            set
            {
                if (Entity != null)
                {
                    // A null and an empty string differ under Object.Equals, so replacing a null
                    // VAT number with "" is written and reaches AddConditionalIsDirty.
                    if (!Object.Equals(Entity.BusinessEstablishmentVATNumber, value))
                    {
                        Entity.BusinessEstablishmentVATNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BusinessEstablishmentVATNumber);
                }
            }
        }
        #endregion

        #region BusinessEstablishmentAddress1
        public string BusinessEstablishmentAddress1
        {
            get { return Entity != null ? Entity.BusinessEstablishmentAddress1 : null; }
            set
            {
                if (Entity != null)
                {
                    // Trailing spaces count: "Line A" and "Line A " differ, so the second
                    // assignment writes and marks the change.
                    if (!Object.Equals(Entity.BusinessEstablishmentAddress1, value))
                    {
                        Entity.BusinessEstablishmentAddress1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BusinessEstablishmentAddress1);
                }
            }
        }
        #endregion

        #region BusinessEstablishmentTown
        /// <summary>
        /// Writes only the entity's town field; post code and country name keep their values.
        /// </summary>
        public string BusinessEstablishmentTown
        {
            get { return Entity != null ? Entity.BusinessEstablishmentTown : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BusinessEstablishmentTown, value))
                    {
                        Entity.BusinessEstablishmentTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BusinessEstablishmentTown);
                }
            }
        }
        #endregion

        #region BusinessEstablishmentTelephone
        public string BusinessEstablishmentTelephone
        {
            get { return Entity != null ? Entity.BusinessEstablishmentTelephone : null; }
            set
            {
                if (Entity != null)
                {
                    // No normalisation is applied before comparing, so "01 23" and "0123" are
                    // different values and switching between them is a change.
                    if (!Object.Equals(Entity.BusinessEstablishmentTelephone, value))
                    {
                        Entity.BusinessEstablishmentTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BusinessEstablishmentTelephone);
                }
            }
        }
        #endregion

        #region BusinessEstablishmentFax
        /// <summary>
        /// Same read-through and write-through as the telephone property, with its own change
        /// notification.
        /// </summary>
        public string BusinessEstablishmentFax
        {
            get { return Entity != null ? Entity.BusinessEstablishmentFax : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BusinessEstablishmentFax, value))
                    {
                        Entity.BusinessEstablishmentFax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BusinessEstablishmentFax);
                }
            }
        }
        #endregion

        #region BusinessEstablishmentEMail
        public string BusinessEstablishmentEMail
        {
            get { return Entity != null ? Entity.BusinessEstablishmentEMail : null; }
            set
            {
                if (Entity != null)
                {
                    // Compared case sensitively, so changing only the letter case of the address
                    // still counts as a change.
                    if (!Object.Equals(Entity.BusinessEstablishmentEMail, value))
                    {
                        Entity.BusinessEstablishmentEMail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BusinessEstablishmentEMail);
                }
            }
        }
        #endregion

        #region BusinessEstablishmentCountryName
        /// <summary>
        /// Free text; nothing here ties the country name to BusinessEstablishmentPostCode or
        /// BusinessEstablishmentTown.
        /// </summary>
        public string BusinessEstablishmentCountryName
        {
            get { return Entity != null ? Entity.BusinessEstablishmentCountryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BusinessEstablishmentCountryName, value))
                    {
                        Entity.BusinessEstablishmentCountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BusinessEstablishmentCountryName);
                }
            }
        }
        #endregion

        #region BusinessEstablishmentPostCode
        /// <summary>
        /// Kept as a string, so leading zeros in a post code are preserved.
        /// </summary>
        public string BusinessEstablishmentPostCode
        {
            get { return Entity != null ? Entity.BusinessEstablishmentPostCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BusinessEstablishmentPostCode, value))
                    {
                        Entity.BusinessEstablishmentPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BusinessEstablishmentPostCode);
                }
            }
        }
        #endregion

        #region OwnerClientName
        /// <summary>
        /// Setting the name leaves OwnerClientId untouched. To keep the pair in step a caller sets
        /// both, and each raises its own notification.
        /// </summary>
        public string OwnerClientName
        {
            get { return Entity != null ? Entity.OwnerClientName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OwnerClientName, value))
                    {
                        Entity.OwnerClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OwnerClientName);
                }
            }
        }
        #endregion

        #region OwnerClientId
        /// <summary>
        /// Ids are strings, so "007" and "7" are different values and moving between them is a
        /// change.
        /// </summary>
        public string OwnerClientId
        {
            get { return Entity != null ? Entity.OwnerClientId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OwnerClientId, value))
                    {
                        Entity.OwnerClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OwnerClientId);
                }
            }
        }
        #endregion

        #region RegisteredOwnerName
        /// <summary>
        /// Independent of RegisteredOwnerId; updating one never updates the other.
        /// </summary>
        public string RegisteredOwnerName
        {
            get { return Entity != null ? Entity.RegisteredOwnerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RegisteredOwnerName, value))
                    {
                        Entity.RegisteredOwnerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RegisteredOwnerName);
                }
            }
        }
        #endregion

        #region RegisteredOwnerId
        /// <summary>
        /// Compared and written in the same way as RegisteredOwnerName, with a separate
        /// notification.
        /// </summary>
        public string RegisteredOwnerId
        {
            get { return Entity != null ? Entity.RegisteredOwnerId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RegisteredOwnerId, value))
                    {
                        Entity.RegisteredOwnerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RegisteredOwnerId);
                }
            }
        }
        #endregion

        #region BeneficialOwnerName
        /// <summary>
        /// Independent of BeneficialOwnerId and of the other owner fields.
        /// </summary>
        public string BeneficialOwnerName
        {
            get { return Entity != null ? Entity.BeneficialOwnerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BeneficialOwnerName, value))
                    {
                        Entity.BeneficialOwnerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BeneficialOwnerName);
                }
            }
        }
        #endregion

        #region BeneficialOwnerId
        /// <summary>
        /// An empty string and null are different ids here, so clearing one to the other is a
        /// change.
        /// </summary>
        public string BeneficialOwnerId
        {
            get { return Entity != null ? Entity.BeneficialOwnerId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BeneficialOwnerId, value))
                    {
                        Entity.BeneficialOwnerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BeneficialOwnerId);
                }
            }
        }
        #endregion

        #region ManagementType
        /// <summary>
        /// Any string is accepted; this setter checks the value against no fixed list of types.
        /// </summary>
        public string ManagementType
        {
            get { return Entity != null ? Entity.ManagementType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementType, value))
                    {
                        Entity.ManagementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ManagementType);
                }
            }
        }
        #endregion

        #region AccountingOffice
        /// <summary>
        /// Holds the office name only; AccountingOfficeId is set through its own property.
        /// </summary>
        public string AccountingOffice
        {
            get { return Entity != null ? Entity.AccountingOffice : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingOffice, value))
                    {
                        Entity.AccountingOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountingOffice);
                }
            }
        }
        #endregion

        #region AccountingOfficeId
        public string AccountingOfficeId
        {
            get { return Entity != null ? Entity.AccountingOfficeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingOfficeId, value))
                    {
                        Entity.AccountingOfficeId = value;
                        AddConditionalIsDirty();
                    }
                    // Raises a change for AccountingOfficeId alone, not for AccountingOffice.
                    RaisePropertyChanged(() => this.AccountingOfficeId);
                }
            }
        }
        #endregion
    }
}
