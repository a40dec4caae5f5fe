using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.PurchasingVesselInsuranceTypes;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PurchasingVesselInsuranceViewModel : BaseEntityWrapper<PurchasingVesselInsurance>
    {
        /// <summary>
        /// Wraps an existing entity and passes the caller's isStartMarkingDirty through to the
        /// base; OnInitialised needs Entity and NavigationContext, so it runs only after the base
        /// constructor has stored them.
        /// </summary>
        public PurchasingVesselInsuranceViewModel(PurchasingVesselInsurance entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the full constructor with isStartMarkingDirty fixed to true.
        /// </summary>
        public PurchasingVesselInsuranceViewModel(PurchasingVesselInsurance entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Private Members
        /// <summary>
        /// Backing fields for the child view models and lookups; OnInitialised and BindLookups fill
        /// them, and Cleanup releases each one and sets it back to null.
        /// </summary>
        private PURCHInsuranceHullMachineryViewModel _hmDetail = null;
        private PURCHInsurancePiclubViewModel _piClubDetail = null;
        private SpecialisedObservableCollection<Lookup> _insurancePlacedByList = null;
        private CompanyLookupControlViewModel _brokerLookup = null;
        private CompanyLookupControlViewModel _clientLookup = null;
        private VesselLookupControlForInsuranceViewModel _vesselLookup = null;
        #endregion

        #region Public Overhead Properties

        #region Vessel Insurance

        /// <summary>
        /// Pass-through pattern shared by the entity properties below: with no entity the getter
        /// returns null or the type default and the setter does nothing. The entity is written, and
        /// AddConditionalIsDirty called, only when object.Equals reports a different value.
        /// PropertyChanged is raised on every set while an entity is present, even when the value
        /// is unchanged.
        /// </summary>
        public string CopiedFromVesselId
        {
            get
            {
                return (Entity != null) ? Entity.CopiedFromVesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CopiedFromVesselId, value))
                    {
                        Entity.CopiedFromVesselId = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CopiedFromVesselId);
                }
            }
        }
        /// <summary>
        /// A bool follows the same pattern; object.Equals compares the boxed values, so setting
        /// true over true writes nothing and only raises the notification.
        /// </summary>
        public bool IsCopy
        {
            get
            {
                return (Entity != null) ? Entity.IsCopy : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCopy, value))
                    {
                        Entity.IsCopy = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCopy);
                }
            }
        }
        /// <summary>
        /// Set by BrokerLookupOnSelectedItemChanged whenever the broker lookup's selection changes;
        /// when non-empty, BindLookups uses it to preselect the broker.
        /// </summary>
        public string CmpIdBroker
        {
            get
            {
                return (Entity != null) ? Entity.CmpIdBroker : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpIdBroker, value))
                    {
                        Entity.CmpIdBroker = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpIdBroker);
                }
            }
        }
        /// <summary>
        /// Together with CompanyBrokerCmpName and CompanyBrokerCntId, this address is copied into
        /// the broker lookup's initial selection so the control can show the saved broker without
        /// searching again.
        /// </summary>
        public string CompanyBrokerCmpAddr
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCmpAddr : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCmpAddr, value))
                    {
                        Entity.CompanyBrokerCmpAddr = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCmpAddr);
                }
            }
        }
        public string CompanyBrokerCmpEmail
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCmpEmail : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCmpEmail, value))
                    {
                        Entity.CompanyBrokerCmpEmail = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCmpEmail);
                }
            }
        }
        public string CompanyBrokerCmpMobile
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCmpMobile : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCmpMobile, value))
                    {
                        Entity.CompanyBrokerCmpMobile = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCmpMobile);
                }
            }
        }
        public string CompanyBrokerCmpName
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCmpName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCmpName, value))
                    {
                        Entity.CompanyBrokerCmpName = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCmpName);
                }
            }
        }
        public string CompanyBrokerCmpPostCode
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCmpPostCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCmpPostCode, value))
                    {
                        Entity.CompanyBrokerCmpPostCode = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCmpPostCode);
                }
            }
        }
        public string CompanyBrokerCmpState
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCmpState : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCmpState, value))
                    {
                        Entity.CompanyBrokerCmpState = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCmpState);
                }
            }
        }
        public string CompanyBrokerCmpTelephone
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCmpTelephone : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCmpTelephone, value))
                    {
                        Entity.CompanyBrokerCmpTelephone = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCmpTelephone);
                }
            }
        }
        public string CompanyBrokerCmpTown
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCmpTown : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCmpTown, value))
                    {
                        Entity.CompanyBrokerCmpTown = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCmpTown);
                }
            }
        }
        public string CompanyBrokerCmpWww
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCmpWww : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCmpWww, value))
                    {
                        Entity.CompanyBrokerCmpWww = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCmpWww);
                }
            }
        }
        public string CompanyBrokerCntId
        {
            get
            {
                return (Entity != null) ? Entity.CompanyBrokerCntId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyBrokerCntId, value))
                    {
                        Entity.CompanyBrokerCntId = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyBrokerCntId);
                }
            }
        }
        /// <summary>
        /// The client name, address and country fields seed the client lookup's initial selection
        /// in the same way as the broker fields.
        /// </summary>
        public string CompanyClientAddr
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientAddr : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientAddr, value))
                    {
                        Entity.CompanyClientAddr = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientAddr);
                }
            }
        }
        public string CompanyClientCntId
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientCntId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientCntId, value))
                    {
                        Entity.CompanyClientCntId = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientCntId);
                }
            }
        }
        public string CompanyClientEmail
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientEmail : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientEmail, value))
                    {
                        Entity.CompanyClientEmail = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientEmail);
                }
            }
        }
        public string CompanyClientMobile
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientMobile : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientMobile, value))
                    {
                        Entity.CompanyClientMobile = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientMobile);
                }
            }
        }
        public string CompanyClientName
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientName, value))
                    {
                        Entity.CompanyClientName = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientName);
                }
            }
        }
        public string CompanyClientPostCode
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientPostCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientPostCode, value))
                    {
                        Entity.CompanyClientPostCode = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientPostCode);
                }
            }
        }
        public string CompanyClientState
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientState : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientState, value))
                    {
                        Entity.CompanyClientState = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientState);
                }
            }
        }
        public string CompanyClientTelephone
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientTelephone : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientTelephone, value))
                    {
                        Entity.CompanyClientTelephone = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientTelephone);
                }
            }
        }
        public string CompanyClientTown
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientTown : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientTown, value))
                    {
                        Entity.CompanyClientTown = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientTown);
                }
            }
        }
        public string CompanyClientWww
        {
            get
            {
                return (Entity != null) ? Entity.CompanyClientWww : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyClientWww, value))
                    {
                        Entity.CompanyClientWww = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyClientWww);
                }
            }
        }
        /// <summary>
        /// Holds the client company id; the client lookup handler writes it, and BindLookups
        /// preselects the client only when it is not null, empty or whitespace.
        /// </summary>
        public string PviClientCmpId
        {
            get
            {
                return (Entity != null) ? Entity.PviClientCmpId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PviClientCmpId, value))
                    {
                        Entity.PviClientCmpId = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PviClientCmpId);
                }
            }
        }
        /// <summary>
        /// Equals compares records by this id alone.
        /// </summary>
        public string PviId
        {
            get
            {
                return (Entity != null) ? Entity.PviId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PviId, value))
                    {
                        Entity.PviId = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PviId);
                }
            }
        }
        /// <summary>
        /// Holds the stored key of a VesselInsurancePlacedBy value; PlacedByDescription decodes it
        /// and AddValidationRules rejects it when blank.
        /// </summary>
        public string PviInsBy
        {
            get
            {
                return (Entity != null) ? Entity.PviInsBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PviInsBy, value))
                    {
                        Entity.PviInsBy = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PviInsBy);
                }
            }
        }
        public bool PviIsDeleted
        {
            get
            {
                return (Entity != null) ? Entity.PviIsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PviIsDeleted, value))
                    {
                        Entity.PviIsDeleted = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PviIsDeleted);
                }
            }
        }
        public string PviManager
        {
            get
            {
                return (Entity != null) ? Entity.PviManager : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PviManager, value))
                    {
                        Entity.PviManager = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PviManager);
                }
            }
        }
        /// <summary>
        /// Written by VesselLookupOnSelectedItemChanged and validated as required; when it is
        /// present, BindLookups seeds the vessel lookup with it and VesselName.
        /// </summary>
        public string VesId
        {
            get
            {
                return (Entity != null) ? Entity.VesId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value; AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return (Entity != null) ? Entity.VesselName : null;
            }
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
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Builds a view model around a new, empty entity, passing true to the base for the flag
        /// the other constructors pass as false.
        /// </summary>
        public PurchasingVesselInsuranceViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PurchasingVesselInsurance(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Child detail view models are built first so that UpdateBoolFlagsForLeads, which does
        /// nothing unless both exist, can set their flags at the end. Each child wraps the first
        /// item of its entity collection, or a new detached item when the collection is null or
        /// empty. If a child calls the callback before both properties are assigned, the null check
        /// makes that call harmless.
        /// </summary>
        private void OnInitialised()
        {
            PiClubDetail = new PURCHInsurancePiclubViewModel(NavigationContext,
                (Entity.PURCHInsurancePiclubs != null && Entity.PURCHInsurancePiclubs.Any()) ? Entity.PURCHInsurancePiclubs.First() : new PURCHInsurancePiclub(), false, UpdateBoolFlagsForLeads);
            HmDetail = new PURCHInsuranceHullMachineryViewModel(NavigationContext,
                (Entity.PURCHInsuranceHullMachineries != null && Entity.PURCHInsuranceHullMachineries.Any()) ? Entity.PURCHInsuranceHullMachineries.First() : new PURCHInsuranceHullMachinery(), false, UpdateBoolFlagsForLeads);

            // PlacedByDescription has no backing field, so this notification makes bindings read
            // it once the entity is in place.
            RaisePropertyChanged(() => PlacedByDescription);
            BindLookups();
            UpdateBoolFlagsForLeads();
            AddValidationRules();
        }
        #endregion
        /// <summary>
        /// Two records are equal when their PviId values match; object.Equals treats two null ids
        /// as equal, so two unsaved records compare equal. The argument must not be null, because
        /// vm.PviId is read without a check.
        /// </summary>
        public bool Equals(PurchasingVesselInsuranceViewModel vm)
        {
            return (object.Equals(vm.PviId, PviId));
        }

        #region Public Children Properties

        /// <summary>
        /// Maps the stored key back to its display text by checking it against the Vessel key, then
        /// the Office key. Null, empty or any other value gives an empty string. Example: if
        /// PviInsBy equals EnumsHelper.GetKeyValue(VesselInsurancePlacedBy.Office), the Office
        /// description is returned.
        /// </summary>
        public string PlacedByDescription
        {
            get
            {
                if (PviInsBy == EnumsHelper.GetKeyValue(VesselInsurancePlacedBy.Vessel))
                    return EnumsHelper.GetDescription(VesselInsurancePlacedBy.Vessel);
                else if (PviInsBy == EnumsHelper.GetKeyValue(VesselInsurancePlacedBy.Office))
                    return EnumsHelper.GetDescription(VesselInsurancePlacedBy.Office);
                else
                    return string.Empty;
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Builds the option list and the three lookup controls from the current entity values, so
        /// it must run after the entity is set and before any lookup handler can fire.
        /// </summary>
        private void BindLookups()
        {
            // The Placed By options are the two VesselInsurancePlacedBy members, in Vessel then
            // Office order, each keyed by the same GetKeyValue text that PlacedByDescription
            // checks.
            InsurancePlacedByList = new SpecialisedObservableCollection<Lookup>();
            InsurancePlacedByList.Add(new Lookup { Identifier = EnumsHelper.GetKeyValue(VesselInsurancePlacedBy.Vessel), Description = EnumsHelper.GetDescription(VesselInsurancePlacedBy.Vessel) });
            InsurancePlacedByList.Add(new Lookup { Identifier = EnumsHelper.GetKeyValue(VesselInsurancePlacedBy.Office), Description = EnumsHelper.GetDescription(VesselInsurancePlacedBy.Office) });

            // Limits the broker lookup to broker companies; both the single CompanyType and the
            // CompanyTypes list are set to Broker.
            CompanyLookupParameters brokerLookupParameters = new CompanyLookupParameters { CompanyType = CompanyTypeEnum.Broker, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Broker } };

            // The broker check uses IsNullOrEmpty while the client check below uses
            // IsNullOrWhiteSpace, so a broker id of only spaces still creates an initial
            // selection.
            if (!string.IsNullOrEmpty(CmpIdBroker))
            {
                brokerLookupParameters.SelectedItem = new CompanySearchResponse
                {
                    CompanyId = CmpIdBroker,
                    CompanyName = CompanyBrokerCmpName,
                    Address = CompanyBrokerCmpAddr,
                    CountryId = CompanyBrokerCntId,
                };
            }

            // BrokerLookupOnSelectedItemChanged is passed in so later selections flow back into
            // CmpIdBroker.
            BrokerLookup = new CompanyLookupControlViewModel(NavigationContext, brokerLookupParameters, BrokerLookupOnSelectedItemChanged, false);

            // Same setup as the broker lookup, restricted to client companies and reporting to
            // ClientLookupOnSelectedItemChanged.
            CompanyLookupParameters clientLookupParameters = new CompanyLookupParameters { CompanyType = CompanyTypeEnum.Client, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Client } };

            if (!string.IsNullOrWhiteSpace(PviClientCmpId))
            {
                clientLookupParameters.SelectedItem = new CompanySearchResponse
                {
                    CompanyId = PviClientCmpId,
                    CompanyName = CompanyClientName,
                    Address = CompanyClientAddr,
                    CountryId = CompanyClientCntId,
                };
            }

            ClientLookup = new CompanyLookupControlViewModel(NavigationContext, clientLookupParameters, ClientLookupOnSelectedItemChanged, false);

            // The vessel selection is assigned after the control is built, holding only VesId and
            // VesselName from the entity.
            VesselLookup = new VesselLookupControlForInsuranceViewModel(NavigationContext, VesselLookupOnSelectedItemChanged);

            if (!string.IsNullOrWhiteSpace(VesId))
            {
                VesselLookup.SelectedItem = new VesselDetailsResponseViewModel(new VesselDetailsResponse { VesId = VesId, VesselName = VesselName }, NavigationContext);
            }
        }

        private void UpdateBoolFlagsForLeads()
        {
            if (HmDetail != null && PiClubDetail != null)
            {
                HmDetail.IsPIFilled = (PiClubDetail.PIClubLookup != null && PiClubDetail.PIClubLookup.SelectedItem != null);
                PiClubDetail.IsHMFilled = (HmDetail.HullLookup != null && HmDetail.HullLookup.SelectedItem != null);
            }


        }

        /// <summary>
        /// Succeeds when both children exist and at least one of CmpIdHmlead and CmpIdPilead is not
        /// null or empty. Example: CmpIdHmlead "" and CmpIdPilead null show the alert and return
        /// false. A missing child also leads to the alert and false.
        /// </summary>
        public bool ValidateHmPILeads()
        {
            bool retVal = false;


            if ((HmDetail != null && PiClubDetail != null) && (!string.IsNullOrEmpty(HmDetail.CmpIdHmlead) || !string.IsNullOrEmpty(PiClubDetail.CmpIdPilead)))

                return true;

            // Reached only when the lead check above fails, so the user sees this message exactly
            // when false is returned.
            VMService.DialogService.Alert("Either H&M Lead or P&I Lead needs to be filled.");

            return retVal;

        }

        #endregion
                
        #region Events

        /// <summary>
        /// The broker id is cleared first and set again only for a selection with a non-empty
        /// CompanyId, so clearing the lookup or choosing an item without an id leaves CmpIdBroker
        /// null. Because the value passes through null, choosing the same broker again still
        /// changes the field twice.
        /// </summary>
        private void BrokerLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            CmpIdBroker = null;
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                CmpIdBroker = selectedItem.Entity.CompanyId;
            }
        }

        /// <summary>
        /// Same clear-then-set rule as the broker handler, writing to PviClientCmpId.
        /// </summary>
        private void ClientLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            PviClientCmpId = null;
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                PviClientCmpId = selectedItem.Entity.CompanyId;
            }
        }

        /// <summary>
        /// Stores the chosen vessel id, or null when the selection is cleared. When the vessel
        /// carries a client id, that client's id, name, address and country are placed into the
        /// client lookup. PviClientCmpId itself is not written here; it changes only through the
        /// client lookup's own handler.
        /// </summary>
        private void VesselLookupOnSelectedItemChanged(VesselDetailsResponseViewModel selectedItem)
        {
            VesId = null;
            if (selectedItem != null)
            {
                VesId = selectedItem.VesId;
                if (!string.IsNullOrEmpty(selectedItem.ClientId))
                {
                    ClientLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(
                        new CompanySearchResponse { CompanyId = selectedItem.ClientId, CompanyName = selectedItem.ClientName, Address = selectedItem.ClientAddr, CountryId = selectedItem.ClientCountryId });
                }
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Each rule returns an error message when its property is null, empty or whitespace and
        /// null when the value is acceptable; both are registered once from OnInitialised.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => PviInsBy, () =>
            {
                if (string.IsNullOrWhiteSpace(PviInsBy))
                    return "Placed By is missing.";
                return null;
            });
            AddPropertyValidation(() => VesId, () =>
            {
                if (string.IsNullOrWhiteSpace(VesId))
                    return "Vessel is missing.";
                return null;
            });
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Each child is released through its backing field and the field is set to null, so no
        /// property-change notifications are raised during teardown. A second call skips children
        /// that are already gone. The base class is cleaned up last, after everything this class
        /// created.
        /// </summary>
        public override void Cleanup()
        {
            if (_brokerLookup != null)
            {
                _brokerLookup.Cleanup();
                _brokerLookup = null;
            }
            if (_clientLookup != null)
            {
                _clientLookup.Cleanup();
                _clientLookup = null;
            }
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }
            if (_hmDetail != null)
            {
                _hmDetail.Cleanup();
                _hmDetail = null;
            }
            if (_piClubDetail != null)
            {
                _piClubDetail.Cleanup();
                _piClubDetail = null;
            }
            if (_insurancePlacedByList != null)
            {
                _insurancePlacedByList.Cleanup();
                _insurancePlacedByList = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setters for the child and lookup properties replace the reference and always raise
        /// PropertyChanged, without comparing values or cleaning up the previous instance.
        /// </summary>
        public PURCHInsuranceHullMachineryViewModel HmDetail
        {
            get { return _hmDetail; }
            set
            {
                _hmDetail = value;
                RaisePropertyChanged(() => HmDetail);
            }
        }

        public PURCHInsurancePiclubViewModel PiClubDetail
        {
            get { return _piClubDetail; }
            set
            {
                _piClubDetail = value;
                RaisePropertyChanged(() => PiClubDetail);
            }
        }

        public SpecialisedObservableCollection<Lookup> InsurancePlacedByList
        {
            get { return _insurancePlacedByList; }
            set
            {
                _insurancePlacedByList = value;
                RaisePropertyChanged(() => InsurancePlacedByList);
            }
        }

        /// <summary>
        /// BindLookups assigns this property once; Cleanup releases it later through the backing
        /// field.
        /// </summary>
        public CompanyLookupControlViewModel BrokerLookup
        {
            get { return _brokerLookup; }
            set
            {
                _brokerLookup = value;
                RaisePropertyChanged(() => BrokerLookup);
            }
        }

        public CompanyLookupControlViewModel ClientLookup
        {
            get { return _clientLookup; }
            set
            {
                _clientLookup = value;
                RaisePropertyChanged(() => ClientLookup);
            }
        }

        /// <summary>
        /// VesselLookupOnSelectedItemChanged reads ClientLookup, not this property, so pushing a
        /// vessel's client needs the client lookup to exist already, which BindLookups ensures by
        /// building it first.
        /// </summary>
        public VesselLookupControlForInsuranceViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set
            {
                _vesselLookup = value;
                RaisePropertyChanged(() => VesselLookup);
            }
        }
    }
}
