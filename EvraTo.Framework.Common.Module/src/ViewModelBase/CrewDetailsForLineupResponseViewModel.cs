/*
 * Wraps a CrewDetailsForLineupResponse entity so a view can bind to the onsigner and offsigner
 * details of one crew change, along with flags about the current user. Most public properties read
 * from and write to the wrapped Entity, mark the wrapper dirty only when a value really changes,
 * and raise PropertyChanged on every set. A few values live only in this class. These are the
 * onsigner planning status code and description, which SetPlanningStatus fills from
 * OnsignerPlanningStatusId, and the two lock icon flags, which SetLockVisiblility clears based on
 * IsUserTPA and each side's crew id and TPA flag. The setters these values depend on do not
 * recompute them, so they match the entity only as of the last call to those methods. Two lazily
 * created commands copy one side's lineup and vessel fields into a new CrewLineupLightViewModel
 * and pass it to the crew module navigation service.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region global

    using GalaSoft.MvvmLight.Command;
    using System;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using Entities = EvraTo.Contracts.Custom.Crew;

    #endregion global

    public partial class CrewDetailsForLineupResponseViewModel : BaseEntityWrapper<Entities.CrewDetailsForLineupResponse>
    {
        #region local fields

        #region local fields: private

        /// <summary>
        /// Holds the short code that SetPlanningStatus writes through
        /// OnsignerPlanningStatusShortCode. The field has no initializer, so it stays null until a
        /// call finds a matching status.
        /// </summary>
        private string _onsignerPlanningStatusShortCode;
        /// <summary>
        /// SetPlanningStatus sets this in the same branch as the short code above, so after a
        /// matching call both name the same CrewPlanningStatus member.
        /// </summary>
        private string _onsignerPlanningStatusDescription;
        /// <summary>
        /// This starts as true so that SetLockVisiblility only has to turn icons off.
        /// </summary>
        private bool _isOnsignerCrewLockIconVisible = true;
        /// <summary>
        /// Like the onsigner flag, this starts true and SetLockVisiblility only ever clears it. The
        /// public IsOffsignerCrewLockIconVisible setter is the only shown way to set it back to
        /// true.
        /// </summary>
        private bool _isOffsignerCrewLockIconVisible = true;
        private bool _isOnsignerCrewSelected;
        private bool _isOffsignerCrewSelected;
        /// <summary>
        /// Backing field for the lazily built command. It stays null until
        /// NavigateToOnsignerLineupCommand is first read, and after that the same instance is
        /// returned every time.
        /// </summary>
        private RelayCommand _navigateToOnsignerLineupCommand;
        /// <summary>
        /// Cache for the offsigner command. It is filled on the first read of
        /// NavigateToOffsignerLineupCommand and reused after that.
        /// </summary>
        private RelayCommand _navigateToOffsignerLineupCommand;

        #endregion local fields: private

        #endregion local fields

        #region contructors

        /// <summary>
        /// This wraps an existing entity and passes false as the third base argument. The
        /// parameterless constructor passes true for that argument.
        /// </summary>
        public CrewDetailsForLineupResponseViewModel(Entities.CrewDetailsForLineupResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            //DO NOT add service calls or logic to the base constructor... Instead use the OnInitialised partial method.
            OnInitialised();
        }

        /// <summary>
        /// This creates a blank response entity to wrap, so every pass-through property starts at
        /// its default value.
        /// </summary>
        public CrewDetailsForLineupResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new Entities.CrewDetailsForLineupResponse(), context, true, isStartMarkingDirty, true)
        {
            // Both constructors end with the same OnInitialised call. Per-instance setup therefore
            // runs once whichever constructor is used, and only after the base has taken the
            // entity.
            OnInitialised();
        }
        #endregion constructors

        #region local properties

        /// <summary>
        /// This is computed on every read and has no backing field. The OffsignerCrewDaysLeft
        /// setter raises PropertyChanged only for its own name, so a binding on this colour is not
        /// told when the day count changes.
        /// </summary>
        public KPI OffsignerDaysForegroundColor
        {
            get
            {
                // A null day count counts as Good, so only a negative count turns the colour Bad.
                // For example, -3 gives Bad, while 0 or 12 gives Good.
                return OffsignerCrewDaysLeft == null || OffsignerCrewDaysLeft >= 0 ? KPI.Good : KPI.Bad;
            }
        }
        #region local properties: Navigation commands

        /// <summary>
        /// Exposes NavigateToOnsignerLineup as an ICommand for binding. The lambda calls the
        /// instance method, so each execution reads the lineup fields as they are at that moment,
        /// not as they were when the command was created.
        /// </summary>
        public RelayCommand NavigateToOnsignerLineupCommand
        {
            get
            {
                // The command is created once on first access and then reused. It has no
                // CanExecute, so it is always enabled, and the empty-id check happens inside the
                // action instead.
                return _navigateToOnsignerLineupCommand ?? (_navigateToOnsignerLineupCommand = new RelayCommand(() => NavigateToOnsignerLineup()));
            }
        }
        /// <summary>
        /// Works like the onsigner command, except that its action reads the offsigner lineup
        /// fields at execution time.
        /// </summary>
        public RelayCommand NavigateToOffsignerLineupCommand
        {
            get
            {
                // The command is created lazily and cached, like the onsigner command, and it is
                // always enabled.
                return _navigateToOffsignerLineupCommand ?? (_navigateToOffsignerLineupCommand = new RelayCommand(() => NavigateToOffsignerLineup()));
            }
        }

        #endregion local properties: Navigation commands
        #endregion local properties

        #region local methods

        #region local methods: Navigation commands

        /// <summary>
        /// Nothing happens without a lineup id, so a side with no lineup opens no view.
        /// </summary>
        private void NavigateToOnsignerLineup()
        {
            // IsNullOrWhiteSpace rejects null, empty and space-only ids alike, so an id of "   "
            // opens nothing, just as a null id does.
            if (!string.IsNullOrWhiteSpace(this.OnsignerLineupId))
            {
                // The light view model is created with isStartMarkingDirty set to false. It
                // receives only the four lineup fields set below before it is handed to the crew
                // navigation service.
                CrewLineupLightViewModel crewLineupLight = new CrewLineupLightViewModel(NavigationContext, false);

                // Only OnsignerLineupId is checked above. The lineup name and both vessel values
                // are copied even when they are null or empty.
                crewLineupLight.LineupId = OnsignerLineupId;
                crewLineupLight.LineupName = OnsignerLineupName;
                crewLineupLight.VesselId = OnsignerLineupVesselId;
                crewLineupLight.VesselName = OnsignerLineupVesselName;
                // A new light view model is built on each execution, so running the command twice
                // hands the navigation service two separate instances.
                VMService.ModuleNavigationService.Crew.CrewingNavigateLineup(crewLineupLight);
            }
        }
        /// <summary>
        /// This mirrors NavigateToOnsignerLineup but uses the offsigner's lineup fields. Nothing
        /// happens when OffsignerLineupId is null or whitespace.
        /// </summary>
        private void NavigateToOffsignerLineup()
        {
            if (!string.IsNullOrWhiteSpace(this.OffsignerLineupId))
            {
                // This uses the same context and false flag as the onsigner path, so both sides
                // reach the navigation service in the same form.
                CrewLineupLightViewModel crewLineupLight = new CrewLineupLightViewModel(NavigationContext, false);

                crewLineupLight.LineupId = OffsignerLineupId;
                crewLineupLight.LineupName = OffsignerLineupName;
                crewLineupLight.VesselId = OffsignerLineupVesselId;
                crewLineupLight.VesselName = OffsignerLineupVesselName;
                // As on the onsigner side, only the id guards this call. The offsigner lineup name
                // and vessel values pass through unchecked.
                VMService.ModuleNavigationService.Crew.CrewingNavigateLineup(crewLineupLight);
            }
        }

        #endregion local methods: Navigation commands
        /// <summary>
        /// The lock icons start visible, and this method only ever hides them, never shows them
        /// again. So calling it a second time after the data changes cannot bring back an icon it
        /// hid earlier. An icon stays visible only when the user is TPA, that side has a crew id,
        /// and that crew member is not TPA.
        /// </summary>
        private void SetLockVisiblility()
        {
            // When there is no Entity, IsUserTPA reads as false, so the else branch hides both
            // icons.
            if (IsUserTPA)
            {
                // An empty or whitespace crew id means nobody is on this side, so there is nothing
                // to lock.
                if (String.IsNullOrWhiteSpace(OnsignerCrewId))
                {
                    // This branch also catches a crew id made only of spaces, because
                    // IsNullOrWhiteSpace treats it the same as null or empty.
                    IsOnsignerCrewLockIconVisible = false;
                }
                else
                {
                    // Worked case: a TPA user with a non-blank OnsignerCrewId and
                    // IsOnsignerCrewTPA false skips both clearing branches, so the icon keeps its
                    // starting true and the lock shows.
                    if (IsOnsignerCrewTPA)
                    {
                        IsOnsignerCrewLockIconVisible = false;
                    }
                }

                // The offsigner side is tested on its own, so one icon can stay visible while the
                // other is hidden.
                if (String.IsNullOrWhiteSpace(OffsignerCrewId))
                {
                    IsOffsignerCrewLockIconVisible = false;
                }
                else
                {
                    if (IsOffsignerCrewTPA)
                    {
                        // Worked case: a TPA user with a non-blank OffsignerCrewId and
                        // IsOffsignerCrewTPA true hides only the offsigner lock. The onsigner
                        // result depends solely on the onsigner checks above.
                        IsOffsignerCrewLockIconVisible = false;
                    }
                }
            }
            else
            {
                // A user who is not TPA never sees either lock icon, whatever the crew data says.
                IsOnsignerCrewLockIconVisible = false;
                // Each assignment goes through the property setter, and that setter raises
                // PropertyChanged even when the flag was already false.
                IsOffsignerCrewLockIconVisible = false;
            }
        }

        /// <summary>
        /// The checks run in order and the first key that matches wins. If OnsignerPlanningStatusId
        /// matches none of these keys, or is null, neither field is touched, so both keep their
        /// earlier values, which are null on a new instance.
        /// </summary>
        private void SetPlanningStatus()
        {
            // Each branch compares the stored id with the key for one CrewPlanningStatus member.
            // EnumsHelper.GetKeyValue is called again on every run of this method, and its result
            // is not cached.
            if (OnsignerPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ConvertedToIcb))
            {
                // The short code comes from the enum member's description attribute, and the
                // description comes from the member name. Each branch below follows the same
                // pattern.
                OnsignerPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ConvertedToIcb);
                // Each matching branch sets two properties, so a match raises two PropertyChanged
                // notifications: first for the short code, then for the description.
                OnsignerPlanningStatusDescription = CrewPlanningStatus.ConvertedToIcb.ToString();
            }
            else if (OnsignerPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Air))
            {
                // Air is tested second, so this branch is reached only when the id is not the
                // ConvertedToIcb key.
                OnsignerPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Air);
                OnsignerPlanningStatusDescription = CrewPlanningStatus.Air.ToString();
            }
            else if (OnsignerPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Confirmed))
            {
                OnsignerPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Confirmed);
                OnsignerPlanningStatusDescription = CrewPlanningStatus.Confirmed.ToString();
            }
            else if (OnsignerPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Planned))
            {
                // Worked case: when OnsignerPlanningStatusId equals the Planned key, the
                // ConvertedToIcb, Air and Confirmed tests fail first. This branch then sets the
                // description to "Planned" and the short code to Planned's description.
                OnsignerPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Planned);
                OnsignerPlanningStatusDescription = CrewPlanningStatus.Planned.ToString();
            }
            else if (OnsignerPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Cancelled))
            {
                // A Cancelled id is mapped like any other status. Nothing here clears or hides the
                // values for it.
                OnsignerPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Cancelled);
                OnsignerPlanningStatusDescription = CrewPlanningStatus.Cancelled.ToString();
            }
            else if (OnsignerPlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.IcbConfirmed))
            {
                OnsignerPlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.IcbConfirmed);
                OnsignerPlanningStatusDescription = CrewPlanningStatus.IcbConfirmed.ToString();
            }
        }

        #endregion local methods

        #region Model properties pass-throughs

        #region OnsignerServiceId

        /// <summary>
        /// All the pass-through properties below share one pattern. While Entity is null, the
        /// getter returns null (or false for the bools) and the setter does nothing. Otherwise,
        /// AddConditionalIsDirty is called only when the value actually changes, but
        /// PropertyChanged is raised on every set, even when the value is the same.
        /// </summary>
        public string OnsignerServiceId
        {
            get
            {
                // Because of the null-conditional read, a wrapper with no Entity shows an empty
                // field instead of throwing.
                return Entity?.OnsignerServiceId;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and ordinally. For example, "abc"
                    // replacing "ABC" counts as a change, while assigning an equal string does
                    // not.
                    if (!object.Equals(Entity.OnsignerServiceId, value))
                    {
                        Entity.OnsignerServiceId = value;
                        AddConditionalIsDirty();
                    }

                    // This is raised even when the value is unchanged, so bound views refresh
                    // without the model being marked dirty.
                    RaisePropertyChanged(() => OnsignerServiceId);
                }
            }
        }
        #endregion

        #region OnsignerCrewId

        /// <summary>
        /// SetLockVisiblility treats a null, empty or whitespace value here as "no joining
        /// seafarer".
        /// </summary>
        public string OnsignerCrewId
        {
            get
            {
                // The getter reads Entity each time, so SetLockVisiblility sees the current id.
                // The icon flag itself changes only when that method runs again.
                return Entity?.OnsignerCrewId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerCrewId, value))
                    {
                        Entity.OnsignerCrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerCrewId);
                }
            }
        }
        #endregion

        #region OnsignerCrewPCN

        public string OnsignerCrewPCN
        {
            get
            {
                return Entity?.OnsignerCrewPCN;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerCrewPCN, value))
                    {
                        Entity.OnsignerCrewPCN = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerCrewPCN);
                }
            }
        }
        #endregion

        #region OnsignerCrewFirstName

        /// <summary>
        /// First and last name come from separate entity fields, and no combined display name is
        /// built in this class.
        /// </summary>
        public string OnsignerCrewFirstName
        {
            get
            {
                return Entity?.OnsignerCrewFirstName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerCrewFirstName, value))
                    {
                        Entity.OnsignerCrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerCrewFirstName);
                }
            }
        }
        #endregion

        #region OnsignerCrewLastName

        public string OnsignerCrewLastName
        {
            get
            {
                return Entity?.OnsignerCrewLastName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerCrewLastName, value))
                    {
                        Entity.OnsignerCrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerCrewLastName);
                }
            }
        }
        #endregion

        #region OnsignerRankShortCode

        /// <summary>
        /// Rank short code and rank description are separate entity fields, and setting one leaves
        /// the other unchanged. Changing the rank shown therefore needs both setters.
        /// </summary>
        public string OnsignerRankShortCode
        {
            get
            {
                return Entity?.OnsignerRankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerRankShortCode, value))
                    {
                        Entity.OnsignerRankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerRankShortCode);
                }
            }
        }
        #endregion

        #region OnsignerRankDescription

        public string OnsignerRankDescription
        {
            get
            {
                return Entity?.OnsignerRankDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerRankDescription, value))
                    {
                        Entity.OnsignerRankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerRankDescription);
                }
            }
        }
        #endregion

        #region OnsignerNationalityId

        /// <summary>
        /// As with rank, the nationality id and OnsignerNationalityDesc are independent, and the
        /// description is not looked up from this id.
        /// </summary>
        public string OnsignerNationalityId
        {
            get
            {
                return Entity?.OnsignerNationalityId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerNationalityId, value))
                    {
                        Entity.OnsignerNationalityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerNationalityId);
                }
            }
        }
        #endregion

        #region OnsignerNationalityDesc

        public string OnsignerNationalityDesc
        {
            get
            {
                return Entity?.OnsignerNationalityDesc;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerNationalityDesc, value))
                    {
                        Entity.OnsignerNationalityDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerNationalityDesc);
                }
            }
        }
        #endregion

        #region OnsignerCrewSignOn

        public DateTime? OnsignerCrewSignOn
        {
            get
            {
                // This is null both when the entity has no sign-on date and when there is no
                // Entity. A binding cannot tell the two cases apart.
                return Entity?.OnsignerCrewSignOn;
            }

            set
            {
                if (Entity != null)
                {
                    // For DateTime? values, object.Equals compares ticks and ignores DateTimeKind.
                    // Replacing a Local value with a Utc value of the same ticks therefore counts
                    // as no change, and the entity keeps the old Kind.
                    if (!object.Equals(Entity.OnsignerCrewSignOn, value))
                    {
                        Entity.OnsignerCrewSignOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerCrewSignOn);
                }
            }
        }
        #endregion

        #region OnsignerLineupId

        /// <summary>
        /// NavigateToOnsignerLineup uses this value to decide whether it can navigate at all.
        /// </summary>
        public string OnsignerLineupId
        {
            get
            {
                // The navigation guard reads this getter, so with no Entity the id is null and the
                // onsigner command does nothing.
                return Entity?.OnsignerLineupId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerLineupId, value))
                    {
                        Entity.OnsignerLineupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerLineupId);
                }
            }
        }
        #endregion

        #region OnsignerLineupName

        /// <summary>
        /// The onsigner command copies this value, along with OnsignerLineupVesselId and
        /// OnsignerLineupVesselName, into the light view model without checking it.
        /// </summary>
        public string OnsignerLineupName
        {
            get
            {
                return Entity?.OnsignerLineupName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerLineupName, value))
                    {
                        Entity.OnsignerLineupName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerLineupName);
                }
            }
        }
        #endregion

        #region OnsignerLineupVesselId

        public string OnsignerLineupVesselId
        {
            get
            {
                return Entity?.OnsignerLineupVesselId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerLineupVesselId, value))
                    {
                        Entity.OnsignerLineupVesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerLineupVesselId);
                }
            }
        }
        #endregion

        #region OnsignerLineupVesselName

        public string OnsignerLineupVesselName
        {
            get
            {
                return Entity?.OnsignerLineupVesselName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerLineupVesselName, value))
                    {
                        Entity.OnsignerLineupVesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerLineupVesselName);
                }
            }
        }
        #endregion

        #region OnsignerPlanningStatusId

        /// <summary>
        /// SetPlanningStatus reads this value. The setter updates neither
        /// OnsignerPlanningStatusShortCode nor OnsignerPlanningStatusDescription.
        /// </summary>
        public string OnsignerPlanningStatusId
        {
            get
            {
                return Entity?.OnsignerPlanningStatusId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerPlanningStatusId, value))
                    {
                        Entity.OnsignerPlanningStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnsignerPlanningStatusId);
                }
            }
        }
        #endregion

        #region IsOnsignerCrewTPA

        /// <summary>
        /// SetLockVisiblility reads this value, and it only matters when IsUserTPA is true. The
        /// setter does not update the lock icon.
        /// </summary>
        public bool IsOnsignerCrewTPA
        {
            get
            {
                // With no Entity this reads as false, which would leave the onsigner lock visible
                // for a TPA user who has a crew id.
                return Entity?.IsOnsignerCrewTPA ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    // The stored flag and the new value are boxed for object.Equals, which still
                    // compares them by value. Setting the same flag twice therefore marks the
                    // wrapper dirty only once.
                    if (!object.Equals(Entity.IsOnsignerCrewTPA, value))
                    {
                        Entity.IsOnsignerCrewTPA = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOnsignerCrewTPA);
                }
            }
        }
        #endregion

        #region CanSelectOnsignerCrew

        public bool CanSelectOnsignerCrew
        {
            get
            {
                // This reads false with no Entity, and the setter ignores values until an Entity
                // exists.
                return Entity?.CanSelectOnsignerCrew ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanSelectOnsignerCrew, value))
                    {
                        Entity.CanSelectOnsignerCrew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CanSelectOnsignerCrew);
                }
            }
        }
        #endregion

        #region OnSignerAirportCodeId

        /// <summary>
        /// Binding paths must use this exact spelling, OnSignerAirportCodeId. Its case differs from
        /// the Onsigner prefix used by most other properties here.
        /// </summary>
        public string OnSignerAirportCodeId
        {
            get
            {
                return Entity?.OnSignerAirportCodeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerAirportCodeId, value))
                    {
                        Entity.OnSignerAirportCodeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnSignerAirportCodeId);
                }
            }
        }
        #endregion

        #region OnSignerAirportCodeDesc

        /// <summary>
        /// This description is stored independently of OnSignerAirportCodeId, and the setter does
        /// not derive one from the other.
        /// </summary>
        public string OnSignerAirportCodeDesc
        {
            get
            {
                return Entity?.OnSignerAirportCodeDesc;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerAirportCodeDesc, value))
                    {
                        Entity.OnSignerAirportCodeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnSignerAirportCodeDesc);
                }
            }
        }
        #endregion

        #region OffsignerServiceId

        public string OffsignerServiceId
        {
            get
            {
                return Entity?.OffsignerServiceId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerServiceId, value))
                    {
                        Entity.OffsignerServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerServiceId);
                }
            }
        }
        #endregion

        #region OffsignerCrewId

        /// <summary>
        /// SetLockVisiblility treats a null, empty or whitespace value here as "no leaving
        /// seafarer".
        /// </summary>
        public string OffsignerCrewId
        {
            get
            {
                return Entity?.OffsignerCrewId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerCrewId, value))
                    {
                        Entity.OffsignerCrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerCrewId);
                }
            }
        }
        #endregion

        #region OffsignerCrewPCN

        public string OffsignerCrewPCN
        {
            get
            {
                return Entity?.OffsignerCrewPCN;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerCrewPCN, value))
                    {
                        Entity.OffsignerCrewPCN = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerCrewPCN);
                }
            }
        }
        #endregion

        #region OffsignerCrewFirstName

        public string OffsignerCrewFirstName
        {
            get
            {
                return Entity?.OffsignerCrewFirstName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerCrewFirstName, value))
                    {
                        Entity.OffsignerCrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerCrewFirstName);
                }
            }
        }
        #endregion

        #region OffsignerCrewLastName

        public string OffsignerCrewLastName
        {
            get
            {
                return Entity?.OffsignerCrewLastName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerCrewLastName, value))
                    {
                        Entity.OffsignerCrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerCrewLastName);
                }
            }
        }
        #endregion

        #region OffsignerRankShortCode

        public string OffsignerRankShortCode
        {
            get
            {
                return Entity?.OffsignerRankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerRankShortCode, value))
                    {
                        Entity.OffsignerRankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerRankShortCode);
                }
            }
        }
        #endregion

        #region OffsignerRankDescription

        public string OffsignerRankDescription
        {
            get
            {
                return Entity?.OffsignerRankDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerRankDescription, value))
                    {
                        Entity.OffsignerRankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerRankDescription);
                }
            }
        }
        #endregion

        #region OffsignerNationalityId

        public string OffsignerNationalityId
        {
            get
            {
                return Entity?.OffsignerNationalityId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerNationalityId, value))
                    {
                        Entity.OffsignerNationalityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerNationalityId);
                }
            }
        }
        #endregion

        #region OffsignerNationalityDesc

        public string OffsignerNationalityDesc
        {
            get
            {
                return Entity?.OffsignerNationalityDesc;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerNationalityDesc, value))
                    {
                        Entity.OffsignerNationalityDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerNationalityDesc);
                }
            }
        }
        #endregion

        #region OffsignerCrewDueRelief

        /// <summary>
        /// This date is stored exactly as given and is not checked against OffsignerCrewDaysLeft.
        /// </summary>
        public DateTime? OffsignerCrewDueRelief
        {
            get
            {
                return Entity?.OffsignerCrewDueRelief;
            }

            set
            {
                if (Entity != null)
                {
                    // Nullable comparison treats null and null as equal, so clearing an already
                    // empty date does not mark the wrapper dirty.
                    if (!object.Equals(Entity.OffsignerCrewDueRelief, value))
                    {
                        Entity.OffsignerCrewDueRelief = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerCrewDueRelief);
                }
            }
        }
        #endregion

        #region OffsignerCrewDaysLeft

        /// <summary>
        /// OffsignerDaysForegroundColor is based on this value. A negative count is shown as Bad,
        /// while null or zero or above is shown as Good.
        /// </summary>
        public Int32? OffsignerCrewDaysLeft
        {
            get
            {
                return Entity?.OffsignerCrewDaysLeft;
            }

            set
            {
                if (Entity != null)
                {
                    // Worked case: moving from null to 0 counts as a change, because
                    // object.Equals(null, 0) is false. OffsignerDaysForegroundColor gives Good
                    // both before and after the change.
                    if (!object.Equals(Entity.OffsignerCrewDaysLeft, value))
                    {
                        Entity.OffsignerCrewDaysLeft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerCrewDaysLeft);
                }
            }
        }
        #endregion

        #region OffsignerLineupId

        /// <summary>
        /// NavigateToOffsignerLineup uses this value to decide whether it can navigate at all.
        /// </summary>
        public string OffsignerLineupId
        {
            get
            {
                // NavigateToOffsignerLineup reads this getter at execution time, so an id set
                // after the command was created is still used.
                return Entity?.OffsignerLineupId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerLineupId, value))
                    {
                        Entity.OffsignerLineupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerLineupId);
                }
            }
        }
        #endregion

        #region OffsignerLineupName

        public string OffsignerLineupName
        {
            get
            {
                // The offsigner command copies this value, along with OffsignerLineupVesselId and
                // OffsignerLineupVesselName, into the light view model without checking it.
                return Entity?.OffsignerLineupName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerLineupName, value))
                    {
                        Entity.OffsignerLineupName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerLineupName);
                }
            }
        }
        #endregion

        #region OffsignerLineupVesselId

        public string OffsignerLineupVesselId
        {
            get
            {
                return Entity?.OffsignerLineupVesselId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerLineupVesselId, value))
                    {
                        Entity.OffsignerLineupVesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerLineupVesselId);
                }
            }
        }
        #endregion

        #region OffsignerLineupVesselName

        public string OffsignerLineupVesselName
        {
            get
            {
                return Entity?.OffsignerLineupVesselName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffsignerLineupVesselName, value))
                    {
                        Entity.OffsignerLineupVesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffsignerLineupVesselName);
                }
            }
        }
        #endregion

        #region IsOffsignerCrewTPA

        public bool IsOffsignerCrewTPA
        {
            get
            {
                return Entity?.IsOffsignerCrewTPA ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOffsignerCrewTPA, value))
                    {
                        Entity.IsOffsignerCrewTPA = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOffsignerCrewTPA);
                }
            }
        }
        #endregion

        #region CanSelectOffsignerCrew

        public bool CanSelectOffsignerCrew
        {
            get
            {
                return Entity?.CanSelectOffsignerCrew ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanSelectOffsignerCrew, value))
                    {
                        Entity.CanSelectOffsignerCrew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CanSelectOffsignerCrew);
                }
            }
        }
        #endregion

        #region IsUserTPA

        /// <summary>
        /// SetLockVisiblility reads this value first. When it is false, both lock icons are hidden.
        /// </summary>
        public bool IsUserTPA
        {
            get
            {
                return Entity?.IsUserTPA ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    // Changing this flag does not rerun SetLockVisiblility, so both icons keep
                    // their earlier state until that method is called again.
                    if (!object.Equals(Entity.IsUserTPA, value))
                    {
                        Entity.IsUserTPA = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsUserTPA);
                }
            }
        }
        #endregion

        #region OffSignerAirportCodeId

        public string OffSignerAirportCodeId
        {
            get
            {
                // This is stored independently of OffSignerAirportCodeDesc and follows the same
                // capital-S spelling as the onsigner airport properties.
                return Entity?.OffSignerAirportCodeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerAirportCodeId, value))
                    {
                        Entity.OffSignerAirportCodeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffSignerAirportCodeId);
                }
            }
        }
        #endregion

        #region OffSignerAirportCodeDesc

        public string OffSignerAirportCodeDesc
        {
            get
            {
                return Entity?.OffSignerAirportCodeDesc;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerAirportCodeDesc, value))
                    {
                        Entity.OffSignerAirportCodeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OffSignerAirportCodeDesc);
                }
            }
        }
        #endregion

        #endregion Model properties pass-throughs

        /// <summary>
        /// Unlike the pass-throughs, this value lives only in the wrapper. Setting it neither
        /// touches Entity nor calls AddConditionalIsDirty.
        /// </summary>
        public string OnsignerPlanningStatusShortCode
        {
            get { return _onsignerPlanningStatusShortCode; }
            set
            {
                // There is no equality check here, so every assignment raises PropertyChanged,
                // even with the same text.
                _onsignerPlanningStatusShortCode = value;
                RaisePropertyChanged(() => OnsignerPlanningStatusShortCode);
            }
        }

        /// <summary>
        /// SetPlanningStatus fills this together with the short code. A match on
        /// CrewPlanningStatus.Air, for example, stores "Air" here, because enum ToString gives the
        /// member name.
        /// </summary>
        public string OnsignerPlanningStatusDescription
        {
            get { return _onsignerPlanningStatusDescription; }
            set
            {
                _onsignerPlanningStatusDescription = value;
                RaisePropertyChanged(() => OnsignerPlanningStatusDescription);
            }
        }

        /// <summary>
        /// The public setter lets other code show the icon again, which SetLockVisiblility itself
        /// never does.
        /// </summary>
        public bool IsOnsignerCrewLockIconVisible
        {
            get { return _isOnsignerCrewLockIconVisible; }
            set
            {
                _isOnsignerCrewLockIconVisible = value;
                RaisePropertyChanged(() => IsOnsignerCrewLockIconVisible);
            }
        }

        /// <summary>
        /// This uses the same local-only storage as the onsigner flag, and its true start value
        /// comes from the field initializer.
        /// </summary>
        public bool IsOffsignerCrewLockIconVisible
        {
            get { return _isOffsignerCrewLockIconVisible; }
            set
            {
                _isOffsignerCrewLockIconVisible = value;
                RaisePropertyChanged(() => IsOffsignerCrewLockIconVisible);
            }
        }
    }
}
