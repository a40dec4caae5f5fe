/*
 * Wraps a crew pool detail entity for editing, exposing each entity field as a bindable property
 * plus view-model-only state: a selected pool type string and a list of pool users. Entity-backed
 * setters write only on change, call AddConditionalIsDirty, and then raise notification; with no
 * entity they do nothing. The constructors that take a navigation context register property
 * validations through OnInitialised, covering the description, selected type, site and pool email
 * address. GetCrewPoolUserDetailCommand loads the pool's users from the crewing data service into
 * CrewPoolUserDetailList when the team size is positive. Cleanup releases the list and the command
 * before the base teardown.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPoolDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.CrewPoolDetail>
    {
        #region Properties

        /// <summary>
        /// Assigned through CrewPoolUserDetailList, which GetCrewPoolUserDetail sets from the
        /// service result.
        /// </summary>
        List<CrewPoolUserDetail> _crewPoolUserDetailList;

        /// <summary>
        /// Kept apart from the entity's integer CrewPoolType. Validation checks this string, not
        /// CrewPoolType, and setting it never marks anything dirty.
        /// </summary>
        string _selectedCrewPoolType;

        /// <summary>
        /// Created lazily on the first read of GetCrewPoolUserDetailCommand and dropped in Cleanup.
        /// </summary>
        RelayCommand _getCrewPoolUserDetailCommand;

        /// <summary>
        /// This pattern is used for every entity-backed property down to
        /// MarkReportAsInactiveForRemovedVessel. With no Entity, reads give null, 0 or false and
        /// writes are ignored without notification. Otherwise a differing value is stored and
        /// flagged through AddConditionalIsDirty, and notification follows in either case.
        /// </summary>
        public string CrewPoolId
        {
            get { return Entity != null ? Entity.CrewPoolId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolId, value))
                    {
                        Entity.CrewPoolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolId);
                }
            }
        }

        public string CrewPoolDescription
        {
            get { return Entity != null ? Entity.CrewPoolDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolDescription, value))
                    {
                        Entity.CrewPoolDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolDescription);
                }
            }
        }

        /// <summary>
        /// Integer type code: object.Equals compares the boxed ints by value, so assigning 3 over 3
        /// skips the dirty flag.
        /// </summary>
        public int CrewPoolType
        {
            get { return Entity != null ? Entity.CrewPoolType : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolType, value))
                    {
                        Entity.CrewPoolType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolType);
                }
            }
        }

        public string CrewPoolTypeDescription
        {
            get { return Entity != null ? Entity.CrewPoolTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolTypeDescription, value))
                    {
                        Entity.CrewPoolTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolTypeDescription);
                }
            }
        }

        public string SiteId
        {
            get { return Entity != null ? Entity.SiteId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        public string SiteName
        {
            get { return Entity != null ? Entity.SiteName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteName, value))
                    {
                        Entity.SiteName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteName);
                }
            }
        }
        public string ManagerName
        {
            get { return Entity != null ? Entity.ManagerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagerName, value))
                    {
                        Entity.ManagerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagerName);
                }
            }
        }
        /// <summary>
        /// TeamSize also gates GetCrewPoolUserDetailCommand through CanGetCrewPoolUserDetail.
        /// </summary>
        public int TeamSize
        {
            get { return Entity != null ? Entity.TeamSize : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TeamSize, value))
                    {
                        Entity.TeamSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamSize);
                }
            }
        }
        public bool IsCrewPoolActive
        {
            get { return Entity != null ? Entity.IsCrewPoolActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewPoolActive, value))
                    {
                        Entity.IsCrewPoolActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewPoolActive);
                }
            }
        }

        public bool IsCellTPA
        {
            get { return Entity != null ? Entity.IsCellTPA : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCellTPA, value))
                    {
                        Entity.IsCellTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCellTPA);
                }
            }
        }

        /// <summary>
        /// The value is stored as typed. The format check lives in the PoolEmailAddress validation
        /// registered in CreateValidations, not in this setter.
        /// </summary>
        public string PoolEmailAddress
        {
            get { return Entity != null ? Entity.PoolEmailAddress : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PoolEmailAddress, value))
                    {
                        Entity.PoolEmailAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PoolEmailAddress);
                }
            }
        }

        /// <summary>
        /// Unlike PoolEmailAddress, this address has no validation registered.
        /// </summary>
        public string TeamsEmailAddress
        {
            get { return Entity != null ? Entity.TeamsEmailAddress : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TeamsEmailAddress, value))
                    {
                        Entity.TeamsEmailAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamsEmailAddress);
                }
            }
        }

        /// <summary>
        /// A wrapped entity can hold null here, and a missing entity also reads as null, so a null
        /// value alone does not tell the two cases apart.
        /// </summary>
        public bool? IsVesselAllocationRestriction
        {
            get { return Entity != null ? Entity.IsVesselAllocationRestriction : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselAllocationRestriction, value))
                    {
                        Entity.IsVesselAllocationRestriction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselAllocationRestriction);
                }
            }
        }

        public bool SyncHOBReportVesselDetails
        {
            get { return Entity != null ? Entity.SyncHOBReportVesselDetails : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SyncHOBReportVesselDetails, value))
                    {
                        Entity.SyncHOBReportVesselDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncHOBReportVesselDetails);
                }
            }
        }

        public bool CreateReportForAddedVessel
        {
            get { return Entity != null ? Entity.CreateReportForAddedVessel : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreateReportForAddedVessel, value))
                    {
                        Entity.CreateReportForAddedVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreateReportForAddedVessel);
                }
            }
        }

        public bool MarkReportAsInactiveForRemovedVessel
        {
            get { return Entity != null ? Entity.MarkReportAsInactiveForRemovedVessel : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MarkReportAsInactiveForRemovedVessel, value))
                    {
                        Entity.MarkReportAsInactiveForRemovedVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MarkReportAsInactiveForRemovedVessel);
                }
            }
        }

        /// <summary>
        /// Used only by the PoolEmailAddress validation. The pattern is anchored at the start but
        /// not the end, so the validator compares the matched text with the whole input.
        /// </summary>
        Regex regex = new Regex("^([\\w\\.\\-]+)@([\\w\\-\\.]+)([.]+[(\\w)]{2,})", RegexOptions.IgnoreCase);

        /// <summary>
        /// The setter raises notification on every assignment, including the one made when the
        /// service result arrives.
        /// </summary>
        public List<CrewPoolUserDetail> CrewPoolUserDetailList
        {
            get
            {
                return _crewPoolUserDetailList;
            }
            set
            {
                _crewPoolUserDetailList = value;
                RaisePropertyChanged(() => CrewPoolUserDetailList);
            }
        }

        public string SelectedCrewPoolType
        {
            get
            {
                return _selectedCrewPoolType;
            }
            set
            {
                _selectedCrewPoolType = value;
                RaisePropertyChanged(() => SelectedCrewPoolType);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity, passing false as the base's third argument where the
        /// new-entity constructor passes true; isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public CrewPoolDetailViewModel(EvraTo.Contracts.Custom.Crew.CrewPoolDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Initialise
            OnInitialised();
        }
        /// <summary>
        /// Builds a fresh CrewPoolDetail to wrap, so reads return whatever a new entity holds
        /// rather than the no-entity fallbacks.
        /// </summary>
        public CrewPoolDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Crew.CrewPoolDetail(), context, true, isStartMarkingDirty, true)
        {
            // Initialise
            OnInitialised();
        }
        #endregion

        #region RelayCommand
        /// <summary>
        /// Gets the GetCrewPoolUserDetailCommand.
        /// </summary>
        public RelayCommand GetCrewPoolUserDetailCommand
        {
            get
            {
                // The ?? assignment builds the command once and returns the same instance
                // afterwards, until Cleanup nulls the field and a later read builds a new one.
                return _getCrewPoolUserDetailCommand
                    ?? (_getCrewPoolUserDetailCommand = new RelayCommand(GetCrewPoolUserDetail, CanGetCrewPoolUserDetail));
            }
        }

        private bool CanGetCrewPoolUserDetail()
        {
            // The command is enabled only when TeamSize is positive; for example, 0 or -1 disables
            // it and 4 enables it.
            return TeamSize> 0;
        }

        /// <summary>
        /// This is async void because it is a command handler. Cancellation is ignored, and any
        /// other fault from the API call is shown to the user.
        /// </summary>
        private async void GetCrewPoolUserDetail()
        {
            try
            {
                // Assigning through the property rather than the field raises notification for
                // CrewPoolUserDetailList. If the call throws, the previous list stays in place.
                CrewPoolUserDetailList = await
                    VMService.DataService.CrewingDataserviceAPI.GetCrewPoolUserDetailsByCplId(CrewPoolId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // Api call cancelled
                return;
            }
            catch (Exception ex)
            {
                // The exception's message is shown as an error alert and the method then returns
                // normally, so the fault does not escape the async void handler.
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, ex.Message);
            }
        }


        #endregion
        /// <summary>
        /// Does not call OnInitialised, so instances built this way have no property validations
        /// registered.
        /// </summary>
        public CrewPoolDetailViewModel()
        {

        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each registration pairs a property with a rule that returns error text. The blank checks
        /// treat null, empty and whitespace-only alike, so "  " fails.
        /// </summary>
        void CreateValidations()
        {
            // Returns string.Empty rather than null when valid, unlike the email rule below.
            base.AddPropertyValidation(() => CrewPoolDescription, () =>
            {
                string error = string.Empty;
                if (string.IsNullOrWhiteSpace(CrewPoolDescription))
                {
                    error = "Name cannot be blank";
                }
                return error;
            });

            // Checks the string SelectedCrewPoolType; the integer CrewPoolType has no rule of its
            // own.
            base.AddPropertyValidation(() => SelectedCrewPoolType, () =>
            {
                string error = string.Empty;
                if (string.IsNullOrWhiteSpace(SelectedCrewPoolType))
                {
                    error = "Type cannot be blank";
                }
                return error;
            });

            // Validates SiteId, the identifier, rather than SiteName.
            base.AddPropertyValidation(() => SiteId, () =>
            {
                string error = string.Empty;
                if (string.IsNullOrWhiteSpace(SiteId))
                {
                    error = "Office cannot be blank";
                }
                return error;
            });

            base.AddPropertyValidation(() => PoolEmailAddress, () =>
            {
                // The ?? passes an empty string when the address is null, because Regex.Match
                // throws on a null input.
                Match match = regex.Match(PoolEmailAddress ?? string.Empty);

                if(!string.IsNullOrWhiteSpace( PoolEmailAddress ) && match != null && match.Value != PoolEmailAddress)
                {
                    return "Enter valid email id.";
                }

                // Null signals a valid address for this rule.
                return null;
            });
        }

        /// <summary>
        /// Releases the user list and the cached command, then calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewPoolUserDetailList != null)
            {
                // Clear empties the list object itself, so any other holder of the same reference
                // also sees it empty.
                _crewPoolUserDetailList.Clear();
                _crewPoolUserDetailList = null;
            }

            // With the field nulled, a later read of GetCrewPoolUserDetailCommand builds a new
            // command.
            _getCrewPoolUserDetailCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Chains to the existing-entity constructor with isStartMarkingDirty set to true, so
        /// validations are registered through that constructor's OnInitialised call.
        /// </summary>
        public CrewPoolDetailViewModel(EvraTo.Contracts.Custom.Crew.CrewPoolDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
    }
}
