/*
 * Wraps a folder-details response for editing and saving through the document manager API. Setter
 * hooks record which area changed, in flags such as ChangesAppliedToDetails and
 * ChangesAppliedToVessels. They then tell the owner through ExternalChanges, OnSettingsChanged and
 * OnInheritParentDetailsChanged. Toggling parent-settings inheritance, or switching to all office
 * users while specific users are mapped, asks for confirmation first. The dialog's closed callback
 * settles the final value. The Update methods let the owner push values into the entity with
 * notifications, but without marking dirty or running the hooks.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager {
    public partial class DocumentManagerFolderDetailsResponseViewModel : BaseEntityWrapper<DocumentManagerFolderDetailsResponse> {
        #region Events
        /// <summary>
        /// Gets null from the settings hooks. From the office-user paths it gets the negation of
        /// IsApplicableForAllOfficeUsers: for example, false after switching to all users, and null
        /// when that value is null.
        /// </summary>
        public Action<bool?> ExternalChanges;
        public Action OnSettingsChanged;
        public Action OnInheritParentDetailsChanged;
        #endregion
        #region Fields
        /// <summary>
        /// Holds InheritParentFolderSettings as it was before a toggle. The dialog callbacks
        /// compare against it to decide whether the inherit-details event fires.
        /// </summary>
        private bool _previousInheritSettingsValue;
        private bool _hasParentDetails;
        private bool _isViewMode;
        private string _labelTypeId;
        private bool _changesAppliedToDetails;
        private bool _changesAppliedToVessels;
        private bool _changedAppliedToUsers;
        private bool _changesAppliedToOffices;
        private bool _isCategoryChanged;
        private bool _isMappedRolesChanged;
        #endregion

        #region Public Properties
        /// <summary>
        /// Only a real change marks dirty and runs the changed hook. With no entity the setter does
        /// nothing.
        /// </summary>
        public bool? IsApplicableForAllOfficeUsers {
            get => Entity?.IsApplicableForAllOfficeUsers;
            set {
                if (Entity != null) {
                    OnIsAccessibleToAllOfficeUsersChanging(ref value);
                    if (!Equals(Entity.IsApplicableForAllOfficeUsers, value)) {
                        Entity.IsApplicableForAllOfficeUsers = value;
                        AddConditionalIsDirty();
                        OnIsAccessibleToAllOfficeUsersChanged();
                    }

                    RaisePropertyChanged(() => IsApplicableForAllOfficeUsers);
                }
            }
        }

        public int? DmLabelTypeId {
            get => Entity?.DmLabelTypeId;
            set {
                if (Entity != null) {
                    OnDmLabelTypeIdChanging(ref value);
                    if (!Equals(Entity.DmLabelTypeId, value)) {
                        Entity.DmLabelTypeId = value;
                        AddConditionalIsDirty();
                        OnDmLabelTypeIdChanged();
                    }

                    RaisePropertyChanged(() => DmLabelTypeId);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// OnCreated runs only for new entities and before OnInitialised. OnInitialised runs in
        /// both cases.
        /// </summary>
        public DocumentManagerFolderDetailsResponseViewModel(DocumentManagerFolderDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty, bool isNew) : base(entity, context, isNew, isStartMarkingDirty, validateOnPropertyChanged: true) {
            if (isNew) {
                OnCreated();
            }

            OnInitialised();
        }

        #endregion

        #region Private Methods

        private void OnIsAutoDownloadChanged() {
            ChangesAppliedToDetails = true;
            RaiseOnSettingsChanged();
            RaiseExternalChanges();
        }

        private void OnIsApplicableToAllVesselsChanged() {
            ChangesAppliedToVessels = true;
            RaiseOnSettingsChanged();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Captures the old value, then opens a Yes/No confirmation. Requesting true shows the map
        /// prompt, and requesting false shows the unmap prompt. The callback writes the final value
        /// straight to the entity.
        /// </summary>
        private void OnInheritParentFolderSettingsChanging(ref bool value) {
            _previousInheritSettingsValue = InheritParentFolderSettings;
            DialogParameters parameters = GetConfirmationParameters();
            if (value) {
                parameters.Content = "Parent settings will be mapped.\nAre you sure you want to continue?";
                parameters.Closed = OnMapParentSettingsClosed;
            }
            else {
                parameters.Content = "Parent settings will be unmapped.\nAre you sure you want to continue?";
                parameters.Closed = OnUnmapParentSettingsClosed;
            }

            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// Inheritance is cleared only on an explicit Yes; No or a dismissed dialog (null) leaves
        /// it true. Example: previous true with Yes gives false, which differs, so the event fires.
        /// Previous true with null gives true, so no event fires.
        /// </summary>
        private void OnUnmapParentSettingsClosed(bool? shouldProceed) {
            if (Entity != null) {
                Entity.InheritParentFolderSettings = !(shouldProceed == true);
            }

            RaisePropertyChanged(() => InheritParentFolderSettings);
            if (_previousInheritSettingsValue != InheritParentFolderSettings) {
                RaiseOnInheritParentDetailsChanged();
            }
        }

        /// <summary>
        /// Inheritance is set only on an explicit Yes; anything else stores false. The notification
        /// is raised in every case so the bound control shows the settled value.
        /// </summary>
        private void OnMapParentSettingsClosed(bool? shouldProceed) {
            if (Entity != null) {
                Entity.InheritParentFolderSettings = shouldProceed == true;
            }

            RaisePropertyChanged(() => InheritParentFolderSettings);
            if (_previousInheritSettingsValue != InheritParentFolderSettings) {
                RaiseOnInheritParentDetailsChanged();
            }
        }

        /// <summary>
        /// A new instance is built on each call, so the Content and Closed of one prompt never
        /// carry over to the next.
        /// </summary>
        private DialogParameters GetConfirmationParameters() {
            return new DialogParameters {
                CancelButtonContent = "No",
                OkButtonContent = "Yes"
            };
        }

        /// <summary>
        /// Asks first only when MappedOfficeUsersCount is above zero and the new value is true. Yes
        /// records the change and passes false to ExternalChanges. No sets the property back to
        /// false, which goes through the setter and re-enters this hook in the else branch. Unless
        /// the changing hook alters the value, that records a change with ExternalChanges true.
        /// </summary>
        private void OnIsAccessibleToAllOfficeUsersChanged() {
            if ((MappedOfficeUsersCount > 0 && IsApplicableForAllOfficeUsers == true)) {
                DialogParameters confirmationParameter = new DialogParameters {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "The specific mapped users will be replaced with all office users",
                    Closed = response => {
                        if (response == true) {
                            ChangesAppliedToDetails = true;
                            RaiseExternalChanges(!IsApplicableForAllOfficeUsers);
                        }
                        else {
                            IsApplicableForAllOfficeUsers = false;
                        }
                    }
                };

                VMService.DialogService.Confirm(confirmationParameter);

            }
            else {
                ChangesAppliedToDetails = true;
                RaiseExternalChanges(!IsApplicableForAllOfficeUsers);
            }
        }

        /// <summary>
        /// Saving goes to the document manager API, and the cancellation token is passed on.
        /// </summary>
        protected override async Task<UpdateResponse<DocumentManagerFolderDetailsResponse>> ExecuteSave(DocumentManagerFolderDetailsResponse entity, System.Threading.CancellationToken token) {
            return await VMService.DataService.DocumentManagerAPI.SaveDocumentManagerFolderDetails(entity, token);
        }

        /// <summary>
        /// Called without an argument, subscribers receive null.
        /// </summary>
        private void RaiseExternalChanges(bool? onPropertyChanged = null) => ExternalChanges?.Invoke(onPropertyChanged);

        /// <summary>
        /// A null, empty or whitespace FolderName gives the message. An empty string means the
        /// field is valid.
        /// </summary>
        private void CreateValidations() {
            AddPropertyValidation(() => FolderName, () => string.IsNullOrWhiteSpace(FolderName) ? "Folder name cannot be blank." : string.Empty);
        }

        private void RaiseOnSettingsChanged() => OnSettingsChanged?.Invoke();

        private void RaiseOnInheritParentDetailsChanged() => OnInheritParentDetailsChanged?.Invoke();


        /// <summary>
        /// Writes both flags straight to the entity, so there is no dirty mark, no change flag and
        /// no event. The notifications are still raised when there is no entity.
        /// </summary>
        public void UpdateSettings(bool isAutoDownload, bool isOfficeOnly) {
            if (Entity != null) {
                Entity.IsAutoDownload = isAutoDownload;
                Entity.IsOfficeOnly = isOfficeOnly;
            }

            RaisePropertyChanged(() => IsAutoDownload);
            RaisePropertyChanged(() => IsOfficeOnly);
        }

        /// <summary>
        /// The stored count feeds the above-zero check that decides whether switching to all office
        /// users needs confirmation.
        /// </summary>
        public void UpdateMappedOfficeUsersCount(int count) {
            if (Entity != null) {
                Entity.MappedOfficeUsersCount = count;
            }

            RaisePropertyChanged(() => MappedOfficeUsersCount);
        }

        /// <summary>
        /// Unlike the setter, there is no confirmation, no dirty mark and no
        /// ChangesAppliedToDetails. Subscribers still get the negated value.
        /// </summary>
        public void UpdateIsApplicableForAllOfficeUsers(bool? isApplicableForAllOfficeUsers) {
            if (Entity != null) {
                Entity.IsApplicableForAllOfficeUsers = isApplicableForAllOfficeUsers;
                RaisePropertyChanged(() => IsApplicableForAllOfficeUsers);
                RaiseExternalChanges(!IsApplicableForAllOfficeUsers);
            }
        }

        /// <summary>
        /// With no entity, nothing is stored or raised.
        /// </summary>
        public void UpdateIsControlledFolderSettings(bool isControlledFolder) {
            if (Entity != null) {
                Entity.IsControlledFolder = isControlledFolder;
                RaisePropertyChanged(() => IsControlledFolder);
            }
        }

        /// <summary>
        /// Writes the backing field directly, which bypasses LabelTypeId's setter. A null
        /// DmLabelTypeId leaves the previous text in place.
        /// </summary>
        private void SetLabelType() {
            if (DmLabelTypeId != null) {
                _labelTypeId = DmLabelTypeId.ToString();
                RaisePropertyChanged(() => LabelTypeId);
            }
        }

        /// <summary>
        /// Parses the text back to a number; for example, "12" becomes 12, and blank becomes null.
        /// Convert.ToInt32 throws on non-numeric or out-of-range text. IsCategoryChanged is set on
        /// every path.
        /// </summary>
        private void OnLabelTypeIdChanged() {
            if (!string.IsNullOrWhiteSpace(LabelTypeId)) {
                DmLabelTypeId = Convert.ToInt32(LabelTypeId);
            }
            else {
                DmLabelTypeId = null;
            }

            IsCategoryChanged = true;
        }

        #endregion Private Methods
    }
}
