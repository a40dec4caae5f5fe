/*
 * Wraps a PortCrewChangeLineupDetail entity for a crew change line-up, exposing its name, date,
 * module, completion date and signer counts as pass-through properties: reads default to null or 0
 * without an entity, and writes update the entity, call AddConditionalIsDirty only on a real
 * change, then notify. Two read-only properties derive the "others" signer counts by subtracting
 * subtotals from the totals. Vessel, port, position and country context is held in view-model
 * fields rather than in the entity, and must be assigned before the navigation methods run,
 * because they copy it into module start parameters. Two helpers show informational alerts about
 * moving line-up cards.
 */
using System;


using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortCrewChangeLineupDetailViewModel : BaseEntityWrapper<PortCrewChangeLineupDetail>
    {

        /// <summary>
        /// These context fields are not part of the entity: they are written only through the
        /// Set-based properties further down, never call AddConditionalIsDirty, and stay null until
        /// a caller assigns them.
        /// </summary>
        private string _vesselId;
        private string _portId;
        private string _posId;
        private string _assignedPosId;
        private string _portName;
        private string _countryCode;
        /// <summary>
        /// Holds context for navigation. The lineup list sets these fields through the properties
        /// below, and the navigation methods pass them on.
        /// </summary>
        private int _onSignersOthersCOunt = 0;

        /// <summary>
        /// Line-up identifier; both navigation methods pass it on, as LineupId to onboard crewing
        /// and as LnpId to port planning.
        /// </summary>
        public string CrewLineupId
        {
            get { return (Entity != null) ? Entity.CrewLineupId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLineupId, value))
                    {
                        Entity.CrewLineupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CrewLineupId);
                }
            }
        }

        public string LineupName
        {
            get { return (Entity != null) ? Entity.LineupName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineupName, value))
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => LineupName);
                }
            }
        }

        public DateTime? LineupDate
        {
            get { return (Entity != null) ? Entity.LineupDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineupDate, value))
                    {
                        Entity.LineupDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<DateTime?>(() => LineupDate);
                }
            }
        }

        /// <summary>
        /// Total number of off-signers; returns 0, not null, without an entity, and
        /// OffSignersOthersCount is this total minus the office, SO and rating subtotals.
        /// </summary>
        public int OffSignersCount
        {
            get { return (Entity != null) ? Entity.OffSignersCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // For int values object.Equals boxes both sides and compares by value, so
                    // writing the same count again neither changes the entity nor calls
                    // AddConditionalIsDirty, though the notification below still fires.
                    if (!object.Equals(Entity.OffSignersCount, value))
                    {
                        Entity.OffSignersCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int>(() => OffSignersCount);
                }
            }
        }

        /// <summary>
        /// Total number of on-signers; OnSignersOthersCount subtracts the OnSigneOfficerCount,
        /// OnSignerSOCount and OnSignerRating subtotals from it.
        /// </summary>
        public int OnSignersCount
        {
            get { return (Entity != null) ? Entity.OnSignersCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignersCount, value))
                    {
                        Entity.OnSignersCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int>(() => OnSignersCount);
                }
            }
        }

        public string ModuleId
        {
            get { return (Entity != null) ? Entity.ModuleId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModuleId, value))
                    {
                        Entity.ModuleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => ModuleId);
                }
            }
        }

        public string ModuleName
        {
            get { return (Entity != null) ? Entity.ModuleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModuleName, value))
                    {
                        Entity.ModuleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => ModuleName);
                }
            }
        }

        public DateTime? CompletedDate
        {
            get { return (Entity != null) ? Entity.CompletedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletedDate, value))
                    {
                        Entity.CompletedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<DateTime?>(() => CompletedDate);
                }
            }
        }

        public int OnSignerSOCount
        {
            get { return (Entity != null) ? Entity.OnSignerSOCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerSOCount, value))
                    {
                        Entity.OnSignerSOCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int>(() => OnSignerSOCount);
                }
            }
        }

        public int OffSignerSOCount
        {
            get { return (Entity != null) ? Entity.OffSignerSOCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerSOCount, value))
                    {
                        Entity.OffSignerSOCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int>(() => OffSignerSOCount);
                }
            }
        }

        /// <summary>
        /// Officer subtotal for on-signers, one of the three parts subtracted in
        /// OnSignersOthersCount.
        /// </summary>
        public int OnSigneOfficerCount
        {
            get { return (Entity != null) ? Entity.OnSigneOfficerCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSigneOfficerCount, value))
                    {
                        Entity.OnSigneOfficerCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int>(() => OnSigneOfficerCount);
                }
            }
        }

        public int OffSignerOfficeCount
        {
            get { return (Entity != null) ? Entity.OffSignerOfficeCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerOfficeCount, value))
                    {
                        Entity.OffSignerOfficeCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int>(() => OffSignerOfficeCount);
                }
            }
        }

        /// <summary>
        /// Used as a count: OnSignersOthersCount adds it to the officer and SO subtotals before
        /// subtracting the sum from OnSignersCount.
        /// </summary>
        public int OnSignerRating
        {
            get { return (Entity != null) ? Entity.OnSignerRating : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerRating, value))
                    {
                        Entity.OnSignerRating = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int>(() => OnSignerRating);
                }
            }
        }

        public int OffSignerRating
        {
            get { return (Entity != null) ? Entity.OffSignerRating : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerRating, value))
                    {
                        Entity.OffSignerRating = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int>(() => OffSignerRating);
                }
            }
        }

        /// <summary>
        /// Computed on every read from the entity-backed counts, with no setter or backing field.
        /// Example: 10 off-signers with 3 office, 2 SO and 4 rating gives 10 - 9 = 1. Nothing
        /// clamps the result, so it goes negative when the subtotals exceed the total; without an
        /// entity every term is 0 and it returns 0.
        /// </summary>
        public int OffSignersOthersCount
        {
            get { return OffSignersCount - (OffSignerOfficeCount+OffSignerSOCount+OffSignerRating); }
        }

        /// <summary>
        /// Same calculation for on-signers, e.g. OnSignersCount 6 with officer 2, SO 1 and rating 2
        /// gives 6 - 5 = 1.
        /// </summary>
        public int OnSignersOthersCount
        {
            get { return OnSignersCount - (OnSigneOfficerCount + OnSignerSOCount + OnSignerRating); }
        }

        /// <summary>
        /// Opens the onboard crewing crew change for this line-up, taking vessel, port, port name,
        /// position and country from the context fields, so those must be assigned first or null is
        /// passed. IsCrewStructureApplicable is always set to true, and PosId is sent rather than
        /// AssignedPosId.
        /// </summary>
        public void NavigateToCrewChange()
        {
            EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameterOnboardCrewing = new ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter();
            parameterOnboardCrewing.VesselId = _vesselId;
            parameterOnboardCrewing.IsCrewStructureApplicable = true;
            parameterOnboardCrewing.PortId = _portId;
            parameterOnboardCrewing.PortName = _portName;
            parameterOnboardCrewing.PosId = _posId;
            parameterOnboardCrewing.CountryCode = _countryCode;
            parameterOnboardCrewing.LineupId = CrewLineupId;
            VMService.ModuleNavigationService.OnboardCrewing.CrewChangeNavigation(NavigationContext, parameterOnboardCrewing);
        }

        /// <summary>
        /// Navigates to the port planning crew line-up list: ParentId is this wrapper's base ID,
        /// LnpId is the line-up id, and the caller's port header details are passed through
        /// unchanged along with the stored vessel id.
        /// </summary>
        public void NavigateCompleteCrewLineup(PortPlanningHeaderDetails portHeader)
        {
            EvraTo.Framework.Common.ModuleNavigation.PortPlanning.PortPlanningStartParameter parameterPortPlanning = new ModuleNavigation.PortPlanning.PortPlanningStartParameter(NavigationContext);
            parameterPortPlanning.ParentId = base.ID;
            parameterPortPlanning.VesselId = _vesselId;
            parameterPortPlanning.LnpId = CrewLineupId;
            parameterPortPlanning.PortHeaderDetails = portHeader;
            VMService.ModuleNavigationService.PortPlanning.NavigateCrewLineupList(NavigationContext, parameterPortPlanning);
        }        
        /// <summary>
        /// Takes no entity or navigation context; while Entity stays null the entity-backed getters
        /// return null or 0 and their setters do nothing.
        /// </summary>
        public PortCrewChangeLineupDetailViewModel()
        {
        }

        /// <summary>
        /// isStartMarkingDirty, default true, is the only base flag callers can choose here; the
        /// other two flags passed to the base are fixed at false and true.
        /// </summary>
        public PortCrewChangeLineupDetailViewModel(PortCrewChangeLineupDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Unlike the entity-backed properties, these store into view-model fields through the base
        /// Set helper; they do not touch the entity or call AddConditionalIsDirty.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public string PortId
        {
            get { return _portId; }
            set { Set(() => PortId, ref _portId, value); }
        }

        /// <summary>
        /// Sent as PosId by NavigateToCrewChange; AssignedPosId below is kept separately and
        /// neither navigation method reads it.
        /// </summary>
        public string PosId
        {
            get { return _posId; }
            set { Set(() => PosId, ref _posId, value); }
        }

        /// <summary>
        /// The port call the line-up itself is assigned to.
        /// </summary>
        public string AssignedPosId
        {
            get { return _assignedPosId; }
            set { Set(() => AssignedPosId, ref _assignedPosId, value); }
        }

        public string PortName
        {
            get { return _portName; }
            set { Set(() => PortName, ref _portName, value); }
        }

        public string CountryCode
        {
            get { return _countryCode; }
            set { Set(() => CountryCode, ref _countryCode, value); }
        }

        /// <summary>
        /// Shows an informational alert through the dialog service; nothing here cancels or reverts
        /// the move.
        /// </summary>
        public void ShowCantMoveLineuprCardAlert()
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Crew change line-up cards cannot be moved here. Kindly update the line-up from the Crewing module.");
        }

        /// <summary>
        /// Same kind of informational alert, for an attempt to move a line-up card back to
        /// Recommended; again nothing here stops the move.
        /// </summary>
        public void ShowCantMoveLineupCardToRecommendedAlert()
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "A crew change line-up card cannot be moved back to Recommended.");
        }
    }
}
