/*
 * Wraps a vessel preview record for data binding: each wrapper property reads through to the
 * attached entity and, on a real change, writes back to it, marks the wrapper dirty and calls its
 * partial Changing and Changed hooks, while PropertyChanged is raised on every set made with an
 * entity present. Beside the entity sit view-only values: VesselAge and HasOtherRatings are
 * derived once in OnInitialised, which every constructor path runs after the base wrapper holds
 * its entity, and VcsId stands on its own. Three lazily cached RelayCommands read Id, and for
 * voyage reporting also Name and VesselBuiltDate, to open other screens through VMService's
 * navigation services. Cleanup drops those commands before the base cleanup, and
 * RaiseEntityChangeMessage broadcasts this wrapper through the default MVVM Light messenger.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using System;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    public partial class VesselPreviewViewModel : BaseEntityWrapper<VesselPreview>
    {
        #region Private Properties

        /// <summary>
        /// Backing store for VesselAge. It starts at 0 and is first filled by OnInitialised from
        /// SharedFunctions.CalculateVesselAge, so it describes the built date the entity held
        /// during construction.
        /// </summary>
        private int _vesselAge;
        /// <summary>
        /// The setter is public, so a host that reloads the entity after construction can write a
        /// fresh age here. Set compares with the stored value, so writing the same age again raises
        /// nothing.
        /// </summary>
        public int VesselAge
        {
            get
            {
                return _vesselAge;
            }
            set
            {
                // MVVM Light Set raises PropertyChanged only when the value actually differs. This
                // plain property is not part of the entity and never marks the wrapper dirty.
                Set(() => VesselAge, ref _vesselAge, value);
            }
        }

        /// <summary>
        /// Written only in OnInitialised. No setter or other method in this class assigns it, so
        /// after construction it keeps the value derived then.
        /// </summary>
        private bool _hasOtherRatings;
        /// <summary>
        /// Read-only to bindings. Because the field is set without Set or a setter, the explicit
        /// RaisePropertyChanged in OnInitialised is what announces its value.
        /// </summary>
        public bool HasOtherRatings 
        { 
            get 
            { 
                return _hasOtherRatings; 
            } 
        }

        /// <summary>
        /// No constructor assigns this field, so VcsId reads null until a caller sets it. It is
        /// independent of Entity, so it keeps its value even when Entity is null, unlike the
        /// wrapper properties below.
        /// </summary>
        private string _vcsId;
        public string VcsId
        {
            get
            {
                return _vcsId;
            }
            set
            {
                // VcsId lives only on the view model and is not written to the entity, so changing
                // it never affects dirty tracking.
                Set(() => VcsId, ref _vcsId, value);
            }
        }

        #endregion

        #region Wrapper Model Properties

        /// <summary>
        /// Id is the key the navigation methods read: ViewVOIDetails and NavigateVoyageReport pass
        /// it on as it is, while NavigateVessel requires it to be non-blank. Changing Id through
        /// this setter changes what every later command execution targets.
        /// </summary>
        public string Id
        {
            get
            {
                // Every wrapper getter returns the type's default, here null, while no entity is
                // attached, instead of throwing.
                return Entity == null ? null : Entity.Id;
            }
            set
            {
                // Every wrapper setter drops the assignment silently while no entity is attached,
                // and then raises no notification either.
                if (Entity == null)
                    return;

                // The partial Changing hook receives the value by ref, so it can replace the value
                // before the comparison and the store below.
                OnIdChanging(ref value);

                // object.Equals treats two nulls as equal and compares strings by value, so
                // assigning the current value neither marks the wrapper dirty nor calls the
                // Changed hook.
                if (!object.Equals(Entity.Id, value))
                {
                    Entity.Id = value;

                    AddConditionalIsDirty();

                    // The Changed hook runs only after the entity holds the new value and
                    // AddConditionalIsDirty has been called, so a hook body that reads Entity.Id
                    // already sees the assigned value.
                    OnIdChanged();
                }

                // The change notification is raised even when the value was unchanged. Bindings
                // therefore see an event on every assignment made while an entity is present.
                RaisePropertyChanged(() => Id);
            }
        }
        /// <summary>
        /// Name is copied into the VesselDetail passed to voyage reporting, along with Id and
        /// VesselBuiltDate. That copy is taken when the command executes, not when Name changes.
        /// </summary>
        public string Name
        {
            get
            {
                return Entity == null ? null : Entity.Name;
            }
            set
            {
                if (Entity == null)
                    return;

                OnNameChanging(ref value);

                if (!object.Equals(Entity.Name, value))
                {
                    Entity.Name = value;

                    AddConditionalIsDirty();

                    OnNameChanged();
                }

                RaisePropertyChanged(() => Name);
            }
        }
        public string Type
        {
            get
            {
                return Entity == null ? null : Entity.Type;
            }
            set
            {
                if (Entity == null)
                    return;

                OnTypeChanging(ref value);

                if (!object.Equals(Entity.Type, value))
                {
                    Entity.Type = value;

                    AddConditionalIsDirty();

                    OnTypeChanged();
                }

                RaisePropertyChanged(() => Type);
            }
        }
        public string Imo
        {
            get
            {
                return Entity == null ? null : Entity.Imo;
            }
            set
            {
                if (Entity == null)
                    return;

                OnImoChanging(ref value);

                if (!object.Equals(Entity.Imo, value))
                {
                    Entity.Imo = value;

                    AddConditionalIsDirty();

                    OnImoChanged();
                }

                RaisePropertyChanged(() => Imo);
            }
        }
        /// <summary>
        /// The same read-through pattern as Id: with no entity the getter yields null, and with an
        /// entity a set stores only when the boxed old and new values differ.
        /// </summary>
        public DateTime? MangagementStart
        {
            get
            {
                // For nullable structs, object.Equals compares the boxed values, so null against
                // null and equal dates count as unchanged.
                return Entity == null ? default(DateTime?) : Entity.MangagementStart;
            }
            set
            {
                if (Entity == null)
                    return;

                OnMangagementStartChanging(ref value);

                // Two equal DateTime values with different Kind still compare equal here, because
                // DateTime equality compares ticks only, so such an assignment neither stores the
                // new Kind nor marks the wrapper dirty.
                if (!object.Equals(Entity.MangagementStart, value))
                {
                    Entity.MangagementStart = value;

                    AddConditionalIsDirty();

                    OnMangagementStartChanged();
                }

                RaisePropertyChanged(() => MangagementStart);
            }
        }
        public DateTime? MangagementEnd
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.MangagementEnd;
            }
            set
            {
                if (Entity == null)
                    return;

                OnMangagementEndChanging(ref value);

                if (!object.Equals(Entity.MangagementEnd, value))
                {
                    Entity.MangagementEnd = value;

                    AddConditionalIsDirty();

                    OnMangagementEndChanged();
                }

                RaisePropertyChanged(() => MangagementEnd);
            }
        }
        public string Status
        {
            get
            {
                return Entity == null ? null : Entity.Status;
            }
            set
            {
                if (Entity == null)
                    return;

                OnStatusChanging(ref value);

                if (!object.Equals(Entity.Status, value))
                {
                    Entity.Status = value;

                    AddConditionalIsDirty();

                    OnStatusChanged();
                }

                RaisePropertyChanged(() => Status);
            }
        }
        public string RegisteredOwner
        {
            get
            {
                return Entity == null ? null : Entity.RegisteredOwner;
            }
            set
            {
                if (Entity == null)
                    return;

                OnRegisteredOwnerChanging(ref value);

                if (!object.Equals(Entity.RegisteredOwner, value))
                {
                    Entity.RegisteredOwner = value;

                    AddConditionalIsDirty();

                    OnRegisteredOwnerChanged();
                }

                RaisePropertyChanged(() => RegisteredOwner);
            }
        }
        /// <summary>
        /// VesselBuiltDate feeds two consumers: OnInitialised computes VesselAge from it once, and
        /// NavigateVoyageReport copies it into the voyage parameter on every execution. Nothing in
        /// this setter recomputes VesselAge or raises a notification for it.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.VesselBuiltDate;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVesselBuiltDateChanging(ref value);

                if (!object.Equals(Entity.VesselBuiltDate, value))
                {
                    Entity.VesselBuiltDate = value;

                    AddConditionalIsDirty();

                    OnVesselBuiltDateChanged();
                }

                RaisePropertyChanged(() => VesselBuiltDate);
            }
        }
        public string VgtId
        {
            get
            {
                return Entity == null ? null : Entity.VgtId;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVgtIdChanging(ref value);

                if (!object.Equals(Entity.VgtId, value))
                {
                    Entity.VgtId = value;

                    AddConditionalIsDirty();

                    OnVgtIdChanged();
                }

                RaisePropertyChanged(() => VgtId);
            }
        }
        public string Flag
        {
            get
            {
                return Entity == null ? null : Entity.Flag;
            }
            set
            {
                if (Entity == null)
                    return;

                OnFlagChanging(ref value);

                if (!object.Equals(Entity.Flag, value))
                {
                    Entity.Flag = value;

                    AddConditionalIsDirty();

                    OnFlagChanged();
                }

                RaisePropertyChanged(() => Flag);
            }
        }
        public string VtyId
        {
            get
            {
                return Entity == null ? null : Entity.VtyId;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVtyIdChanging(ref value);

                if (!object.Equals(Entity.VtyId, value))
                {
                    Entity.VtyId = value;

                    AddConditionalIsDirty();

                    OnVtyIdChanged();
                }

                RaisePropertyChanged(() => VtyId);
            }
        }
        public string ShipsureVersion
        {
            get
            {
                return Entity == null ? null : Entity.ShipsureVersion;
            }
            set
            {
                if (Entity == null)
                    return;

                OnShipsureVersionChanging(ref value);

                if (!object.Equals(Entity.ShipsureVersion, value))
                {
                    Entity.ShipsureVersion = value;

                    AddConditionalIsDirty();

                    OnShipsureVersionChanged();
                }

                RaisePropertyChanged(() => ShipsureVersion);
            }
        }
        public DateTime? LatestVersionInstalledDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.LatestVersionInstalledDate;
            }
            set
            {
                if (Entity == null)
                    return;

                OnLatestVersionInstalledDateChanging(ref value);

                if (!object.Equals(Entity.LatestVersionInstalledDate, value))
                {
                    Entity.LatestVersionInstalledDate = value;

                    AddConditionalIsDirty();

                    OnLatestVersionInstalledDateChanged();
                }

                RaisePropertyChanged(() => LatestVersionInstalledDate);
            }
        }
        /// <summary>
        /// HasOtherRatings is derived from this value in OnInitialised only. Nothing in this setter
        /// touches _hasOtherRatings or raises HasOtherRatings.
        /// </summary>
        public string GHGRating
        {
            get
            {
                return Entity == null ? null : Entity.GHGRating;
            }
            set
            {
                if (Entity == null)
                    return;

                OnGHGRatingChanging(ref value);

                if (!object.Equals(Entity.GHGRating, value))
                {
                    Entity.GHGRating = value;

                    AddConditionalIsDirty();

                    OnGHGRatingChanged();
                }

                RaisePropertyChanged(() => GHGRating);
            }
        }
        /// <summary>
        /// The colour is held as a plain string and passed through unchanged. Equality is ordinal
        /// and case-sensitive, so assigning the same colour with different letter case counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public string GHGRatingBackgroundColor
        {
            get
            {
                return Entity == null ? null : Entity.GHGRatingBackgroundColor;
            }
            set
            {
                if (Entity == null)
                    return;

                OnGHGRatingBackgroundColorChanging(ref value);

                if (!object.Equals(Entity.GHGRatingBackgroundColor, value))
                {
                    Entity.GHGRatingBackgroundColor = value;

                    AddConditionalIsDirty();

                    OnGHGRatingBackgroundColorChanged();
                }

                RaisePropertyChanged(() => GHGRatingBackgroundColor);
            }
        }
        public string GHGRatingFontColor
        {
            get
            {
                return Entity == null ? null : Entity.GHGRatingFontColor;
            }
            set
            {
                if (Entity == null)
                    return;

                OnGHGRatingFontColorChanging(ref value);

                if (!object.Equals(Entity.GHGRatingFontColor, value))
                {
                    Entity.GHGRatingFontColor = value;

                    AddConditionalIsDirty();

                    OnGHGRatingFontColorChanged();
                }

                RaisePropertyChanged(() => GHGRatingFontColor);
            }
        }
        public string CoyId
        {
            get
            {
                return Entity == null ? null : Entity.CoyId;
            }
            set
            {
                if (Entity == null)
                    return;

                OnCoyIdChanging(ref value);

                if (!object.Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value;

                    AddConditionalIsDirty();

                    OnCoyIdChanged();
                }

                RaisePropertyChanged(() => CoyId);
            }
        }
        /// <summary>
        /// Three-state value. object.Equals treats null and false as different, so changing null to
        /// false stores the value, marks dirty and calls the Changed hook, while assigning false
        /// over false only raises PropertyChanged.
        /// </summary>
        public bool? ComponentDualModeApplicable
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.ComponentDualModeApplicable;
            }
            set
            {
                if (Entity == null)
                    return;

                OnComponentDualModeApplicableChanging(ref value);

                if (!object.Equals(Entity.ComponentDualModeApplicable, value))
                {
                    Entity.ComponentDualModeApplicable = value;

                    AddConditionalIsDirty();

                    OnComponentDualModeApplicableChanged();
                }

                RaisePropertyChanged(() => ComponentDualModeApplicable);
            }
        }
        public string VesselReplicationProfileName
        {
            get
            {
                return Entity == null ? null : Entity.VesselReplicationProfileName;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVesselReplicationProfileNameChanging(ref value);

                if (!object.Equals(Entity.VesselReplicationProfileName, value))
                {
                    Entity.VesselReplicationProfileName = value;

                    AddConditionalIsDirty();

                    OnVesselReplicationProfileNameChanged();
                }

                RaisePropertyChanged(() => VesselReplicationProfileName);
            }
        }
        /// <summary>
        /// Same three-state comparison as ComponentDualModeApplicable: null, true and false are
        /// three distinct stored states for the dirty check.
        /// </summary>
        public bool? IsIceClass
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsIceClass;
            }
            set
            {
                if (Entity == null)
                    return;

                OnIsIceClassChanging(ref value);

                if (!object.Equals(Entity.IsIceClass, value))
                {
                    Entity.IsIceClass = value;

                    AddConditionalIsDirty();

                    OnIsIceClassChanged();
                }

                RaisePropertyChanged(() => IsIceClass);
            }
        }
        public int? VoiRatingValue
        {
            get
            {
                // The getter yields null whenever no entity is attached, so bindings need to
                // handle a missing rating as well as an absent value.
                return Entity == null ? default(int?) : Entity.VoiRatingValue;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVoiRatingValueChanging(ref value);

                // Boxed int? values compare by number, so assigning 3 over a stored 3 is no
                // change, while null over 3 or 3 over null is a change.
                if (!object.Equals(Entity.VoiRatingValue, value))
                {
                    Entity.VoiRatingValue = value;

                    AddConditionalIsDirty();

                    OnVoiRatingValueChanged();
                }

                RaisePropertyChanged(() => VoiRatingValue);
            }
        }
        public string VoiRatingColor
        {
            get
            {
                return Entity == null ? null : Entity.VoiRatingColor;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVoiRatingColorChanging(ref value);

                if (!object.Equals(Entity.VoiRatingColor, value))
                {
                    Entity.VoiRatingColor = value;

                    AddConditionalIsDirty();

                    OnVoiRatingColorChanged();
                }

                RaisePropertyChanged(() => VoiRatingColor);
            }
        }
        public string VoiRatingId
        {
            get
            {
                return Entity == null ? null : Entity.VoiRatingId;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVoiRatingIdChanging(ref value);

                if (!object.Equals(Entity.VoiRatingId, value))
                {
                    Entity.VoiRatingId = value;

                    AddConditionalIsDirty();

                    OnVoiRatingIdChanged();
                }

                RaisePropertyChanged(() => VoiRatingId);
            }
        }
        public string VoiRatingImpact
        {
            get
            {
                return Entity == null ? null : Entity.VoiRatingImpact;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVoiRatingImpactChanging(ref value);

                if (!object.Equals(Entity.VoiRatingImpact, value))
                {
                    Entity.VoiRatingImpact = value;

                    AddConditionalIsDirty();

                    OnVoiRatingImpactChanged();
                }

                RaisePropertyChanged(() => VoiRatingImpact);
            }
        }
        /// <summary>
        /// The stored and assigned decimal? values are compared by numeric value, so assigning 1.00
        /// over a stored 1.0 counts as unchanged: the entity keeps 1.0, with its own scale, and no
        /// dirty mark or Changed hook follows.
        /// </summary>
        public decimal? CIIRatingValue
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.CIIRatingValue;
            }
            set
            {
                if (Entity == null)
                    return;

                OnCIIRatingValueChanging(ref value);

                if (!object.Equals(Entity.CIIRatingValue, value))
                {
                    Entity.CIIRatingValue = value;

                    AddConditionalIsDirty();

                    OnCIIRatingValueChanged();
                }

                RaisePropertyChanged(() => CIIRatingValue);
            }
        }
        public string CIIRatingGrade
        {
            get
            {
                return Entity == null ? null : Entity.CIIRatingGrade;
            }
            set
            {
                if (Entity == null)
                    return;

                OnCIIRatingGradeChanging(ref value);

                if (!object.Equals(Entity.CIIRatingGrade, value))
                {
                    Entity.CIIRatingGrade = value;

                    AddConditionalIsDirty();

                    OnCIIRatingGradeChanged();
                }

                RaisePropertyChanged(() => CIIRatingGrade);
            }
        }
        public string CIIRatingColor
        {
            get
            {
                return Entity == null ? null : Entity.CIIRatingColor;
            }
            set
            {
                if (Entity == null)
                    return;

                OnCIIRatingColorChanging(ref value);

                if (!object.Equals(Entity.CIIRatingColor, value))
                {
                    Entity.CIIRatingColor = value;

                    AddConditionalIsDirty();

                    OnCIIRatingColorChanged();
                }

                RaisePropertyChanged(() => CIIRatingColor);
            }
        }
        /// <summary>
        /// Same decimal comparison as CIIRatingValue: values that differ only in trailing zeros are
        /// treated as equal and the stored representation is kept.
        /// </summary>
        public decimal? CIIAttainedValue
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.CIIAttainedValue;
            }
            set
            {
                if (Entity == null)
                    return;

                OnCIIAttainedValueChanging(ref value);

                if (!object.Equals(Entity.CIIAttainedValue, value))
                {
                    Entity.CIIAttainedValue = value;

                    AddConditionalIsDirty();

                    OnCIIAttainedValueChanged();
                }

                RaisePropertyChanged(() => CIIAttainedValue);
            }
        }
        public string PLK_ID_RecordType
        {
            get
            {
                return Entity == null ? null : Entity.PLK_ID_RecordType;
            }
            set
            {
                if (Entity == null)
                    return;

                OnPLK_ID_RecordTypeChanging(ref value);

                if (!object.Equals(Entity.PLK_ID_RecordType, value))
                {
                    Entity.PLK_ID_RecordType = value;

                    AddConditionalIsDirty();

                    OnPLK_ID_RecordTypeChanged();
                }

                RaisePropertyChanged(() => PLK_ID_RecordType);
            }
        }
        /// <summary>
        /// Like every string wrapper here, the currency is stored as given: neither trimming nor
        /// case folding is applied, so a padded or differently cased code counts as a new value.
        /// </summary>
        public string VesselCurrency
        {
            get
            {
                return Entity == null ? null : Entity.VesselCurrency;
            }
            set
            {
                if (Entity == null)
                    return;

                OnVesselCurrencyChanging(ref value);

                if (!object.Equals(Entity.VesselCurrency, value))
                {
                    Entity.VesselCurrency = value;

                    AddConditionalIsDirty();

                    OnVesselCurrencyChanged();
                }

                RaisePropertyChanged(() => VesselCurrency);
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Cached instance behind ViewVOIDetailsCommand. Cleanup sets it to null, and the next read
        /// of the property builds a new one.
        /// </summary>
        private RelayCommand _viewVOIDetailsCommand;
        public RelayCommand ViewVOIDetailsCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding shares one
                // instance. It has no CanExecute, so the button stays enabled even when Id is
                // null.
                return _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(() => ViewVOIDetails()));
            }
        }

        /// <summary>
        /// Cached instance behind NavigateVoyageReportingCommand, built on first read and released
        /// by Cleanup.
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;
        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                // Created lazily and cached like the other commands. It is always executable,
                // whatever the Id or dates hold.
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(() => NavigateVoyageReport()));
            }
        }

        /// <summary>
        /// Cached instance behind NavigateVesselCommand, built on first read and released by
        /// Cleanup.
        /// </summary>
        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Always executable. The empty-Id guard lives in NavigateVessel rather than in
                // CanExecute, so the control does not appear disabled when there is no Id.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(() => NavigateVessel()));
            }
        }
        #endregion

        /// <summary>
        /// Tells the listeners in this navigation context that this vessel changed.
        /// </summary>
        public void RaiseEntityChangeMessage(EvraTo.Framework.Common.Messaging.ChangeTypes changeType = EvraTo.Framework.Common.Messaging.ChangeTypes.Update)
        {
            // Messenger.Default is shared process-wide, so every recipient registered for
            // EntityChangedMessage of this wrapper type receives the message and must use the
            // carried context ID to filter. With no NavigationContext, or a null ID, the ID sent
            // is an empty string. The changeType defaults to Update.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EvraTo.Framework.Common.Messaging.EntityChangedMessage<VesselPreviewViewModel>(this, changeType, NavigationContext?.ID ?? string.Empty));
        }

        #region Constructors

        /// <summary>
        /// Wraps a caller-supplied entity and always starts dirty marking. Unlike the context-only
        /// path at the end of this region, it does not call OnCreated before OnInitialised, so
        /// VesselAge and HasOtherRatings come straight from the supplied entity.
        /// </summary>
        public VesselPreviewViewModel(VesselPreview entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the previous constructor, but the caller decides whether dirty marking starts;
        /// OnCreated is not called on this path either.
        /// </summary>
        public VesselPreviewViewModel(VesselPreview entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the context-only constructor with the context from DesignContext(), which in
        /// turn chains to the one that builds an empty VesselPreview with dirty marking started.
        /// </summary>
        public VesselPreviewViewModel() : this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and forwards to the constructor that creates a new,
        /// empty entity.
        /// </summary>
        public VesselPreviewViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh VesselPreview, so unless OnCreated fills it, VesselBuiltDate and
        /// GHGRating are unset when OnInitialised runs, which leaves HasOtherRatings false and
        /// VesselAge set to whatever CalculateVesselAge returns for a null date.
        /// </summary>
        public VesselPreviewViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new VesselPreview(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated must run before OnInitialised, because the age and rating flag are derived
            // from whatever the entity holds at that point.
            OnCreated();

            // Runs on every constructor path, directly or through chaining, so the derived values
            // are always initialised once per instance.
            OnInitialised();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the wrapper properties rather than Entity directly, so with no entity attached
        /// both inputs are null: GHGRating null gives HasOtherRatings false, and VesselBuiltDate
        /// null goes into CalculateVesselAge.
        /// </summary>
        private void OnInitialised()
        {
            // Computed only once, at construction, from whatever VesselBuiltDate holds then.
            // Setting VesselBuiltDate later does not refresh VesselAge, so anything that loads the
            // entity after construction has to recompute the age itself.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // HasOtherRatings is read-only and derived only from GHGRating here. It is not
            // refreshed when GHGRating changes afterwards, so a new GHG value keeps the flag it
            // had at construction. A null, empty or whitespace-only rating counts as no other
            // rating.
            _hasOtherRatings = !String.IsNullOrWhiteSpace(GHGRating);
            // The backing field is assigned directly, so this raise is the only change
            // notification bindings get for HasOtherRatings.
            RaisePropertyChanged(() => HasOtherRatings);
        }

        /// <summary>
        /// Builds a one-field parameter from the current Id at execution time, so a command bound
        /// before Id was set still uses the latest Id.
        /// </summary>
        private void ViewVOIDetails()
        {
            // Unlike NavigateVessel, this passes Id through without a check, so the dialog can be
            // opened with a null or blank vessel id.
            var parameter = new CommonViewNavigationParameter()
            {
                VesselId = this.Id,
            };
            
            // The current NavigationContext is handed to the dialog navigation, so the dialog
            // opens within the same context this wrapper was created with.
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, parameter);
        }

        private void NavigateVoyageReport()
        {
            // The filter window spans one month either side of the local time now: each bound
            // reads DateTime.Now separately, and AddMonths clamps to the last valid day, so a 31st
            // minus one month can become the 30th, 29th or 28th. VesselDetail is a new
            // VesselPreview holding only Id, Name and VesselBuiltDate; every other field is left
            // at its default.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter()
            {
                VesselId = this.Id,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
                VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview
                {
                    Id = this.Id,
                    Name = this.Name,
                    VesselBuiltDate = this.VesselBuiltDate
                }
            });
        }

        /// <summary>
        /// Only the Id string is passed on; unlike ViewVOIDetails, no NavigationContext goes with
        /// it.
        /// </summary>
        private void NavigateVessel()
        {
            // Navigation is skipped silently when there is no usable Id. This also covers a null
            // Entity, because Id then reads as null.
            if (!string.IsNullOrWhiteSpace(Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(Id);
            }
        }
        #endregion

        /// <summary>
        /// Only the three command caches are released here. The entity and VcsId are left to the
        /// base cleanup or to the owner, and VesselAge and HasOtherRatings keep their last values.
        /// </summary>
        public override void Cleanup()
        {
            // The cached commands are dropped so the RelayCommand closures over this instance are
            // released. Reading a command property after Cleanup lazily builds a new one.
            _viewVOIDetailsCommand = null;
            _navigateVoyageReportingCommand = null;
            _navigateVesselCommand = null;

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        /// <summary>
        /// A partial method declared without a body anywhere in the class is removed together with
        /// every call to it, so these Changing and Changed hooks do nothing until another part of
        /// this partial class implements them.
        /// </summary>
        partial void OnIdChanging(ref string value);
        partial void OnIdChanged();
        /// <summary>
        /// Each Changing hook gets the incoming value by ref before the equality check, so a body
        /// that rewrites the value decides both what is stored and whether the assignment counts as
        /// a change.
        /// </summary>
        partial void OnNameChanging(ref string value);
        partial void OnNameChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        partial void OnImoChanging(ref string value);
        partial void OnImoChanged();
        partial void OnMangagementStartChanging(ref DateTime? value);
        partial void OnMangagementStartChanged();
        partial void OnMangagementEndChanging(ref DateTime? value);
        partial void OnMangagementEndChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnRegisteredOwnerChanging(ref string value);
        partial void OnRegisteredOwnerChanged();
        /// <summary>
        /// A body for the Changed hook runs only on a real change of the built date, after the
        /// entity holds the new value.
        /// </summary>
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnVgtIdChanging(ref string value);
        partial void OnVgtIdChanged();
        partial void OnFlagChanging(ref string value);
        partial void OnFlagChanged();
        partial void OnVtyIdChanging(ref string value);
        partial void OnVtyIdChanged();
        partial void OnShipsureVersionChanging(ref string value);
        partial void OnShipsureVersionChanged();
        partial void OnLatestVersionInstalledDateChanging(ref DateTime? value);
        partial void OnLatestVersionInstalledDateChanged();
        /// <summary>
        /// The Changing hook may rewrite the rating before it is compared; a Changed body runs
        /// after the store, once the new rating is in the entity.
        /// </summary>
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        /// <summary>
        /// The hook receives a bool? by ref, so a body can turn an incoming null into true or
        /// false, or the reverse, before the three-state comparison.
        /// </summary>
        partial void OnComponentDualModeApplicableChanging(ref bool? value);
        partial void OnComponentDualModeApplicableChanged();
        partial void OnVesselReplicationProfileNameChanging(ref string value);
        partial void OnVesselReplicationProfileNameChanged();
        partial void OnIsIceClassChanging(ref bool? value);
        partial void OnIsIceClassChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        /// <summary>
        /// A body that rewrites the incoming decimal, for example by rounding, affects the numeric
        /// comparison: rounding 2.004 to 2.00 over a stored 2.0 makes the assignment count as
        /// unchanged.
        /// </summary>
        partial void OnCIIRatingValueChanging(ref decimal? value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref decimal? value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLK_ID_RecordTypeChanging(ref string value);
        partial void OnPLK_ID_RecordTypeChanged();
        partial void OnVesselCurrencyChanging(ref string value);
        partial void OnVesselCurrencyChanged();
    }
}
