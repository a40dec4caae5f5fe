/*
 * Exposes one PURCHInsuranceHullMachinery record to a WPF form as bindable properties. Each
 * property reads and writes the wrapped Entity directly, calls AddConditionalIsDirty only when the
 * value really changes, and rounds money fields to two decimals after such a change. The
 * constructor stores the H&M lead callback, then BindLookups builds five company lookups seeded
 * from the stored ids and company details and starts an unawaited currency load, and only then are
 * the validation rules added. A lookup selection writes back only the matching CmpId property, and
 * the H&M lead handler also calls the callback. Cleanup releases the lookups and currency list
 * before the base cleanup.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses.PurchasingVesselInsuranceTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PURCHInsuranceHullMachineryViewModel : BaseEntityWrapper<PURCHInsuranceHullMachinery>
    {
        #region Members

        #region Lookups

        /// <summary>
        /// Backing field of HullLookup, whose selection handler writes CmpIdHmlead. BindLookups
        /// sets it through the property and Cleanup nulls it, so anything reading HullLookup after
        /// Cleanup gets null.
        /// </summary>
        private CompanyLookupControlViewModel _hullLookup;
        /// <summary>
        /// Backing field of ReInsuredLookup, whose selection handler writes CmpIdReInsured. Cleanup
        /// nulls it after calling the lookup's own Cleanup.
        /// </summary>
        private CompanyLookupControlViewModel _reInsuredLookup;
        /// <summary>
        /// Backing field of IvLeadLookup, whose selection handler writes CmpIdIvlead. It is created
        /// in BindLookups and dropped in Cleanup.
        /// </summary>
        private CompanyLookupControlViewModel _ivLeadLookup;
        /// <summary>
        /// Backing field of WarLeadLookup, whose selection handler writes CmpIdWarLead. It is
        /// created in BindLookups and dropped in Cleanup.
        /// </summary>
        private CompanyLookupControlViewModel _warLeadLookup;
        /// <summary>
        /// Backing field of LohLeadLookup, whose selection handler writes CmpIdLoHlead. It is
        /// created in BindLookups and dropped in Cleanup.
        /// </summary>
        private CompanyLookupControlViewModel _lohLeadLookup;

        #endregion

        #region Dropdown lists

        /// <summary>
        /// Choices for the CurId dropdown. This is null until BindDropdownCurrencies receives a
        /// non-null reply, then replaced by a fresh list on each such reply, and finally cleared
        /// and nulled by Cleanup.
        /// </summary>
        private List<Lookup> _currencyList;

        #endregion

        #region Variables to hold prev values

        /// <summary>
        /// This holds the H&amp;M lead id as it was when the lookups were bound. The lead
        /// validation uses it to tell "never set" apart from "removed". It is only assigned in
        /// BindLookups, so it must run before validation is meaningful.
        /// </summary>
        string _previousHMLeadId;

        #endregion

        /// <summary>
        /// This flag widens or narrows the currency, date and lead checks in AddValidationRules. It
        /// is a plain field, so changing it does not re-run validation by itself.
        /// </summary>
        public bool IsPIFilled;

        /// <summary>
        /// This callback is only invoked by the H&amp;M lead lookup and may be null. The other four
        /// lookups notify nobody beyond their own id property.
        /// </summary>
        private Action _onHMClubLeadChanged;

        #endregion

        #region Properties

        #region Main Properties

        /// <summary>
        /// The H&amp;M lead id. HullLookupOnSelectedItemChanged writes it, and BindLookups reads it
        /// to seed HullLookup and to fill _previousHMLeadId. Every registered rule reads it: when
        /// IsPIFilled is true, an empty value here switches off the currency and both date checks.
        /// </summary>
        public string CmpIdHmlead
        {
            get
            {
                // All wrapper properties read null, or the type default, while no Entity is
                // attached. Their setters then do nothing and raise no change.
                if (Entity != null)
                    return Entity.CmpIdHmlead;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    // The dirty mark is only added for a real change. object.Equals treats null
                    // and null as equal, so clearing an already empty field does not mark the
                    // record dirty.
                    if (!object.Equals(Entity.CmpIdHmlead, value))
                    {
                        // The Entity already holds the new id when AddConditionalIsDirty runs and
                        // when PropertyChanged is raised below, so either one sees the new value
                        // rather than the old.
                        Entity.CmpIdHmlead = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even for an unchanged value, so a rejected or identical edit
                    // still refreshes the binding.
                    RaisePropertyChanged(() => CmpIdHmlead);
                }
            }
        }

        /// <summary>
        /// The IV lead id. IVLookupOnSelectedItemChanged writes it and BindLookups uses it to seed
        /// IvLeadLookup. A non-empty value here, with no H&amp;M lead, is enough for the lead rule
        /// to report "H&amp;M Lead is missing."
        /// </summary>
        public string CmpIdIvlead
        {
            get
            {
                if (Entity != null)
                    return Entity.CmpIdIvlead;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares string contents. An empty string written over a null
                    // id therefore counts as a change and calls AddConditionalIsDirty, although
                    // every rule here tests with IsNullOrEmpty and treats both as unset.
                    if (!object.Equals(Entity.CmpIdIvlead, value))
                    {
                        Entity.CmpIdIvlead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpIdIvlead);
                }
            }
        }

        /// <summary>
        /// The LoH lead id. LoHLookupOnSelectedItemChanged writes it and BindLookups uses it to
        /// seed LohLeadLookup. It is one of the ids the lead rule counts as "something filled in".
        /// </summary>
        public string CmpIdLoHlead
        {
            get
            {
                if (Entity != null)
                    return Entity.CmpIdLoHlead;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpIdLoHlead, value))
                    {
                        Entity.CmpIdLoHlead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpIdLoHlead);
                }
            }
        }

        /// <summary>
        /// The reinsured company id. ReInsuredLookupOnSelectedItemChanged writes it and BindLookups
        /// uses it to seed ReInsuredLookup. A value here without an H&amp;M lead fails the lead
        /// rule.
        /// </summary>
        public string CmpIdReInsured
        {
            get
            {
                if (Entity != null)
                    return Entity.CmpIdReInsured;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpIdReInsured, value))
                    {
                        Entity.CmpIdReInsured = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpIdReInsured);
                }
            }
        }

        /// <summary>
        /// The war lead id. WarLookupOnSelectedItemChanged writes it and BindLookups uses it to
        /// seed WarLeadLookup. It also counts in the lead rule's list of filled fields.
        /// </summary>
        public string CmpIdWarLead
        {
            get
            {
                if (Entity != null)
                    return Entity.CmpIdWarLead;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpIdWarLead, value))
                    {
                        Entity.CmpIdWarLead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpIdWarLead);
                }
            }
        }

        /// <summary>
        /// BindLookups reads this once, as the Address of the initial HullLookup item. Picking a
        /// new company in HullLookup does not update it, and no validation rule reads it.
        /// </summary>
        public string CompanyHMLeadCmpAddr
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCmpAddr;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCmpAddr, value))
                    {
                        Entity.CompanyHMLeadCmpAddr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCmpAddr);
                }
            }
        }

        /// <summary>
        /// Only passed through to the Entity. No lookup seed, handler or rule in this class reads
        /// it, so a value here alone never makes the H&amp;M lead required.
        /// </summary>
        public string CompanyHMLeadCmpEmail
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCmpEmail;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCmpEmail, value))
                    {
                        Entity.CompanyHMLeadCmpEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCmpEmail);
                }
            }
        }

        /// <summary>
        /// Like the other H&amp;M lead contact fields, this one only passes through. It is not in
        /// the field list the lead rule checks.
        /// </summary>
        public string CompanyHMLeadCmpMobile
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCmpMobile;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCmpMobile, value))
                    {
                        Entity.CompanyHMLeadCmpMobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCmpMobile);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the CompanyName of the initial H&amp;M lead item. When an id is
        /// stored but this is empty, the lookup starts with an item that carries only the id. No
        /// selection handler rewrites it.
        /// </summary>
        public string CompanyHMLeadCmpName
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCmpName;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCmpName, value))
                    {
                        Entity.CompanyHMLeadCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCmpName);
                }
            }
        }

        /// <summary>
        /// Only passed through. Nothing in this class reads the H&amp;M lead post code.
        /// </summary>
        public string CompanyHMLeadCmpPostCode
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCmpPostCode;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCmpPostCode, value))
                    {
                        Entity.CompanyHMLeadCmpPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCmpPostCode);
                }
            }
        }

        /// <summary>
        /// Only passed through. The H&amp;M lead state is read neither by BindLookups nor by any
        /// rule.
        /// </summary>
        public string CompanyHMLeadCmpState
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCmpState;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCmpState, value))
                    {
                        Entity.CompanyHMLeadCmpState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCmpState);
                }
            }
        }

        /// <summary>
        /// Only passed through. It does not take part in the lookup seed or the lead rule.
        /// </summary>
        public string CompanyHMLeadCmpTelephone
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCmpTelephone;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCmpTelephone, value))
                    {
                        Entity.CompanyHMLeadCmpTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCmpTelephone);
                }
            }
        }

        /// <summary>
        /// Only passed through. The H&amp;M lead town has no role in binding or validation here.
        /// </summary>
        public string CompanyHMLeadCmpTown
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCmpTown;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCmpTown, value))
                    {
                        Entity.CompanyHMLeadCmpTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCmpTown);
                }
            }
        }

        /// <summary>
        /// Only passed through. Like the other contact fields, it is left out of the lead rule's
        /// list.
        /// </summary>
        public string CompanyHMLeadCmpWww
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCmpWww;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCmpWww, value))
                    {
                        Entity.CompanyHMLeadCmpWww = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCmpWww);
                }
            }
        }

        /// <summary>
        /// BindLookups reads this once, as the CountryId of the initial H&amp;M lead item. It is
        /// read nowhere else in this class.
        /// </summary>
        public string CompanyHMLeadCntId
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyHMLeadCntId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyHMLeadCntId, value))
                    {
                        Entity.CompanyHMLeadCntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyHMLeadCntId);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the Address of the initial IvLeadLookup item.
        /// IVLookupOnSelectedItemChanged does not update it when another company is picked.
        /// </summary>
        public string CompanyIVLeadCmpAddr
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCmpAddr;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCmpAddr, value))
                    {
                        Entity.CompanyIVLeadCmpAddr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCmpAddr);
                }
            }
        }

        /// <summary>
        /// Only passed through. Nothing here reads the IV lead email, and it is not in the lead
        /// rule's list.
        /// </summary>
        public string CompanyIVLeadCmpEmail
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCmpEmail;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCmpEmail, value))
                    {
                        Entity.CompanyIVLeadCmpEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCmpEmail);
                }
            }
        }

        /// <summary>
        /// Only passed through to the Entity. It has no effect on the IV lead lookup or on
        /// validation.
        /// </summary>
        public string CompanyIVLeadCmpMobile
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCmpMobile;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCmpMobile, value))
                    {
                        Entity.CompanyIVLeadCmpMobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCmpMobile);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the CompanyName of the initial IvLeadLookup item, and reads it
        /// only there.
        /// </summary>
        public string CompanyIVLeadCmpName
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCmpName;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCmpName, value))
                    {
                        Entity.CompanyIVLeadCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCmpName);
                }
            }
        }

        /// <summary>
        /// Only passed through. The IV lead post code is read by no lookup or rule.
        /// </summary>
        public string CompanyIVLeadCmpPostCode
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCmpPostCode;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCmpPostCode, value))
                    {
                        Entity.CompanyIVLeadCmpPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCmpPostCode);
                }
            }
        }

        /// <summary>
        /// Only passed through. Filling it does not make the H&amp;M lead required.
        /// </summary>
        public string CompanyIVLeadCmpState
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCmpState;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCmpState, value))
                    {
                        Entity.CompanyIVLeadCmpState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCmpState);
                }
            }
        }

        /// <summary>
        /// Only passed through. It plays no part in the IV lead lookup seed.
        /// </summary>
        public string CompanyIVLeadCmpTelephone
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCmpTelephone;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCmpTelephone, value))
                    {
                        Entity.CompanyIVLeadCmpTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCmpTelephone);
                }
            }
        }

        /// <summary>
        /// Only passed through. Nothing in this class reads the IV lead town.
        /// </summary>
        public string CompanyIVLeadCmpTown
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCmpTown;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCmpTown, value))
                    {
                        Entity.CompanyIVLeadCmpTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCmpTown);
                }
            }
        }

        /// <summary>
        /// Only passed through. It is one of the contact fields the lead rule ignores.
        /// </summary>
        public string CompanyIVLeadCmpWww
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCmpWww;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCmpWww, value))
                    {
                        Entity.CompanyIVLeadCmpWww = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCmpWww);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the CountryId of the initial IvLeadLookup item, and reads it
        /// only there.
        /// </summary>
        public string CompanyIVLeadCntId
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyIVLeadCntId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyIVLeadCntId, value))
                    {
                        Entity.CompanyIVLeadCntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyIVLeadCntId);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the Address of the initial LohLeadLookup item.
        /// LoHLookupOnSelectedItemChanged leaves it as it is.
        /// </summary>
        public string CompanyLOHLeadCmpAddr
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCmpAddr;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCmpAddr, value))
                    {
                        Entity.CompanyLOHLeadCmpAddr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCmpAddr);
                }
            }
        }

        /// <summary>
        /// Only passed through. The LoH lead email is read by no lookup or validation rule.
        /// </summary>
        public string CompanyLOHLeadCmpEmail
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCmpEmail;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCmpEmail, value))
                    {
                        Entity.CompanyLOHLeadCmpEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCmpEmail);
                }
            }
        }

        /// <summary>
        /// Only passed through. A value here alone never triggers "H&amp;M Lead is missing."
        /// </summary>
        public string CompanyLOHLeadCmpMobile
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCmpMobile;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCmpMobile, value))
                    {
                        Entity.CompanyLOHLeadCmpMobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCmpMobile);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the CompanyName of the initial LohLeadLookup item. It is not
        /// updated when another company is selected.
        /// </summary>
        public string CompanyLOHLeadCmpName
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCmpName;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCmpName, value))
                    {
                        Entity.CompanyLOHLeadCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCmpName);
                }
            }
        }

        /// <summary>
        /// Only passed through. Nothing here reads the LoH lead post code.
        /// </summary>
        public string CompanyLOHLeadCmpPostCode
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCmpPostCode;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCmpPostCode, value))
                    {
                        Entity.CompanyLOHLeadCmpPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCmpPostCode);
                }
            }
        }

        /// <summary>
        /// Only passed through. It takes no part in binding or validation.
        /// </summary>
        public string CompanyLOHLeadCmpState
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCmpState;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCmpState, value))
                    {
                        Entity.CompanyLOHLeadCmpState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCmpState);
                }
            }
        }

        /// <summary>
        /// Only passed through. It is not in the lead rule's field list.
        /// </summary>
        public string CompanyLOHLeadCmpTelephone
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCmpTelephone;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCmpTelephone, value))
                    {
                        Entity.CompanyLOHLeadCmpTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCmpTelephone);
                }
            }
        }

        /// <summary>
        /// Only passed through. The LoH lead town is not read elsewhere in this class.
        /// </summary>
        public string CompanyLOHLeadCmpTown
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCmpTown;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCmpTown, value))
                    {
                        Entity.CompanyLOHLeadCmpTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCmpTown);
                }
            }
        }

        /// <summary>
        /// Only passed through. Like every Company contact field, it is ignored by the rules.
        /// </summary>
        public string CompanyLOHLeadCmpWww
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCmpWww;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCmpWww, value))
                    {
                        Entity.CompanyLOHLeadCmpWww = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCmpWww);
                }
            }
        }

        /// <summary>
        /// BindLookups reads this once, as the CountryId of the initial LohLeadLookup item.
        /// </summary>
        public string CompanyLOHLeadCntId
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyLOHLeadCntId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyLOHLeadCntId, value))
                    {
                        Entity.CompanyLOHLeadCntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyLOHLeadCntId);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the Address of the initial ReInsuredLookup item. The reinsured
        /// selection handler does not write it.
        /// </summary>
        public string CompanyReInsuredCmpAddr
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCmpAddr;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCmpAddr, value))
                    {
                        Entity.CompanyReInsuredCmpAddr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCmpAddr);
                }
            }
        }

        /// <summary>
        /// Only passed through. The reinsured email is read by no lookup or rule.
        /// </summary>
        public string CompanyReInsuredCmpEmail
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCmpEmail;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCmpEmail, value))
                    {
                        Entity.CompanyReInsuredCmpEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCmpEmail);
                }
            }
        }

        /// <summary>
        /// Only passed through. It does not count as a filled field for the lead rule.
        /// </summary>
        public string CompanyReInsuredCmpMobile
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCmpMobile;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCmpMobile, value))
                    {
                        Entity.CompanyReInsuredCmpMobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCmpMobile);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the CompanyName of the initial ReInsuredLookup item, and reads
        /// it only there.
        /// </summary>
        public string CompanyReInsuredCmpName
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCmpName;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCmpName, value))
                    {
                        Entity.CompanyReInsuredCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCmpName);
                }
            }
        }

        /// <summary>
        /// Only passed through. Nothing in this class reads the reinsured post code.
        /// </summary>
        public string CompanyReInsuredCmpPostCode
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCmpPostCode;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCmpPostCode, value))
                    {
                        Entity.CompanyReInsuredCmpPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCmpPostCode);
                }
            }
        }

        /// <summary>
        /// Only passed through. It has no role in the reinsured lookup seed.
        /// </summary>
        public string CompanyReInsuredCmpState
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCmpState;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCmpState, value))
                    {
                        Entity.CompanyReInsuredCmpState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCmpState);
                }
            }
        }

        /// <summary>
        /// Only passed through. Binding and validation both ignore it.
        /// </summary>
        public string CompanyReInsuredCmpTelephone
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCmpTelephone;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCmpTelephone, value))
                    {
                        Entity.CompanyReInsuredCmpTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCmpTelephone);
                }
            }
        }

        /// <summary>
        /// Only passed through. The reinsured town is not read elsewhere here.
        /// </summary>
        public string CompanyReInsuredCmpTown
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCmpTown;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCmpTown, value))
                    {
                        Entity.CompanyReInsuredCmpTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCmpTown);
                }
            }
        }

        /// <summary>
        /// Only passed through. It is one of the contact fields left out of the lead rule's list.
        /// </summary>
        public string CompanyReInsuredCmpWww
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCmpWww;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCmpWww, value))
                    {
                        Entity.CompanyReInsuredCmpWww = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCmpWww);
                }
            }
        }

        /// <summary>
        /// BindLookups reads this once, as the CountryId of the initial ReInsuredLookup item.
        /// </summary>
        public string CompanyReInsuredCntId
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyReInsuredCntId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyReInsuredCntId, value))
                    {
                        Entity.CompanyReInsuredCntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyReInsuredCntId);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the Address of the initial WarLeadLookup item.
        /// WarLookupOnSelectedItemChanged does not update it.
        /// </summary>
        public string CompanyWarLeadCmpAddr
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCmpAddr;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCmpAddr, value))
                    {
                        Entity.CompanyWarLeadCmpAddr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCmpAddr);
                }
            }
        }

        /// <summary>
        /// Only passed through. The war lead email is read by no lookup or rule.
        /// </summary>
        public string CompanyWarLeadCmpEmail
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCmpEmail;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCmpEmail, value))
                    {
                        Entity.CompanyWarLeadCmpEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCmpEmail);
                }
            }
        }

        /// <summary>
        /// Only passed through. A value here alone leaves the H&amp;M lead optional.
        /// </summary>
        public string CompanyWarLeadCmpMobile
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCmpMobile;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCmpMobile, value))
                    {
                        Entity.CompanyWarLeadCmpMobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCmpMobile);
                }
            }
        }

        /// <summary>
        /// BindLookups uses this as the CompanyName of the initial WarLeadLookup item, and reads it
        /// only there.
        /// </summary>
        public string CompanyWarLeadCmpName
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCmpName;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCmpName, value))
                    {
                        Entity.CompanyWarLeadCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCmpName);
                }
            }
        }

        /// <summary>
        /// Only passed through. Nothing here reads the war lead post code.
        /// </summary>
        public string CompanyWarLeadCmpPostCode
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCmpPostCode;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCmpPostCode, value))
                    {
                        Entity.CompanyWarLeadCmpPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCmpPostCode);
                }
            }
        }

        /// <summary>
        /// Only passed through. It takes no part in binding or validation.
        /// </summary>
        public string CompanyWarLeadCmpState
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCmpState;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCmpState, value))
                    {
                        Entity.CompanyWarLeadCmpState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCmpState);
                }
            }
        }

        /// <summary>
        /// Only passed through. It is not in the lead rule's field list.
        /// </summary>
        public string CompanyWarLeadCmpTelephone
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCmpTelephone;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCmpTelephone, value))
                    {
                        Entity.CompanyWarLeadCmpTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCmpTelephone);
                }
            }
        }

        /// <summary>
        /// Only passed through. The war lead town is not read elsewhere in this class.
        /// </summary>
        public string CompanyWarLeadCmpTown
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCmpTown;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCmpTown, value))
                    {
                        Entity.CompanyWarLeadCmpTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCmpTown);
                }
            }
        }

        /// <summary>
        /// Only passed through. Like the other contact fields, it is ignored by the rules.
        /// </summary>
        public string CompanyWarLeadCmpWww
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCmpWww;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCmpWww, value))
                    {
                        Entity.CompanyWarLeadCmpWww = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCmpWww);
                }
            }
        }

        /// <summary>
        /// BindLookups reads this once, as the CountryId of the initial WarLeadLookup item.
        /// </summary>
        public string CompanyWarLeadCntId
        {
            get
            {
                if (Entity != null)
                    return Entity.CompanyWarLeadCntId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyWarLeadCntId, value))
                    {
                        Entity.CompanyWarLeadCntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyWarLeadCntId);
                }
            }
        }

        /// <summary>
        /// The currency is required by validation unless IsPIFilled is set and no H&amp;M lead is
        /// chosen.
        /// </summary>
        public string CurId
        {
            // A non-empty CurId also counts in the lead rule's list. Choosing a currency with no
            // H&M lead therefore turns the currency field valid and the lead field invalid at the
            // same time.
            get
            {
                if (Entity != null)
                    return Entity.CurId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        /// <summary>
        /// The setter of each decimal property rounds the stored value to two decimals after any
        /// real change, through its OnXChanged handler.
        /// </summary>
        public decimal? PhmAmd
        {
            // The getter returns whatever Entity holds. After a change in the setter, that is the
            // already-rounded value, and OnPhmAmdChanged reads through here to get the value it
            // rounds.
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmAmd;
            }
            set
            {
                if (Entity != null)
                {
                    // Both nullable decimals are boxed and compared with decimal equality, which
                    // ignores trailing zeros. Typing 5.0 over a stored 5.00 is therefore not a
                    // change, so neither AddConditionalIsDirty nor the rounding runs.
                    if (!object.Equals(Entity.PhmAmd, value))
                    {
                        // The comparison uses the unrounded value, so typing 5.001 over a stored
                        // 5.00 counts as a change and is then rounded back to 5.00.
                        Entity.PhmAmd = value;
                        AddConditionalIsDirty();
                        // The handler runs after AddConditionalIsDirty, so the record is marked
                        // dirty using the unrounded input. It only runs when the value actually
                        // changed.
                        OnPhmAmdChanged();
                    }

                    // This is raised even when the value did not change, so bound controls re-read
                    // the rounded stored value after every edit.
                    RaisePropertyChanged(() => PhmAmd);
                }
            }
        }

        /// <summary>
        /// One of the fields the lead rule checks. A collision deductible entered with no H&amp;M
        /// lead yields "H&amp;M Lead is missing."
        /// </summary>
        public decimal? PhmCollisionDeductible
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmCollisionDeductible;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmCollisionDeductible, value))
                    {
                        Entity.PhmCollisionDeductible = value;
                        AddConditionalIsDirty();
                        // The rounding only runs inside this branch. A value that arrived on the
                        // Entity with more than two decimals stays unrounded until it is edited
                        // here.
                        OnPhmCollisionDeductibleChanged();
                    }

                    RaisePropertyChanged(() => PhmCollisionDeductible);
                }
            }
        }

        /// <summary>
        /// Validation compares only the date part, so start and end on the same day pass whatever
        /// their times are.
        /// </summary>
        public DateTime? PhmEndDate
        {
            // Example for the order rules: a start on day 12 at 18:00 and an end on day 12 at
            // 08:00 pass, because only .Date is compared. A start on day 13 and an end on day 12
            // make both the start and the end rule fail.
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. Moving just the time of day therefore
                    // counts as a change and calls AddConditionalIsDirty even though the rules
                    // ignore the time, while a value that differs only in DateTimeKind does not
                    // count as a change.
                    if (!object.Equals(Entity.PhmEndDate, value))
                    {
                        Entity.PhmEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PhmEndDate);
                }
            }
        }

        /// <summary>
        /// One of the H&amp;M amounts in the lead rule's list, rounded by OnPhmHmamountChanged
        /// after each real change.
        /// </summary>
        public decimal? PhmHmamount
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmHmamount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmHmamount, value))
                    {
                        Entity.PhmHmamount = value;
                        AddConditionalIsDirty();
                        OnPhmHmamountChanged();
                    }

                    RaisePropertyChanged(() => PhmHmamount);
                }
            }
        }

        /// <summary>
        /// Second H&amp;M amount. It is rounded and counted in the lead rule exactly like
        /// PhmHmamount.
        /// </summary>
        public decimal? PhmHmamount2
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmHmamount2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmHmamount2, value))
                    {
                        Entity.PhmHmamount2 = value;
                        AddConditionalIsDirty();
                        OnPhmHmamount2Changed();
                    }

                    RaisePropertyChanged(() => PhmHmamount2);
                }
            }
        }

        /// <summary>
        /// One of the fields in the lead rule's list, rounded by OnPhmHmdeductibleChanged.
        /// </summary>
        public decimal? PhmHmdeductible
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmHmdeductible;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmHmdeductible, value))
                    {
                        Entity.PhmHmdeductible = value;
                        AddConditionalIsDirty();
                        OnPhmHmdeductibleChanged();
                    }

                    RaisePropertyChanged(() => PhmHmdeductible);
                }
            }
        }

        /// <summary>
        /// Text is stored as given, without trimming. A single space is not null or empty, so the
        /// lead rule counts it as a filled field.
        /// </summary>
        public string PhmHmriskNo
        {
            get
            {
                if (Entity != null)
                    return Entity.PhmHmriskNo;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmHmriskNo, value))
                    {
                        Entity.PhmHmriskNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhmHmriskNo);
                }
            }
        }

        /// <summary>
        /// One of the fields in the lead rule's list, rounded by OnPhmIceDamageDeductibleChanged.
        /// </summary>
        public decimal? PhmIceDamageDeductible
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmIceDamageDeductible;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmIceDamageDeductible, value))
                    {
                        Entity.PhmIceDamageDeductible = value;
                        AddConditionalIsDirty();
                        OnPhmIceDamageDeductibleChanged();
                    }

                    RaisePropertyChanged(() => PhmIceDamageDeductible);
                }
            }
        }

        /// <summary>
        /// One of the fields in the lead rule's list, rounded by OnPhmIceDamagePremiumChanged.
        /// </summary>
        public decimal? PhmIceDamagePremium
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmIceDamagePremium;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmIceDamagePremium, value))
                    {
                        Entity.PhmIceDamagePremium = value;
                        AddConditionalIsDirty();
                        OnPhmIceDamagePremiumChanged();
                    }

                    RaisePropertyChanged(() => PhmIceDamagePremium);
                }
            }
        }

        /// <summary>
        /// Second ice damage premium, rounded and counted in the lead rule like the first.
        /// </summary>
        public decimal? PhmIceDamagePremium2
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmIceDamagePremium2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmIceDamagePremium2, value))
                    {
                        Entity.PhmIceDamagePremium2 = value;
                        AddConditionalIsDirty();
                        OnPhmIceDamagePremium2Changed();
                    }

                    RaisePropertyChanged(() => PhmIceDamagePremium2);
                }
            }
        }

        /// <summary>
        /// No rounding and no rule. PhmId is not in the lead rule's list, so a record holding only
        /// PhmId and PviId counts as empty there.
        /// </summary>
        public string PhmId
        {
            get
            {
                if (Entity != null)
                    return Entity.PhmId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmId, value))
                    {
                        Entity.PhmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhmId);
                }
            }
        }

        /// <summary>
        /// This returns false, not null, when no Entity is attached, because the property is a
        /// non-nullable bool.
        /// </summary>
        public bool PhmIsDeleted
        {
            // No rule reads this flag. Setting true over false is a real change and calls
            // AddConditionalIsDirty like any other field.
            get
            {
                if (Entity != null)
                    return Entity.PhmIsDeleted;
                return default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmIsDeleted, value))
                    {
                        Entity.PhmIsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhmIsDeleted);
                }
            }
        }

        /// <summary>
        /// One of the IV fields in the lead rule's list, rounded by OnPhmIvamountChanged.
        /// </summary>
        public decimal? PhmIvamount
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmIvamount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmIvamount, value))
                    {
                        Entity.PhmIvamount = value;
                        AddConditionalIsDirty();
                        OnPhmIvamountChanged();
                    }

                    RaisePropertyChanged(() => PhmIvamount);
                }
            }
        }

        /// <summary>
        /// Second IV amount, rounded and counted in the lead rule like PhmIvamount.
        /// </summary>
        public decimal? PhmIvamount2
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmIvamount2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmIvamount2, value))
                    {
                        Entity.PhmIvamount2 = value;
                        AddConditionalIsDirty();
                        OnPhmIvamount2Changed();
                    }

                    RaisePropertyChanged(() => PhmIvamount2);
                }
            }
        }

        /// <summary>
        /// One of the IV fields in the lead rule's list, rounded by OnPhmIvpremiumChanged.
        /// </summary>
        public decimal? PhmIvpremium
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmIvpremium;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmIvpremium, value))
                    {
                        Entity.PhmIvpremium = value;
                        AddConditionalIsDirty();
                        OnPhmIvpremiumChanged();
                    }

                    RaisePropertyChanged(() => PhmIvpremium);
                }
            }
        }

        /// <summary>
        /// Second IV premium, rounded and counted in the lead rule like PhmIvpremium.
        /// </summary>
        public decimal? PhmIvpremium2
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmIvpremium2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmIvpremium2, value))
                    {
                        Entity.PhmIvpremium2 = value;
                        AddConditionalIsDirty();
                        OnPhmIvpremium2Changed();
                    }

                    RaisePropertyChanged(() => PhmIvpremium2);
                }
            }
        }

        /// <summary>
        /// A string in the lead rule's list. It is stored without rounding or trimming.
        /// </summary>
        public string PhmLoHbasis
        {
            get
            {
                if (Entity != null)
                    return Entity.PhmLoHbasis;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmLoHbasis, value))
                    {
                        Entity.PhmLoHbasis = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhmLoHbasis);
                }
            }
        }

        /// <summary>
        /// One of the LoH fields in the lead rule's list, rounded by OnPhmLoHdailyAmountChanged.
        /// </summary>
        public decimal? PhmLoHdailyAmount
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmLoHdailyAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmLoHdailyAmount, value))
                    {
                        Entity.PhmLoHdailyAmount = value;
                        AddConditionalIsDirty();
                        OnPhmLoHdailyAmountChanged();
                    }

                    RaisePropertyChanged(() => PhmLoHdailyAmount);
                }
            }
        }

        /// <summary>
        /// One of the LoH fields in the lead rule's list, rounded by OnPhmLoHpremiumChanged.
        /// </summary>
        public decimal? PhmLoHpremium
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmLoHpremium;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmLoHpremium, value))
                    {
                        Entity.PhmLoHpremium = value;
                        AddConditionalIsDirty();
                        OnPhmLoHpremiumChanged();
                    }

                    RaisePropertyChanged(() => PhmLoHpremium);
                }
            }
        }

        /// <summary>
        /// A string in the lead rule's list, with no handler after it changes.
        /// </summary>
        public string PhmLoHriskNo
        {
            get
            {
                if (Entity != null)
                    return Entity.PhmLoHriskNo;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmLoHriskNo, value))
                    {
                        Entity.PhmLoHriskNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhmLoHriskNo);
                }
            }
        }

        /// <summary>
        /// The first field the lead rule tests. Any non-empty contact text without an H&amp;M lead
        /// fails that rule.
        /// </summary>
        public string PhmPrimaryContact
        {
            get
            {
                if (Entity != null)
                    return Entity.PhmPrimaryContact;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmPrimaryContact, value))
                    {
                        Entity.PhmPrimaryContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhmPrimaryContact);
                }
            }
        }

        /// <summary>
        /// Validation compares only the date part with PhmEndDate. When both are on the same day,
        /// the order check never fails.
        /// </summary>
        public DateTime? PhmStartDate
        {
            // Example: with IsPIFilled false, a null start date gives "H&M Start Date is missing."
            // whether or not a lead is set. With IsPIFilled true and no lead, the same null start
            // date passes.
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmStartDate, value))
                    {
                        Entity.PhmStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PhmStartDate);
                }
            }
        }

        /// <summary>
        /// One of the war fields in the lead rule's list, rounded by OnPhmWarAmountChanged.
        /// </summary>
        public decimal? PhmWarAmount
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmWarAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmWarAmount, value))
                    {
                        Entity.PhmWarAmount = value;
                        AddConditionalIsDirty();
                        OnPhmWarAmountChanged();
                    }

                    RaisePropertyChanged(() => PhmWarAmount);
                }
            }
        }

        /// <summary>
        /// Second war amount, rounded and counted in the lead rule like PhmWarAmount.
        /// </summary>
        public decimal? PhmWarAmount2
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmWarAmount2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmWarAmount2, value))
                    {
                        Entity.PhmWarAmount2 = value;
                        AddConditionalIsDirty();
                        OnPhmWarAmount2Changed();
                    }

                    RaisePropertyChanged(() => PhmWarAmount2);
                }
            }
        }

        /// <summary>
        /// One of the war fields in the lead rule's list, rounded by OnPhmWarPremiumChanged.
        /// </summary>
        public decimal? PhmWarPremium
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmWarPremium;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmWarPremium, value))
                    {
                        Entity.PhmWarPremium = value;
                        AddConditionalIsDirty();
                        OnPhmWarPremiumChanged();
                    }

                    RaisePropertyChanged(() => PhmWarPremium);
                }
            }
        }

        /// <summary>
        /// Second war premium, rounded and counted in the lead rule like PhmWarPremium.
        /// </summary>
        public decimal? PhmWarPremium2
        {
            get
            {
                if (Entity == null)
                    return null;
                else return Entity.PhmWarPremium2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhmWarPremium2, value))
                    {
                        Entity.PhmWarPremium2 = value;
                        AddConditionalIsDirty();
                        OnPhmWarPremium2Changed();
                    }

                    RaisePropertyChanged(() => PhmWarPremium2);
                }
            }
        }

        /// <summary>
        /// No rule reads PviId. Together with PhmId and PhmIsDeleted, it is left out of the lead
        /// rule's list.
        /// </summary>
        public string PviId
        {
            get
            {
                if (Entity != null)
                    return Entity.PviId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PviId, value))
                    {
                        Entity.PviId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PviId);
                }
            }
        }

        #endregion

        #region Numeric Fields Rounding After Change

        /// <summary>
        /// Each money field gets a handler like this one. It keeps at most two decimals and leaves
        /// null untouched.
        /// </summary>
        private void OnPhmAmdChanged()
        {
            // Only the PhmAmd setter calls this, and only inside its Entity check, so writing to
            // Entity below cannot meet a null Entity.
            if (PhmAmd.HasValue)
            {
                // The rounded value is written to Entity directly, not through the property. Going
                // through the setter would run the compare, the dirty mark and this handler a
                // second time. With decimal's default midpoint rule, 10.125 becomes 10.12 and
                // 10.135 becomes 10.14.
                Entity.PhmAmd = Math.Round(PhmAmd.Value, 2);
                // This notifies the UI of the rounded value. The setter raises the same property
                // again right after this handler returns.
                RaisePropertyChanged(() => PhmAmd);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmCollisionDeductibleChanged()
        {
            // Example: 2500.555 is a midpoint with an odd second decimal, so half-to-even rounding
            // stores 2500.56.
            if (PhmCollisionDeductible.HasValue)
            {
                Entity.PhmCollisionDeductible = Math.Round(PhmCollisionDeductible.Value, 2);
                RaisePropertyChanged(() => PhmCollisionDeductible);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmHmamountChanged()
        {
            // Example: 1000000.004 is below the midpoint and is stored as 1000000.00.
            if (PhmHmamount.HasValue)
            {
                Entity.PhmHmamount = Math.Round(PhmHmamount.Value, 2);
                RaisePropertyChanged(() => PhmHmamount);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmHmamount2Changed()
        {
            // Example: 0.999 rounds up to 1.00, so the stored value gains a whole unit.
            if (PhmHmamount2.HasValue)
            {
                Entity.PhmHmamount2 = Math.Round(PhmHmamount2.Value, 2);
                RaisePropertyChanged(() => PhmHmamount2);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmHmdeductibleChanged()
        {
            // A value with two or fewer decimals, such as 12.3, is stored unchanged. Rounding does
            // not pad it to 12.30.
            if (PhmHmdeductible.HasValue)
            {
                Entity.PhmHmdeductible = Math.Round(PhmHmdeductible.Value, 2);
                RaisePropertyChanged(() => PhmHmdeductible);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmIceDamageDeductibleChanged()
        {
            // Example: 0.0049 becomes 0.00. A tiny non-zero input is kept as zero, not turned into
            // null, so it still counts as filled in the lead rule.
            if (PhmIceDamageDeductible.HasValue)
            {
                Entity.PhmIceDamageDeductible = Math.Round(PhmIceDamageDeductible.Value, 2);
                RaisePropertyChanged(() => PhmIceDamageDeductible);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmIceDamagePremiumChanged()
        {
            // Example: 99.995 is a midpoint after an odd 9, so it rounds up and carries to 100.00.
            if (PhmIceDamagePremium.HasValue)
            {
                Entity.PhmIceDamagePremium = Math.Round(PhmIceDamagePremium.Value, 2);
                RaisePropertyChanged(() => PhmIceDamagePremium);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmIceDamagePremium2Changed()
        {
            // Example: 1.115 has an odd second decimal at the midpoint, so it is stored as 1.12.
            if (PhmIceDamagePremium2.HasValue)
            {
                Entity.PhmIceDamagePremium2 = Math.Round(PhmIceDamagePremium2.Value, 2);
                RaisePropertyChanged(() => PhmIceDamagePremium2);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmIvamountChanged()
        {
            // Example: 1.125 has an even second decimal at the midpoint, so it stays 1.12.
            if (PhmIvamount.HasValue)
            {
                Entity.PhmIvamount = Math.Round(PhmIvamount.Value, 2);
                RaisePropertyChanged(() => PhmIvamount);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmIvamount2Changed()
        {
            // Negative values are neither rejected nor clamped. -3.456 is stored as -3.46.
            if (PhmIvamount2.HasValue)
            {
                Entity.PhmIvamount2 = Math.Round(PhmIvamount2.Value, 2);
                RaisePropertyChanged(() => PhmIvamount2);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmIvpremiumChanged()
        {
            // Example: 0.005 rounds to the even 0.00, so a half-cent premium becomes zero.
            if (PhmIvpremium.HasValue)
            {
                Entity.PhmIvpremium = Math.Round(PhmIvpremium.Value, 2);
                RaisePropertyChanged(() => PhmIvpremium);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmIvpremium2Changed()
        {
            // Example: 0.015 rounds to the even 0.02.
            if (PhmIvpremium2.HasValue)
            {
                Entity.PhmIvpremium2 = Math.Round(PhmIvpremium2.Value, 2);
                RaisePropertyChanged(() => PhmIvpremium2);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmLoHdailyAmountChanged()
        {
            // Example: a daily amount of 250.333 is stored as 250.33.
            if (PhmLoHdailyAmount.HasValue)
            {
                Entity.PhmLoHdailyAmount = Math.Round(PhmLoHdailyAmount.Value, 2);
                RaisePropertyChanged(() => PhmLoHdailyAmount);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmLoHpremiumChanged()
        {
            // Example: 3.14159 is stored as 3.14. Everything past two decimals is dropped after
            // rounding.
            if (PhmLoHpremium.HasValue)
            {
                Entity.PhmLoHpremium = Math.Round(PhmLoHpremium.Value, 2);
                RaisePropertyChanged(() => PhmLoHpremium);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmWarAmountChanged()
        {
            // Example: 5.675 is a midpoint after an odd 7, so it becomes 5.68.
            if (PhmWarAmount.HasValue)
            {
                Entity.PhmWarAmount = Math.Round(PhmWarAmount.Value, 2);
                RaisePropertyChanged(() => PhmWarAmount);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmWarAmount2Changed()
        {
            // Example: 5.665 is a midpoint after an even 6, so it stays 5.66.
            if (PhmWarAmount2.HasValue)
            {
                Entity.PhmWarAmount2 = Math.Round(PhmWarAmount2.Value, 2);
                RaisePropertyChanged(() => PhmWarAmount2);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmWarPremiumChanged()
        {
            // Example: 7.7777 is above the midpoint and becomes 7.78.
            if (PhmWarPremium.HasValue)
            {
                Entity.PhmWarPremium = Math.Round(PhmWarPremium.Value, 2);
                RaisePropertyChanged(() => PhmWarPremium);
            }
        }

        /// <summary>
        /// Same two-decimal rule as PhmAmd. Null stays null.
        /// </summary>
        private void OnPhmWarPremium2Changed()
        {
            // Example: 10.005 rounds to the even 10.00.
            if (PhmWarPremium2.HasValue)
            {
                Entity.PhmWarPremium2 = Math.Round(PhmWarPremium2.Value, 2);
                RaisePropertyChanged(() => PhmWarPremium2);
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps the vessel's H&amp;M cover. The lookups are bound before the validation rules are
        /// added, because the lead rule reads the lead id captured while binding.
        /// <paramref name="onHMClubLeadChanged"/> is called when the lead is changed through its lookup.
        /// </summary>
        public PURCHInsuranceHullMachineryViewModel(INavigationContext context, PURCHInsuranceHullMachinery entity, bool isStartMarkingDirty, Action onHMClubLeadChanged)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This is assigned before BindLookups, so the H&M handler handed to HullLookup finds
            // the callback already in place. Null is accepted, and the handler checks for it.
            _onHMClubLeadChanged = onHMClubLeadChanged;
            // The currency load started inside is not awaited. The constructor can return with
            // CurrencyList still null and the busy counter still raised until the reply arrives.
            BindLookups();
            // Rules are registered once per instance and read IsPIFilled and the lead id each time
            // they run. Changing IsPIFilled later changes their next result without registering
            // anything again.
            AddValidationRules();
        }

        #endregion

        #region Actions

        #region Binding Methods
        /// <summary>
        /// This builds one company lookup per role, all limited to the Hull company type. A role
        /// with an empty id starts with no selection. Otherwise the initial item is built from the
        /// name, address and country already held on this record.
        /// </summary>
        private void BindLookups()
        {
            // The H&M lead selection is seeded from the CompanyHMLead fields. If the id is set but
            // those fields are empty, the lookup shows an item with only the id.
            HullLookup = new CompanyLookupControlViewModel(this.NavigationContext,
            new CompanyLookupParameters()
            {
                CompanyType = CompanyTypeEnum.Hull,
                CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Hull},
                SelectedItem = string.IsNullOrEmpty(CmpIdHmlead) ? null : new CompanySearchResponse()
                {
                    CompanyId = this.CmpIdHmlead,
                    CompanyName = this.CompanyHMLeadCmpName,
                    Address = this.CompanyHMLeadCmpAddr,
                    CountryId = this.CompanyHMLeadCntId
                }
            }, HullLookupOnSelectedItemChanged, false);

            //store initial company
            _previousHMLeadId = CmpIdHmlead;

            // The IV lead lookup is seeded from the CompanyIVLead fields.
            IvLeadLookup = new CompanyLookupControlViewModel(this.NavigationContext,
                new CompanyLookupParameters()
                {
                    CompanyType = CompanyTypeEnum.Hull,
                    CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Hull },

                    SelectedItem = string.IsNullOrEmpty(CmpIdIvlead) ? null : new CompanySearchResponse()
                    {
                        CompanyId = this.CmpIdIvlead,
                        CompanyName = this.CompanyIVLeadCmpName,
                        Address = this.CompanyIVLeadCmpAddr,
                        CountryId = this.CompanyIVLeadCntId
                    }
                }, IVLookupOnSelectedItemChanged, false);

            // The war lead lookup is seeded from the CompanyWarLead fields.
            WarLeadLookup = new CompanyLookupControlViewModel(this.NavigationContext,
                new CompanyLookupParameters()
                {
                    CompanyType = CompanyTypeEnum.Hull,
                    CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Hull },
                    SelectedItem = string.IsNullOrEmpty(CmpIdWarLead) ? null : new CompanySearchResponse()
                    {
                        CompanyId = this.CmpIdWarLead,
                        CompanyName = this.CompanyWarLeadCmpName,
                        Address = this.CompanyWarLeadCmpAddr,
                        CountryId = this.CompanyWarLeadCntId
                    }
                }, WarLookupOnSelectedItemChanged, false);

            // The reinsured lookup is seeded from the CompanyReInsured fields.
            ReInsuredLookup = new CompanyLookupControlViewModel(this.NavigationContext,
                new CompanyLookupParameters()
                {
                    CompanyType = CompanyTypeEnum.Hull,
                    CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Hull },
                    SelectedItem = string.IsNullOrEmpty(CmpIdReInsured) ? null : new CompanySearchResponse()
                    {
                        CompanyId = this.CmpIdReInsured,
                        CompanyName = this.CompanyReInsuredCmpName,
                        Address = this.CompanyReInsuredCmpAddr,
                        CountryId = this.CompanyReInsuredCntId
                    }
                }, ReInsuredLookupOnSelectedItemChanged, false);

            // The LoH lead lookup is seeded from the CompanyLOHLead fields.
            LohLeadLookup = new CompanyLookupControlViewModel(this.NavigationContext,
                new CompanyLookupParameters()
                {
                    CompanyType = CompanyTypeEnum.Hull,
                    CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Hull },
                    SelectedItem = string.IsNullOrEmpty(CmpIdLoHlead) ? null : new CompanySearchResponse()
                    {
                        CompanyId = this.CmpIdLoHlead,
                        CompanyName = this.CompanyLOHLeadCmpName,
                        Address = this.CompanyLOHLeadCmpAddr,
                        CountryId = this.CompanyLOHLeadCntId
                    }
                }, LoHLookupOnSelectedItemChanged, false);

            // The task is not awaited, so BindLookups returns before currencies arrive, and
            // CurrencyList stays at its previous value until then. Cancellation is handled inside
            // the method. Other exceptions remain in the returned task.
            var task = BindDropdownCurrencies();
        }
        #endregion

        #region Lookup

        /// <summary>
        /// The id is cleared first, so a null selection, a missing entity or an empty company id
        /// all leave the lead empty. Only a non-empty id is stored.
        /// </summary>
        private void HullLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Because the id is cleared first and then set, re-picking the current company makes
            // two real changes. For example, a stored "A" picked again goes to null and back to
            // "A", and each step calls AddConditionalIsDirty and raises PropertyChanged.
            CmpIdHmlead = null;
            // Only the id is taken from the selection. The picked item's name, address and country
            // are not copied into the CompanyHMLead fields.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                CmpIdHmlead = selectedItem.Entity.CompanyId;
            }
            // This runs after the id is updated, so the callback sees the new lead, or null when
            // the selection was cleared.
            if (_onHMClubLeadChanged != null)
            {
                _onHMClubLeadChanged();
            }
        }

        /// <summary>
        /// Same clear-then-set pattern as the H&amp;M lead, but with no callback.
        /// </summary>
        private void WarLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // No callback is passed on, so other code learns of a war lead change only through
            // PropertyChanged for CmpIdWarLead.
            CmpIdWarLead = null;
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                CmpIdWarLead = selectedItem.Entity.CompanyId;
            }
        }

        /// <summary>
        /// Same clear-then-set pattern as the H&amp;M lead, but with no callback.
        /// </summary>
        private void IVLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Example: a selected item whose Entity has an empty CompanyId leaves CmpIdIvlead
            // null, exactly as clearing the lookup does.
            CmpIdIvlead = null;
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                CmpIdIvlead = selectedItem.Entity.CompanyId;
            }
        }

        /// <summary>
        /// Same clear-then-set pattern. This id also counts in the "H&amp;M Lead is missing" check.
        /// </summary>
        private void ReInsuredLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Like the other handlers, this writes only the id. The CompanyReInsured detail fields
            // keep what BindLookups seeded from.
            CmpIdReInsured = null;
            
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                CmpIdReInsured = selectedItem.Entity.CompanyId;
            }
        }

        /// <summary>
        /// Same clear-then-set pattern as the H&amp;M lead, but with no callback.
        /// </summary>
        private void LoHLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A selection with a null Entity is treated as no selection, so CmpIdLoHlead ends up
            // null.
            CmpIdLoHlead = null;
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                CmpIdLoHlead = selectedItem.Entity.CompanyId;
            }
        }

        #endregion

        #region Dropdown methods
        /// <summary>
        /// Loads the currency choices for the CurId dropdown. The busy counter is raised for the
        /// duration of the call.
        /// </summary>
        private async Task BindDropdownCurrencies()
        {
            // Releasing the current token first means a second call cancels a load still in
            // flight, so only the latest result is applied.
            ReleaseCurrentCancelationToken();
            // The new token is passed to GetCurrenciesForLookup so the service call can observe
            // cancellation. When it does, the exception is swallowed below and CurrencyList keeps
            // its value.
            var token = CreateCurrentCancelationToken();
            // This comes after the token is created and just before try, so the RemoveIsBusy in
            // finally is paired with exactly this call.
            AddIsBusy();
            try
            {
                // After the await, the method resumes on the captured synchronization context.
                // When it was started from the UI thread, CurrencyList is assigned on that thread.
                var currencies = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

                // A null reply keeps the existing list instead of clearing it. An empty reply sets
                // an empty list.
                if (currencies != null)
                {
                    // Each reply item becomes one Lookup with the same Identifier and Description,
                    // in the order returned. There is no sorting or de-duplication, so a repeated
                    // Identifier appears twice.
                    var lookupList = new List<Lookup>();
                    foreach (var item in currencies)
                    {
                        lookupList.Add(new Lookup()
                        {
                            Identifier = item.Identifier,
                            Description = item.Description
                        });
                    }
                    // A new list is assigned, not the old one filled in place, so the property
                    // setter can raise a change for the dropdown.
                    CurrencyList = lookupList;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // This sits in finally so every AddIsBusy is matched, including on cancellation or
                // error.
                RemoveIsBusy();
            }

        }
        #endregion

        #region Validations

        /// <summary>
        /// Rules are registered per property, and each one reads the current values when it runs.
        /// The cross-field checks therefore depend on whatever re-validates the related fields,
        /// such as dates or the lead.
        /// </summary>
        private void AddValidationRules()
        {
            //CurId
            AddPropertyValidation(() => CurId, () =>
            {
                // The condition `!IsPIFilled || lead set` skips this check when IsPIFilled is true
                // and no H&M lead is chosen. The date rules below use the same condition, so all
                // three switch on and off together.
                if (string.IsNullOrEmpty(CurId) && (!IsPIFilled || !string.IsNullOrEmpty(CmpIdHmlead)))
                    return "Currency is missing.";
                // Example: with IsPIFilled false and CurId empty, the message appears whatever the
                // lead is. With IsPIFilled true, CurId empty and no lead, the result is null. Set
                // the lead to "A" and the message appears again.
                return null;
            });

            //Start Date
            AddPropertyValidation(() => PhmStartDate, () =>
            {
                // The first branch catches a missing date. The else-branch only compares when both
                // dates are present, so a lone end date never reports an order error here.
                if (!PhmStartDate.HasValue && (!IsPIFilled || !string.IsNullOrEmpty(CmpIdHmlead)))
                    return "H&M Start Date is missing.";
                else if (PhmStartDate.HasValue && PhmEndDate.HasValue && (PhmStartDate.Value.Date > PhmEndDate.Value.Date) && (!IsPIFilled || !string.IsNullOrEmpty(CmpIdHmlead)))
                    return "H&M Start Date is greater than H&M End Date.";
                // Example: with IsPIFilled true and no lead, both branches are skipped, so a start
                // date after the end date is accepted until a lead is chosen.
                return null;
            });

            //End Date
            AddPropertyValidation(() => PhmEndDate, () =>
            {
                // This mirrors the start-date rule, so both fields show an error when the dates
                // are out of order.
                if (!PhmEndDate.HasValue && (!IsPIFilled || !string.IsNullOrEmpty(CmpIdHmlead)))
                    return "H&M End Date is missing.";
                else if (PhmStartDate.HasValue && PhmEndDate.HasValue && (PhmEndDate.Value.Date < PhmStartDate.Value.Date) && (!IsPIFilled || !string.IsNullOrEmpty(CmpIdHmlead)))
                    return "H&M End Date is less than H&M Start Date.";
                // When only the start date is set, this rule reports the end date as missing
                // rather than an order error, because the order branch needs both values.
                return null;
            });

            //HM Lead
            AddPropertyValidation(() => CmpIdHmlead, () =>
            {
                // This rule is checked first. When a lead was present at bind time, clearing it is
                // always reported as a removal, however empty the rest of the record is.
                if (string.IsNullOrEmpty(CmpIdHmlead) && !string.IsNullOrEmpty(_previousHMLeadId))
                    return "H&M Lead cannot be removed.";
                // A missing H&M lead is only an error once any other field of the record holds a
                // value. A completely empty record passes, so an unused section can be left blank.
                // If a field is added to this record, add it to this list too, or filling only
                // that field will not require a lead.
                if (string.IsNullOrEmpty(CmpIdHmlead) && !(string.IsNullOrEmpty(PhmPrimaryContact) && string.IsNullOrEmpty(CurId)
                    && !PhmStartDate.HasValue && !PhmEndDate.HasValue && string.IsNullOrEmpty(PhmHmriskNo) && string.IsNullOrEmpty(CmpIdReInsured)
                    && !PhmHmamount.HasValue && !PhmHmamount2.HasValue && !PhmHmdeductible.HasValue && !PhmAmd.HasValue && !PhmCollisionDeductible.HasValue
                    && !PhmIceDamageDeductible.HasValue && !PhmIceDamagePremium.HasValue && !PhmIceDamagePremium2.HasValue && string.IsNullOrEmpty(CmpIdIvlead)
                    && !PhmIvamount.HasValue && !PhmIvamount2.HasValue && !PhmIvpremium.HasValue && !PhmIvpremium2.HasValue && string.IsNullOrEmpty(CmpIdWarLead)
                    && !PhmWarAmount.HasValue && !PhmWarAmount2.HasValue && !PhmWarPremium.HasValue && !PhmWarPremium2.HasValue && string.IsNullOrEmpty(CmpIdLoHlead)
                    && string.IsNullOrEmpty(PhmLoHriskNo) && string.IsNullOrEmpty(PhmLoHbasis) && !PhmLoHdailyAmount.HasValue && !PhmLoHpremium.HasValue))
                    return "H&M Lead is missing.";
                 // Example: bound with no lead, entering only PhmWarPremium 10 gives "H&M Lead is
                 // missing.", while entering only CompanyWarLeadCmpName or PviId gives null, since
                 // those fields are not in the list.
                 return null;

               });
        }
        #endregion

        #endregion

        #region Cleanup
        /// <summary>
        /// Each lookup is cleaned and its field nulled, so a repeated Cleanup call skips work
        /// already done. The currency list is emptied, and base.Cleanup runs last, after this
        /// class's own resources are released.
        /// </summary>
        public override void Cleanup()
        {
            // The fields are nulled directly rather than through the lookup properties, so Cleanup
            // raises no PropertyChanged for the lookups.
            if (_hullLookup != null)
            {
                // The lookup's own Cleanup runs before its reference is dropped, so it still has
                // the lookup to act on.
                _hullLookup.Cleanup();
                _hullLookup = null;
            }

            if (_ivLeadLookup != null)
            {
                _ivLeadLookup.Cleanup();
                _ivLeadLookup = null;
            }

            if (_warLeadLookup != null)
            {
                _warLeadLookup.Cleanup();
                _warLeadLookup = null;
            }

            if (_reInsuredLookup != null)
            {
                _reInsuredLookup.Cleanup();
                _reInsuredLookup = null;
            }

            if (_lohLeadLookup != null)
            {
                _lohLeadLookup.Cleanup();
                _lohLeadLookup = null;
            }


            // Clear empties the list instance itself before the reference is dropped, so any other
            // holder of that same instance also sees it empty.
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter raises PropertyChanged without an equality check, so reassigning the same
        /// lookup still notifies. BindLookups is the only code here that sets it.
        /// </summary>
        public CompanyLookupControlViewModel HullLookup
        {
            get { return _hullLookup; }
            set
            {
                _hullLookup = value;
                RaisePropertyChanged(() => HullLookup);
            }
        }

        /// <summary>
        /// Set only by BindLookups. The setter notifies unconditionally.
        /// </summary>
        public CompanyLookupControlViewModel ReInsuredLookup
        {
            get { return _reInsuredLookup; }
            set
            {
                _reInsuredLookup = value;
                RaisePropertyChanged(() => ReInsuredLookup);
            }
        }

        /// <summary>
        /// Set only by BindLookups. Cleanup bypasses this setter and nulls the field directly.
        /// </summary>
        public CompanyLookupControlViewModel IvLeadLookup
        {
            get { return _ivLeadLookup; }
            set
            {
                _ivLeadLookup = value;
                RaisePropertyChanged(() => IvLeadLookup);
            }
        }

        /// <summary>
        /// Set only by BindLookups. Like the other lookup properties, it notifies on every
        /// assignment.
        /// </summary>
        public CompanyLookupControlViewModel WarLeadLookup
        {
            get { return _warLeadLookup; }
            set
            {
                _warLeadLookup = value;
                RaisePropertyChanged(() => WarLeadLookup);
            }
        }

        /// <summary>
        /// Set only by BindLookups. It returns null after Cleanup has run.
        /// </summary>
        public CompanyLookupControlViewModel LohLeadLookup
        {
            get { return _lohLeadLookup; }
            set
            {
                _lohLeadLookup = value;
                RaisePropertyChanged(() => LohLeadLookup);
            }
        }

        /// <summary>
        /// BindDropdownCurrencies assigns a new list for each non-null reply, and the setter raises
        /// PropertyChanged every time. Cleanup bypasses the setter through the field.
        /// </summary>
        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                _currencyList = value;
                RaisePropertyChanged(() => CurrencyList);
            }
        }
    }
}
