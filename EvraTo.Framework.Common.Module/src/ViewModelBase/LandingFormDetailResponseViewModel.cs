/*
 * Wraps a LandingFormDetailResponse entity for binding. Each pass-through property reads from
 * Entity. On write it stores the value, calls AddConditionalIsDirty only when the value differs,
 * and raises PropertyChanged. The constructors that take a navigation context hand the entity to
 * the base wrapper and then run OnInitialised. OnInitialised derives display state once from the
 * loaded values: a KPI and text flags from StatusId, a combined port-and-country string,
 * replacement status text for landed forms, and the landing type text. Those derived values live
 * in view-model fields, not on the entity, and are not recomputed when the properties they came
 * from change later. NavigateLandingFormBrowseViewCommand packs the vessel, form id, status and
 * type into a navigation parameter and hands it to the module navigation service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LandingFormDetailResponseViewModel : BaseEntityWrapper<LandingFormDetailResponse>
    {
        /// <summary>
        /// Calls the base parameterless constructor and skips OnInitialised. LandingFormStatusKPI,
        /// the Show flags, PortWithCountryName and LandingTypeText therefore keep their field
        /// defaults (NotAssigned, false, null, null) until they are set directly.
        /// </summary>
        public LandingFormDetailResponseViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingFormDetailResponseViewModel(LandingFormDetailResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingFormDetailResponseViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingFormDetailResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new LandingFormDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised must run after the base constructor has received the entity, because
            // it reads StatusId, LandingPortName and the other values through Entity. On this path
            // the third base argument is true, where the existing-entity path passes false.
            OnInitialised();
        }

        /// <summary>
        /// The constructor that wraps an existing entity forwards here with isStartMarkingDirty set
        /// to true. This one passes false as the third base argument and forwards
        /// isStartMarkingDirty unchanged.
        /// </summary>
        public LandingFormDetailResponseViewModel(LandingFormDetailResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Deriving the state here means the KPI, flags and texts already hold their values
            // before any binding reads them. For a landed form this call also writes
            // StatusDescription through its setter, after the base has received
            // isStartMarkingDirty.
            OnInitialised();
        }

        /// <summary>
        /// A public delegate field, not an event. Assigning it replaces any earlier callback
        /// instead of adding to it, and it stays null until something assigns it.
        /// </summary>
        public Action<string> RefreshView;
        /// <summary>
        /// Stays NotAssigned when StatusId is blank or matches none of the four statuses that
        /// OnInitialised tests.
        /// </summary>
        private KPI _landingFormStatusKPI = KPI.NotAssigned;
        /// <summary>
        /// After initialisation at most one of the three Show flags is true. The Awaiting branch
        /// leaves all three false, and each other branch sets its own flag and clears the rest.
        /// </summary>
        private bool _showLandedText = false;
        /// <summary>
        /// Becomes true only through the Received branch of OnInitialised or through the
        /// IsReceivedItem setter.
        /// </summary>
        private bool _isReceivedItem = false;
        private bool _showCancelledText = false;
        private bool _showAwaitingText = false;

        #region "Properties"

        /// <summary>
        /// Created on the first read of NavigateLandingFormBrowseViewCommand and reused after that,
        /// so bindings always get the same instance. It is built without a can-execute delegate, so
        /// the command can always execute.
        /// </summary>
        private RelayCommand _navigateLandingFormBrowseViewCommand;
        public RelayCommand NavigateLandingFormBrowseViewCommand =>
           _navigateLandingFormBrowseViewCommand ?? (_navigateLandingFormBrowseViewCommand = new RelayCommand(NavigateLandingFormBrowseView));


        /// <summary>
        /// LandingFromDetailViewModel LandingFormId
        /// </summary>
        public string LfdId
        {
            // Null-safe read: when no entity is wrapped, the binding gets null instead of an
            // exception. The value also goes into the navigation parameter as LfdId.
            get => Entity != null ? Entity.LfdId : null;
            set
            {
                // With no entity, the write is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // entering the same text again does not count as a change.
                    if (!object.Equals(Entity.LfdId, value))
                    {
                        Entity.LfdId = value;
                        // Called only on a real change. The notification below fires in both
                        // cases, so bindings refresh even when the value is unchanged.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LfdId);
                }
            }
        }


        /// <summary>
        /// LandingFromDetailViewModel ReferenceNumber
        /// </summary>
        public string ReferenceNumber
        {
            get => Entity != null ? Entity.ReferenceNumber : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }
        /// <summary>
        /// LandingFromDetailViewModel Description
        /// </summary>
        public string Description
        {
            get => Entity != null ? Entity.Description : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel MlaId
        /// </summary>
        public string MlaIdType
        {
            // Sent as the only type filter entry when navigating to the browse view. The list
            // holds one null entry if this is null.
            get => Entity != null ? Entity.MlaIdType : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdType, value))
                    {
                        Entity.MlaIdType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdType);
                }
            }
        }


        /// <summary>
        /// LandingFromDetailViewModel LandingType
        /// </summary>
        public string LandingType
        {
            // Used as the fallback for LandingTypeText when LandingFormType is blank at
            // initialisation.
            get => Entity != null ? Entity.LandingType : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingType, value))
                    {
                        Entity.LandingType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingType);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel LandingDate
        /// </summary>
        public DateTime? LandingDate
        {
            // For the nullable date, the null-conditional operator makes a missing entity and a
            // missing date both read as null.
            get => Entity?.LandingDate;
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed for object.Equals, which then compares the DateTime
                    // values, with null equal only to null. Assigning the same instant again
                    // therefore does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.LandingDate, value))
                    {
                        Entity.LandingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingDate);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel LandingPortId
        /// </summary>
        public string LandingPortId
        {
            get => Entity != null ? Entity.LandingPortId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingPortId, value))
                    {
                        Entity.LandingPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingPortId);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel LandingPortName
        /// </summary>
        public string LandingPortName
        {
            // OnInitialised reads this only to seed PortWithCountryName. Changing it later leaves
            // PortWithCountryName as it was.
            get => Entity != null ? Entity.LandingPortName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingPortName, value))
                    {
                        Entity.LandingPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingPortName);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel PosId
        /// </summary>
        public string PosId
        {
            // Navigation looks only at whether this is null or whitespace, and uses that to choose
            // the with-port or without-port filter. The actual value is not passed on.
            get => Entity != null ? Entity.PosId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel StatusId
        /// </summary>
        public string StatusId
        {
            // OnInitialised compares this with the LandingFormStatus key values. This setter does
            // not rerun that logic, so LandingFormStatusKPI and the flags keep their values from
            // construction. The value also becomes the only entry in the navigation StatusIds
            // list.
            get => Entity != null ? Entity.StatusId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel StatusShortCode
        /// </summary>
        public string StatusShortCode
        {
            get => Entity != null ? Entity.StatusShortCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel StatusDescription
        /// </summary>
        public string StatusDescription
        {
            // For a landed form, OnInitialised overwrites this with its own text through the
            // setter below. The loaded description is replaced, and AddConditionalIsDirty is
            // called if the text was different.
            get => Entity != null ? Entity.StatusDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel VslId
        /// </summary>
        public string VesselId
        {
            // Becomes the Identifier of the vessel-type UserMenuItem sent as SelectedVessel when
            // navigating.
            get => Entity != null ? Entity.VesselId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel CountryName
        /// </summary>
        public string CountryName
        {
            // Appended to PortWithCountryName only when a port name is also present. A country on
            // its own produces no text.
            get => Entity != null ? Entity.CountryName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel LandingPortStatus
        /// </summary>
        public string LandingPortStatus
        {
            get => Entity != null ? Entity.LandingPortStatus : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingPortStatus, value))
                    {
                        Entity.LandingPortStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingPortStatus);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel DateOfArrival
        /// </summary>
        public DateTime? DateOfArrival
        {
            get => Entity?.DateOfArrival;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateOfArrival, value))
                    {
                        Entity.DateOfArrival = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateOfArrival);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel AtvShortDescription
        /// </summary>
        public string ActivityShortCode
        {
            get => Entity != null ? Entity.ActivityShortCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityShortCode, value))
                    {
                        Entity.ActivityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityShortCode);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel AtvDescription
        /// </summary>
        public string Activity
        {
            get => Entity != null ? Entity.Activity : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Activity, value))
                    {
                        Entity.Activity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Activity);
                }
            }
        }

        /// <summary>
        /// LandingFormDetailViewModel TotalPackages
        /// </summary>
        public int? TotalPackages
        {
            // Nullable, unlike CountReturnToVessel: a missing entity and an unset total both read
            // as null rather than 0.
            get => Entity?.TotalPackages;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPackages, value))
                    {
                        Entity.TotalPackages = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPackages);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel CrewId
        /// </summary>
        public string CrewId
        {
            get => Entity != null ? Entity.CrewId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }


        /// <summary>
        /// LandigDetailViewModel CrewIdTp
        /// </summary>
        public string CrewIdTp
        {
            get => Entity != null ? Entity.CrewIdTp : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel CrewForename
        /// </summary>
        public string CrewForeName
        {
            // GetCrewNameWithRank uses this together with CrewSurname and CrewRankDescription.
            // CrewMiddleName, CrewId and CrewIdTp are not part of that text.
            get => Entity != null ? Entity.CrewForeName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel CrewMiddleName
        /// </summary>
        public string CrewMiddleName
        {
            get => Entity != null ? Entity.CrewMiddleName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel CrewSurname
        /// </summary>
        public string CrewSurname
        {
            get => Entity != null ? Entity.CrewSurname : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel CrewRankId
        /// </summary>
        public string CrewRankId
        {
            get => Entity != null ? Entity.CrewRankId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRankId, value))
                    {
                        Entity.CrewRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankId);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel CrewRankDescription
        /// </summary>
        public string CrewRankDescription
        {
            get => Entity != null ? Entity.CrewRankDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRankDescription, value))
                    {
                        Entity.CrewRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankDescription);
                }
            }
        }
        /// <summary>
        /// LandigDetailViewModel Comment
        /// </summary>
        public string Comment
        {
            get => Entity != null ? Entity.Comment : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel LandedWithAgentName
        /// </summary>
        public string LandedWithAgentName
        {
            get => Entity != null ? Entity.LandedWithAgentName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandedWithAgentName, value))
                    {
                        Entity.LandedWithAgentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandedWithAgentName);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel LandedWithAgentPosition
        /// </summary>
        public string LandedWithAgentPosition
        {
            get => Entity != null ? Entity.LandedWithAgentPosition : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandedWithAgentPosition, value))
                    {
                        Entity.LandedWithAgentPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandedWithAgentPosition);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel LandedWithAgentCmpId
        /// </summary>
        public string LandedWithAgentCmpId
        {
            get => Entity != null ? Entity.LandedWithAgentCmpId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandedWithAgentCmpId, value))
                    {
                        Entity.LandedWithAgentCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandedWithAgentCmpId);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel LandedWithAgentCompanyName
        /// </summary>
        public string LandedWithAgentCompanyName
        {
            get => Entity != null ? Entity.LandedWithAgentCompanyName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandedWithAgentCompanyName, value))
                    {
                        Entity.LandedWithAgentCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandedWithAgentCompanyName);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel ForwardingAgentName
        /// </summary>
        public string ForwardingAgentName
        {
            get => Entity != null ? Entity.ForwardingAgentName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForwardingAgentName, value))
                    {
                        Entity.ForwardingAgentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForwardingAgentName);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel ForwardingAgentCmpId
        /// </summary>
        public string ForwardingAgentCmpId
        {
            get => Entity != null ? Entity.ForwardingAgentCmpId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForwardingAgentCmpId, value))
                    {
                        Entity.ForwardingAgentCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForwardingAgentCmpId);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel ForwardingAgentCompanyName
        /// </summary>
        public string ForwardingAgentCompanyName
        {
            get => Entity != null ? Entity.ForwardingAgentCompanyName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForwardingAgentCompanyName, value))
                    {
                        Entity.ForwardingAgentCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForwardingAgentCompanyName);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel ReturnDirectToVesselCount
        /// </summary>
        public int CountReturnToVessel
        {
            // Not nullable, so a missing entity reads as 0 rather than null.
            get => Entity != null ? Entity.CountReturnToVessel : 0;
            set
            {
                if (Entity != null)
                {
                    // The int is boxed for object.Equals, so the comparison is by value. Assigning
                    // the current count again raises the notification without calling
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.CountReturnToVessel, value))
                    {
                        Entity.CountReturnToVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountReturnToVessel);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel TotalItemsCount
        /// </summary>
        public int? TotalItemsCount
        {
            // Nullable total count: a missing entity and an unset value both read as null.
            get => Entity?.TotalItemsCount;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalItemsCount, value))
                    {
                        Entity.TotalItemsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalItemsCount);
                }
            }
        }

        /// <summary>
        /// LandigDetailViewModel IsReturnToVesselIscon
        /// </summary>
        public bool IsReturnToVesselIscon
        {
            // Entity-backed flag, separate from IsReturnToVessel. IsReturnToVessel lives only in
            // this view model and is the flag OnInitialised reads for the landed text.
            get => Entity != null ? Entity.IsReturnToVesselIscon : false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReturnToVesselIscon, value))
                    {
                        Entity.IsReturnToVesselIscon = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReturnToVesselIscon);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel MlaIdLandingType
        /// </summary>
        public string MlaIdLandingType
        {
            get => Entity != null ? Entity.MlaIdLandingType : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdLandingType, value))
                    {
                        Entity.MlaIdLandingType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdLandingType);
                }
            }
        }

        /// <summary>
        /// LandingFromDetailViewModel LandingFormType
        /// </summary>
        public string LandingFormType
        {
            // When not blank, this takes precedence over LandingType as OnInitialised fills
            // LandingTypeText.
            get => Entity != null ? Entity.LandingFormType : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LandingFormType, value))
                    {
                        Entity.LandingFormType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormType);
                }
            }
        }


        #endregion

        #region "Methods"
        /// <summary>
        /// Joins forename and surname with one space, then appends the rank after a comma and a
        /// space. Each separator is added only when there is text on both sides of it. With
        /// forename F, surname S and rank R the result is "F S, R"; with only S and R it is "S, R";
        /// with only R it is "R". When all three are blank it returns an empty string, never null.
        /// </summary>
        private string GetCrewNameWithRank()
        {
            string crewName = string.Empty;
            if (!string.IsNullOrWhiteSpace(CrewForeName))
            {
                crewName += CrewForeName;
            }
            // Both names are checked again so that a surname on its own gets no leading space.
            if (!string.IsNullOrWhiteSpace(CrewForeName) && !string.IsNullOrWhiteSpace(CrewSurname))
            {
                crewName += " ";
            }
            if (!string.IsNullOrWhiteSpace(CrewSurname))
            {
                crewName += CrewSurname;
            }
            // Tests the name built so far rather than the individual parts, so the comma appears
            // only when some name text comes before the rank. Whitespace-only names were never
            // appended, so they cannot trigger it.
            if (!string.IsNullOrWhiteSpace(crewName) && !string.IsNullOrWhiteSpace(CrewRankDescription))
            {
                crewName += ", ";
            }
            if (!string.IsNullOrWhiteSpace(CrewRankDescription))
            {
                crewName += CrewRankDescription;
            }
            return crewName;
        }

        /// <summary>
        /// Builds the browse filter from this form's current values and then navigates. StatusIds
        /// and TypeIds each hold exactly one entry, which is null when StatusId or MlaIdType is
        /// null.
        /// </summary>
        private void NavigateLandingFormBrowseView()
        {
            LandingFormNavigationParameter landingFormNavigationParameter = new LandingFormNavigationParameter()
            {
                SelectedVessel = new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = VesselId },
                LfdId = LfdId,
                StatusIds = new List<string>() { StatusId },
                TypeIds = new List<string>() { MlaIdType }
            };

            // Exactly one of the two port flags is set to true. A null, empty or whitespace PosId
            // counts as having no port.
            if (string.IsNullOrWhiteSpace(PosId))
            {
                landingFormNavigationParameter.GetLandingFormsWithoutPort = true;
            }
            else
            {
                landingFormNavigationParameter.GetLandingFormsWithPort = true;
            }

            // VMService comes from the base wrapper. A new parameter object is built each time the
            // command runs, so later edits to this view model do not alter a navigation already
            // requested.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToLandingFormBrowseView(landingFormNavigationParameter);
        }

        /// <summary>
        /// Called by the two constructors that take a context. The setters of the properties it
        /// reads do not call it, so later edits to StatusId, LandingPortName, CountryName,
        /// LandingFormType or LandingType do not reach the values it derives.
        /// </summary>
        private void OnInitialised()
        {
            // A blank status skips the whole KPI block, leaving NotAssigned and all flags false.
            // The == comparisons are ordinal and case-sensitive, so a key that differs only in
            // case matches no branch.
            if (!String.IsNullOrWhiteSpace(StatusId))
            {
                // Awaiting sets only the KPI; the Show flags and IsReceivedItem stay at their
                // current values.
                if (StatusId == LandingFormStatus.Awaiting.GetKeyValue())
                {
                    LandingFormStatusKPI = KPI.AwaitingDelivery;
                }
                else if (StatusId == LandingFormStatus.Landed.GetKeyValue())
                {
                    // Landed turns on only the landed text and leaves IsReceivedItem untouched.
                    this.LandingFormStatusKPI = KPI.Landed;
                    this.ShowAwaitingText = false;
                    this.ShowLandedText = true;
                    this.ShowCancelledText = false;
                }
                else if (StatusId == LandingFormStatus.Received.GetKeyValue())
                {
                    // Received marks the item as received and shows none of the three status
                    // texts.
                    this.LandingFormStatusKPI = KPI.Received;
                    this.ShowAwaitingText = false;
                    this.ShowLandedText = false;
                    this.IsReceivedItem = true;
                    this.ShowCancelledText = false;
                }
                else if (StatusId == LandingFormStatus.Cancelled.GetKeyValue())
                {
                    // Cancelled turns on only the cancelled text and clears IsReceivedItem.
                    this.LandingFormStatusKPI = KPI.Cancelled;
                    this.ShowCancelledText = true;
                    this.ShowAwaitingText = false;
                    this.ShowLandedText = false;
                    this.IsReceivedItem = false;
                }
            }
            // The port name is set first and the country appended after it. Port P with country C
            // gives "P, C"; port P alone gives "P". Country C alone leaves PortWithCountryName
            // null, because the second test also needs a port.
            if (!string.IsNullOrWhiteSpace(LandingPortName))
            {
                PortWithCountryName = LandingPortName;
            }
            if (!string.IsNullOrWhiteSpace(CountryName) && !string.IsNullOrWhiteSpace(PortWithCountryName))
            {
                PortWithCountryName = PortWithCountryName + ", " + CountryName;
            }
            // Replaces the loaded description for landed forms, choosing the text from this view
            // model's IsReturnToVessel, not the entity's IsReturnToVesselIscon. The write goes
            // through the StatusDescription setter, so it updates the entity and can call
            // AddConditionalIsDirty during construction.
            if (StatusId == LandingFormStatus.Landed.GetKeyValue())
            {
                StatusDescription = IsReturnToVessel ? "Landed with awaiting return" : "Landed with no return";
            }

            // Writes the backing field directly and raises the notification itself, which has the
            // same effect as the LandingTypeText setter. When LandingFormType is blank the result
            // is LandingType as it stands, which may itself be null or whitespace.
            _landingTypeText = !string.IsNullOrWhiteSpace(LandingFormType) ? LandingFormType : LandingType;
            RaisePropertyChanged(() => LandingTypeText);
        }
        #endregion

        /// <summary>
        /// Set only by OnInitialised or by the PortWithCountryName setter. It stays null when no
        /// port name was loaded.
        /// </summary>
        private string _portWithCountryName;

        /// <summary>
        /// Not backed by the entity. It starts as false and changes only through the
        /// IsReturnToVessel setter.
        /// </summary>
        private bool _isReturnToVessel;


        /// <summary>
        /// Holds LandingFormType, or LandingType when LandingFormType is blank, as chosen at
        /// initialisation.
        /// </summary>
        private string _landingTypeText;

        /// <summary>
        /// Unlike the entity-backed properties, these setters have no equality check and never call
        /// AddConditionalIsDirty. Every assignment raises PropertyChanged, even with the same
        /// value, and the entity is left untouched.
        /// </summary>
        public KPI LandingFormStatusKPI
        {
            get { return _landingFormStatusKPI; }
            set
            {
                _landingFormStatusKPI = value;
                RaisePropertyChanged(() => LandingFormStatusKPI);
            }
        }

        /// <summary>
        /// Only this setter can turn this flag on; no branch of OnInitialised sets it to true.
        /// </summary>
        public bool ShowAwaitingText
        {
            get { return _showAwaitingText; }
            set
            {
                _showAwaitingText = value;
                RaisePropertyChanged(() => ShowAwaitingText);
            }
        }

        public bool ShowLandedText
        {
            get { return _showLandedText; }
            set
            {
                _showLandedText = value;
                RaisePropertyChanged(() => ShowLandedText);
            }
        }

        public bool IsReceivedItem
        {
            get { return _isReceivedItem; }
            set
            {
                _isReceivedItem = value;
                RaisePropertyChanged(() => IsReceivedItem);
            }
        }

        public bool ShowCancelledText
        {
            get { return _showCancelledText; }
            set
            {
                _showCancelledText = value;
                RaisePropertyChanged(() => ShowCancelledText);
            }
        }

        /// <summary>
        /// Assigning this replaces the composed text outright; it is not rebuilt from
        /// LandingPortName or CountryName afterwards.
        /// </summary>
        public string PortWithCountryName
        {
            get { return _portWithCountryName; }
            set
            {
                _portWithCountryName = value;
                RaisePropertyChanged(() => PortWithCountryName);
            }
        }

        /// <summary>
        /// OnInitialised reads this only during construction, so setting it later does not rewrite
        /// StatusDescription.
        /// </summary>
        public bool IsReturnToVessel
        {
            get { return _isReturnToVessel; }
            set
            {
                _isReturnToVessel = value;
                RaisePropertyChanged(() => IsReturnToVessel);
            }
        }

        /// <summary>
        /// The setter lets callers replace the derived text. OnInitialised bypasses it by writing
        /// the backing field and raising the notification itself.
        /// </summary>
        public string LandingTypeText
        {
            get { return _landingTypeText; }
            set
            {
                _landingTypeText = value;
                RaisePropertyChanged(() => LandingTypeText);
            }
        }
    }

}
