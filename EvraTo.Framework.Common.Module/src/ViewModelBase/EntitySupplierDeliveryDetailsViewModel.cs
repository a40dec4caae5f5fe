/*
 * Presents a supplier's contact, address, classification and compliance details to bound views,
 * with each property passing straight through to a field of the wrapped Entity. Reading works
 * without an Entity: reference and nullable properties return null, while the plain bool flags
 * return false. Every setter ignores assignments until Entity is present, writes and calls
 * AddConditionalIsDirty only when the new value differs from the stored one, and then raises a
 * notification naming just that property. Related fields such as Country and CountryId, or the
 * compliance flag and its document id, are stored separately and never updated together.
 */
#region Using Directives
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapping EntitySupplierDeliveryDetails through the generic base gives the properties typed
    /// access to its fields through Entity, with no local copy of any value.
    /// </summary>
    public class EntitySupplierDeliveryDetailsViewModel : BaseEntityWrapper<EntitySupplierDeliveryDetails>
    {
        #region Properties 
        private bool _isLastIndex;
        /// <summary>
        /// The getter's null-conditional read returns null when no Entity is attached, so bindings
        /// can evaluate this before the record is loaded without an exception.
        /// </summary>
        public string CompanyId
        {
            get
            {
                return Entity?.CompanyId;
            }

            set
            {
                // An assignment made while Entity is null is dropped silently with no
                // notification; the same value must be set again once Entity exists.
                if (Entity != null)
                {
                    // Equal values skip both the write and the dirty call; for example, setting
                    // the same company id that was loaded leaves the wrapper's dirty handling
                    // untouched.
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        // Placed inside the difference check so that only real edits reach the
                        // dirty handling, and after the write so the entity already carries the
                        // new value.
                        this.AddConditionalIsDirty();
                    }
                    // Outside the difference check, so the notification fires on every assignment
                    // while Entity exists, including one that changed nothing.
                    RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }


        /// <summary>
        /// Company name and company id are independent fields; changing one does not clear or
        /// refresh the other.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return Entity?.CompanyName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }


        public string Address
        {
            get
            {
                return Entity?.Address;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Address);
                }
            }
        }


        /// <summary>
        /// Country text and CountryId below are stored separately, so selecting a new CountryId
        /// leaves this text as it was unless it is assigned too.
        /// </summary>
        public string Country
        {
            get
            {
                return Entity?.Country;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Country);
                }
            }
        }


        /// <summary>
        /// Currency is plain text compared as a whole string, so a value differing only in case
        /// still counts as an edit.
        /// </summary>
        public string Currency
        {
            get
            {
                return Entity?.Currency;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        public string State
        {
            get
            {
                return Entity?.State;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.State);
                }
            }
        }


        /// <summary>
        /// Town, State, PostCode and Country are not checked against each other here; any
        /// combination is accepted.
        /// </summary>
        public string Town
        {
            get
            {
                return Entity?.Town;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Town);
                }
            }
        }

        /// <summary>
        /// A nullable flag with three states: null, true and false; going from null to false is a
        /// change and marks the wrapper dirty.
        /// </summary>
        public bool? IsBELVITO
        {
            get
            {
                return Entity?.IsBELVITO;

            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBELVITO, value))
                    {
                        Entity.IsBELVITO = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsBELVITO);
                }
            }
        }
        /// <summary>
        /// Changing this id raises only the CountryId notification; a view bound to Country is not
        /// told to refresh.
        /// </summary>
        public string CountryId
        {
            get
            {
                return Entity?.CountryId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryId);
                }
            }
        }


        /// <summary>
        /// Nullable enumeration: null means no rating is stored and differs from every defined
        /// rating, so clearing a rating is itself a tracked edit.
        /// </summary>
        public SupplierRating? SupplierRating
        {
            get
            {
                return Entity?.SupplierRating;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierRating, value))
                    {
                        Entity.SupplierRating = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierRating);
                }
            }
        }


        /// <summary>
        /// Held as free text rather than an enumeration, unlike SupplierRating, so no set of
        /// allowed values is enforced here.
        /// </summary>
        public string SupplierType
        {
            get
            {
                return Entity?.SupplierType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierType, value))
                    {
                        Entity.SupplierType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierType);
                }
            }
        }

        /// <summary>
        /// Contact fields from here down to PostCode are stored exactly as given; no format or
        /// length is checked before they reach the entity.
        /// </summary>
        public string Email
        {
            get
            {
                return Entity?.Email;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Email);
                }
            }
        }
        public string Fax
        {
            get
            {
                return Entity?.Fax;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Fax);
                }
            }
        }

        public string Telephone
        {
            get
            {
                return Entity?.Telephone;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Telephone);
                }
            }
        }
        public string WebAddress
        {
            get
            {
                return Entity?.WebAddress;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WebAddress, value))
                    {
                        Entity.WebAddress = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WebAddress);
                }
            }
        }


        public string PostCode
        {
            get
            {
                return Entity?.PostCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PostCode, value))
                    {
                        Entity.PostCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PostCode);
                }
            }
        }

        /// <summary>
        /// Nullable count of days: null and 0 are different values, so replacing an unset value
        /// with 0 is recorded as a change; negative numbers are not rejected here.
        /// </summary>
        public int? CreditDays
        {
            get
            {
                return Entity?.CreditDays;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreditDays, value))
                    {
                        Entity.CreditDays = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreditDays);
                }
            }
        }

        /// <summary>
        /// Accepts any int or null as assigned; nothing here ties it to other invoice data.
        /// </summary>
        public int? NoOfInvoices
        {
            get
            {
                return Entity?.NoOfInvoices;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NoOfInvoices, value))
                    {
                        Entity.NoOfInvoices = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfInvoices);
                }
            }
        }
        /// <summary>
        /// Nullable like IsBELVITO, and unlike the plain bool flags further down, so the view can
        /// tell an unknown state apart from false.
        /// </summary>
        public bool? IsAPValid
        {
            get
            {
                return Entity?.IsAPValid;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAPValid, value))
                    {
                        Entity.IsAPValid = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAPValid);
                }
            }
        }
        /// <summary>
        /// A plain text field with the same pass-through pattern; an empty string differs from
        /// null, so replacing null with an empty string counts as an edit.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// Management type and ManagementEndDate below are independent; setting an end date neither
        /// requires nor changes a management type.
        /// </summary>
        public string ManagementType
        {
            get
            {
                return Entity?.ManagementType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementType, value))
                    {
                        Entity.ManagementType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ManagementType);
                }
            }
        }
        /// <summary>
        /// A separate id from CompanyId; the two are never synchronised by this wrapper.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Compared as a whole nullable DateTime, so moving the date, or clearing it to null,
        /// counts as an edit.
        /// </summary>
        public DateTime? ManagementEndDate
        {
            get
            {
                return Entity?.ManagementEndDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ManagementEndDate);
                }
            }
        }

        /// <summary>
        /// Non-nullable flag: with no Entity the getter falls back to false instead of null, so an
        /// absent record and a record with the flag off read the same.
        /// </summary>
        public bool IsAgent
        {
            get
            {
                return Entity != null ? Entity.IsAgent : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAgent, value))
                    {
                        Entity.IsAgent = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAgent);
                }
            }
        }
        /// <summary>
        /// Follows the same false fallback as IsAgent; setting false over false changes nothing but
        /// still raises the notification.
        /// </summary>
        public bool IsCompanyCertified
        {
            get
            {
                return Entity != null ? Entity.IsCompanyCertified : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCompanyCertified, value))
                    {
                        Entity.IsCompanyCertified = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCompanyCertified);
                }
            }
        }

        /// <summary>
        /// Not linked to CompanyComplianceDocId: turning this flag on or off neither sets nor
        /// clears the document id.
        /// </summary>
        public bool IsCompanyCompliance
        {
            get
            {
                return Entity != null ? Entity.IsCompanyCompliance : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCompanyCompliance, value))
                    {
                        Entity.IsCompanyCompliance = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCompanyCompliance);
                }
            }
        }

        /// <summary>
        /// Stored independently of IsCompanyCompliance, so it may hold a value while that flag is
        /// false.
        /// </summary>
        public string CompanyComplianceDocId
        {
            get
            {
                return Entity?.CompanyComplianceDocId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyComplianceDocId, value))
                    {
                        Entity.CompanyComplianceDocId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyComplianceDocId);
                }
            }
        }
        /// <summary>
        /// Kept separate from Telephone and Fax; each contact number has its own field and
        /// notification.
        /// </summary>
        public string MobileNo
        {
            get
            {
                return Entity?.MobileNo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobileNo, value))
                    {
                        Entity.MobileNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MobileNo);
                }
            }
        }
        /// <summary>
        /// Last property of the wrapper; a new field needs the same Entity null check, difference
        /// check, dirty call and notification to behave like the rest.
        /// </summary>
        public string CompanyTypeId
        {
            get
            {
                return Entity?.CompanyTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyTypeId, value))
                    {
                        Entity.CompanyTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyTypeId);
                }
            }
        }

        #endregion
    }
}
