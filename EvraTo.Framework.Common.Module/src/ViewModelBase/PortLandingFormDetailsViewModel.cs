/*
 * Wraps one landing-form record for port planning and exposes its fields to the view. Each
 * property reads from and writes to Entity, and it marks the row dirty only when a value really
 * changes. The status colour, the port-activity flag and the crew label are derived from those
 * wrapped fields. The colour and the flag are stored and hold only what their last
 * SetLandingFormStatusKPI or SetHasPortActivity call computed, while the crew label is rebuilt on
 * every read. The navigation methods hand the row's identifiers to the module navigation service
 * to open the landing-form browse screen or the postpone dialog.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortLandingFormDetailsViewModel : BaseEntityWrapper<PortLandingFormDetails>
    {
        /// <summary>
        /// Status colour for the row, set by SetLandingFormStatusKPI from LandingStatusId.
        /// </summary>
        private KPI _landingFormStatusKPI;
        /// <summary>
        /// Set only by SetHasPortActivity, which can turn it on but never off.
        /// </summary>
        private bool _hasPortActivity;
        /// <summary>
        /// With no Entity the getter yields null and the setter ignores the write without
        /// notifying. VesselId also goes to both navigation targets, so a null here reaches the
        /// browse filter and the postpone dialog unchanged.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // The static object Equals treats two nulls as equal, so clearing an
                    // already-null field does not make the row dirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // The notice sits outside the inequality check, so every set from the view
                    // refreshes bindings, even when the value is the same.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Sent to the postpone dialog as its PpaId, next to LfdId.
        /// </summary>
        public string PpaId
        {
            get
            {
                return Entity?.PpaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PpaId, value))
                    {
                        Entity.PpaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PpaId);
                }
            }
        }

        /// <summary>
        /// The lower-case name matches the entity member it wraps; renaming it here also changes
        /// the binding path used by the view.
        /// </summary>
        public string posId
        {
            get
            {
                return Entity?.posId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.posId, value))
                    {
                        Entity.posId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => posId);
                }
            }
        }
       

        /// <summary>
        /// Passed both to the browse screen and to the postpone dialog, so both open on this same
        /// form.
        /// </summary>
        public string LfdId
        {
            get
            {
                return Entity?.LfdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LfdId, value))
                    {
                        Entity.LfdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LfdId);
                }
            }
        }

        /// <summary>
        /// Used as the search text when the browse screen is opened for this form.
        /// </summary>
        public string ReferenceNumber
        {
            get
            {
                return Entity?.ReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity?.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string LandingType
        {
            get
            {
                return Entity?.LandingType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingType, value))
                    {
                        Entity.LandingType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingType);
                }
            }
        }

        /// <summary>
        /// Both SetLandingFormStatusKPI and SetHasPortActivity read this field, but setting it
        /// reruns neither, so the colour and the flag keep their old values until those methods are
        /// called again.
        /// </summary>
        public string LandingStatusId
        {
            get
            {
                return Entity?.LandingStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingStatusId, value))
                    {
                        Entity.LandingStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingStatusId);
                }
            }
        }

        public string StatusShortCode
        {
            get
            {
                return Entity?.StatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return Entity?.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public DateTime? LandingDate
        {
            get
            {
                return Entity?.LandingDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingDate, value))
                    {
                        Entity.LandingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingDate);
                }
            }
        }

        /// <summary>
        /// Not nullable, so a missing Entity reads as zero items rather than null.
        /// </summary>
        public int TotalItems
        {
            get
            {
                // For example, a wrapper with no Entity reads 0 here, while one whose entity holds
                // 12 reads 12.
                return Entity?.TotalItems ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for the static Equals, which still compares them by
                    // value, so writing 12 over 12 leaves the row clean.
                    if (!Equals(Entity.TotalItems, value))
                    {
                        Entity.TotalItems = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalItems);
                }
            }
        }

        /// <summary>
        /// This setter notifies only for CrewForeName. CrewNameWithRank is recomputed on each read
        /// but gets no change notice of its own when a name or rank changes.
        /// </summary>
        public string CrewForeName
        {
            get
            {
                return Entity?.CrewForeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        public string CrewSurname
        {
            get
            {
                return Entity?.CrewSurname;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }

        public string CrewRankId
        {
            get
            {
                return Entity?.CrewRankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankId, value))
                    {
                        Entity.CrewRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRankId);
                }
            }
        }

        public string CrewRankDescription
        {
            get
            {
                return Entity?.CrewRankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankDescription, value))
                    {
                        Entity.CrewRankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRankDescription);
                }
            }
        }

        /// <summary>
        /// Sent to the browse screen as the only entry in its type filter.
        /// </summary>
        public string LandingTypeId
        {
            get
            {
                return Entity?.LandingTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingTypeId, value))
                    {
                        Entity.LandingTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingTypeId);
                }
            }
        }

        /// <summary>
        /// Maps each known landing-form status to a colour. A blank id, or one matching none of the
        /// four statuses, leaves the previous colour in place rather than resetting it.
        /// </summary>
        private void SetLandingFormStatusKPI()
        {
            // Skips the comparisons when no status id is loaded, so an empty record keeps its
            // current colour.
            if (string.IsNullOrWhiteSpace(LandingStatusId) == false)
            {
                // Each status id is compared with the string key that EnumsHelper returns for that
                // status using ordinary string equality, so an id that differs only in case
                // matches no branch.
                if (LandingStatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Received))
                {
                    // Every branch assigns through the LandingFormStatusKPI property, so the view
                    // is told about the new colour.
                    LandingFormStatusKPI = KPI.NONE;
                }
                else if (LandingStatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Completed))
                {
                    LandingFormStatusKPI = KPI.Amber;
                }
                else if (LandingStatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Confirm))
                {
                    LandingFormStatusKPI = KPI.Green;
                }
                else if (LandingStatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Cancelled))
                {
                    LandingFormStatusKPI = KPI.PURPLE;
                }
            }
        }

        /// <summary>
        /// Joins the non-blank parts as "Fore Surname, Rank". The space goes in only when both
        /// names are present and the comma only when there is a name and a rank, so "Jan" with rank
        /// "Bosun" gives "Jan, Bosun". When every part is blank the result is an empty string.
        /// </summary>
        private string GetCrewNameWithRank()
        {
            // Starting from an empty string means that blank parts give "" rather than null.
            string crewName = string.Empty;
            if (string.IsNullOrWhiteSpace(CrewForeName) == false)
            {
                crewName += CrewForeName;
            }
            // For example, fore name "Jan" and surname "Berg" give "Jan Berg", while a blank
            // surname adds no trailing space.
            if (string.IsNullOrWhiteSpace(CrewForeName) == false && string.IsNullOrWhiteSpace(CrewSurname) == false)
            {
                crewName += " ";
            }
            if (string.IsNullOrWhiteSpace(CrewSurname) == false)
            {
                crewName += CrewSurname;
            }
            // Checks the text built so far rather than each name, so a lone rank never gets a
            // leading comma.
            if (string.IsNullOrWhiteSpace(crewName) == false && string.IsNullOrWhiteSpace(CrewRankDescription) == false)
            {
                crewName += ", ";
            }
            if (string.IsNullOrWhiteSpace(CrewRankDescription) == false)
            {
                crewName += CrewRankDescription;
            }

            return crewName;
        }

        /// <summary>
        /// Opens the landing-form browse screen on this one form: filtered by vessel, its own
        /// status and type, with the reference number as search text and forms both with and
        /// without a port included.
        /// </summary>
        public void NavigateModuleLandingForm()
        {
            // Each filter list is built from this row's single value, so a null status or type id
            // becomes a one-element list that holds null, not an empty list.
            var landingFormNavigationParameter = new LandingFormNavigationParameter
                {
                    SelectedVessel = new UserMenuItem()
                    {
                        UserMenuItemType = UserMenuItemType.Vessel,
                        Identifier = VesselId
                    },
                    LfdId = LfdId,
                    StatusIds = new List<string>() { LandingStatusId },
                    TypeIds = new List<string>() { LandingTypeId },
                    SearchText = ReferenceNumber,
                    GetLandingFormsWithoutPort = true,
                    GetLandingFormsWithPort = true
                };

            // Unlike the postpone dialog call, this navigation is not given the NavigationContext.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToLandingFormBrowseView(landingFormNavigationParameter);
        }

        /// <summary>
        /// Unlike the defect row, the caller supplies the date window here, and PosId is cleared
        /// explicitly so the dialog works from PpaId and LfdId.
        /// </summary>
        public void OpenPostPoneActivityDialog(DateTime? startDate, DateTime? toDate)
        {
            // ModuleName marks the request as coming from the landing-form module, and the
            // caller's window is passed through without checks, so null or reversed dates reach
            // the dialog as they are.
            VMService.ModuleNavigationService.Common.NavigateToCommonPostponeToNextPortCallDialog(NavigationContext,
            new CommonViewNavigationParameter
            {
                VesselId = VesselId,
                PopupOrigin = ID,
                PpaId = PpaId,
                PosId = null,
                LfdId = LfdId,
                FromDate = startDate,
                ToDate = toDate,
                ModuleName = PortPlanningPosponeModules.Landingform
            });
        }

        /// <summary>
        /// A completed landing form counts as optional for port planning; any other status,
        /// including a blank one, counts as required.
        /// </summary>
        public void SetHasPortActivity()
        {
            // Only an id equal to the Completed key gives Optional; any other id, including null
            // or Confirm, gives Required.
            PortPlanningStatus lfPortPlanningStatus = LandingStatusId == EnumsHelper.GetKeyValue(LandingFormStatus.Completed) ? PortPlanningStatus.Optional
                : PortPlanningStatus.Required;
            // Needs both a port-call id and a required status; otherwise HasPortActivity keeps
            // whatever value it already has.
            if (posId != null && lfPortPlanningStatus == PortPlanningStatus.Required)
            {
                // The assignment goes through the property setter, so the view is notified when
                // the flag turns on.
                HasPortActivity = true;
            }
        }

        public KPI LandingFormStatusKPI
        {
            get { return _landingFormStatusKPI; }
            set
            {
                // The value is assigned and the change is raised every time, even when the colour
                // is unchanged.
                _landingFormStatusKPI = value;
                RaisePropertyChanged(() => LandingFormStatusKPI);
            }
        }

        public bool HasPortActivity
        {
            get { return _hasPortActivity; }
            set
            {
                // Like the colour setter, this setter notifies unconditionally and does not mark
                // the row dirty, because the flag is view state and not part of the entity.
                _hasPortActivity = value;
                RaisePropertyChanged(() => HasPortActivity);
            }
        }
        public PortLandingFormDetailsViewModel()
        {
        }

        /// <summary>
        /// isStartMarkingDirty defaults to true and is forwarded unchanged, while the other base
        /// arguments are fixed here.
        /// </summary>
        public PortLandingFormDetailsViewModel(PortLandingFormDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// The crew member's fore name and surname, followed by a comma and the rank when one is known.
        /// </summary>
        public string CrewNameWithRank
        {
            // Nothing is cached, so each read reflects the current name and rank fields.
            get
            {
                return GetCrewNameWithRank();
            }
        }

        public void ShowCantMoveLandingFormCardAlert()
        {
            // The alert only shows a fixed information message and leaves the row's data
            // unchanged.
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Kindly update the landing form from the Inventory Landing Form module.");
        }
    }
}
