/*
 * Wraps one linked e-form record for binding and offers two commands, one to unlink it and one to
 * open the form. Each setter passes the value through a partial Changing hook, stores it and marks
 * dirty only on a real change, calls the Changed hook, then raises a notification; all of this is
 * skipped while Entity is null. Unlinking asks for confirmation, flags the row deleted and calls
 * OnMappingChange. Opening builds an EformTemplate from the row once, fetches its byte stream,
 * then picks one of two editors by whether the row holds JSON data.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Enums;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Eforms
{
    public partial class LinkedEFormDetailViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.Eforms.LinkedEFormDetail>
    {
        #region Events

        /// <summary>
        /// Invoked after a confirmed unlink, once IsDeleted is already true, so the listener sees
        /// the flagged row; Cleanup sets it to null.
        /// </summary>
        public Action OnMappingChange;

        #endregion

        #region Properties

        /// <summary>
        /// Needed to open a form: CanViewEform requires it, and ViewEform passes its display name
        /// or its id depending on the editor chosen.
        /// </summary>
        public User UserDetail;
        /// <summary>
        /// Built on the first view and kept afterwards, so later views reuse the fetched byte
        /// stream.
        /// </summary>
        private EformTemplate _eformTemplate;
        /// <summary>
        /// Plain fields, not stored on Entity and raising no notification; they are handed
        /// unchanged to the navigation calls, and VesselName goes only to the add/edit editor.
        /// </summary>
        public string VesselId;
        public string VesselName;
        #endregion

        #region Public View Model Methods

        public string VmaId
        {
            get { return Entity != null ? Entity.VmaId : null; }
            set
            {
                if (Entity != null)
                {
                    // The hook takes value by ref before the comparison, so whatever it writes
                    // back decides both what is stored and whether it counts as a change.
                    OnVmaIdChanging(ref value);
                    if (!Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the entity already holds the new
                        // value.
                        OnVmaIdChanged();
                    }
                    RaisePropertyChanged(() => VmaId);
                }
            }
        }

        public string EformHistoryId
        {
            get { return Entity != null ? Entity.EformHistoryId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEformHistoryIdChanging(ref value);
                    if (!Equals(Entity.EformHistoryId, value))
                    {
                        Entity.EformHistoryId = value;
                        AddConditionalIsDirty();
                        OnEformHistoryIdChanged();
                    }
                    RaisePropertyChanged(() => EformHistoryId);
                }
            }
        }

        public string EformName
        {
            get { return Entity != null ? Entity.EformName : null; }
            set
            {
                if (Entity != null)
                {
                    OnEformNameChanging(ref value);
                    if (!Equals(Entity.EformName, value))
                    {
                        Entity.EformName = value;
                        AddConditionalIsDirty();
                        OnEformNameChanged();
                    }
                    RaisePropertyChanged(() => EformName);
                }
            }
        }

        public DateTime? ReportDate
        {
            // With no entity this returns a non-null DateTime.MinValue, not null; the same holds
            // for NextDueDate and UpdatedOn.
            get { return Entity != null ? Entity.ReportDate : new DateTime?(default(DateTime)); }
            set
            {
                if (Entity != null)
                {
                    OnReportDateChanging(ref value);
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                        OnReportDateChanged();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        public DateTime? NextDueDate
        {
            get { return Entity != null ? Entity.NextDueDate : new DateTime?(default(DateTime)); }
            set
            {
                if (Entity != null)
                {
                    OnNextDueDateChanging(ref value);
                    if (!Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        AddConditionalIsDirty();
                        OnNextDueDateChanged();
                    }
                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedByChanging(ref value);
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                        OnUpdatedByChanged();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get { return Entity != null ? Entity.UpdatedOn : new DateTime?(default(DateTime)); }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnChanging(ref value);
                    if (!Equals(Entity.UpdatedOn, value))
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
        /// Unmap sets this to true instead of removing the row, so the unlink registers through the
        /// same dirty tracking as any field edit.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string EformTemplateId
        {
            get { return Entity != null ? Entity.EformTemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEformTemplateIdChanging(ref value);
                    if (!Equals(Entity.EformTemplateId, value))
                    {
                        Entity.EformTemplateId = value;
                        AddConditionalIsDirty();
                        OnEformTemplateIdChanged();
                    }
                    RaisePropertyChanged(() => EformTemplateId);
                }
            }
        }

        public string EformKeyName
        {
            get { return Entity != null ? Entity.EformKeyName : null; }
            set
            {
                if (Entity != null)
                {
                    OnEformKeyNameChanging(ref value);
                    if (!Equals(Entity.EformKeyName, value))
                    {
                        Entity.EformKeyName = value;
                        AddConditionalIsDirty();
                        OnEformKeyNameChanged();
                    }
                    RaisePropertyChanged(() => EformKeyName);
                }
            }
        }
        /// <summary>
        /// Selects the editor in ViewEform: a blank value opens the add/edit e-form view, any other
        /// value the HTML view.
        /// </summary>
        public string Jsondata
        {
            get { return Entity != null ? Entity.Jsondata : null; }
            set
            {
                if (Entity != null)
                {
                    OnJsondataChanging(ref value);
                    if (!Equals(Entity.Jsondata, value))
                    {
                        Entity.Jsondata = value;
                        AddConditionalIsDirty();
                        OnJsondataChanged();
                    }
                    RaisePropertyChanged(() => Jsondata);
                }
            }
        }        
        private RelayCommand _unmapCommand;
        public RelayCommand UnmapCommand
        {
            get
            {
                // Created on first access and reused; Cleanup drops it, so a later access builds a
                // new one.
                return _unmapCommand ?? (_unmapCommand = new RelayCommand(Unmap));
            }
        }

        private RelayCommand _navigateEformDetailsCommand;
        public RelayCommand NavigateEformDetailsCommand
        {
            get
            {
                // CanViewEform is the can-execute test, and ViewEform checks it again after
                // preparing the template.
                return _navigateEformDetailsCommand ?? (_navigateEformDetailsCommand = new RelayCommand(ViewEform, CanViewEform));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts from a new empty LinkedEFormDetail and is the only path that calls OnCreated and
        /// OnInitialised; the third base argument is true here and false where an existing entity
        /// is wrapped.
        /// </summary>
        public LinkedEFormDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.Eforms.LinkedEFormDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Command Methods

        private void Unmap()
        {
            // The callback gets a nullable result; only an explicit true unlinks, so a declined or
            // dismissed dialog (false or null) leaves the row as it was.
            VMService.DialogService.Confirm( "Do you want to unlink selected link?",(lm) =>
            {
                if (lm != null && lm.Value)
                {
                    // Set through the property so the dirty mark and notification happen before
                    // the listener is told.
                    IsDeleted = true;
                    OnMappingChange?.Invoke();
                }
            });
        }

        /// <summary>
        /// A form opens when the row names its template and the user is known.
        /// </summary>
        private bool CanViewEform()
        {
            return !string.IsNullOrWhiteSpace(EformTemplateId) && UserDetail != null;
        }

        /// <summary>
        /// Runs as a command handler that returns at the first await; navigation happens only after
        /// the template fetch has finished.
        /// </summary>
        private async void ViewEform()
        {
            // The template is prepared before the check; CanViewEform is then tested again, so a
            // blank template id or an unset user still stops navigation.
            await GetEformTemplateByteStream();
            if (CanViewEform())
            {
                // Identifies the saved form instance to open by the row's key name and history id.
                var _eformHistory = new EformHistory() { KeyName = EformKeyName.ToString(), EformHistoryId = EformHistoryId.ToString() };
                // Without JSON data the add/edit editor opens with the user's display name;
                // otherwise the HTML view opens with the navigation context and the user's id.
                if (string.IsNullOrWhiteSpace(Jsondata))
                    VMService.ModuleNavigationService.Vessel.NavigateAddEditEform(VesselId, VesselName, _eformTemplate, _eformHistory, null,true, UserDetail.UserDisplayName);
                else
                    VMService.ModuleNavigationService.Vessel.EformAddEditHtmlView(NavigationContext, VesselId, _eformTemplate, _eformHistory, null, true, UserDetail.UserId, null);
            }
        }

        async Task GetEformTemplateByteStream()
        {
            // Returns early once a byte stream is cached, so only the first successful fetch calls
            // the service; if the stream is still null, the next view tries again.
            if (_eformTemplate != null && _eformTemplate.TemplateByteStream != null) return;
            // The template takes the row's id, name and key only when first built; later edits to
            // those properties are not copied into it.
            if (_eformTemplate == null)
            {
                _eformTemplate = new EformTemplate();
                _eformTemplate.EformTemplateId = EformTemplateId;
                _eformTemplate.FormName = EformName;
                _eformTemplate.KeyField = EformKeyName;
            }
            // With a blank template id no request is made and the byte stream stays null.
            if (!string.IsNullOrWhiteSpace(EformTemplateId))
            {
                // The busy state brackets the request, and because any exception is caught,
                // RemoveIsBusy still runs and the stream keeps its earlier value.
                AddIsBusy();
                try {
                    // A cancelled or failed request ends in the catch, and ViewEform then goes on
                    // with the template as it stands.
                    _eformTemplate.TemplateByteStream = await VMService.DataService.VesselServiceCoreAPI.GetEformTemplateByteStream(EformTemplateId, GetCurrentCancellationToken());
                } catch(Exception) { }
                RemoveIsBusy();
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the callback and both cached commands before the base cleanup, so this wrapper
        /// no longer holds the listener's handler.
        /// </summary>
        public override void Cleanup()
        {
            if (OnMappingChange != null) OnMappingChange = null;
            if (_unmapCommand != null) _unmapCommand = null;
            if (_navigateEformDetailsCommand != null) _navigateEformDetailsCommand = null;

            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Called by the setters; a hook with no implementing declaration does nothing, and the
        /// setter then only stores, marks dirty and notifies.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnEformHistoryIdChanging(ref string value);
        partial void OnEformHistoryIdChanged();
        partial void OnEformNameChanging(ref string value);
        partial void OnEformNameChanged();
        partial void OnReportDateChanging(ref DateTime? value);
        partial void OnReportDateChanged();
        partial void OnNextDueDateChanging(ref DateTime? value);
        partial void OnNextDueDateChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnUpdatedOnChanging(ref DateTime? value);
        partial void OnUpdatedOnChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnEformTemplateIdChanging(ref string value);
        partial void OnEformTemplateIdChanged();
        partial void OnEformKeyNameChanging(ref string value);
        partial void OnEformKeyNameChanged();
        partial void OnJsondataChanging(ref string value);
        partial void OnJsondataChanged();

        /// <summary>
        /// Wraps an existing entity with dirty marking on; unlike the entity-less constructors it
        /// never calls OnCreated or OnInitialised.
        /// </summary>
        public LinkedEFormDetailViewModel(EvraTo.Framework.Common.Model.Marine.Eforms.LinkedEFormDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor passes true.
        /// </summary>
        public LinkedEFormDetailViewModel(EvraTo.Framework.Common.Model.Marine.Eforms.LinkedEFormDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Delegates to the new-entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public LinkedEFormDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
