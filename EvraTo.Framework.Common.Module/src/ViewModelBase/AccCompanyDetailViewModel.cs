/*
 * Exposes an AccCompanyDetail entity to bindable views, with each property reading from and
 * writing straight through to the wrapped Entity, so no field values are kept here. When Entity is
 * null, every getter returns a type default (null, 0, false, zero ticks or the enum's zero value),
 * and every setter does nothing at all, not even raise a notification. When a setter receives a
 * value that differs from the stored one under object.Equals, it writes the value to Entity, calls
 * AddConditionalIsDirty and, for a few fields, a partial Changed hook, in that order. Every setter
 * call with an Entity present then raises property-changed for that property, even when nothing
 * changed. CoyFinYearStart and CoyId first pass the incoming value by ref through a partial
 * Changing hook, so that hook decides what is compared and stored.
 */
using Unity;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AccCompanyDetailViewModel : BaseEntityWrapper<AccCompanyDetail>
    {
        /// <summary>
        /// Always starts from a fresh, empty AccCompanyDetail rather than taking one from the
        /// caller. The caller chooses only isStartMarkingDirty, and the other two flags passed to
        /// the base are fixed at true.
        /// </summary>
        public AccCompanyDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccCompanyDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs last, after the base constructor has finished, so any initialisation done there
            // can already read and set properties through this wrapper's getters and setters.
            this.OnInitialised();
        }

        #region Properties

        /// <summary>
        /// Gets/Sets the CoyCmpName field.
        /// </summary>
        public System.String CoyCmpName
        {
            // With no Entity, this getter returns null, so a missing entity and a stored null name
            // look the same to a binding.
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyCmpName;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on strings compares them ordinally and with case: replacing
                    // "Abc" with "ABC" counts as a change, but assigning the same text again does
                    // not.
                    if (!object.Equals(this.Entity.CoyCmpName, value))
                    {
                        // The order of these steps matters: the entity holds the new name before
                        // the dirty mark, and the Changed hook runs after both, so the hook
                        // already sees the updated Entity.CoyCmpName.
                        this.Entity.CoyCmpName = value;
                        this.AddConditionalIsDirty();
                        this.OnCoyCmpNameChanged();
                    }
                    // This sits outside the inequality check, so it fires on every assignment
                    // while an Entity exists. Assigning the current value still notifies listeners
                    // but leaves the dirty state and the hook alone.
                    this.RaisePropertyChanged(() => this.CoyCmpName);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the AbsId field.
        /// </summary>
        public System.String AbsId
        {
            get
            {
                // AbsId has no Changed hook, so a real change here only writes the value, marks
                // the model dirty and notifies.
                return (this.Entity == null) ? null : this.Entity.AbsId;

            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AbsId, value))
                    {
                        this.Entity.AbsId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AbsId);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyDateDeactivated field.
        /// </summary>
        public System.DateTime? CoyDateDeactivated
        {
            get
            {
                // The nullable date maps a missing Entity to null, the same value as a cleared
                // deactivation date.
                return (this.Entity == null) ? null : this.Entity.CoyDateDeactivated;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Comparing boxed DateTime values uses DateTime.Equals, which checks ticks
                    // only and ignores Kind. A Utc and a Local value with equal ticks therefore
                    // count as the same and are not written.
                    if (!object.Equals(this.Entity.CoyDateDeactivated, value))
                    {
                        this.Entity.CoyDateDeactivated = value;
                        this.AddConditionalIsDirty();
                        // The hook runs only on a real change, so assigning the same deactivation
                        // date twice calls it once.
                        this.OnCoyDateDeactivatedChanged();
                    }
                    this.RaisePropertyChanged(() => this.CoyDateDeactivated);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyLocalCurr field.
        /// </summary>
        public System.String CoyLocalCurr
        {
            get
            {
                // Currency codes are stored as plain strings, and nothing here checks their length
                // or format.
                return (this.Entity == null) ? null : this.Entity.CoyLocalCurr;

            }
            set
            {
                if (this.Entity != null)
                {
                    // null and the empty string are different under object.Equals. Clearing a null
                    // currency to "" therefore writes "", marks the model dirty and notifies.
                    if (!object.Equals(this.Entity.CoyLocalCurr, value))
                    {
                        this.Entity.CoyLocalCurr = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyLocalCurr);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyCurr field.
        /// </summary>
        public System.String CoyCurr
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyCurr;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Unlike CoyLocalCurr, a change to this currency also triggers
                    // OnCoyCurrChanged, after the entity and the dirty state have been updated.
                    if (!object.Equals(this.Entity.CoyCurr, value))
                    {
                        this.Entity.CoyCurr = value;
                        this.AddConditionalIsDirty();
                        this.OnCoyCurrChanged();
                    }
                    this.RaisePropertyChanged(() => this.CoyCurr);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyCoyType field.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType CoyCoyType
        {
            get
            {
                // default of an enum is the value whose underlying number is zero, whether or not
                // the enum names a member for it. That value is what a view sees when Entity is
                // null.
                return (this.Entity == null) ? default(EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType) : this.Entity.CoyCoyType;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both enum values are boxed and compared by type and underlying number, so
                    // assigning the current member again is not a change.
                    if (!object.Equals(this.Entity.CoyCoyType, value))
                    {
                        this.Entity.CoyCoyType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyCoyType);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyFinYearStart field.
        /// </summary>
        public System.DateTime? CoyFinYearStart
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyFinYearStart;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook runs before the comparison and may replace value through
                    // ref. If it turns the input into the date already stored, nothing is written
                    // and the model is not marked dirty, but the notification below still fires.
                    this.OnCoyFinYearStartChanging(ref value);
                    if (!object.Equals(this.Entity.CoyFinYearStart, value))
                    {
                        // The stored value is the one the Changing hook may have adjusted, not
                        // necessarily what the caller passed in.
                        this.Entity.CoyFinYearStart = value;
                        this.AddConditionalIsDirty();
                        // OnCoyFinYearStartChanged runs only when the value left over by the
                        // Changing hook differs from the stored date.
                        this.OnCoyFinYearStartChanged();
                    }
                    this.RaisePropertyChanged(() => this.CoyFinYearStart);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyFinYearEnd field.
        /// </summary>
        public System.DateTime? CoyFinYearEnd
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyFinYearEnd;
            }
            set
            {
                if (this.Entity != null)
                {
                    // This setter checks no ordering between CoyFinYearStart and CoyFinYearEnd.
                    // Any end date, including null, is accepted on its own.
                    if (!object.Equals(this.Entity.CoyFinYearEnd, value))
                    {
                        this.Entity.CoyFinYearEnd = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyFinYearEnd);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyMgmtStart field.
        /// </summary>
        public System.DateTime? CoyMgmtStart
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyMgmtStart;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Like the financial-year end, the management period start has no hooks. Only
                    // inequality decides whether it is written and marked dirty.
                    if (!object.Equals(this.Entity.CoyMgmtStart, value))
                    {
                        this.Entity.CoyMgmtStart = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyMgmtStart);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyMgmtEnd field.
        /// </summary>
        public System.DateTime? CoyMgmtEnd
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyMgmtEnd;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Setting CoyMgmtEnd notifies for CoyMgmtEnd alone, so views that depend on
                    // both management dates get no event for CoyMgmtStart.
                    if (!object.Equals(this.Entity.CoyMgmtEnd, value))
                    {
                        this.Entity.CoyMgmtEnd = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyMgmtEnd);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the ChhId field.
        /// </summary>
        public System.String ChhId
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.ChhId;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Setting this id writes only the string field. The ChartHeader object
                    // property is not touched or re-notified here.
                    if (!object.Equals(this.Entity.ChhId, value))
                    {
                        this.Entity.ChhId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChhId);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the ClhId field.
        /// </summary>
        public System.String ClhId
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.ClhId;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Like ChhId, this id is independent of ClientChartHeader within this wrapper,
                    // and changing one does not update the other.
                    if (!object.Equals(this.Entity.ClhId, value))
                    {
                        this.Entity.ClhId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClhId);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyFinYearPeriod field.
        /// </summary>
        public System.Int16? CoyFinYearPeriod
        {
            get
            {
                // A null Entity and a stored null period both read as null.
                return (this.Entity == null) ? null : this.Entity.CoyFinYearPeriod;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed Int16 values. With 12 stored, assigning 12 is no
                    // change, while assigning null or 13 writes the value and marks the model
                    // dirty. Nothing here enforces a range, so negative values are accepted.
                    if (!object.Equals(this.Entity.CoyFinYearPeriod, value))
                    {
                        this.Entity.CoyFinYearPeriod = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyFinYearPeriod);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyBankAccount field.
        /// </summary>
        public System.String CoyBankAccount
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyBankAccount;

            }
            set
            {
                if (this.Entity != null)
                {
                    // The account text is compared exactly, so a trailing space or a different
                    // case counts as a change and marks the model dirty.
                    if (!object.Equals(this.Entity.CoyBankAccount, value))
                    {
                        this.Entity.CoyBankAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyBankAccount);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyLogoFileName field.
        /// </summary>
        public System.String CoyLogoFileName
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyLogoFileName;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Only the file name string is stored. This setter does not check that any
                    // file exists.
                    if (!object.Equals(this.Entity.CoyLogoFileName, value))
                    {
                        this.Entity.CoyLogoFileName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyLogoFileName);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyInactive field.
        /// </summary>
        public System.Byte CoyInactive
        {
            get
            {
                // The byte cast matches the property type. A missing Entity reads as 0, the same
                // as a stored 0.
                return (this.Entity == null) ? (System.Byte)0 : this.Entity.CoyInactive;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Any byte from 0 to 255 is accepted, so the flag is not limited to 0 and 1
                    // here.
                    if (!object.Equals(this.Entity.CoyInactive, value))
                    {
                        this.Entity.CoyInactive = value;
                        this.AddConditionalIsDirty();
                        // OnCoyInactiveChanged fires after the new flag value is stored and the
                        // model is marked dirty, and only when the value really changed.
                        this.OnCoyInactiveChanged();
                    }
                    this.RaisePropertyChanged(() => this.CoyInactive);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyAltInvAddress field.
        /// </summary>
        public System.Boolean CoyAltInvAddress
        {
            get
            {
                // A missing Entity reads as false, which a view cannot tell apart from the option
                // being switched off.
                return (this.Entity == null) ? false : this.Entity.CoyAltInvAddress;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Toggling this flag does not clear or change the invoice address lines below,
                    // which stay as they were.
                    if (!object.Equals(this.Entity.CoyAltInvAddress, value))
                    {
                        this.Entity.CoyAltInvAddress = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyAltInvAddress);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyInvaddr1 field.
        /// </summary>
        public System.String CoyInvaddr1
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyInvaddr1;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Each of the six invoice address lines is stored and notified on its own.
                    // Setting one never raises notifications for the others.
                    if (!object.Equals(this.Entity.CoyInvaddr1, value))
                    {
                        this.Entity.CoyInvaddr1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyInvaddr1);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyInvaddr2 field.
        /// </summary>
        public System.String CoyInvaddr2
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyInvaddr2;

            }
            set
            {
                if (this.Entity != null)
                {
                    // null and "" differ here as for every string property, so blanking a null
                    // line to "" marks the model dirty.
                    if (!object.Equals(this.Entity.CoyInvaddr2, value))
                    {
                        this.Entity.CoyInvaddr2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyInvaddr2);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyInvaddr3 field.
        /// </summary>
        public System.String CoyInvaddr3
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyInvaddr3;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Same pass-through rule as the other address lines: write and mark dirty on a
                    // real change, and notify on every assignment.
                    if (!object.Equals(this.Entity.CoyInvaddr3, value))
                    {
                        this.Entity.CoyInvaddr3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyInvaddr3);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyInvaddr4 field.
        /// </summary>
        public System.String CoyInvaddr4
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyInvaddr4;

            }
            set
            {
                if (this.Entity != null)
                {
                    // No length limit is applied in this setter, so any length the entity field
                    // accepts goes straight through.
                    if (!object.Equals(this.Entity.CoyInvaddr4, value))
                    {
                        this.Entity.CoyInvaddr4 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyInvaddr4);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyInvaddr5 field.
        /// </summary>
        public System.String CoyInvaddr5
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyInvaddr5;

            }
            set
            {
                if (this.Entity != null)
                {
                    // As with the other lines, assigning identical text only raises the
                    // notification.
                    if (!object.Equals(this.Entity.CoyInvaddr5, value))
                    {
                        this.Entity.CoyInvaddr5 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyInvaddr5);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyInvaddr6 field.
        /// </summary>
        public System.String CoyInvaddr6
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyInvaddr6;

            }
            set
            {
                if (this.Entity != null)
                {
                    // The last address line follows the same rules. No line is shifted or
                    // compacted when another one is cleared.
                    if (!object.Equals(this.Entity.CoyInvaddr6, value))
                    {
                        this.Entity.CoyInvaddr6 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyInvaddr6);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyMultiVessel field.
        /// </summary>
        public System.Byte CoyMultiVessel
        {
            get
            {
                // Stored as a byte, so a view binding to it as a boolean needs a converter, and no
                // range check is done here.
                return (this.Entity == null) ? (System.Byte)0 : this.Entity.CoyMultiVessel;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed Byte values compare by number, so only a different byte marks the
                    // model dirty.
                    if (!object.Equals(this.Entity.CoyMultiVessel, value))
                    {
                        this.Entity.CoyMultiVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyMultiVessel);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyContractCompany field.
        /// </summary>
        public System.String CoyContractCompany
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyContractCompany;

            }
            set
            {
                if (this.Entity != null)
                {
                    // A plain string reference to a contract company. No lookup or validation
                    // happens in this setter.
                    if (!object.Equals(this.Entity.CoyContractCompany, value))
                    {
                        this.Entity.CoyContractCompany = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyContractCompany);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyReportingOrAlternativeCode field.
        /// </summary>
        public System.String CoyReportingOrAlternativeCode
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyReportingOrAlternativeCode;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Ordinal comparison applies, so codes that differ only in case are treated as
                    // different values.
                    if (!object.Equals(this.Entity.CoyReportingOrAlternativeCode, value))
                    {
                        this.Entity.CoyReportingOrAlternativeCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyReportingOrAlternativeCode);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyHomeServer field.
        /// </summary>
        public System.String CoyHomeServer
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyHomeServer;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Stored as given. Nothing in this wrapper reads CoyHomeServer back to route
                    // any work.
                    if (!object.Equals(this.Entity.CoyHomeServer, value))
                    {
                        this.Entity.CoyHomeServer = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyHomeServer);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyId field.
        /// </summary>
        public System.String CoyId
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyId;

            }
            set
            {
                if (this.Entity != null)
                {
                    // The incoming id passes through OnCoyIdChanging by ref before the comparison,
                    // so the hook may rewrite it. There is no matching Changed hook, so a real
                    // change only writes, marks dirty and notifies.
                    this.OnCoyIdChanging(ref value);

                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        // Writes the possibly rewritten id, so Entity.CoyId can differ from what
                        // the caller assigned.
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyClient field.
        /// </summary>
        public System.Byte CoyClient
        {
            get
            {
                // Like the other byte flags, a missing Entity reads as 0.
                return (this.Entity == null) ? (System.Byte)0 : this.Entity.CoyClient;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyClient, value))
                    {
                        this.Entity.CoyClient = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyClient);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyVoyage field.
        /// </summary>
        public System.Byte CoyVoyage
        {
            get
            {
                return (this.Entity == null) ? (System.Byte)0 : this.Entity.CoyVoyage;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Byte flag with the standard pattern: write and mark dirty only on a
                    // different number.
                    if (!object.Equals(this.Entity.CoyVoyage, value))
                    {
                        this.Entity.CoyVoyage = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyVoyage);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyPledger field.
        /// </summary>
        public System.Byte CoyPledger
        {
            get
            {
                return (this.Entity == null) ? (System.Byte)0 : this.Entity.CoyPledger;
            }
            set
            {
                if (this.Entity != null)
                {
                    // CoyPledger and CoySledger below are separate bytes. Setting one leaves the
                    // other unchanged and unnotified.
                    if (!object.Equals(this.Entity.CoyPledger, value))
                    {
                        this.Entity.CoyPledger = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyPledger);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoySledger field.
        /// </summary>
        public System.Byte CoySledger
        {
            get
            {
                return (this.Entity == null) ? (System.Byte)0 : this.Entity.CoySledger;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Same standard byte pattern as CoyPledger, with no hook.
                    if (!object.Equals(this.Entity.CoySledger, value))
                    {
                        this.Entity.CoySledger = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoySledger);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyUpdatedOn field.
        /// </summary>
        public System.DateTime CoyUpdatedOn
        {
            get
            {
                // new DateTime() is zero ticks, the same as DateTime.MinValue, and a view sees
                // that value when Entity is null.
                return (this.Entity == null) ? new DateTime() : this.Entity.CoyUpdatedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    // This date is not nullable, so there is no null case. Because Kind is ignored
                    // in the comparison, assigning an equal-tick time in another Kind is no
                    // change.
                    if (!object.Equals(this.Entity.CoyUpdatedOn, value))
                    {
                        this.Entity.CoyUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyUpdatedBy field.
        /// </summary>
        public System.String CoyUpdatedBy
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyUpdatedBy;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Changing CoyUpdatedBy does not touch CoyUpdatedOn, so the two are kept in
                    // step only by whoever sets them.
                    if (!object.Equals(this.Entity.CoyUpdatedBy, value))
                    {
                        this.Entity.CoyUpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyUpdatedBy);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoyFreightAccount field.
        /// </summary>
        public System.Byte CoyFreightAccount
        {
            get
            {
                return (this.Entity == null) ? (System.Byte)0 : this.Entity.CoyFreightAccount;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Any byte value is accepted and compared by number.
                    if (!object.Equals(this.Entity.CoyFreightAccount, value))
                    {
                        this.Entity.CoyFreightAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyFreightAccount);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the CoySecured field.
        /// </summary>
        public System.Byte CoySecured
        {
            get
            {
                return (this.Entity == null) ? (System.Byte)0 : this.Entity.CoySecured;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Standard byte pattern with no hook, so a change here marks the model dirty
                    // and nothing more.
                    if (!object.Equals(this.Entity.CoySecured, value))
                    {
                        this.Entity.CoySecured = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoySecured);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the ClientChartHeader field.
        /// </summary>
        public EvraTo.Contracts.Custom.Accounts.ClientChartHeaderDetail ClientChartHeader
        {
            get
            {
                // Returns the entity's own ClientChartHeaderDetail instance, so callers that
                // change its members alter the entity directly.
                return (this.Entity == null) ? null : this.Entity.ClientChartHeader;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For this reference type, object.Equals uses the type's Equals override if it
                    // has one, otherwise reference identity. Member changes made inside the
                    // existing instance never pass through this setter, so they neither mark the
                    // model dirty nor notify.
                    if (!object.Equals(this.Entity.ClientChartHeader, value))
                    {
                        this.Entity.ClientChartHeader = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientChartHeader);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the ChartHeader field.
        /// </summary>
        public EvraTo.Contracts.Custom.Accounts.ChartHeaderDetail ChartHeader
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.ChartHeader;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Same reference comparison as ClientChartHeader. Only assigning a different,
                    // unequal instance counts as a change.
                    if (!object.Equals(this.Entity.ChartHeader, value))
                    {
                        this.Entity.ChartHeader = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChartHeader);
                }
            }
        }

        public EvraTo.Contracts.Custom.Accounts.AccountCompanyDetail Company
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.Company;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The nested company object is compared the same way. Editing its members in
                    // place does not reach this wrapper's dirty tracking.
                    if (!object.Equals(this.Entity.Company, value))
                    {
                        this.Entity.Company = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Company);
                }
            }
        }

        public bool IsNew
        {
            get
            {
                // A missing Entity reads as not new.
                return (this.Entity == null) ? false : this.Entity.IsNew;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Flipping IsNew is itself treated as an edit, so it marks the model dirty
                    // like any data field.
                    if (!object.Equals(this.Entity.IsNew, value))
                    {
                        this.Entity.IsNew = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsNew);
                }
            }
        }

        #endregion
        #region extra properties


        /// <summary>
        /// CoyStatus -> use AscId
        /// </summary>
        public bool IsStatusInPending
        {
            // Read-only and derived on each read: it compares AscId ordinally against the key that
            // EnumsHelper gives for the Pending status. A null AscId, including when Entity is
            // null, gives false. The AscId setter notifies only for AscId, not for this property.
            get { return this.AscId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Pending); }
        }

        /// <summary>
        /// Gets/Sets the AscId field.
        /// </summary>
        public System.String AscId
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.AscId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Status ids are compared as exact strings, so only a different key counts as
                    // a status change.
                    if (!object.Equals(this.Entity.AscId, value))
                    {
                        this.Entity.AscId = value;
                        this.AddConditionalIsDirty();
                        // OnAscIdChanged runs after the new status key is stored and the model is
                        // marked dirty, so IsStatusInPending already reflects the new value inside
                        // the hook.
                        this.OnAscIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.AscId);
                }
            }
        }

        public System.String CoyName
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyName;
            }
            set
            {
                if (this.Entity != null)
                {
                    // CoyName is a separate entity field from CoyCmpName. Unlike that property, it
                    // calls no hook on change.
                    if (!object.Equals(this.Entity.CoyName, value))
                    {
                        this.Entity.CoyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyName);
                }
            }
        }

        public System.String CoyOwnerId
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyOwnerId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The owner id is stored as given, with no lookup against any owner list.
                    if (!object.Equals(this.Entity.CoyOwnerId, value))
                    {
                        this.Entity.CoyOwnerId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyOwnerId);
                }
            }
        }

        public System.Byte? CoyEntityApvalid
        {
            get
            {
                // Unlike the non-nullable byte flags, which fall back to 0, this nullable byte
                // reads as null when Entity is null.
                return (this.Entity == null) ? null : this.Entity.CoyEntityApvalid;
            }
            set
            {
                if (this.Entity != null)
                {
                    // null, 0 and any other byte are all distinct, so moving from null to 0 marks
                    // the model dirty.
                    if (!object.Equals(this.Entity.CoyEntityApvalid, value))
                    {
                        this.Entity.CoyEntityApvalid = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyEntityApvalid);
                }
            }
        }

        public System.Boolean? CoyReqApproval
        {
            get
            {
                // A three-state value: moving between null, false and true counts as a change in
                // every direction.
                return (this.Entity == null) ? null : this.Entity.CoyReqApproval;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Standard nullable pattern: write and mark dirty only on a different state,
                    // and notify on every assignment.
                    if (!object.Equals(this.Entity.CoyReqApproval, value))
                    {
                        this.Entity.CoyReqApproval = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyReqApproval);
                }
            }
        }

        public System.String CoyClientGrp1
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyClientGrp1;

            }
            set
            {
                if (this.Entity != null)
                {
                    // CoyClientGrp1 and CoyClientGrp2 are independent strings, and neither setter
                    // notifies for the other.
                    if (!object.Equals(this.Entity.CoyClientGrp1, value))
                    {
                        this.Entity.CoyClientGrp1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyClientGrp1);
                }
            }
        }

        public System.String CoyClientGrp2
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyClientGrp2;

            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyClientGrp2, value))
                    {
                        this.Entity.CoyClientGrp2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyClientGrp2);
                }
            }
        }


        public System.Int32? CoySplitFreight
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoySplitFreight;
            }
            set
            {
                if (this.Entity != null)
                {
                    // A boxed Int32 comparison. With 5 stored, assigning 5 is no change, while
                    // null or any other number is.
                    if (!object.Equals(this.Entity.CoySplitFreight, value))
                    {
                        this.Entity.CoySplitFreight = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoySplitFreight);
                }
            }
        }

        public System.Byte? CoyPoreceivedOnly
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyPoreceivedOnly;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Same nullable-byte rules as CoyEntityApvalid: null differs from 0.
                    if (!object.Equals(this.Entity.CoyPoreceivedOnly, value))
                    {
                        this.Entity.CoyPoreceivedOnly = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyPoreceivedOnly);
                }
            }
        }

        public System.Single? CoyClientRate
        {
            get
            {
                // A nullable single-precision value that reads as null when Entity is null.
                return (this.Entity == null) ? null : this.Entity.CoyClientRate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Single.Equals compares exactly with no tolerance, and it treats NaN as equal
                    // to NaN. Assigning NaN over a stored NaN is therefore no change, while a rate
                    // differing by the smallest representable step is a change.
                    if (!object.Equals(this.Entity.CoyClientRate, value))
                    {
                        this.Entity.CoyClientRate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyClientRate);
                }
            }
        }

        public System.Boolean? CoyClientRates
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyClientRates;
            }
            set
            {
                if (this.Entity != null)
                {
                    // CoyClientRates is a separate three-state flag from the numeric
                    // CoyClientRate. Setting one does not alter the other.
                    if (!object.Equals(this.Entity.CoyClientRates, value))
                    {
                        this.Entity.CoyClientRates = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyClientRates);
                }
            }
        }

        public System.String CoyClientCurr
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyClientCurr;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Exact string comparison, as with the other currency codes, and no check
                    // against CoyCurr or CoyLocalCurr.
                    if (!object.Equals(this.Entity.CoyClientCurr, value))
                    {
                        this.Entity.CoyClientCurr = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyClientCurr);
                }
            }
        }

        public System.Boolean? CoyEnableExcel
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyEnableExcel;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Three-state flag with the same null, false and true rules as CoyReqApproval.
                    if (!object.Equals(this.Entity.CoyEnableExcel, value))
                    {
                        this.Entity.CoyEnableExcel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyEnableExcel);
                }
            }
        }

        public System.Boolean? CoyReqApprovalBankVoucher
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyReqApprovalBankVoucher;
            }
            set
            {
                if (this.Entity != null)
                {
                    // This flag is independent of CoyReqApproval. Changing either leaves the other
                    // unchanged.
                    if (!object.Equals(this.Entity.CoyReqApprovalBankVoucher, value))
                    {
                        this.Entity.CoyReqApprovalBankVoucher = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyReqApprovalBankVoucher);
                }
            }
        }

        public System.Byte? CoyGrpIntCmpStlmntPart
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyGrpIntCmpStlmntPart;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Nullable byte: null and 0 are different stored states.
                    if (!object.Equals(this.Entity.CoyGrpIntCmpStlmntPart, value))
                    {
                        this.Entity.CoyGrpIntCmpStlmntPart = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyGrpIntCmpStlmntPart);
                }
            }
        }

        public System.Boolean? CoyDocForVoucherSubmitRequired
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyDocForVoucherSubmitRequired;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Three-state flag with the standard pattern and no hook.
                    if (!object.Equals(this.Entity.CoyDocForVoucherSubmitRequired, value))
                    {
                        this.Entity.CoyDocForVoucherSubmitRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyDocForVoucherSubmitRequired);
                }
            }
        }

        public System.Boolean? TravelType
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.TravelType;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Despite being a boolean, it follows the same three-state rules. null is a
                    // distinct value from false.
                    if (!object.Equals(this.Entity.TravelType, value))
                    {
                        this.Entity.TravelType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TravelType);
                }
            }
        }

        public System.Boolean? CoyPostFixtureDataLoy
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyPostFixtureDataLoy;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Standard three-state pattern: a change marks the model dirty, and every
                    // assignment notifies.
                    if (!object.Equals(this.Entity.CoyPostFixtureDataLoy, value))
                    {
                        this.Entity.CoyPostFixtureDataLoy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyPostFixtureDataLoy);
                }
            }
        }

        public System.Boolean? CoyApsupplierGroup
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyApsupplierGroup;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Same three-state rules. No other property is updated when this one changes.
                    if (!object.Equals(this.Entity.CoyApsupplierGroup, value))
                    {
                        this.Entity.CoyApsupplierGroup = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyApsupplierGroup);
                }
            }
        }

        public System.Boolean? CoyPrchLineInv
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyPrchLineInv;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Standard nullable-boolean pass-through with no hook.
                    if (!object.Equals(this.Entity.CoyPrchLineInv, value))
                    {
                        this.Entity.CoyPrchLineInv = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyPrchLineInv);
                }
            }
        }

        public System.Boolean? CoySalesInvServicePeriodDates
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoySalesInvServicePeriodDates;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Standard nullable-boolean pass-through. A move from null to false counts as
                    // a change.
                    if (!object.Equals(this.Entity.CoySalesInvServicePeriodDates, value))
                    {
                        this.Entity.CoySalesInvServicePeriodDates = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoySalesInvServicePeriodDates);
                }
            }
        }

        public System.Boolean? CoyExcludeFromAutoScheduleClose
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyExcludeFromAutoScheduleClose;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Same three-state rules as the other nullable flags.
                    if (!object.Equals(this.Entity.CoyExcludeFromAutoScheduleClose, value))
                    {
                        this.Entity.CoyExcludeFromAutoScheduleClose = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyExcludeFromAutoScheduleClose);
                }
            }
        }

        public System.String CoyFinYearPeriodUnit
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyFinYearPeriodUnit;

            }
            set
            {
                if (this.Entity != null)
                {
                    // The unit is a free string, not tied to CoyFinYearPeriod in this setter, so
                    // the two can be set in either order.
                    if (!object.Equals(this.Entity.CoyFinYearPeriodUnit, value))
                    {
                        this.Entity.CoyFinYearPeriodUnit = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyFinYearPeriodUnit);
                }
            }
        }

        public System.String CoySourceId
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoySourceId;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Stored exactly as given and compared ordinally.
                    if (!object.Equals(this.Entity.CoySourceId, value))
                    {
                        this.Entity.CoySourceId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoySourceId);
                }
            }
        }

        public System.String CoyOfficeSubGroup
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyOfficeSubGroup;

            }
            set
            {
                if (this.Entity != null)
                {
                    // Exact string comparison, so a case-only edit marks the model dirty.
                    if (!object.Equals(this.Entity.CoyOfficeSubGroup, value))
                    {
                        this.Entity.CoyOfficeSubGroup = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyOfficeSubGroup);
                }
            }
        }

        public System.Boolean? CoyConsolidateDetItems
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyConsolidateDetItems;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Standard three-state pattern with no hook.
                    if (!object.Equals(this.Entity.CoyConsolidateDetItems, value))
                    {
                        this.Entity.CoyConsolidateDetItems = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyConsolidateDetItems);
                }
            }
        }

        public System.Boolean? CoyExcludeVesNameInPaymentXml
        {
            get
            {
                return (this.Entity == null) ? null : this.Entity.CoyExcludeVesNameInPaymentXml;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The last flag follows the same rules as the other nullable booleans: write
                    // and mark dirty on a different state, and notify always.
                    if (!object.Equals(this.Entity.CoyExcludeVesNameInPaymentXml, value))
                    {
                        this.Entity.CoyExcludeVesNameInPaymentXml = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyExcludeVesNameInPaymentXml);
                }
            }
        }



        #endregion
        /// <summary>
        /// These partial hooks have no body in this part of the class. If no other part implements
        /// one, calls to it have no effect. Each Changed hook is called only after a real change
        /// has been written and marked dirty.
        /// </summary>
        partial void OnCoyCmpNameChanged();
        partial void OnCoyDateDeactivatedChanged();
        partial void OnCoyCurrChanged();
        /// <summary>
        /// Passing value by ref lets an implementation replace the incoming date before the setter
        /// compares and stores it.
        /// </summary>
        partial void OnCoyFinYearStartChanging(ref System.DateTime? value);
        partial void OnCoyFinYearStartChanged();
        partial void OnCoyInactiveChanged();
        /// <summary>
        /// Like the CoyFinYearStart hook, an implementation can rewrite the incoming id through ref
        /// before the setter compares and stores it.
        /// </summary>
        partial void OnCoyIdChanging(ref System.String value);
        /// <summary>
        /// Runs after a real change to AscId has been stored. An implementation is the only place
        /// here that could react to the change in IsStatusInPending.
        /// </summary>
        partial void OnAscIdChanged();
    }
}
