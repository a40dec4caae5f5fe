/*
 * Exposes each column of an MtsInterfaceOptionSetting entity as a bindable view-model property.
 * The wrapper keeps no copies: every getter reads straight from the wrapped Entity and every
 * setter writes straight back to it, so the entity is the only store. Each setter compares the old
 * and new value with Object.Equals, writes and calls AddConditionalIsDirty only on a real change,
 * and then raises a change notification even when the value was the same. While Entity is null,
 * getters give null and setters drop the value without marking anything or notifying, so an entity
 * must be attached before values are pushed in.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents the Mts_Interface_OptionSetting entity class.
    /// </summary>
    public class MtsInterfaceOptionSettingViewModel : BaseEntityWrapper<MtsInterfaceOptionSetting>
    {
        #region EVRATO generated
        /// <summary>This property represents the DbName property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string DbName
        {
            // Reads through to the entity on every call instead of caching. A change made directly
            // on the entity is therefore seen here at once, but this class raises no notification
            // for it.
            get
            {
                // With no entity the result is null, the same as a stored null. From this value
                // alone a caller cannot tell an unset DbName from a missing entity.
                return this.Entity != null ? this.Entity.DbName : null;
            }
            // Assigning while Entity is null does nothing at all: the value is lost, nothing is
            // marked dirty and no notification is sent.
            set
            {
                // This guard wraps both the write and the notification. Because the notification
                // sits inside it, a wrapper with no entity stays silent even when a view pushes a
                // value.
                if (this.Entity != null)
                {
                    // Object.Equals on two strings compares their text ordinally and
                    // case-sensitively, and two nulls count as equal. For example, a stored "Main"
                    // set to "Main" is no change, but set to "main" it is a change and is marked
                    // dirty.
                    if (!Object.Equals(this.Entity.DbName, value))
                    {
                        // The entity is written before the notification below, so a handler that
                        // reads DbName back through the getter already sees the new value.
                        this.Entity.DbName = value;
                        // Called only when the value really differs. Assigning the same value
                        // again leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound views re-read the
                    // property after every assignment. The lambda names the property by symbol, so
                    // renaming the property keeps the notification in step with it.
                    this.RaisePropertyChanged(() => this.DbName);
                }
            }
        }

        /// <summary>This property represents the DbServer property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string DbServer
        {
            get
            {
                // A plain pass-through. No trimming, case folding or validation is applied on read
                // or write, so the text comes back exactly as the entity holds it, empty string
                // included.
                return this.Entity != null ? this.Entity.DbServer : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Any string, null included, is accepted. Only equality with the current value
                    // decides whether the write and the dirty mark happen.
                    if (!Object.Equals(this.Entity.DbServer, value))
                    {
                        this.Entity.DbServer = value;
                        this.AddConditionalIsDirty();
                    }
                    // Like DbName, this notifies after every assignment made while an entity is
                    // attached, changed or not.
                    this.RaisePropertyChanged(() => this.DbServer);
                }
            }
        }

        /// <summary>This property represents the PDFFolder property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string PDFFolder
        {
            get
            {
                // No path checks are made here. The getter does not test whether the folder exists
                // or is well formed.
                return this.Entity != null ? this.Entity.PDFFolder : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Null and empty string are different values here. For example, stored null
                    // with new value "" gives Object.Equals(null, "") = false, so "" is written
                    // over null and the wrapper is marked dirty.
                    if (!Object.Equals(this.Entity.PDFFolder, value))
                    {
                        this.Entity.PDFFolder = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PDFFolder);
                }
            }
        }

        /// <summary>This property represents the SupdocumentsSuffixTIME property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SupdocumentsSuffixTIME
        {
            get
            {
                // The SupdocumentsSuffix properties are independent columns. Reading one never
                // consults another, and no default suffix is filled in when a column is null.
                return this.Entity != null ? this.Entity.SupdocumentsSuffixTIME : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Equality is case-sensitive, so changing only the letter case of a suffix
                    // counts as an edit and is marked dirty.
                    if (!Object.Equals(this.Entity.SupdocumentsSuffixTIME, value))
                    {
                        this.Entity.SupdocumentsSuffixTIME = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notification comes after the write, inside the entity guard, like every
                    // other setter in this class.
                    this.RaisePropertyChanged(() => this.SupdocumentsSuffixTIME);
                }
            }
        }

        /// <summary>This property represents the SupdocumentsSuffixSCM property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SupdocumentsSuffixSCM
        {
            get
            {
                return this.Entity != null ? this.Entity.SupdocumentsSuffixSCM : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SupdocumentsSuffixSCM, value))
                    {
                        this.Entity.SupdocumentsSuffixSCM = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupdocumentsSuffixSCM);
                }
            }
        }

        /// <summary>This property represents the SupdocumentsSuffixCBM property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SupdocumentsSuffixCBM
        {
            get
            {
                return this.Entity != null ? this.Entity.SupdocumentsSuffixCBM : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SupdocumentsSuffixCBM, value))
                    {
                        this.Entity.SupdocumentsSuffixCBM = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupdocumentsSuffixCBM);
                }
            }
        }

        /// <summary>This property represents the SupdocumentsSuffixCAT property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SupdocumentsSuffixCAT
        {
            get
            {
                return this.Entity != null ? this.Entity.SupdocumentsSuffixCAT : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SupdocumentsSuffixCAT, value))
                    {
                        this.Entity.SupdocumentsSuffixCAT = value;
                        this.AddConditionalIsDirty();
                    }
                    // Setting SupdocumentsSuffixCAT leaves the other suffix columns untouched;
                    // nothing here keeps them unique or consistent with each other.
                    this.RaisePropertyChanged(() => this.SupdocumentsSuffixCAT);
                }
            }
        }

        /// <summary>This property represents the SalesPostingAccount property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SalesPostingAccount
        {
            get
            {
                // The account is kept as free text. No lookup or format check is made when it is
                // read or assigned.
                return this.Entity != null ? this.Entity.SalesPostingAccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SalesPostingAccount, value))
                    {
                        this.Entity.SalesPostingAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesPostingAccount);
                }
            }
        } 

        /// <summary>This property represents the SalesCustomerAccount property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SalesCustomerAccount
        {
            get
            {
                // SalesCustomerAccount and SalesPostingAccount are separate columns. Changing one
                // never updates the other.
                return this.Entity != null ? this.Entity.SalesCustomerAccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SalesCustomerAccount, value))
                    {
                        this.Entity.SalesCustomerAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesCustomerAccount);
                }
            }
        } 

        /// <summary>This property represents the SalesInhStatus property for MtsInterfaceOptionSetting</summary>
        /// <remarks>Int32 (Integer) field, True is nullable </remarks>
        public Nullable<System.Int32> SalesInhStatus
        {
            get
            {
                // default(Nullable<System.Int32>) is null (HasValue false), not 0. A missing
                // entity therefore reads the same as a stored null, while a stored zero reads as
                // 0.
                return this.Entity != null ? this.Entity.SalesInhStatus : default(Nullable<System.Int32>);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed for Object.Equals: a null Nullable<int> boxes to a null
                    // reference, and a set one boxes to an Int32. For example, stored null with
                    // new 0 gives Equals(null, 0) = false, a change; stored 5 with new 5 gives
                    // true, so there is no write and no dirty mark.
                    if (!Object.Equals(this.Entity.SalesInhStatus, value))
                    {
                        // Assigning null clears the column. Null and zero are kept apart all the
                        // way through, so clearing is not the same as setting 0.
                        this.Entity.SalesInhStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesInhStatus);
                }
            }
        } 

        /// <summary>This property represents the SalesInhOrigin property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SalesInhOrigin
        {
            get
            {
                return this.Entity != null ? this.Entity.SalesInhOrigin : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SalesInhOrigin, value))
                    {
                        this.Entity.SalesInhOrigin = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesInhOrigin);
                }
            }
        } 

        /// <summary>This property represents the SalesDueDate property for MtsInterfaceOptionSetting</summary>
        /// <remarks>Int32 (Integer) field, True is nullable </remarks>
        public Nullable<System.Int32> SalesDueDate
        {
            get
            {
                // SalesDueDate holds an Int32, not a date. This wrapper neither converts nor
                // range-checks it, so zero or negative numbers pass through as given.
                return this.Entity != null ? this.Entity.SalesDueDate : default(Nullable<System.Int32>);
            }
            set
            {
                if (this.Entity != null)
                {
                    // For example, stored 30 with new 30 is no change; stored 30 with new null is
                    // a change and marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.SalesDueDate, value))
                    {
                        this.Entity.SalesDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesDueDate);
                }
            }
        } 

        /// <summary>This property represents the SalesVatNominal property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SalesVatNominal
        {
            get
            {
                // SalesVatNominal, SalesVatUSD, SalesVatEUR and SalesVatNOK are four independent
                // strings. Setting one never touches the others, and nothing here keeps them
                // consistent.
                return this.Entity != null ? this.Entity.SalesVatNominal : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SalesVatNominal, value))
                    {
                        this.Entity.SalesVatNominal = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesVatNominal);
                }
            }
        } 

        /// <summary>This property represents the SalesVatUSD property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SalesVatUSD
        {
            get
            {
                return this.Entity != null ? this.Entity.SalesVatUSD : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Only this column is compared and written. An edit here does not recompute or
                    // clear any other VAT column.
                    if (!Object.Equals(this.Entity.SalesVatUSD, value))
                    {
                        this.Entity.SalesVatUSD = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesVatUSD);
                }
            }
        } 

        /// <summary>This property represents the SalesVatEUR property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SalesVatEUR
        {
            get
            {
                return this.Entity != null ? this.Entity.SalesVatEUR : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SalesVatEUR, value))
                    {
                        this.Entity.SalesVatEUR = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesVatEUR);
                }
            }
        } 

        /// <summary>This property represents the SalesVatNOK property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string SalesVatNOK
        {
            get
            {
                return this.Entity != null ? this.Entity.SalesVatNOK : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SalesVatNOK, value))
                    {
                        this.Entity.SalesVatNOK = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesVatNOK);
                }
            }
        } 

        /// <summary>This property represents the RechargeInhStatus property for MtsInterfaceOptionSetting</summary>
        /// <remarks>Int32 (Integer) field, True is nullable </remarks>
        public Nullable<System.Int32> RechargeInhStatus
        {
            get
            {
                // Same null-versus-zero rule as SalesInhStatus: with no entity this is null, never
                // 0.
                return this.Entity != null ? this.Entity.RechargeInhStatus : default(Nullable<System.Int32>);
            }
            set
            {
                if (this.Entity != null)
                {
                    // For example, stored 1 with new 2 is a change and is marked dirty; a repeated
                    // 2 is not, though it still notifies.
                    if (!Object.Equals(this.Entity.RechargeInhStatus, value))
                    {
                        this.Entity.RechargeInhStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RechargeInhStatus);
                }
            }
        } 

        /// <summary>This property represents the RechargeInhOrigin property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string RechargeInhOrigin
        {
            get
            {
                return this.Entity != null ? this.Entity.RechargeInhOrigin : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RechargeInhOrigin, value))
                    {
                        this.Entity.RechargeInhOrigin = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RechargeInhOrigin);
                }
            }
        } 

        /// <summary>This property represents the RechargeInhSource property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string RechargeInhSource
        {
            get
            {
                // Stored as given; an empty string is a real value distinct from null and is saved
                // as such.
                return this.Entity != null ? this.Entity.RechargeInhSource : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RechargeInhSource, value))
                    {
                        this.Entity.RechargeInhSource = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RechargeInhSource);
                }
            }
        } 

        /// <summary>This property represents the RechargeDefaultAccId property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string RechargeDefaultAccId
        {
            get
            {
                // No check is made that the account exists. Any text, null included, is accepted
                // when it differs from the current value.
                return this.Entity != null ? this.Entity.RechargeDefaultAccId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RechargeDefaultAccId, value))
                    {
                        this.Entity.RechargeDefaultAccId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RechargeDefaultAccId);
                }
            }
        } 

        /// <summary>This property represents the DefaultVesselAux property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string DefaultVesselAux
        {
            get
            {
                // A pass-through like the others; nothing here derives a default when the column
                // is null.
                return this.Entity != null ? this.Entity.DefaultVesselAux : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DefaultVesselAux, value))
                    {
                        this.Entity.DefaultVesselAux = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefaultVesselAux);
                }
            }
        } 

        /// <summary>This property represents the CoyId property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string CoyId
        {
            get
            {
                // CoyId is wrapped like any other column. Nothing here stops it from being changed
                // after the entity is loaded, and a change marks the wrapper dirty like any other
                // edit.
                return this.Entity != null ? this.Entity.CoyId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        } 

        /// <summary>This property represents the INDAuxGen1 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>Int32 (Integer) field, True is nullable </remarks>
        public Nullable<System.Int32> INDAuxGen1
        {
            get
            {
                // INDAuxGen1, INDAuxGen2 and INDAuxGen3 each map to their own entity column, with
                // no shared backing or index. Setting one leaves the other two as they were.
                return this.Entity != null ? this.Entity.INDAuxGen1 : default(Nullable<System.Int32>);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed comparison as for the other nullable integers: null versus 0 is a
                    // change, and equal numbers are not.
                    if (!Object.Equals(this.Entity.INDAuxGen1, value))
                    {
                        this.Entity.INDAuxGen1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.INDAuxGen1);
                }
            }
        } 

        /// <summary>This property represents the INDAuxGen2 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>Int32 (Integer) field, True is nullable </remarks>
        public Nullable<System.Int32> INDAuxGen2
        {
            get
            {
                return this.Entity != null ? this.Entity.INDAuxGen2 : default(Nullable<System.Int32>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.INDAuxGen2, value))
                    {
                        this.Entity.INDAuxGen2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.INDAuxGen2);
                }
            }
        } 

        /// <summary>This property represents the INDAuxGen3 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>Int32 (Integer) field, True is nullable </remarks>
        public Nullable<System.Int32> INDAuxGen3
        {
            get
            {
                return this.Entity != null ? this.Entity.INDAuxGen3 : default(Nullable<System.Int32>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.INDAuxGen3, value))
                    {
                        this.Entity.INDAuxGen3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.INDAuxGen3);
                }
            }
        } 

        /// <summary>This property represents the INDSeasonal property for MtsInterfaceOptionSetting</summary>
        /// <remarks>Int32 (Integer) field, True is nullable </remarks>
        public Nullable<System.Int32> INDSeasonal
        {
            get
            {
                // INDSeasonal is an integer, not a flag. Any Int32 or null is stored, so a view
                // that treats it as a switch must map values itself.
                return this.Entity != null ? this.Entity.INDSeasonal : default(Nullable<System.Int32>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.INDSeasonal, value))
                    {
                        this.Entity.INDSeasonal = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.INDSeasonal);
                }
            }
        } 

        /// <summary>This property represents the Aux7Prefix1 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7Prefix1
        {
            get
            {
                // Prefixes and their values are separate properties, numbered 1 to 5. Nothing here
                // requires a prefix to have a value or a value to have a prefix; each can be set,
                // cleared or left null on its own.
                return this.Entity != null ? this.Entity.Aux7Prefix1 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For example, stored "AB" with new "ab" differs under ordinal comparison, so
                    // it is written and marked dirty.
                    if (!Object.Equals(this.Entity.Aux7Prefix1, value))
                    {
                        this.Entity.Aux7Prefix1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7Prefix1);
                }
            }
        } 

        /// <summary>This property represents the Aux7PrefixValue1 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7PrefixValue1
        {
            get
            {
                // Pairs with Aux7Prefix1 by name only. The two are read and written independently,
                // so a view that needs them to agree has to check that itself.
                return this.Entity != null ? this.Entity.Aux7PrefixValue1 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux7PrefixValue1, value))
                    {
                        this.Entity.Aux7PrefixValue1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7PrefixValue1);
                }
            }
        } 

        /// <summary>This property represents the Aux7Prefix2 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7Prefix2
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux7Prefix2 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux7Prefix2, value))
                    {
                        this.Entity.Aux7Prefix2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7Prefix2);
                }
            }
        } 

        /// <summary>This property represents the Aux7PrefixValue2 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7PrefixValue2
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux7PrefixValue2 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux7PrefixValue2, value))
                    {
                        this.Entity.Aux7PrefixValue2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7PrefixValue2);
                }
            }
        } 

        /// <summary>This property represents the Aux7Prefix3 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7Prefix3
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux7Prefix3 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux7Prefix3, value))
                    {
                        this.Entity.Aux7Prefix3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7Prefix3);
                }
            }
        } 

        /// <summary>This property represents the Aux7PrefixValue3 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7PrefixValue3
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux7PrefixValue3 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux7PrefixValue3, value))
                    {
                        this.Entity.Aux7PrefixValue3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7PrefixValue3);
                }
            }
        } 

        /// <summary>This property represents the Aux7Prefix4 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7Prefix4
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux7Prefix4 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux7Prefix4, value))
                    {
                        this.Entity.Aux7Prefix4 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7Prefix4);
                }
            }
        } 

        /// <summary>This property represents the Aux7PrefixValue4 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7PrefixValue4
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux7PrefixValue4 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux7PrefixValue4, value))
                    {
                        this.Entity.Aux7PrefixValue4 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7PrefixValue4);
                }
            }
        } 

        /// <summary>This property represents the Aux7Prefix5 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7Prefix5
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux7Prefix5 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux7Prefix5, value))
                    {
                        this.Entity.Aux7Prefix5 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7Prefix5);
                }
            }
        } 

        /// <summary>This property represents the Aux7PrefixValue5 property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux7PrefixValue5
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux7PrefixValue5 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux7PrefixValue5, value))
                    {
                        this.Entity.Aux7PrefixValue5 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7PrefixValue5);
                }
            }
        } 

        /// <summary>This property represents the Aux8ManagedVesselValue property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux8ManagedVesselValue
        {
            get
            {
                // The Aux8 values are four separate strings, each read straight from its own
                // entity column.
                return this.Entity != null ? this.Entity.Aux8ManagedVesselValue : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux8ManagedVesselValue, value))
                    {
                        this.Entity.Aux8ManagedVesselValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux8ManagedVesselValue);
                }
            }
        } 

        /// <summary>This property represents the Aux8GroupValue property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux8GroupValue
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux8GroupValue : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux8GroupValue, value))
                    {
                        // Written only when it differs from the stored text; a repeated assignment
                        // skips the write and the dirty mark.
                        this.Entity.Aux8GroupValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux8GroupValue);
                }
            }
        } 

        /// <summary>This property represents the Aux8GroupServiceValue property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux8GroupServiceValue
        {
            get
            {
                return this.Entity != null ? this.Entity.Aux8GroupServiceValue : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux8GroupServiceValue, value))
                    {
                        this.Entity.Aux8GroupServiceValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux8GroupServiceValue);
                }
            }
        } 

        /// <summary>This property represents the Aux8ThirdPartyValue property for MtsInterfaceOptionSetting</summary>
        /// <remarks>String field, True is nullable </remarks>
        public string Aux8ThirdPartyValue
        {
            get
            {
                // Reads null both for a null column and for a wrapper with no entity attached.
                return this.Entity != null ? this.Entity.Aux8ThirdPartyValue : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Aux8ThirdPartyValue, value))
                    {
                        this.Entity.Aux8ThirdPartyValue = value;
                        // As with every property in this class, the dirty mark comes only from a
                        // real change.
                        this.AddConditionalIsDirty();
                    }
                    // The notification fires on every assignment made while an entity is attached,
                    // so bound views refresh this last field just as they do all the others.
                    this.RaisePropertyChanged(() => this.Aux8ThirdPartyValue);
                }
            }
        }

        #endregion EVRATO generated
    }
}
