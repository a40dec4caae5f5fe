/*
 * Wraps an AuthorityCrewResponse entity for binding, and offers a command that opens a mapped-crew
 * dialog. Properties backed by the entity read from and write to it through the same pattern: a
 * Changing hook, an equality check, dirty marking, a Changed hook, then a change notification.
 * VesselId and IsIgnoreCrewCertificate live only on this view model. The command needs both MlaId
 * and VesselId, and uses the certificate flag to pick one of two navigation targets.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    using System;

    using GalaSoft.MvvmLight.Command;

    using ModuleNavigation.PlannedMaintenance;

    using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class AuthorityCrewResponseViewModel : BaseEntityWrapper<AuthorityCrewResponse>
    {

        /// <summary>
        /// This value is kept on the view model, not on the entity, so AddConditionalIsDirty is
        /// never called for it. It reaches the dialog only through ViewMappedCrew.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }

            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// Read by ViewMappedCrew to choose between the dialog that ignores certificates and the
        /// normal mapped-crew list.
        /// </summary>
        private bool _isIgnoreCrewCertificate;
        /// <summary>
        /// Gets or sets IsIgnoreCrewCertificate.
        /// </summary>
        public bool IsIgnoreCrewCertificate
        {
            get
            {
                return _isIgnoreCrewCertificate;
            }

            set
            {
                Set(() => IsIgnoreCrewCertificate, ref _isIgnoreCrewCertificate, value);
            }
        }

        public string AuthorityName
        {
            get
            {
                // With no entity the getter returns null, and the setter below does nothing at
                // all, not even raise a notification.
                return Entity != null ? Entity.AuthorityName : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by ref, so it can replace the incoming value
                    // before the comparison and the write.
                    OnAuthorityNameChanging(ref value);
                    // If SeqNumber already holds 3 and 3.0 is assigned, the boxed decimals compare
                    // equal. Nothing is written, dirty marking is skipped and no Changed hook
                    // runs.
                    if (!object.Equals(Entity.AuthorityName, value))
                    {
                        Entity.AuthorityName = value;
                        AddConditionalIsDirty();
                        OnAuthorityNameChanged();
                    }
                    // This is raised whenever an entity exists, even if the value did not change.
                    RaisePropertyChanged(() => AuthorityName);
                }
            }
        }

        public decimal? SeqNumber
        {
            get
            {
                return Entity != null ? Entity.SeqNumber : default(decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    OnSeqNumberChanging(ref value);
                    if (!object.Equals(Entity.SeqNumber, value))
                    {
                        Entity.SeqNumber = value;
                        AddConditionalIsDirty();
                        OnSeqNumberChanged();
                    }
                    RaisePropertyChanged(() => SeqNumber);
                }
            }
        }

        public int MappedCrewCount
        {
            get
            {
                // With no entity this reads 0, which cannot be told apart from a real count of
                // zero.
                return Entity != null ? Entity.MappedCrewCount : default(int);
            }

            set
            {
                if (Entity != null)
                {
                    OnMappedCrewCountChanging(ref value);
                    if (!object.Equals(Entity.MappedCrewCount, value))
                    {
                        Entity.MappedCrewCount = value;
                        AddConditionalIsDirty();
                        OnMappedCrewCountChanged();
                    }
                    RaisePropertyChanged(() => MappedCrewCount);
                }
            }
        }

        public string MlaId
        {
            get
            {
                return Entity != null ? Entity.MlaId : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnMlaIdChanging(ref value);
                    if (!object.Equals(Entity.MlaId, value))
                    {
                        Entity.MlaId = value;
                        AddConditionalIsDirty();
                        OnMlaIdChanged();
                    }
                    RaisePropertyChanged(() => MlaId);
                }
            }
        }

        private RelayCommand _mappedCrewCommand;
        /// <summary>
        /// Gets RelayCommand .
        /// </summary>
        public RelayCommand MappedCrewCommand
        {
            get
            {
                // The command is built on first access and reused after that, until Cleanup drops
                // it.
                return _mappedCrewCommand ?? (_mappedCrewCommand = new RelayCommand(ViewMappedCrew, CanViewMappedCrew));
            }
        }

        /// <summary>
        /// Runs when ViewMappedCrew is executing.
        /// </summary>
        /// <summary>
        /// The mapped crew are listed for an authority of a vessel, so both ids are needed.
        /// </summary>
        private bool CanViewMappedCrew()
        {
            // A value of null, "" or "   " for either id disables the command.
            return !string.IsNullOrWhiteSpace(MlaId) && !string.IsNullOrWhiteSpace(VesselId);
        }

        private void ViewMappedCrew()
        {
            // The vessel id travels to the dialog as the menu item's Identifier, next to MlaId.
            PlannedMaintenanceStartParameter input = new PlannedMaintenanceStartParameter() { MlaId = MlaId, MenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = VesselId }};
            if (_isIgnoreCrewCertificate)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMappedCrewWithoutCertificateDialogView(NavigationContext, input);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMappedCrewListDialogView(NavigationContext, input);
            }
        }


        /// <summary>
        /// Initialises a new instance of the <see cref="AuthorityCrewResponseViewModel" /> class.
        /// </summary>
        /// <param name="context">
        /// Instance of INavigationContext
        /// </param>
        /// <param name="isStartMarkingDirty">
        /// if set to <c>true</c> starts marking the entity dirty.
        /// </param>
        public AuthorityCrewResponseViewModel(INavigationContext context,
            bool isStartMarkingDirty)
            : base(new AuthorityCrewResponse(), context, true, isStartMarkingDirty, true)
        {
            // These hooks run only when a fresh entity is created. The constructor that wraps an
            // existing entity does not call them.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This wraps an existing entity and passes base flags that differ from those of the
        /// fresh-entity constructor. Dirty marking always starts on.
        /// </summary>
        public AuthorityCrewResponseViewModel(AuthorityCrewResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        public override void Cleanup()
        {
            // Clean own resources

            if (_mappedCrewCommand != null)
            {
                // Clearing the field means a later read of MappedCrewCommand builds a new command.
                _mappedCrewCommand = null;
            }
            // Free base resources
            base.Cleanup();
        }

        /// <summary>
        /// A partial method with no implementation in another part of the class does nothing, so
        /// these hooks are optional extension points.
        /// </summary>
        partial void OnAuthorityNameChanging(ref string value);
        partial void OnAuthorityNameChanged();
        partial void OnSeqNumberChanging(ref decimal? value);
        partial void OnSeqNumberChanged();
        partial void OnMappedCrewCountChanging(ref int value);
        partial void OnMappedCrewCountChanged();
        partial void OnMlaIdChanging(ref string value);
        partial void OnMlaIdChanged();
    }
}
