/*
 * Wraps an IncidentEventDetail entity for an incident form. It registers required-field validation
 * and starts loading two lookup lists from the vessel hazardous-occurrence service. Both
 * constructors run the same two steps, validation first and then a fetch that the constructor does
 * not wait for. When the fetch returns, it splits one combined result into a ships-operation list
 * and a pollution-category list, and selects the entries whose Identifier matches the ids stored
 * on the entity. Scalar properties write through to the entity and mark it dirty only on change.
 * The lookup lists and selections live in private fields that Cleanup clears before calling the
 * base cleanup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class IncidentEventDetailViewModel : Framework.Common.ViewModel.BaseEntityWrapper<IncidentEventDetail>
    {
        #region Constructor

        /// <summary>
        /// The returned task is only stored in a local, so construction finishes before the lookups
        /// arrive and the Selected properties start out null.
        /// </summary>
        public IncidentEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new IncidentEventDetail(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
            var task = GetDropdownData();
        }

        /// <summary>
        /// Runs the same validation setup and lookup fetch as the other constructor, but against
        /// the given entity, so its stored ids drive the initial selections.
        /// </summary>
        public IncidentEventDetailViewModel(IncidentEventDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
            var task = GetDropdownData();
        }

        #endregion


        /// <summary>
        /// Lookup lists and selections are view-only state that is not copied into the entity, so
        /// ExecuteSave does not send it.
        /// </summary>
        private List<Lookup> _operationsLookup;
        private Lookup _selectedOperation;
        private List<Lookup> _incidentPollutionCatLookup;
        private Lookup _selectedSeaPollutionCat;
        private Lookup _selectedDeckPollutionCat;

        /// <summary>
        /// Unlike the finding wrappers, no vessel id is passed here; the entity itself carries
        /// VesselId.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<IncidentEventDetail>> ExecuteSave(IncidentEventDetail entity,
            CancellationToken token)
        {
            var response = await VMService.DataService.VesselHazoccService.SaveIncidentEventDetail(entity, token);

            return response;
        }


        private void OnInitialised()
        {
            // Validation is registered once per instance, since each constructor calls this
            // exactly once.
            CreateValidation();
        }

        private void CreateValidation()
        {
            // Each rule returns an empty string when the value is present and a message otherwise.
            // A zero-litre spill passes, because only a missing value fails HasValue.
            AddPropertyValidation(() => OilLtrsSea,
                () => !OilLtrsSea.HasValue ? "Spills to Sea (ltr) cannot be blank." : string.Empty);
            AddPropertyValidation(() => OilLtrsDeck,
                () => !OilLtrsDeck.HasValue ? "Spills contained on deck (ltr) cannot be blank." : string.Empty);

            // Checks the selected Lookup, not ShipOperationId. If the stored id matches no lookup
            // entry, or the fetch failed, this rule reports a blank operation even though the
            // entity holds an id.
            AddPropertyValidation(() => SelectedOperation,
                () => SelectedOperation == null ? "Operation cannot be blank." : string.Empty);
            // IsNullOrWhiteSpace makes text made only of spaces count as blank, as well as null or
            // empty.
            AddPropertyValidation(() => ImmediateActionTaken, () => string.IsNullOrWhiteSpace(ImmediateActionTaken) ? "Action taken cannot be blank." : string.Empty);
            AddPropertyValidation(() => DamageDescription, () => string.IsNullOrWhiteSpace(DamageDescription) ? "Damage detail cannot be blank." : string.Empty);
        }

        private async Task GetDropdownData()
        {
            AddIsBusy();
            // Releases any earlier token before creating a new one, so the request below uses a
            // fresh token from the base class.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Both codes are fetched in one call, and the combined result is split by LookupCode
            // afterwards.
            var lookupCodes = new List<HazOccStatCodes>()
            {
                HazOccStatCodes.ShipsOperation,
                HazOccStatCodes.IncidentPollutionCategory
            };

            List<Lookup> result = null;
            try
            {
                result = await VMService.DataService.VesselHazoccService.GetHazOccStatLookup(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs whether the call succeeds, is cancelled or throws, so every AddIsBusy above
                // is matched by one removal.
                RemoveIsBusy();
            }

         // An empty or null result leaves both lists and all selections untouched.
         if (result != null && result.Any())
            {
                // Keeps only entries whose LookupCode equals the ships-operation key. For example,
                // three results with one of them tagged as a pollution category leave two entries
                // here.
                OperationsLookup = new List<Lookup>(result.Where(x => x.LookupCode == HazOccStatCodes.ShipsOperation.GetKeyValue()));
                if (OperationsLookup != null && OperationsLookup.Any())
                {
                    // Matching goes by Identifier against the entity's ShipOperationId; no match
                    // gives null through FirstOrDefault.
                    SelectedOperation = OperationsLookup.FirstOrDefault(x => x.Identifier == ShipOperationId);
                }

                // Split the same way as the operations list, but both pollution selections below
                // are drawn from this single list.
                IncidentPollutionCatLookup = new List<Lookup>(result.Where(x => x.LookupCode == HazOccStatCodes.IncidentPollutionCategory.GetKeyValue()));
                if (IncidentPollutionCatLookup != null && IncidentPollutionCatLookup.Any())
                {
                    // Deck and sea each match their own stored id, so the same category entry can
                    // be selected for both.
                    SelectedDeckPollutionCat = IncidentPollutionCatLookup.FirstOrDefault(x => x.Identifier == PollutionDeckId);
                    SelectedSeaPollutionCat = IncidentPollutionCatLookup.FirstOrDefault(x => x.Identifier == PollutionSeaId);
                }
            }
        }

        /// <summary>
        /// Each list is emptied before its field is nulled, which also empties the list instance
        /// any binding still holds. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_operationsLookup != null)
            {
                _operationsLookup.Clear();
                _operationsLookup = null;
            }

            if (_incidentPollutionCatLookup != null)
            {
                _incidentPollutionCatLookup.Clear();
                _incidentPollutionCatLookup = null;
            }

            // Selections are cleared through the fields, so no change notifications are raised
            // here.
            if (_selectedOperation != null)
            {
                _selectedOperation = null;
            }
            if (_selectedDeckPollutionCat != null)
            {
                _selectedDeckPollutionCat = null;
            }
            if (_selectedSeaPollutionCat != null)
            {
                _selectedSeaPollutionCat = null;
            }

            base.Cleanup();
        }

        public string ImrId
        {
            get => Entity?.ImrId;
            set
            {
                // Writes are ignored while Entity is null; AddConditionalIsDirty runs only for a
                // real change, but the notification fires on every set.
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string IdiId
        {
            get => Entity?.IdiId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IdiId, value))
                    {
                        Entity.IdiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IdiId);
                }
            }
        }

        public string ShipOperationId
        {
            get => Entity?.ShipOperationId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipOperationId, value))
                    {
                        Entity.ShipOperationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipOperationId);
                }
            }
        }

        public bool DamageToVesselOrEquip
        {
            // Reads as false when there is no entity; the setter compares the bool directly
            // against the entity's value.
            get => Entity?.DamageToVesselOrEquip ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamageToVesselOrEquip, value))
                    {
                        Entity.DamageToVesselOrEquip = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamageToVesselOrEquip);
                }
            }
        }

        public bool IsDrugOrAlcoholFactor
        {
            get => Entity?.IsDrugOrAlcoholFactor ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDrugOrAlcoholFactor, value))
                    {
                        Entity.IsDrugOrAlcoholFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDrugOrAlcoholFactor);
                }
            }
        }

        public bool IsProtestNoteIssued
        {
            get => Entity?.IsProtestNoteIssued ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsProtestNoteIssued, value))
                    {
                        Entity.IsProtestNoteIssued = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProtestNoteIssued);
                }
            }
        }

        public string PollutionDeckId
        {
            get => Entity?.PollutionDeckId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PollutionDeckId, value))
                    {
                        Entity.PollutionDeckId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PollutionDeckId);
                }
            }
        }

        public float? OilLtrsDeck
        {
            get => Entity?.OilLtrsDeck;
            set
            {
                if (Entity != null)
                {
                    // Equals on nullable floats treats two nulls as equal and a null against a
                    // number as different. Clearing a value to null therefore marks the wrapper
                    // dirty, and the OilLtrsDeck validation then reports it as blank.
                    if (!Equals(Entity.OilLtrsDeck, value))
                    {
                        Entity.OilLtrsDeck = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilLtrsDeck);
                }
            }
        }

        public string DeckDetails
        {
            get => Entity?.DeckDetails;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeckDetails, value))
                    {
                        Entity.DeckDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeckDetails);
                }
            }
        }

        public string PollutionSeaId
        {
            get => Entity?.PollutionSeaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PollutionSeaId, value))
                    {
                        Entity.PollutionSeaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PollutionSeaId);
                }
            }
        }

        public float? OilLtrsSea
        {
            get => Entity?.OilLtrsSea;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OilLtrsSea, value))
                    {
                        Entity.OilLtrsSea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilLtrsSea);
                }
            }
        }

        public string SeaDetails
        {
            get => Entity?.SeaDetails;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeaDetails, value))
                    {
                        Entity.SeaDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeaDetails);
                }
            }
        }

        public bool DamageToThirdParty
        {
            get => Entity?.DamageToThirdParty ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamageToThirdParty, value))
                    {
                        Entity.DamageToThirdParty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamageToThirdParty);
                }
            }
        }

        public string DamageToThirdPartyDesc
        {
            get => Entity?.DamageToThirdPartyDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamageToThirdPartyDesc, value))
                    {
                        Entity.DamageToThirdPartyDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamageToThirdPartyDesc);
                }
            }
        }

        public string ImmediateActionTaken
        {
            get => Entity?.ImmediateActionTaken;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImmediateActionTaken, value))
                    {
                        Entity.ImmediateActionTaken = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImmediateActionTaken);
                }
            }
        }

        public string DamageDescription
        {
            get => Entity?.DamageDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamageDescription, value))
                    {
                        Entity.DamageDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamageDescription);
                }
            }
        }

        /// <summary>
        /// Replacing the list raises a notification; changing items inside the list does not.
        /// </summary>
        public List<Lookup> OperationsLookup
        {
            get { return _operationsLookup; }
            set
            {
                _operationsLookup = value;
                RaisePropertyChanged(() => OperationsLookup);
            }
        }

        public List<Lookup> IncidentPollutionCatLookup
        {
            get { return _incidentPollutionCatLookup; }
            set
            {
                _incidentPollutionCatLookup = value;
                RaisePropertyChanged(() => IncidentPollutionCatLookup);
            }
        }

        /// <summary>
        /// Stores only the selection. It does not update PollutionSeaId or mark the wrapper dirty.
        /// </summary>
        public Lookup SelectedSeaPollutionCat
        {
            get { return _selectedSeaPollutionCat; }
            set
            {
                _selectedSeaPollutionCat = value;
                RaisePropertyChanged(() => SelectedSeaPollutionCat);
            }
        }

        /// <summary>
        /// Like the sea selection, this stays separate from PollutionDeckId on the entity.
        /// </summary>
        public Lookup SelectedDeckPollutionCat
        {
            get { return _selectedDeckPollutionCat; }
            set
            {
                _selectedDeckPollutionCat = value;
                RaisePropertyChanged(() => SelectedDeckPollutionCat);
            }
        }

        /// <summary>
        /// Setting this raises the notification that the SelectedOperation validation depends on.
        /// ShipOperationId on the entity is left unchanged.
        /// </summary>
        public Lookup SelectedOperation
        {
            get { return _selectedOperation; }
            set
            {
                _selectedOperation = value;
                RaisePropertyChanged(() => SelectedOperation);
            }
        }

    }
}
