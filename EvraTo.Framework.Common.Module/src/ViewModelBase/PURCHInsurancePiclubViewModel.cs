using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts.DtoClasses.PurchasingVesselInsuranceTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PURCHInsurancePiclubViewModel : BaseEntityWrapper<PURCHInsurancePiclub>
    {
        #region Fields

        /// <summary>
        /// Backs PIClubLookup. It is created once in BindLookups. Cleanup calls the lookup's own
        /// Cleanup before setting this to null, so after teardown PIClubLookup reads as null.
        /// </summary>
        private CompanyLookupControlViewModel _pIClubLookup;
        /// <summary>
        /// Backs CurrencyList. It stays null until the asynchronous currency load finishes with a
        /// non-null result, and Cleanup clears it and sets it back to null.
        /// </summary>
        private List<Lookup> _currencyList;

        /// <summary>
        /// Holds the lead id as it stood when BindLookups ran, which is the value from the entity
        /// passed to the constructor. Nothing else here writes it, so it stays fixed for the life
        /// of this wrapper. For example, if the record loads with lead "C1" and the user clears it,
        /// the lead rule fails. If it loads with no lead and the user picks one and then clears it,
        /// only the "missing" check can apply.
        /// </summary>
        private string _previousPILeadId;
        /// <summary>
        /// This is a public field, not a property, so setting it raises no notification. The
        /// validation rules read it when they next run.
        /// </summary>
        public bool IsHMFilled = false;
        /// <summary>
        /// This is invoked after the lead changes through the lookup. It may be null, in which case
        /// nothing is called.
        /// </summary>
        private Action _onPiClubLeadChanged;

        #endregion

        #region Properties
        
        /// <summary>
        /// All wrapper properties below follow one rule. With no Entity, the getter returns null
        /// (or false, or default) and the setter does nothing. Otherwise dirty is flagged only on a
        /// real change, while the change notification is raised every time, so the view re-reads
        /// the stored value.
        /// </summary>
        public string CmpIdFdclub
        {
            // No validation rule and no lookup reads this id, so changing it never affects whether
            // the record validates.
            get { return Entity != null ? Entity.CmpIdFdclub : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpIdFdclub, value))
                    {
                        Entity.CmpIdFdclub = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpIdFdclub);
                }
            }
        }

        /// <summary>
        /// This is the most shared value in the class. It seeds the lookup, decides whether the
        /// currency and date rules are mandatory, and is the subject of the lead rule. The
        /// selection handler writes it twice for each selection: first null, then the chosen id.
        /// </summary>
        public string CmpIdPilead
        {
            get { return Entity != null ? Entity.CmpIdPilead : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpIdPilead, value))
                    {
                        Entity.CmpIdPilead = value;
                        AddConditionalIsDirty();                       
                    }
                    RaisePropertyChanged(() => CmpIdPilead);
                }
            }
        }

        /// <summary>
        /// None of the FD club company fields, from this one through CompanyFDClubCntId, is read by
        /// a validation rule or by the lookup. Each simply passes its value to and from Entity.
        /// </summary>
        public string CompanyFDClubCmpAddr
        {
            get { return Entity != null ? Entity.CompanyFDClubCmpAddr : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCmpAddr, value))
                    {
                        Entity.CompanyFDClubCmpAddr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCmpAddr);
                }
            }
        }

        public string CompanyFDClubCmpEmail
        {
            get { return Entity != null ? Entity.CompanyFDClubCmpEmail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCmpEmail, value))
                    {
                        Entity.CompanyFDClubCmpEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCmpEmail);
                }
            }
        }

        public string CompanyFDClubCmpMobile
        {
            get { return Entity != null ? Entity.CompanyFDClubCmpMobile : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCmpMobile, value))
                    {
                        Entity.CompanyFDClubCmpMobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCmpMobile);
                }
            }
        }

        public string CompanyFDClubCmpName
        {
            get { return Entity != null ? Entity.CompanyFDClubCmpName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCmpName, value))
                    {
                        Entity.CompanyFDClubCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCmpName);
                }
            }
        }

        public string CompanyFDClubCmpPostCode
        {
            get { return Entity != null ? Entity.CompanyFDClubCmpPostCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCmpPostCode, value))
                    {
                        Entity.CompanyFDClubCmpPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCmpPostCode);
                }
            }
        }

        public string CompanyFDClubCmpState
        {
            get { return Entity != null ? Entity.CompanyFDClubCmpState : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCmpState, value))
                    {
                        Entity.CompanyFDClubCmpState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCmpState);
                }
            }
        }

        public string CompanyFDClubCmpTelephone
        {
            get { return Entity != null ? Entity.CompanyFDClubCmpTelephone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCmpTelephone, value))
                    {
                        Entity.CompanyFDClubCmpTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCmpTelephone);
                }
            }
        }

        public string CompanyFDClubCmpTown
        {
            get { return Entity != null ? Entity.CompanyFDClubCmpTown : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCmpTown, value))
                    {
                        Entity.CompanyFDClubCmpTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCmpTown);
                }
            }
        }

        public string CompanyFDClubCmpWww
        {
            get { return Entity != null ? Entity.CompanyFDClubCmpWww : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCmpWww, value))
                    {
                        Entity.CompanyFDClubCmpWww = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCmpWww);
                }
            }
        }

        public string CompanyFDClubCntId
        {
            get { return Entity != null ? Entity.CompanyFDClubCntId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyFDClubCntId, value))
                    {
                        Entity.CompanyFDClubCntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyFDClubCntId);
                }
            }
        }

        /// <summary>
        /// Only this address, the lead name, the lead country id and the lead id are read when the
        /// lookup is seeded. They are read once, in BindLookups. Choosing a different club through
        /// the lookup writes only CmpIdPilead, so these company fields keep their earlier values.
        /// </summary>
        public string CompanyPILeadCmpAddr
        {
            get { return Entity != null ? Entity.CompanyPILeadCmpAddr : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCmpAddr, value))
                    {
                        Entity.CompanyPILeadCmpAddr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCmpAddr);
                }
            }
        }

        public string CompanyPILeadCmpEmail
        {
            get { return Entity != null ? Entity.CompanyPILeadCmpEmail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCmpEmail, value))
                    {
                        Entity.CompanyPILeadCmpEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCmpEmail);
                }
            }
        }

        public string CompanyPILeadCmpMobile
        {
            get { return Entity != null ? Entity.CompanyPILeadCmpMobile : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCmpMobile, value))
                    {
                        Entity.CompanyPILeadCmpMobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCmpMobile);
                }
            }
        }

        public string CompanyPILeadCmpName
        {
            get { return Entity != null ? Entity.CompanyPILeadCmpName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCmpName, value))
                    {
                        Entity.CompanyPILeadCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCmpName);
                }
            }
        }

        public string CompanyPILeadCmpPostCode
        {
            get { return Entity != null ? Entity.CompanyPILeadCmpPostCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCmpPostCode, value))
                    {
                        Entity.CompanyPILeadCmpPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCmpPostCode);
                }
            }
        }

        public string CompanyPILeadCmpState
        {
            get { return Entity != null ? Entity.CompanyPILeadCmpState : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCmpState, value))
                    {
                        Entity.CompanyPILeadCmpState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCmpState);
                }
            }
        }

        public string CompanyPILeadCmpTelephone
        {
            get { return Entity != null ? Entity.CompanyPILeadCmpTelephone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCmpTelephone, value))
                    {
                        Entity.CompanyPILeadCmpTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCmpTelephone);
                }
            }
        }

        public string CompanyPILeadCmpTown
        {
            get { return Entity != null ? Entity.CompanyPILeadCmpTown : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCmpTown, value))
                    {
                        Entity.CompanyPILeadCmpTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCmpTown);
                }
            }
        }

        public string CompanyPILeadCmpWww
        {
            get { return Entity != null ? Entity.CompanyPILeadCmpWww : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCmpWww, value))
                    {
                        Entity.CompanyPILeadCmpWww = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCmpWww);
                }
            }
        }

        public string CompanyPILeadCntId
        {
            get { return Entity != null ? Entity.CompanyPILeadCntId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPILeadCntId, value))
                    {
                        Entity.CompanyPILeadCntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPILeadCntId);
                }
            }
        }                

        /// <summary>
        /// The currency rule checks this value. It is also one of the twenty fields the lead rule
        /// treats as data, so any non-empty currency id with no lead selected gives "P&amp;I Lead
        /// is missing." when H&amp;M is filled.
        /// </summary>
        public string CurId
        {
            get { return Entity != null ? Entity.CurId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        /// <summary>
        /// Amount setters also call a rounding handler after a change, so Entity never keeps more
        /// than two decimals for these fields.
        /// </summary>
        public decimal? PaiAllOthers
        {
            // With no Entity, this returns a null decimal. The other validation rules then treat
            // the amount as empty.
            get { return Entity != null ? Entity.PaiAllOthers : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // Equals on boxed decimals compares their values and ignores scale. So typing
                    // 5.00 over a stored 5 counts as no change: the record is not flagged dirty
                    // and nothing is rounded, but the notification below is still raised.
                    if (!Equals(Entity.PaiAllOthers, value))
                    {
                        Entity.PaiAllOthers = value;
                        AddConditionalIsDirty();
                        // Take 12.345 typed into an empty field. Entity first stores 12.345 and
                        // the record is flagged dirty. The handler then writes 12.34 and raises,
                        // and the raise on the next line fires again, so the view receives two
                        // notifications for one edit.
                        OnPaiAllOthersChanged();
                    }
                    RaisePropertyChanged(() => PaiAllOthers);
                }
            }
        }

        
        public decimal? PaiCargo
        {
            get { return Entity != null ? Entity.PaiCargo : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiCargo, value))
                    {
                        Entity.PaiCargo = value;
                        AddConditionalIsDirty();
                        // The equality check runs before rounding. If 12.34 is stored and 12.344
                        // is typed, the values differ and the record is flagged dirty. Rounding
                        // then writes 12.34 back, so the record stays dirty with the same stored
                        // amount.
                        OnPaiCargoChanged();
                    }
                    RaisePropertyChanged(() => PaiCargo);
                }
            }
        }

        public decimal? PaiCrew
        {
            get { return Entity != null ? Entity.PaiCrew : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiCrew, value))
                    {
                        Entity.PaiCrew = value;
                        AddConditionalIsDirty();
                        OnPaiCrewChanged();
                    }
                    RaisePropertyChanged(() => PaiCrew);
                }
            }
        }

        /// <summary>
        /// Dates are stored exactly as given, time of day included. The date rules compare only the
        /// date parts.
        /// </summary>
        public DateTime? PaiEndDate
        {
            get { return Entity != null ? Entity.PaiEndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiEndDate, value))
                    {
                        Entity.PaiEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaiEndDate);
                }
            }
        }

        public decimal? PaiFdd
        {
            get { return Entity != null ? Entity.PaiFdd : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiFdd, value))
                    {
                        Entity.PaiFdd = value;
                        AddConditionalIsDirty();
                        OnPaiFddChanged();
                    }
                    RaisePropertyChanged(() => PaiFdd);
                }
            }
        }

        public decimal? PaiFddpremium
        {
            get { return Entity != null ? Entity.PaiFddpremium : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiFddpremium, value))
                    {
                        Entity.PaiFddpremium = value;
                        AddConditionalIsDirty();
                        OnPaiFddpremiumChanged();
                    }
                    RaisePropertyChanged(() => PaiFddpremium);
                }
            }
        }

        public decimal? PaiFfo
        {
            get { return Entity != null ? Entity.PaiFfo : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiFfo, value))
                    {
                        Entity.PaiFfo = value;
                        AddConditionalIsDirty();
                        OnPaiFfoChanged();
                    }
                    RaisePropertyChanged(() => PaiFfo);
                }
            }
        }

        public decimal? PaiGa
        {
            get { return Entity != null ? Entity.PaiGa : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiGa, value))
                    {
                        Entity.PaiGa = value;
                        AddConditionalIsDirty();
                        OnPaiGaChanged();
                    }
                    RaisePropertyChanged(() => PaiGa);
                }
            }
        }

        
        /// <summary>
        /// This id is not among the fields the lead rule checks, so a record whose only set value
        /// is its id never asks for a lead.
        /// </summary>
        public string PaiId
        {
            get { return Entity != null ? Entity.PaiId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiId, value))
                    {
                        Entity.PaiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaiId);
                }
            }
        }

        /// <summary>
        /// For this non-nullable flag, a missing Entity reads as false.
        /// </summary>
        public bool PaiIsDeleted
        {
            get { return Entity != null ? Entity.PaiIsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiIsDeleted, value))
                    {
                        Entity.PaiIsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaiIsDeleted);
                }
            }
        }

        public decimal? PaiPassengers
        {
            get { return Entity != null ? Entity.PaiPassengers : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiPassengers, value))
                    {
                        Entity.PaiPassengers = value;
                        AddConditionalIsDirty();
                        OnPaiPassengersChanged();
                    }
                    RaisePropertyChanged(() => PaiPassengers);
                }
            }
        }

        public decimal? PaiPipremium
        {
            get { return Entity != null ? Entity.PaiPipremium : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiPipremium, value))
                    {
                        Entity.PaiPipremium = value;
                        AddConditionalIsDirty();
                        OnPaiPipremiumChanged();
                    }
                    RaisePropertyChanged(() => PaiPipremium);
                }
            }
        }

        /// <summary>
        /// The lead rule tests this with string.IsNullOrEmpty. An empty string counts as no data,
        /// but a single space counts as filled and makes a lead required.
        /// </summary>
        public string PaiPiriskNo
        {
            get { return Entity != null ? Entity.PaiPiriskNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiPiriskNo, value))
                    {
                        Entity.PaiPiriskNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaiPiriskNo);
                }
            }
        }

        public decimal? PaiPollution
        {
            get { return Entity != null ? Entity.PaiPollution : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiPollution, value))
                    {
                        Entity.PaiPollution = value;
                        AddConditionalIsDirty();
                        OnPaiPollutionChanged();
                    }
                    RaisePropertyChanged(() => PaiPollution);
                }
            }
        }

        /// <summary>
        /// The lead rule tests this with the same emptiness check as the risk number, so whitespace
        /// here also counts as content.
        /// </summary>
        public string PaiPrimaryContact
        {
            get { return Entity != null ? Entity.PaiPrimaryContact : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiPrimaryContact, value))
                    {
                        Entity.PaiPrimaryContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaiPrimaryContact);
                }
            }
        }

        public decimal? PaiProperty
        {
            get { return Entity != null ? Entity.PaiProperty : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiProperty, value))
                    {
                        Entity.PaiProperty = value;
                        AddConditionalIsDirty();
                        OnPaiPropertyChanged();
                    }
                    RaisePropertyChanged(() => PaiProperty);
                }
            }
        }

        public decimal? PaiRdc
        {
            get { return Entity != null ? Entity.PaiRdc : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiRdc, value))
                    {
                        Entity.PaiRdc = value;
                        AddConditionalIsDirty();
                        OnPaiRdcChanged();
                    }
                    RaisePropertyChanged(() => PaiRdc);
                }
            }
        }

        /// <summary>
        /// Both date rules read this value. Each compares it with PaiEndDate, but only on the date
        /// part.
        /// </summary>
        public DateTime? PaiStartDate
        {
            get { return Entity != null ? Entity.PaiStartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiStartDate, value))
                    {
                        Entity.PaiStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaiStartDate);
                }
            }
        }

        public decimal? PaiStowawaysDiversion
        {
            get { return Entity != null ? Entity.PaiStowawaysDiversion : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiStowawaysDiversion, value))
                    {
                        Entity.PaiStowawaysDiversion = value;
                        AddConditionalIsDirty();
                        OnPaiStowawaysDiversionChanged();
                    }
                    RaisePropertyChanged(() => PaiStowawaysDiversion);
                }
            }
        }

        public decimal? PaiStsoperations
        {
            get { return Entity != null ? Entity.PaiStsoperations : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiStsoperations, value))
                    {
                        Entity.PaiStsoperations = value;
                        AddConditionalIsDirty();
                        OnPaiStsoperationsChanged();
                    }
                    RaisePropertyChanged(() => PaiStsoperations);
                }
            }
        }

        public decimal? PaiUslj
        {
            get { return Entity != null ? Entity.PaiUslj : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaiUslj, value))
                    {
                        Entity.PaiUslj = value;
                        AddConditionalIsDirty();
                        OnPaiUsljChanged();
                    }
                    RaisePropertyChanged(() => PaiUslj);
                }
            }
        }
        
        /// <summary>
        /// Like PaiId, this id is not in the lead rule's list of data fields.
        /// </summary>
        public string PviId
        {
            get { return Entity != null ? Entity.PviId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PviId, value))
                    {
                        Entity.PviId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PviId);
                }
            }
        }

        /// <summary>
        /// The setter stores the raw value and marks the record dirty. This then rounds it to two
        /// decimals by writing straight to Entity, which avoids re-entering the setter and flagging
        /// dirty again. Math.Round on decimal uses round-half-to-even, so 12.345 becomes 12.34,
        /// 12.355 becomes 12.36, and 7.1 stays 7.1. A null value is left untouched. The same
        /// pattern applies to every amount handler below.
        /// </summary>
        private void OnPaiAllOthersChanged()
        {
            // The check reads through the getter. Entity is non-null here because the setter calls
            // this handler only inside its own Entity check. The cast unwraps the nullable, and
            // the null test ahead of it keeps that cast from throwing.
            if (PaiAllOthers != null)
            {
                Entity.PaiAllOthers = Math.Round((decimal)PaiAllOthers, 2);
                // The value is raised again so the view shows the rounded amount instead of the
                // typed one.
                RaisePropertyChanged(() => PaiAllOthers);
            }
        }

        private void OnPaiCargoChanged()
        {
            if (PaiCargo != null)
            {
                Entity.PaiCargo = Math.Round((decimal)PaiCargo, 2);
                RaisePropertyChanged(() => PaiCargo);
            }
        }

        private void OnPaiCrewChanged()
        {
            if (PaiCrew != null)
            {
                Entity.PaiCrew = Math.Round((decimal)PaiCrew, 2);
                RaisePropertyChanged(() => PaiCrew);
            }
        }

        private void OnPaiFddChanged()
        {
            if (PaiFdd != null)
            {
                // More half-to-even cases: 0.125 becomes 0.12, 1.005 becomes 1.00, and -2.675
                // becomes -2.68. A value that already has two or fewer decimals, such as 40, stays
                // as it is.
                Entity.PaiFdd = Math.Round((decimal)PaiFdd, 2);
                RaisePropertyChanged(() => PaiFdd);
            }
        }

        private void OnPaiFddpremiumChanged()
        {
            if (PaiFddpremium != null)
            {
                Entity.PaiFddpremium = Math.Round((decimal)PaiFddpremium, 2);
                RaisePropertyChanged(() => PaiFddpremium);
            }
        }

        private void OnPaiFfoChanged()
        {
            if (PaiFfo != null)
            {
                Entity.PaiFfo = Math.Round((decimal)PaiFfo, 2);
                RaisePropertyChanged(() => PaiFfo);
            }
        }

        private void OnPaiGaChanged()
        {
            if (PaiGa != null)
            {
                Entity.PaiGa = Math.Round((decimal)PaiGa, 2);
                RaisePropertyChanged(() => PaiGa);
            }
        }

        private void OnPaiPassengersChanged()
        {
            if (PaiPassengers != null)
            {
                Entity.PaiPassengers = Math.Round((decimal)PaiPassengers, 2);
                RaisePropertyChanged(() => PaiPassengers);
            }
        }

        private void OnPaiPipremiumChanged()
        {
            if (PaiPipremium != null)
            {
                // Premium amounts follow the same two-decimal rule as the cover amounts, so
                // 1500.999 is stored as 1501.00.
                Entity.PaiPipremium = Math.Round((decimal)PaiPipremium, 2);
                RaisePropertyChanged(() => PaiPipremium);
            }
        }

        private void OnPaiPollutionChanged()
        {
            if (PaiPollution != null)
            {
                Entity.PaiPollution = Math.Round((decimal)PaiPollution, 2);
                RaisePropertyChanged(() => PaiPollution);
            }
        }

        private void OnPaiPropertyChanged()
        {
            if (PaiProperty != null)
            {
                Entity.PaiProperty = Math.Round((decimal)PaiProperty, 2);
                RaisePropertyChanged(() => PaiProperty);
            }
        }

        private void OnPaiRdcChanged()
        {
            if (PaiRdc != null)
            {
                Entity.PaiRdc = Math.Round((decimal)PaiRdc, 2);
                RaisePropertyChanged(() => PaiRdc);
            }
        }

        private void OnPaiStowawaysDiversionChanged()
        {
            if (PaiStowawaysDiversion != null)
            {
                Entity.PaiStowawaysDiversion = Math.Round((decimal)PaiStowawaysDiversion, 2);
                RaisePropertyChanged(() => PaiStowawaysDiversion);
            }
        }

        private void OnPaiStsoperationsChanged()
        {
            if (PaiStsoperations != null)
            {
                Entity.PaiStsoperations = Math.Round((decimal)PaiStsoperations, 2);
                RaisePropertyChanged(() => PaiStsoperations);
            }
        }

        private void OnPaiUsljChanged()
        {
            if (PaiUslj != null)
            {
                Entity.PaiUslj = Math.Round((decimal)PaiUslj, 2);
                RaisePropertyChanged(() => PaiUslj);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps the vessel's P&amp;I club cover. The lookups are bound before the validation rules are
        /// added, because the lead rule reads the lead id captured while binding.
        /// <paramref name="onPiClubLeadChanged"/> is called when the lead is changed through its lookup.
        /// </summary>
        public PURCHInsurancePiclubViewModel(INavigationContext context, PURCHInsurancePiclub entity, bool isStartMarkingDirty, Action onPiClubLeadChanged)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The callback is stored before BindLookups runs, so it is already in place if the
            // lookup reports a selection while it is being built.
            _onPiClubLeadChanged = onPiClubLeadChanged;
            BindLookups();
            AddValidationRules();
        }

        #endregion

        #region Methods       

        private void BindLookups()
        {
            var lookupCriteria = new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.PIClub,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.PIClub }
            };

            // The lookup is seeded with the stored lead's id, name, address and country, so it
            // shows the current club without a search. With no lead id, it starts empty.
            if (!string.IsNullOrEmpty(this.CmpIdPilead))
            {
                // Only the id, name, address and country are passed in as the preselected item.
                // The lead's phone, email and other contact fields are not part of the seed.
                lookupCriteria.SelectedItem = new CompanySearchResponse
                {
                    CompanyId = this.CmpIdPilead,
                    CompanyName = this.CompanyPILeadCmpName,
                    Address = this.CompanyPILeadCmpAddr,
                    CountryId = this.CompanyPILeadCntId
                };
            }

            // Each selection change in the lookup is routed back through the lambda to
            // PIClubLookupOnSelectedItemChanged. Assigning through the property, not the field,
            // raises the PIClubLookup notification. The final false is passed to the lookup
            // unchanged.
            this.PIClubLookup = new CompanyLookupControlViewModel(this.NavigationContext, lookupCriteria, (item) => PIClubLookupOnSelectedItemChanged(item), false);

            // This snapshot must be taken after the lead id is known and before any user edit. The
            // "cannot be removed" rule compares against it.
            this._previousPILeadId = this.CmpIdPilead;

            #region async

            // The currency load is started without waiting for it. CurrencyList is filled later,
            // when the call completes.
            var currenciesTask = BindDropdownCurrencies();
            #endregion
        }  

        /// <summary>
        /// The lookup calls this each time its selection changes.
        /// </summary>
        private void PIClubLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // The lead is cleared first, so a deselection, a null entity or an item with an empty
            // CompanyId all leave CmpIdPilead null rather than keeping the old id.
            this.CmpIdPilead = null;

            // The three-part test short-circuits. A null item, a null Entity or an empty CompanyId
            // each skip the assignment, and the lead stays null from the line above.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                // Take stored lead "C1" and the user picks C1 again. The null assignment is a real
                // change, so the record is flagged dirty, and setting "C1" here is a second
                // change. The record ends up dirty with the same id, and the view sees null and
                // then "C1".
                this.CmpIdPilead = selectedItem.Entity.CompanyId;
            }

            // The callback runs after CmpIdPilead has been updated, so the listener sees the new
            // value, or null.
            if (this._onPiClubLeadChanged != null)
            {
                // The callback is not tied to the id actually changing. It runs on every selection
                // event, including a deselection.
                this._onPiClubLeadChanged();
            }
        }

        /// <summary>
        /// BindLookups keeps the returned task in a local variable and does not await it. The
        /// constructor therefore returns before the currencies arrive, and a view can bind to
        /// CurrencyList while it is still null.
        /// </summary>
        private async Task BindDropdownCurrencies()
        {
            // Any earlier currency load is released before a new token is created, so an older
            // request cannot overwrite a newer one.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            // The busy count is raised here and always lowered in finally, even on cancellation or
            // an error, which keeps the busy indicator balanced.
            AddIsBusy();

            try
            {
                // The token is passed to the service. A cancelled request ends up in the
                // OperationCanceledException handler below, which ignores it, so CurrencyList
                // keeps its previous value.
                var currencies = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

                // A null result leaves CurrencyList as it was.
                if (currencies != null)
                {
                    // A new list is built on every successful load, so bindings receive a new
                    // reference, and the earlier list object is left as it was.
                    var lookupList = new List<Lookup>();

                    // Service items are copied into plain Lookup entries holding just the
                    // identifier and description.
                    foreach (var item in currencies)
                        lookupList.Add(new Lookup { Identifier = item.Identifier, Description = item.Description });

                    // The list is assigned through the property rather than the field, so bindings
                    // are notified.
                    this.CurrencyList = lookupList;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // RemoveIsBusy is placed in finally so it runs however the try block ends,
                // matching the single AddIsBusy call above.
                RemoveIsBusy();
            }
        }

        private void AddValidationRules()
        {
            // Each rule returns null when the value is valid, or the message to show when it is
            // not.
            AddPropertyValidation(() => CurId, () =>
            {
                // Currency is required when the H&M section is not filled, or whenever a P&I Lead
                // is chosen. With IsHMFilled true and no lead, a blank currency passes; with
                // IsHMFilled false it never does.
                if (string.IsNullOrEmpty(this.CurId) && (!this.IsHMFilled || !string.IsNullOrEmpty(this.CmpIdPilead)))
                {
                    // Three cases: with IsHMFilled false, no lead and no currency, this message is
                    // returned. With IsHMFilled true, lead "C1" and an empty currency, it is also
                    // returned. With IsHMFilled true and no lead, the rule passes whatever the
                    // currency is.
                    return "Currency is missing.";
                }
                return null;
            });

            AddPropertyValidation(() => PaiStartDate, () =>
            {
                // This uses the same condition as the currency rule: the start date is only
                // mandatory when H&M is not filled or a lead is selected.
                if (!this.PaiStartDate.HasValue && (!this.IsHMFilled || !string.IsNullOrEmpty(this.CmpIdPilead)))
                {
                    // When the start date is missing, the rule returns here, so the order check
                    // below is only reached when a start date exists.
                    return "P&I Start Date is missing.";
                }

                // Only the date parts are compared. A start and end on the same day with different
                // times pass, and the check is skipped unless both dates are set.
                if (this.PaiStartDate.HasValue && this.PaiEndDate.HasValue && this.PaiStartDate.Value.Date > this.PaiEndDate.Value.Date && (!this.IsHMFilled || !string.IsNullOrEmpty(this.CmpIdPilead)))
                {
                    // For example, a start on day 12 and an end on day 10 of the same month give
                    // this message, provided the mandatory condition holds. With IsHMFilled true
                    // and no lead, the same inverted range passes.
                    return "P&I Start Date is greater than P&I End Date.";
                }
                return null;
            });

            AddPropertyValidation(() => PaiEndDate, () =>
            {
                // The end date becomes mandatory under the same condition as the start date.
                if (!this.PaiEndDate.HasValue && (!this.IsHMFilled || !string.IsNullOrEmpty(this.CmpIdPilead)))
                {
                    // A missing end date is reported before any order check, in the same way as on
                    // the start side.
                    return "P&I End Date is missing.";
                }
                // This mirrors the start-date check from the end date's side, so both fields show
                // an error when the range is inverted.
                if (this.PaiStartDate.HasValue && this.PaiEndDate.HasValue && this.PaiEndDate.Value.Date < this.PaiStartDate.Value.Date && (!this.IsHMFilled || !string.IsNullOrEmpty(this.CmpIdPilead)))
                {
                    // The same day-12 start and day-10 end produce this message on the end field,
                    // while the start field shows its own message.
                    return "P&I End Date is less than P&I Start Date.";
                }
                return null;
            });

            AddPropertyValidation(() => CmpIdPilead, () =>
            {
                // A record that already had a lead when the lookup was bound may not lose it.
                // _previousPILeadId is captured once in BindLookups, so clearing the lead later
                // always fails this rule, even if every other field is empty.
                if (string.IsNullOrEmpty(this.CmpIdPilead) && !string.IsNullOrEmpty(this._previousPILeadId))
                {
                    return "P&I Lead cannot be removed.";
                }

                if (string.IsNullOrEmpty(this.CmpIdPilead) && !(string.IsNullOrEmpty(this.PaiPrimaryContact) && string.IsNullOrEmpty(this.CurId) && !this.PaiStartDate.HasValue &&
                    !this.PaiEndDate.HasValue && string.IsNullOrEmpty(this.PaiPiriskNo) && !this.PaiRdc.HasValue && !this.PaiFfo.HasValue &&
                    !this.PaiCargo.HasValue && !this.PaiCrew.HasValue && !this.PaiProperty.HasValue && !this.PaiPassengers.HasValue &&
                    !this.PaiPollution.HasValue && !this.PaiStsoperations.HasValue && !this.PaiGa.HasValue && !this.PaiStowawaysDiversion.HasValue &&
                    !this.PaiUslj.HasValue && !this.PaiAllOthers.HasValue && !this.PaiPipremium.HasValue && !this.PaiFdd.HasValue && !this.PaiFddpremium.HasValue))
                {
                    return "P&I Lead is missing.";
                }

                return null;
            });
        }    
        #endregion       


        #region Cleanup

        /// <summary>
        /// The lookup is cleaned up before it is dropped, then the currency list is emptied, and
        /// only then does the base cleanup run.
        /// </summary>
        public override void Cleanup()
        {
            // The fields are used here rather than the properties, so tearing down the lookup and
            // the list raises no change notifications.
            if (this._pIClubLookup != null)
            {
                this._pIClubLookup.Cleanup();
                this._pIClubLookup = null;
            }

            if (this._currencyList != null)
            {
                // Clear empties the list object itself. Any other holder of this same reference,
                // such as a bound view, also sees it empty before the field is dropped.
                this._currencyList.Clear();
                this._currencyList = null;
            }

            // The base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }
      
        #endregion

        public CompanyLookupControlViewModel PIClubLookup
        {
            get { return _pIClubLookup; }
            set
            {
                // The setter has no equality check, so it notifies on every assignment, even when
                // the same lookup is assigned again.
                _pIClubLookup = value;
                RaisePropertyChanged(() => PIClubLookup);
            }
        }

        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                // Only replacing the whole list raises a notification. A List<T> raises no events
                // of its own, so adding to or removing from the returned list does not update
                // bindings.
                _currencyList = value;
                RaisePropertyChanged(() => CurrencyList);
            }
        }
    }
}
