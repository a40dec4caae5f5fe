/*
 * Wraps a general-ledger transaction response for editing in a bound view. Each model property
 * reads and writes straight through to Entity, calls the dirty hook only on a real change, and
 * raises a change notification. An AuxiliaryLookupsViewModel, attached through AuxiliaryEditable,
 * holds required flags and lookups for eleven auxiliary codes. AuxChanged copies a picked lookup's
 * short code into both the transaction and that model's Auxiliary record. The registered rules and
 * CheckAuxiliaryValid test those codes against the flags, and RemoveBlankAuxiliaries resets the
 * flags from the codes present. AuxiliaryEditable must be assigned before any of these run, and
 * Cleanup releases it before the base class.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GeneralLedgerTransactionResponseViewModel : BaseEntityWrapper<GeneralLedgerTransactionResponse>
    {
        /// <summary>
        /// No entity is passed here. While Entity is null, every model getter below returns its
        /// type's default (null for all these string, DateTime? and decimal? properties), and every
        /// setter is a no-op that does not even raise a notification.
        /// </summary>
        public GeneralLedgerTransactionResponseViewModel()
        {
        }

        /// <summary>
        /// Hands the entity, navigation context and isStartMarkingDirty to the base wrapper, with
        /// the third base argument fixed at false. No rules are registered in this body, so the
        /// auxiliary rules exist only once a caller runs AddAuxiliaryValidationRules.
        /// </summary>
        public GeneralLedgerTransactionResponseViewModel(GeneralLedgerTransactionResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #region Fields
        /// <summary>
        /// Backing store for AuxiliaryEditable. Cleanup calls its Cleanup and then drops it.
        /// AuxChanged, CheckAuxiliaryValid, RemoveBlankAuxiliaries and the auxiliary rules all
        /// dereference it without a null check, so it must be set before any of them run.
        /// </summary>
        private AuxiliaryLookupsViewModel _auxiliaryEditable;

        #endregion

        #region Properties
        /// <summary>
        /// Display form of GltText, computed on each read and never stored, so it always reflects
        /// the current entity value.
        /// </summary>
        public string Text
        {
            get
            {
                // The test is IsNullOrEmpty, not IsNullOrWhiteSpace, so whitespace-only text
                // passes it and is trimmed down to an empty string rather than turned into null.
                if (!string.IsNullOrEmpty(GltText))
                {
                    // Example: "  Fuel  " is returned as "Fuel", while "   " is returned as "".
                    return GltText.Trim();
                }
                // A missing value comes back as null, never as an empty string, so callers can
                // tell missing text apart from text that trimmed away to nothing.
                return null;
            }
        }

        /// <summary>
        /// Trimmed form of GltRef, following the same null-or-empty rule as Text.
        /// </summary>
        public string Reference
        {
            get
            {
                // The test goes through the GltRef property, which already yields null when Entity
                // is null, so the direct Entity.GltRef read below is only reached with an entity
                // present.
                if (!string.IsNullOrEmpty(GltRef))
                {
                    return Entity.GltRef.Trim();
                }
                return null;
            }
        }
      
        /// <summary>
        /// Registers a rule that makes GltText mandatory. The second lambda returns
        /// Messages.TextIsMandatoryMessage as the error, or null for no error. Unlike the Text
        /// getter, this rule treats whitespace-only text as missing.
        /// </summary>
        private void AddValidationRule()
        {
            AddPropertyValidation(() => GltText, () =>
            {
                // Example: null, "" and "   " all produce the mandatory message, while " a "
                // passes.
                if (string.IsNullOrWhiteSpace(GltText))
                {
                    return Messages.TextIsMandatoryMessage;
                }
                return null;
            });

        }

        /// <summary>
        /// Registers eleven rules, one per auxiliary code, each pairing a transaction property with
        /// a required flag and a lookup kind on AuxiliaryEditable. A rule returns
        /// AuxiliaryEditable.GetValidationError for its lookup only when the flag is set and the
        /// code is null, empty or whitespace; otherwise it returns null. The lambdas read
        /// AuxiliaryEditable each time they run instead of capturing it now, so they follow a later
        /// reassignment but throw a NullReferenceException if it is null when evaluated.
        /// </summary>
        public void AddAuxiliaryValidationRules()
        {
            AddPropertyValidation(() => GltVessel, () =>
            {
                // Example: with IsAuxiliaryEntityVesselRequired true and GltVessel "  ", the rule
                // returns the EntityVesselLookup error; with the flag false, the same blank value
                // passes. The && short-circuits, so the string is not inspected when the flag is
                // false.
                return AuxiliaryEditable.IsAuxiliaryEntityVesselRequired && string.IsNullOrWhiteSpace(GltVessel) ? AuxiliaryEditable.GetValidationError(Auxiliary.EntityVesselLookup) : null;
            });

            AddPropertyValidation(() => GltAuxGen1, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryDepartmentRequired && string.IsNullOrWhiteSpace(GltAuxGen1) ? AuxiliaryEditable.GetValidationError(Auxiliary.DepartmentLookup) : null;
            });

            AddPropertyValidation(() => GltAuxgen2, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryEmployeeRequired && string.IsNullOrWhiteSpace(GltAuxgen2) ? AuxiliaryEditable.GetValidationError(Auxiliary.EmployeeLookup) : null;
            });

            AddPropertyValidation(() => GltAuxgen3, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryProjectRequired && string.IsNullOrWhiteSpace(GltAuxgen3) ? AuxiliaryEditable.GetValidationError(Auxiliary.ProjectLookup) : null;
            });

            // The pairings keep the names as they are. GroupLookup is checked against
            // GltAuxVessel, ExpenseLookup against GltSeasonal, and Aux7, Aux8 and Aux9 against
            // GltNationality, GltRank and AuoShortCode. AuxChanged writes the same properties, so
            // changing one pairing means changing it in both methods.
            AddPropertyValidation(() => GltAuxVessel, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryGroupRequired && string.IsNullOrWhiteSpace(GltAuxVessel) ? AuxiliaryEditable.GetValidationError(Auxiliary.GroupLookup) : null;
            });

            AddPropertyValidation(() => GltSeasonal, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryExpenseRequired && string.IsNullOrWhiteSpace(GltSeasonal) ? AuxiliaryEditable.GetValidationError(Auxiliary.ExpenseLookup) : null;
            });

            AddPropertyValidation(() => GltNationality, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryAux7Required && string.IsNullOrWhiteSpace(GltNationality) ? AuxiliaryEditable.GetValidationError(Auxiliary.Aux7Lookup) : null;
            });

            AddPropertyValidation(() => GltRank, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryAux8Required && string.IsNullOrWhiteSpace(GltRank) ? AuxiliaryEditable.GetValidationError(Auxiliary.Aux8Lookup) : null;
            });

            // Aux9 is the one code kept in AuoShortCode, the only auxiliary property here without
            // the Glt prefix; AuxChanged fills it from Aux9Lookup.
            AddPropertyValidation(() => AuoShortCode, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryAux9Required && string.IsNullOrWhiteSpace(AuoShortCode) ? AuxiliaryEditable.GetValidationError(Auxiliary.Aux9Lookup) : null;
            });

            // Hfmc1 and Hfmc3 have rules here, matching the two Hfmc cases in AuxChanged and the
            // two Hfmc lookups tested by CheckAuxiliaryValid.
            AddPropertyValidation(() => GltHfmc1, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryHfmc1Required && string.IsNullOrWhiteSpace(GltHfmc1) ? AuxiliaryEditable.GetValidationError(Auxiliary.Hfmc1Lookup) : null;
            });

            AddPropertyValidation(() => GltHfmc3, () =>
            {
                return AuxiliaryEditable.IsAuxiliaryHfmc3Required && string.IsNullOrWhiteSpace(GltHfmc3) ? AuxiliaryEditable.GetValidationError(Auxiliary.Hfmc3Lookup) : null;
            });
        }

       

        /// <summary>
        /// Applies a lookup selection to one auxiliary code. A non-null selection's short code is
        /// written to the matching transaction property, which marks dirty and notifies, and is
        /// mirrored into AuxiliaryEditable.Entity.Auxiliary. A null selection clears both. A kind
        /// not listed in a switch is ignored, leaving everything unchanged. Required flags are not
        /// touched here.
        /// </summary>
        public void AuxChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            if (auxSelected != null)
            {
                // With a selection, the kind comes from auxSelected.AuxType, and the auxType
                // argument is not consulted. Example: auxType ProjectLookup with a selection whose
                // AuxType is DepartmentLookup and ShortCode "D01" sets GltAuxGen1 and DepartmentId
                // to "D01" and leaves GltAuxgen3 alone.
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.DepartmentLookup:
                        GltAuxGen1 = auxSelected.Entity.ShortCode;
                        // The mirror reads back GltAuxGen1 instead of the short code, so it copies
                        // exactly what the transaction now holds. If Entity is null, the setter
                        // stores nothing, GltAuxGen1 reads null, and DepartmentId ends up cleared.
                        AuxiliaryEditable.Entity.Auxiliary.DepartmentId = GltAuxGen1;
                        break;

                    case Auxiliary.EmployeeLookup:
                        GltAuxgen2 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.EmployeeId = GltAuxgen2;
                        break;

                    case Auxiliary.ProjectLookup:
                        GltAuxgen3 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.ProjectId = GltAuxgen3;
                        break;

                    case Auxiliary.GroupLookup:
                        GltAuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.GroupId = GltAuxVessel;
                        break;

                    case Auxiliary.ExpenseLookup:
                        GltSeasonal = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.ExpenseId = GltSeasonal;
                        break;

                    case Auxiliary.Aux7Lookup:
                        GltNationality = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.Aux7Id = GltNationality;
                        break;

                    case Auxiliary.Aux8Lookup:
                        GltRank = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.Aux8Id = GltRank;
                        break;

                    case Auxiliary.Aux9Lookup:
                        AuoShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.Aux9Id = AuoShortCode;
                        break;

                    case Auxiliary.EntityVesselLookup:
                        GltVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.EntityVesselId = GltVessel;
                        break;

                    case Auxiliary.Hfmc1Lookup:
                        GltHfmc1 = auxSelected.Entity.ShortCode;
                        // The two Hfmc codes are mirrored into fields named ShortCode rather than
                        // Id; RemoveBlankAuxiliaries reads those same two fields.
                        AuxiliaryEditable.Entity.Auxiliary.Hfmc1ShortCode = GltHfmc1;
                        break;

                    case Auxiliary.Hfmc3Lookup:
                        GltHfmc3 = auxSelected.Entity.ShortCode;
                        AuxiliaryEditable.Entity.Auxiliary.Hfmc3ShortCode = GltHfmc3;
                        break;
                }
            }
            else
            {
                // With nothing selected, the auxType argument picks the code to clear. The code
                // becomes null, not an empty string, on both sides, and the required rules and
                // RemoveBlankAuxiliaries both treat null as blank.
                switch (auxType)
                {
                    case Auxiliary.DepartmentLookup:
                        GltAuxGen1 = null;
                        AuxiliaryEditable.Entity.Auxiliary.DepartmentId = null;
                        break;

                    case Auxiliary.EmployeeLookup:
                        GltAuxgen2 = null;
                        AuxiliaryEditable.Entity.Auxiliary.EmployeeId = null;
                        break;

                    case Auxiliary.ProjectLookup:
                        GltAuxgen3 = null;
                        AuxiliaryEditable.Entity.Auxiliary.ProjectId = null;
                        break;

                    case Auxiliary.GroupLookup:
                        GltAuxVessel = null;
                        AuxiliaryEditable.Entity.Auxiliary.GroupId = null;
                        break;

                    case Auxiliary.ExpenseLookup:
                        GltSeasonal = null;
                        AuxiliaryEditable.Entity.Auxiliary.ExpenseId = null;
                        break;

                    case Auxiliary.Aux7Lookup:
                        GltNationality = null;
                        AuxiliaryEditable.Entity.Auxiliary.Aux7Id = null;
                        break;

                    case Auxiliary.Aux8Lookup:
                        GltRank = null;
                        AuxiliaryEditable.Entity.Auxiliary.Aux8Id = null;
                        break;

                    case Auxiliary.Aux9Lookup:
                        AuoShortCode = null;
                        AuxiliaryEditable.Entity.Auxiliary.Aux9Id = null;
                        break;

                    case Auxiliary.EntityVesselLookup:
                        GltVessel = null;
                        AuxiliaryEditable.Entity.Auxiliary.EntityVesselId = null;
                        break;

                    case Auxiliary.Hfmc1Lookup:
                        GltHfmc1 = null;
                        AuxiliaryEditable.Entity.Auxiliary.Hfmc1ShortCode = null;
                        break;

                    case Auxiliary.Hfmc3Lookup:
                        GltHfmc3 = null;
                        AuxiliaryEditable.Entity.Auxiliary.Hfmc3ShortCode = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns false at the first auxiliary that is flagged required but has no SelectedItem in
        /// its lookup on AuxiliaryEditable, and true when all eleven pass. This tests lookup
        /// selections, whereas the rules test the transaction's code properties, so the two can
        /// disagree when a code is stored but its lookup has nothing selected.
        /// </summary>
        public bool CheckAuxiliaryValid()
        {
            // Every branch only returns false, so the order of the checks changes which test ends
            // the scan first but never the result.
            if (AuxiliaryEditable.IsAuxiliaryAux7Required && AuxiliaryEditable.Aux7Lookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryAux8Required && AuxiliaryEditable.Aux8Lookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryAux9Required && AuxiliaryEditable.Aux9Lookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryDepartmentRequired && AuxiliaryEditable.DepartmentLookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryEmployeeRequired && AuxiliaryEditable.EmployeeLookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryEntityVesselRequired && AuxiliaryEditable.EntityVesselLookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryExpenseRequired && AuxiliaryEditable.ExpenseLookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryGroupRequired && AuxiliaryEditable.GroupLookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryProjectRequired && AuxiliaryEditable.ProjectLookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryHfmc1Required && AuxiliaryEditable.Hfmc1Lookup.SelectedItem == null)
            {
                return false;
            }
            if (AuxiliaryEditable.IsAuxiliaryHfmc3Required && AuxiliaryEditable.Hfmc3Lookup.SelectedItem == null)
            {
                return false;
            }
            // Also reached when every required flag is false, so with no flags set the method
            // returns true whatever the lookups hold.
            return true;
        }

        /// <summary>
        /// Rewrites the required flags on AuxiliaryEditable from the Auxiliary record it holds, so
        /// each flag becomes true exactly when its code is non-blank. Afterwards, the rules and
        /// CheckAuxiliaryValid demand only the codes already present and waive the rest. Clearing a
        /// code later through AuxChanged does not lower its flag, so that code fails validation
        /// until this runs again.
        /// </summary>
        public void RemoveBlankAuxiliaries()
        {
            // Example: EntityVesselId "V1" with DepartmentId "  " leaves
            // IsAuxiliaryEntityVesselRequired true and IsAuxiliaryDepartmentRequired false,
            // because IsNullOrWhiteSpace treats blank text like null.
            AuxiliaryEditable.IsAuxiliaryEntityVesselRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.EntityVesselId);
            AuxiliaryEditable.IsAuxiliaryDepartmentRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.DepartmentId);
            AuxiliaryEditable.IsAuxiliaryEmployeeRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.EmployeeId);
            AuxiliaryEditable.IsAuxiliaryProjectRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.ProjectId);
            AuxiliaryEditable.IsAuxiliaryGroupRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.GroupId);
            AuxiliaryEditable.IsAuxiliaryExpenseRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.ExpenseId);
            AuxiliaryEditable.IsAuxiliaryHfmc1Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Hfmc1ShortCode);
            AuxiliaryEditable.IsAuxiliaryHfmc3Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Hfmc3ShortCode);
            AuxiliaryEditable.IsAuxiliaryAux7Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Aux7Id);
            AuxiliaryEditable.IsAuxiliaryAux8Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Aux8Id);
            AuxiliaryEditable.IsAuxiliaryAux9Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.Aux9Id);
            // The remaining flags follow the same rule, each from its own Auxiliary field. The
            // field names differ from the flag names for the insurance claim (ClaimsId), rank
            // (CrewRankId) and vessel (VesselManagementId) flags.
            AuxiliaryEditable.IsAuxiliaryGeneral1Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.General1Id);
            AuxiliaryEditable.IsAuxiliaryGeneral3Required = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.General3Id);
            AuxiliaryEditable.IsAuxiliaryInsuranceClaimRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.ClaimsId);
            AuxiliaryEditable.IsAuxiliaryNationalityRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.NationalityId);
            AuxiliaryEditable.IsAuxiliaryRankRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.CrewRankId);
            AuxiliaryEditable.IsAuxiliarySeasonalRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.SeasonalId);
            AuxiliaryEditable.IsAuxiliaryVesselRequired = !string.IsNullOrWhiteSpace(AuxiliaryEditable.Entity.Auxiliary.VesselManagementId);
        }
        /// <summary>
        /// Tears down the lookup model first and the base second. The field is written directly
        /// rather than through AuxiliaryEditable, so no change notification fires during teardown.
        /// After this, any method that uses AuxiliaryEditable meets null.
        /// </summary>
        public override void Cleanup()
        {
            // The null check lets Cleanup run when no lookup model was ever attached. Nulling the
            // field afterwards makes a second Cleanup skip the inner call.
            if (_auxiliaryEditable != null)
            {
                _auxiliaryEditable.Cleanup();
                _auxiliaryEditable = null;
            }

            // Base cleanup runs last, after the lookup model is released.
            base.Cleanup();
        }
        #endregion



        #region ModelProperties

        /// <summary>
        /// Every model property below follows one pass-through pattern over Entity. The getter
        /// returns the entity's value, or the type default when there is no entity. The setter does
        /// nothing without an entity; otherwise it stores the value and calls AddConditionalIsDirty
        /// only when the value differs, then raises PropertyChanged for itself whether or not
        /// anything changed.
        /// </summary>
        public string GLTId
        {
            get
            {
                // The null check on Entity means a read never dereferences a missing entity; the
                // default returned is null for every property in this region.
                return Entity == null ? default(string) : Entity.GLTId;
            }
            set
            {
                if ((Entity != null))
                {
                    // String == is ordinal and case-sensitive, so "ABC" replacing "abc" counts as
                    // a change. Null and "" are different values, so replacing null with "" is
                    // stored and marks dirty.
                    if ((Entity.GLTId == value) == false)
                    {
                        Entity.GLTId = value;
                        // Called only on an actual change and only after the new value is stored,
                        // so the entity already holds it when the dirty hook runs.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so listeners hear about every set
                    // made while an entity is present.
                    RaisePropertyChanged(() => GLTId);
                }
            }
        }

        public string CoyId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CoyId;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.CoyId == value) == false)
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string VoucherNo
        {
            get
            {
                return Entity == null ? default(string) : Entity.VoucherNo;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.VoucherNo == value) == false)
                    {
                        Entity.VoucherNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNo);
                }
            }
        }

        public string AccId
        {
            get
            {
                return Entity == null ? default(string) : Entity.AccId;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.AccId == value) == false)
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public string GltContra
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltContra;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltContra == value) == false)
                    {
                        Entity.GltContra = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltContra);
                }
            }
        }

        /// <summary>
        /// For DateTime?, the lifted == is true for two nulls. Between two values it compares ticks
        /// only, so a value that differs from the stored one just in DateTimeKind counts as equal
        /// and is neither stored nor marked dirty.
        /// </summary>
        public DateTime? GltDateTran
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.GltDateTran;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltDateTran == value) == false)
                    {
                        Entity.GltDateTran = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltDateTran);
                }
            }
        }

        /// <summary>
        /// Like the other date properties here, this one is nullable; assigning null over a stored
        /// date counts as a change and marks dirty.
        /// </summary>
        public DateTime? GltDateEntered
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.GltDateEntered;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltDateEntered == value) == false)
                    {
                        Entity.GltDateEntered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltDateEntered);
                }
            }
        }

        public DateTime? GltCreatedOn
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.GltCreatedOn;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltCreatedOn == value) == false)
                    {
                        Entity.GltCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltCreatedOn);
                }
            }
        }

        public string GltCreatedBy
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltCreatedBy;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltCreatedBy == value) == false)
                    {
                        Entity.GltCreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltCreatedBy);
                }
            }
        }

        public string CreatedByName
        {
            get
            {
                return Entity == null ? default(string) : Entity.CreatedByName;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.CreatedByName == value) == false)
                    {
                        Entity.CreatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedByName);
                }
            }
        }

        public string GltUpdatedBy
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltUpdatedBy;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltUpdatedBy == value) == false)
                    {
                        Entity.GltUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltUpdatedBy);
                }
            }
        }

        public string UpdatedByName
        {
            get
            {
                return Entity == null ? default(string) : Entity.UpdatedByName;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.UpdatedByName == value) == false)
                    {
                        Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedByName);
                }
            }
        }

        public DateTime? GltUpdatedOn
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.GltUpdatedOn;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltUpdatedOn == value) == false)
                    {
                        Entity.GltUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltUpdatedOn);
                }
            }
        }

        public string CurId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CurId;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.CurId == value) == false)
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale. Setting 10.00 when 10.0 is stored compares equal, so the
        /// stored 10.0 stays and nothing is marked dirty, though PropertyChanged still fires. The
        /// same holds for the other decimal? amounts and GltSortOrder.
        /// </summary>
        public decimal? GltAmountOrig
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.GltAmountOrig;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltAmountOrig == value) == false)
                    {
                        Entity.GltAmountOrig = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountOrig);
                }
            }
        }

        public decimal? GltAmountBase
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.GltAmountBase;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltAmountBase == value) == false)
                    {
                        Entity.GltAmountBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountBase);
                }
            }
        }

        public decimal? GltAmountBaseEuro
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.GltAmountBaseEuro;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltAmountBaseEuro == value) == false)
                    {
                        Entity.GltAmountBaseEuro = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountBaseEuro);
                }
            }
        }

        public decimal? GltAmountBaseUsd
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.GltAmountBaseUsd;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltAmountBaseUsd == value) == false)
                    {
                        Entity.GltAmountBaseUsd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountBaseUsd);
                }
            }
        }

        public decimal? GltAmountLocal
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.GltAmountLocal;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltAmountLocal == value) == false)
                    {
                        Entity.GltAmountLocal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountLocal);
                }
            }
        }

        /// <summary>
        /// This is the raw value behind Reference. Its setter raises a notification for GltRef
        /// only, not for Reference.
        /// </summary>
        public string GltRef
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltRef;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltRef == value) == false)
                    {
                        Entity.GltRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltRef);
                }
            }
        }

        /// <summary>
        /// This is the raw value checked by AddValidationRule and shown trimmed through Text. Its
        /// setter raises a notification for GltText only, not for Text.
        /// </summary>
        public string GltText
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltText;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltText == value) == false)
                    {
                        Entity.GltText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltText);
                }
            }
        }

        public string GltExcptCost
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltExcptCost;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltExcptCost == value) == false)
                    {
                        Entity.GltExcptCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltExcptCost);
                }
            }
        }

        public string GltPaymethod
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltPaymethod;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltPaymethod == value) == false)
                    {
                        Entity.GltPaymethod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltPaymethod);
                }
            }
        }

        public string GltPayType
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltPayType;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltPayType == value) == false)
                    {
                        Entity.GltPayType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltPayType);
                }
            }
        }

        public string JrnType
        {
            get
            {
                return Entity == null ? default(string) : Entity.JrnType;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.JrnType == value) == false)
                    {
                        Entity.JrnType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnType);
                }
            }
        }

        public string GltPayRun
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltPayRun;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltPayRun == value) == false)
                    {
                        Entity.GltPayRun = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltPayRun);
                }
            }
        }

        public string GltPayrunno
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltPayrunno;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltPayrunno == value) == false)
                    {
                        Entity.GltPayrunno = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltPayrunno);
                }
            }
        }

        public string GltPayNoteNum
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltPayNoteNum;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltPayNoteNum == value) == false)
                    {
                        Entity.GltPayNoteNum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltPayNoteNum);
                }
            }
        }

        public string GltOrigCurr
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltOrigCurr;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltOrigCurr == value) == false)
                    {
                        Entity.GltOrigCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltOrigCurr);
                }
            }
        }

        public DateTime? GltDateCleared
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.GltDateCleared;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltDateCleared == value) == false)
                    {
                        Entity.GltDateCleared = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltDateCleared);
                }
            }
        }

        public string GltOrder
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltOrder;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltOrder == value) == false)
                    {
                        Entity.GltOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltOrder);
                }
            }
        }

        public string GltStatus
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltStatus;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltStatus == value) == false)
                    {
                        Entity.GltStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltStatus);
                }
            }
        }

        public decimal? GltSortOrder
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.GltSortOrder;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltSortOrder == value) == false)
                    {
                        Entity.GltSortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltSortOrder);
                }
            }
        }

        public string GltCmpId
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltCmpId;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltCmpId == value) == false)
                    {
                        Entity.GltCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltCmpId);
                }
            }
        }

        public string CmpName
        {
            get
            {
                return Entity == null ? default(string) : Entity.CmpName;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.CmpName == value) == false)
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpName);
                }
            }
        }

        /// <summary>
        /// GltClaims is not one of the eleven codes that AuxChanged and the auxiliary rules handle,
        /// so no lookup selection writes it here.
        /// </summary>
        public string GltClaims
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltClaims;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltClaims == value) == false)
                    {
                        Entity.GltClaims = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltClaims);
                }
            }
        }

        /// <summary>
        /// Holds the EntityVesselLookup code. AuxChanged writes it together with EntityVesselId,
        /// and its rule requires it when IsAuxiliaryEntityVesselRequired is set.
        /// </summary>
        public string GltVessel
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltVessel;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltVessel == value) == false)
                    {
                        Entity.GltVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltVessel);
                }
            }
        }

        /// <summary>
        /// Holds the DepartmentLookup code, which AuxChanged pairs with Auxiliary.DepartmentId.
        /// </summary>
        public string GltAuxGen1
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltAuxGen1;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltAuxGen1 == value) == false)
                    {
                        Entity.GltAuxGen1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAuxGen1);
                }
            }
        }

        /// <summary>
        /// Holds the EmployeeLookup code, which AuxChanged pairs with Auxiliary.EmployeeId.
        /// </summary>
        public string GltAuxgen2
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltAuxgen2;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltAuxgen2 == value) == false)
                    {
                        Entity.GltAuxgen2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAuxgen2);
                }
            }
        }

        /// <summary>
        /// Holds the ProjectLookup code, which AuxChanged pairs with Auxiliary.ProjectId.
        /// </summary>
        public string GltAuxgen3
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltAuxgen3;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltAuxgen3 == value) == false)
                    {
                        Entity.GltAuxgen3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAuxgen3);
                }
            }
        }

        /// <summary>
        /// Holds the Aux7Lookup code, which AuxChanged pairs with Auxiliary.Aux7Id rather than with
        /// NationalityId.
        /// </summary>
        public string GltNationality
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltNationality;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltNationality == value) == false)
                    {
                        Entity.GltNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltNationality);
                }
            }
        }

        /// <summary>
        /// Holds the Aux8Lookup code, which AuxChanged pairs with Auxiliary.Aux8Id rather than with
        /// CrewRankId.
        /// </summary>
        public string GltRank
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltRank;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltRank == value) == false)
                    {
                        Entity.GltRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltRank);
                }
            }
        }

        /// <summary>
        /// Holds the ExpenseLookup code, which AuxChanged pairs with Auxiliary.ExpenseId rather
        /// than with SeasonalId.
        /// </summary>
        public string GltSeasonal
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltSeasonal;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltSeasonal == value) == false)
                    {
                        Entity.GltSeasonal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltSeasonal);
                }
            }
        }

        /// <summary>
        /// Holds the GroupLookup code, which AuxChanged pairs with Auxiliary.GroupId.
        /// </summary>
        public string GltAuxVessel
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltAuxVessel;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltAuxVessel == value) == false)
                    {
                        Entity.GltAuxVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAuxVessel);
                }
            }
        }

        /// <summary>
        /// Holds the Aux9Lookup code, which AuxChanged pairs with Auxiliary.Aux9Id.
        /// </summary>
        public string AuoShortCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.AuoShortCode;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.AuoShortCode == value) == false)
                    {
                        Entity.AuoShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuoShortCode);
                }
            }
        }

        /// <summary>
        /// Holds the Hfmc1Lookup code, which AuxChanged pairs with Auxiliary.Hfmc1ShortCode.
        /// </summary>
        public string GltHfmc1
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltHfmc1;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltHfmc1 == value) == false)
                    {
                        Entity.GltHfmc1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltHfmc1);
                }
            }
        }

        /// <summary>
        /// Holds the Hfmc3Lookup code, which AuxChanged pairs with Auxiliary.Hfmc3ShortCode.
        /// </summary>
        public string GltHfmc3
        {
            get
            {
                return Entity == null ? default(string) : Entity.GltHfmc3;
            }
            set
            {
                if ((Entity != null))
                {
                    if ((Entity.GltHfmc3 == value) == false)
                    {
                        Entity.GltHfmc3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltHfmc3);
                }
            }
        }
        #endregion

        /// <summary>
        /// Lookup model that supplies the required flags, lookups and error texts for the auxiliary
        /// methods above. Cleanup releases only the instance held at the time it runs.
        /// </summary>
        public AuxiliaryLookupsViewModel AuxiliaryEditable
        {
            get { return _auxiliaryEditable; }
            set
            {
                // Assigns without comparing, so the notification fires even when the same instance
                // is set again. The auxiliary rules read this property when they run, so they use
                // whichever instance is set at that moment.
                _auxiliaryEditable = value;
                RaisePropertyChanged(() => AuxiliaryEditable);
            }
        }
    }
}
