/*
 * Wraps a port inadequacy record for editing, keeping nullable working copies of the two volumes
 * and tying the port-facility and issue-reported flags to pairs of yes/no properties.
 * OnInitialised seeds the working volumes and, for existing records, the MARPOL key, then
 * registers the validation rules. Changing the facility flag clears the problem, the comments and,
 * when the facility is unavailable, the maximum volume. Changing the issue flag to anything but
 * yes clears the response record and the reported-to value. Cleanup drops the selected lookups
 * before the base cleanup runs.
 */
#region

using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortInadequacyRecordsViewModel : BaseEntityWrapper<Contracts.Custom.EnvironmentalManagement.PortInadequacyRecords>
    {
        #region Methods

        #region Event Handler



        #endregion

        #region Form Event

        #region Methods


        /// <summary>
        /// Occurs when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // A stored zero becomes null, so the field shows blank rather than 0 and the "cannot
            // be blank" rule can fire; for example a MaxVolume of 0 leaves MaxVol empty, while
            // 12.5 is copied across.
            MaxVol = MaxVolume != decimal.Zero ? MaxVolume : null;
            DischargeRejectedVol = DischargeRejectedVolume != decimal.Zero ? DischargeRejectedVolume : null;

            // The MARPOL key is read back from the stored value only for existing records; a new
            // record starts with none, so the MarpolType rule reports it as blank.
            if (!IsNew)
            {
                MarpolType = EnumsHelper.GetKeyValue<EnvironmentCategoriesType>(Marpol);
            }
            // Rules are registered before the flag is set, so anything that checks _isInitialised
            // sees the record as ready only once its validations exist.
            AddValidations();
            _isInitialised = true;
        }

        /// <summary>
        /// Called when [port facility available changed].
        /// </summary>
        private void OnPortFacilityAvailableChanged()
        {

            // Both halves of the yes/no pair are announced, because one stored flag drives both of
            // them.
            RaisePropertyChanged(() => IsPortFacilityAvailable);
            RaisePropertyChanged(() => IsPortFacilityUnAvailable);
            // This runs on every change of the flag, including a change to null, so the problem
            // and comments fields are cleared whichever way it moves.
            ResetFieldsOnPortFacilityAvailableChanged();
        }

        /// <summary>
        /// Called when [issue reported changed].
        /// </summary>
        private void OnIssueReportedChanged()
        {
            // Null counts as not reported here, so clearing the answer also wipes the response
            // details.
            if (!IsIssueReported)
            {
                ResponseRecord = null;
                ReportedTo = null;
            }

            // Both halves of the reported/unreported pair are derived from the same stored value,
            // so both are announced.
            RaisePropertyChanged(() => IsIssueReported);
            RaisePropertyChanged(() => IsIssueUnReported);
        }
        /// <summary>
        /// Resets the fields on port facility available changed.
        /// </summary>
        private void ResetFieldsOnPortFacilityAvailableChanged()
        {
            SelectedProblemEncountered = null;
            ProblemEncounteredId = null;
            Comments = null;
            // The maximum volume only matters when a facility exists; with a null flag both
            // derived properties are false, so MaxVol is kept.
            if (IsPortFacilityUnAvailable)
            {
                MaxVol = null;
            }
        }

        /// <summary>
        /// Adds the validations.
        /// </summary>
        private void AddValidations()
        {
            // Each rule returns null when the value passes, or the message to show.
            AddPropertyValidation(() => MarpolType, () =>
            {
                if (String.IsNullOrWhiteSpace(MarpolType))
                {
                    return "Marpol cannot be blank";
                }

                return null;
            });

            AddPropertyValidation(() => WasteTypeId, () =>
            {
                if (String.IsNullOrWhiteSpace(WasteTypeId))
                {
                    return "Type cannot be blank";
                }

                return null;
            });

            AddPropertyValidation(() => MaxVol, () =>
            {
                // The three checks run in order and the first failure wins; all of them are
                // skipped unless the facility is available, so an unavailable or unset facility
                // never blocks on volume.
                if (IsPortFacilityAvailable && !MaxVol.HasValue)
                {
                    return "Max. volume cannot be blank";
                }
                if (IsPortFacilityAvailable && MaxVol != null && MaxVol.Value <= decimal.Zero)
                {
                    return "Max. volume cannot be less than or equal to zero";
                }
                // The upper bound is built from raw decimal parts at scale 3; the message gives
                // the limit users see.
                if (IsPortFacilityAvailable && MaxVol != null && MaxVol.Value > new decimal(-1530494977, 232830, 0, false, 3))
                {
                    return "Max. volume cannot be more than 999999999999.999";
                }
                return null;
            });
            // Unlike the volume rule, this applies whatever the facility flag says, even though a
            // flag change clears the value.
            AddPropertyValidation(() => ProblemEncounteredId, () =>
            {
                if (String.IsNullOrWhiteSpace(ProblemEncounteredId))
                {
                    return "Problem encountered cannot be blank";
                }

                return null;
            });

            
        }

        /// <summary>
        /// Called when view model [cleanup].
        /// </summary>
        public override void Cleanup()
        {
            // Selected lookup items are released before the base cleanup, so no bound selection
            // outlives the wrapper.
            if (SelectedProblemEncountered != null)
            {
                SelectedProblemEncountered = null;
            }
            if (SelectedWasteType != null)
            {
                SelectedWasteType = null;
            }
            base.Cleanup();
        }
        #endregion

        #endregion

        #region Fields

        private decimal? _maxVol;
        private decimal? _dischargeRejectedVol;
        private Contracts.Custom.EnvironmentalManagement.CategoriesDetail _selectedProblemEncountered;
        private Contracts.Custom.EnvironmentalManagement.CategoriesDetail _selectedWasteType;
        private string _marpolType;

        #endregion

        public decimal MaxVolume
        {
            #region Getter & Setter

            // With no entity the volume reads as zero, which OnInitialised treats as blank.
            get { return (Entity != null) ? Entity.MaxVolume : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    // The record is marked dirty and the change handler runs only for a real
                    // change, but the property is announced either way, so a view that typed the
                    // same value still refreshes.
                    if (!object.Equals(Entity.MaxVolume, value))
                    {
                        Entity.MaxVolume = value;
                        AddConditionalIsDirty();
                        OnMaxVolumeChanged();
                    }

                    RaisePropertyChanged(() => MaxVolume);
                }
            }

            #endregion
        }

        public decimal DischargeRejectedVolume
        {
            #region Getter & Setter

            get { return (Entity != null) ? Entity.DischargeRejectedVolume : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeRejectedVolume, value))
                    {
                        Entity.DischargeRejectedVolume = value;
                        AddConditionalIsDirty();
                        OnDischargeRejectedVolumeChanged();
                    }

                    RaisePropertyChanged(() => DischargeRejectedVolume);
                }
            }

            #endregion
        }

        #region Entity Properties

        /// <summary>
        /// Tri-state flag: null means not answered yet, and both derived properties below then read
        /// false.
        /// </summary>
        public bool? PortFacilityAvailable
        {
            get { return (Entity != null) ? Entity.PortFacilityAvailable : null; }
            set
            {
                if (Entity != null)
                {
                    // The change handler, and with it the field reset, runs only when the stored
                    // flag really changes.
                    if (!object.Equals(Entity.PortFacilityAvailable, value))
                    {
                        Entity.PortFacilityAvailable = value;
                        AddConditionalIsDirty();
                        OnPortFacilityAvailableChanged();
                    }

                    RaisePropertyChanged(() => PortFacilityAvailable);
                }
            }
        }

        #endregion

        #region Entity Properties



        public bool? IssueReported
        {
            get { return (Entity != null) ? Entity.IssueReported : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssueReported, value))
                    {
                        Entity.IssueReported = value;
                        AddConditionalIsDirty();
                        OnIssueReportedChanged();
                    }

                    RaisePropertyChanged(() => IssueReported);
                }
            }
        }

        /// <summary>
        /// Yes-half of a radio pair over IssueReported; reads false when the entity or the answer
        /// is missing.
        /// </summary>
        public bool IsIssueReported
        {
            get
            {
                if (Entity != null && Entity.IssueReported.HasValue)
                    return Entity.IssueReported.Value;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    // Goes through IssueReported, so dirty marking and the clearing of response
                    // fields still happen.
                    IssueReported = value;
                }
            }
        }

        /// <summary>
        /// No-half of the pair; setting it to false stores "reported", so unticking one choice
        /// ticks the other.
        /// </summary>
        public bool IsIssueUnReported
        {
            get
            {
                if (Entity != null && Entity.IssueReported.HasValue)
                    return !Entity.IssueReported.Value;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    IssueReported = !value;
                }
            }
        }

        /// <summary>
        /// Yes-half of the facility pair; null and false both read as false here.
        /// </summary>
        public bool IsPortFacilityAvailable
        {
            get
            {
                if (Entity != null && Entity.PortFacilityAvailable.HasValue)
                    return Entity.PortFacilityAvailable.Value;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    PortFacilityAvailable = value;
                }
            }
        }

        /// <summary>
        /// Setting this to true stores false in PortFacilityAvailable, which also clears MaxVol
        /// through the reset.
        /// </summary>
        public bool IsPortFacilityUnAvailable
        {
            get
            {
                if (Entity != null && Entity.PortFacilityAvailable.HasValue)
                    return !Entity.PortFacilityAvailable.Value;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    PortFacilityAvailable = !value;
                }
            }
        }

        /// <summary>
        /// The description is found by turning the stored EniId key into an enum item name, parsing
        /// that name back to the enum, then reading its description; a blank key or missing entity
        /// gives null.
        /// </summary>
        public string MarpolDescription
        {
            get
            {
                if (Entity != null && !String.IsNullOrWhiteSpace(Entity.EniId))
                {
                    var enmVal = (EnvironmentCategoriesType)(
                                    Enum.Parse(typeof (EnvironmentCategoriesType), 
                                                EnumsHelper.GetEnumItemFromKeyValue(typeof(EnvironmentCategoriesType), Entity.EniId)
                                              .ToString()));
                    return EnumsHelper.GetDescription(enmVal);
                }
                return null;
            }
        }

        #endregion

        #endregion
    }
}
