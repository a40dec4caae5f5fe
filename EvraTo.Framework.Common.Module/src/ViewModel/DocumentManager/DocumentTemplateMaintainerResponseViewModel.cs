/*
 * Wraps a DocumentTemplateMaintainerResponse template record for binding. Each entity field is
 * exposed as a property that writes through to the entity, marks the wrapper dirty on a real
 * change, and always raises change notification. ViewTemplateCommand is enabled by a module
 * security permission alone. When run, it packs the template's identifiers, file name and type
 * into a DocumentManagerParameter and navigates to the document template viewer in this wrapper's
 * navigation context. Partial Changing/Changed hooks let another part of the class adjust or react
 * to each write.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocumentTemplateMaintainerResponseViewModel : BaseEntityWrapper<DocumentTemplateMaintainerResponse>
    {

        #region Properties

        /// <summary>
        /// All entity-backed properties here share this pattern. With no Entity, the getter returns
        /// null and the setter is ignored. OnDmfIdChanging may replace value before Object.Equals
        /// compares it. Only a differing value is stored, dirties the wrapper and calls
        /// OnDmfIdChanged, but PropertyChanged fires either way. DmfId goes to the viewer as DMFId.
        /// </summary>
        public String DmfId
        {
            get { return Entity != null ? Entity.DmfId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmfIdChanging(ref value);
                    if (!Object.Equals(Entity.DmfId, value))
                    {
                        Entity.DmfId = value;
                        AddConditionalIsDirty();
                        OnDmfIdChanged();
                    }
                    RaisePropertyChanged(() => DmfId);
                }
            }
        }

        /// <summary>
        /// Passed unchanged into the viewer parameter's DmcId.
        /// </summary>
        public String DmcId
        {
            get { return Entity != null ? Entity.DmcId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmcIdChanging(ref value);
                    if (!Object.Equals(Entity.DmcId, value))
                    {
                        Entity.DmcId = value;
                        AddConditionalIsDirty();
                        OnDmcIdChanged();
                    }
                    RaisePropertyChanged(() => DmcId);
                }
            }
        }

        /// <summary>
        /// Sent to the viewer as FileName.
        /// </summary>
        public String DmfFileName
        {
            get { return Entity != null ? Entity.DmfFileName : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmfFileNameChanging(ref value);
                    if (!Object.Equals(Entity.DmfFileName, value))
                    {
                        Entity.DmfFileName = value;
                        AddConditionalIsDirty();
                        OnDmfFileNameChanged();
                    }
                    RaisePropertyChanged(() => DmfFileName);
                }
            }
        }

        /// <summary>
        /// Sent to the viewer as FileType.
        /// </summary>
        public String DmcFileType
        {
            get { return Entity != null ? Entity.DmcFileType : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmcFileTypeChanging(ref value);
                    if (!Object.Equals(Entity.DmcFileType, value))
                    {
                        Entity.DmcFileType = value;
                        AddConditionalIsDirty();
                        OnDmcFileTypeChanged();
                    }
                    RaisePropertyChanged(() => DmcFileType);
                }
            }
        }

        /// <summary>
        /// Passed unchanged into the viewer parameter's EttId.
        /// </summary>
        public String EttId
        {
            get { return Entity != null ? Entity.EttId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEttIdChanging(ref value);
                    if (!Object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                        OnEttIdChanged();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        public String VlkIdStatus
        {
            get { return Entity != null ? Entity.VlkIdStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdStatusChanging(ref value);
                    if (!Object.Equals(Entity.VlkIdStatus, value))
                    {
                        Entity.VlkIdStatus = value;
                        AddConditionalIsDirty();
                        OnVlkIdStatusChanged();
                    }
                    RaisePropertyChanged(() => VlkIdStatus);
                }
            }
        }

        public String Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public String UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedByChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                        OnUpdatedByChanged();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// UpdatedOn and UpdatedOnUtc are stored independently; setting one does not adjust the
        /// other.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return Entity != null ? Entity.UpdatedOn : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnChanged();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Returns false when there is no Entity. Object.Equals compares the boxed flags by value,
        /// so writing the same flag does not dirty the wrapper.
        /// </summary>
        public Boolean IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public DateTime? UpdatedOnUtc
        {
            get { return Entity != null ? Entity.UpdatedOnUtc : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnUtcChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedOnUtc, value))
                    {
                        Entity.UpdatedOnUtc = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnUtcChanged();
                    }
                    RaisePropertyChanged(() => UpdatedOnUtc);
                }
            }
        }

        /// <summary>
        /// Built on first access and reused for every later read, so CanViewTemplate is the same
        /// delegate for the command's lifetime.
        /// </summary>
        public RelayCommand ViewTemplateCommand
        {
            get
            {
                return _viewTemplateCommand ??
                    (_viewTemplateCommand = new RelayCommand(() => ViewTemplate(), () => CanViewTemplate()));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps a fresh DocumentTemplateMaintainerResponse rather than an existing one, then runs
        /// OnCreated before OnInitialised.
        /// </summary>
        public DocumentTemplateMaintainerResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DocumentTemplateMaintainerResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Depends only on the security permission, looked up each time the command asks. It does
        /// not check that EttId, DmcId or DmfFileName are set, so the parameter can carry nulls.
        /// </summary>
        private bool CanViewTemplate()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "5B6EAC89-6166-4992-8889-E93D9FEBA1BB").Permission;
        }

        /// <summary>
        /// Reads the properties when the command runs; with no Entity, every getter returns null,
        /// so every field in the parameter is null.
        /// </summary>
        private void ViewTemplate()
        {
            DocumentManagerParameter parameter = new DocumentManagerParameter
            {
                EttId = EttId,
                DmcId = DmcId,
                FileName = DmfFileName,
                FileType = DmcFileType,
                DMFId = DmfId
            };

            // Navigation uses this wrapper's NavigationContext, so the viewer opens in the same
            // context the wrapper was created with.
            VMService.ModuleNavigationService.DocumentManager.NavigateToDocumentTemplateViewer(NavigationContext, parameter);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Filled on the first read of ViewTemplateCommand.
        /// </summary>
        private RelayCommand _viewTemplateCommand;

        #endregion
        /// <summary>
        /// These hooks are called by the setters; the Changing ones get the value by ref and can
        /// replace it before comparison. If no part of the class implements a hook, C# removes its
        /// calls.
        /// </summary>
        partial void OnDmfIdChanging(ref String value);
        partial void OnDmfIdChanged();
        partial void OnDmcIdChanging(ref String value);
        partial void OnDmcIdChanged();
        partial void OnDmfFileNameChanging(ref String value);
        partial void OnDmfFileNameChanged();
        partial void OnDmcFileTypeChanging(ref String value);
        partial void OnDmcFileTypeChanged();
        partial void OnEttIdChanging(ref String value);
        partial void OnEttIdChanged();
        partial void OnVlkIdStatusChanging(ref String value);
        partial void OnVlkIdStatusChanged();
        partial void OnDescriptionChanging(ref String value);
        partial void OnDescriptionChanged();
        partial void OnUpdatedByChanging(ref String value);
        partial void OnUpdatedByChanged();
        partial void OnUpdatedOnChanging(ref DateTime? value);
        partial void OnUpdatedOnChanged();
        partial void OnIsDeletedChanging(ref Boolean value);
        partial void OnIsDeletedChanged();
        partial void OnUpdatedOnUtcChanging(ref DateTime? value);
        partial void OnUpdatedOnUtcChanged();
    }
}
