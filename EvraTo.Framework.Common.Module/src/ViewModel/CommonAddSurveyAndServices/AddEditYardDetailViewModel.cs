/*
 * Drives the screen that adds or edits a ship yard for a port. Refresh reads the navigation
 * parameter into the yard id, port id and selected company. It then starts loading the yard and
 * the port's services, builds the company lookup and the direction lists, and sets up the
 * attachment list. Save validates the yard, copies new and changed berths into its entity and
 * saves it. The yard's SaveExecuted event then uploads attachments with the yard's id, reports the
 * id to the caller, clears dirty flags up the navigation chain and closes the screen.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CommonAddSurveyAndServices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Practices.ObjectBuilder2;
    using Model;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Port;
    using EvraTo.Framework.Common.Model.Shared;
    using ModuleNavigation.MarineMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using ViewModel.Attachments;
    using ViewModel.Data;
    using ViewModel.Port;
    using ViewModelBase;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using GalaSoft.MvvmLight.Command;
    using Framework.Common;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using CompanyPortMapResponse = EvraTo.Framework.Common.Model.Port.CompanyPortMapResponse;
    using YardDetail = EvraTo.Framework.Common.Model.Port.YardDetail;

    public partial class AddEditYardDetailViewModel : BaseNavigationViewModel
    {
        private Action<object> _onYardDetailUpdate;
        private List<string> _mapCompanyList;
        private string _yardId;
        private string _portId;
        private CompanyPortMapResponse _selectedCompanyOnPort;
        private DocumentDetailCollectionViewModel _items;
        private YardDetailViewModel _yard;
        private PortDetailsViewModel _portDetail;
        private YardBerthDetailCollection _yardBerthDetailList;
        private List<string> _longitudeDirectionList;
        private List<string> _latitudeDirectionList;
        private bool _isInEditMode;
        private CompanyLookupControlViewModel _companyLookup;

        #region Command

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion Command

        /// <summary>
        /// ExtractParameter must run first, because the title, both loads and the attachments all
        /// read the edit flag, ids and company it sets. The two loads run in parallel and Refresh
        /// returns without waiting for them; they set Yard and PortDetail.PrtServices when they
        /// complete.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameter(parameter);
            SetTitle();
            var token = GetCurrentCancellationToken();
            var refreshDataTask = Task.WhenAll(GetYardDetail(token), GetPortDetailsById(token));
            BindLookup();
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
            InitialiseAttachments();
        }

        /// <summary>
        /// Makes the save button re-run CanSave. Yard and the berth collection call this whenever
        /// their values change. Before the command has been created there is nothing to notify.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Clears the dirty state on this view model, its navigation context, the yard and the
        /// yard's context. The yard context's parent and grandparent are cleared only when they are
        /// dirty, and only walking upward while each level was dirty. This happens before the base
        /// close runs.
        /// </summary>
        public override void Close()
        {
            RemoveIsDirty();
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();

                if (Yard != null)
                {
                    Yard.ClearIsDirty();

                    if (Yard.NavigationContext != null)
                    {
                        Yard.NavigationContext.ClearIsDirty();

                        if (Yard.NavigationContext.ParentNavigationContext != null
                            && Yard.NavigationContext.ParentNavigationContext.IsDirty)
                        {
                            Yard.NavigationContext.ParentNavigationContext.ClearIsDirty();

                            if (Yard.NavigationContext.ParentNavigationContext.ParentNavigationContext != null
                                && Yard.NavigationContext.ParentNavigationContext.ParentNavigationContext.IsDirty)
                            {
                                Yard.NavigationContext.ParentNavigationContext.ParentNavigationContext
                                    .ClearIsDirty();
                            }
                        }
                    }
                }
            }

            base.Close();
        }

        #region Private method

        /// <summary>
        /// Depends on IsInEditMode, so it must follow ExtractParameter.
        /// </summary>
        private void SetTitle()
        {
            Title = IsInEditMode ? "Edit Ship Yard" : "Add Ship Yard";
        }

        /// <summary>
        /// Any other parameter type leaves every field unchanged, so the screen opens as an add for
        /// an unknown yard and port.
        /// </summary>
        private void ExtractParameter(object parameter)
        {
            if (parameter is MarineMaintenanceParameter)
            {
                var request = (MarineMaintenanceParameter)parameter;
                if (request != null)
                {
                    // The shared object must be a PortDetailsViewModel, or the cast throws.
                    PortDetail = (PortDetailsViewModel)request.SharedObject;
                    _onYardDetailUpdate = request.OnAddAction;
                    SelectedCompanyOnPort = request.SelectedCompanyOnPort;
                    IsInEditMode = request.IsEdit;
                    _mapCompanyList = request.MapCompanyList;
                    if (SelectedCompanyOnPort != null)
                    {
                        // Blank or whitespace ids become null. For example, a YrdId of "  " leaves
                        // _yardId null, so GetYardDetail skips the service call and a new yard is
                        // built instead.
                        _yardId = !string.IsNullOrWhiteSpace(SelectedCompanyOnPort.YrdId)
                            ? SelectedCompanyOnPort.YrdId
                            : null;
                        _portId = !string.IsNullOrWhiteSpace(SelectedCompanyOnPort.PortId)
                            ? SelectedCompanyOnPort.PortId
                            : null;
                    }
                    else
                    {
                        // Gives add mode a non-null company to read. Its ids are empty, so the new
                        // yard gets no company until one is picked in the lookup.
                        SelectedCompanyOnPort = new CompanyPortMapResponse();
                    }
                }
            }
        }

        /// <summary>
        /// The company lookup is built only when adding, and it offers only companies typed as ship
        /// yard or both. In edit mode CompanyLookup keeps whatever it held before.
        /// </summary>
        private void BindLookup()
        {
            if (!IsInEditMode)
            {
                var yardLookupParameters = new CompanyLookupParameters
                {
                    CompanyTypes = new List<EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum>
                    {
                        EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum.SHIP_YARD,
                        EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum.BOTH
                    }
                };

                CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, yardLookupParameters,
                    CompanyLookupValueChange, false);
            }

            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        /// <summary>
        /// Runs when the lookup selection changes; a null item or entity means the selection was
        /// cleared.
        /// </summary>
        private void CompanyLookupValueChange(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // _mapCompanyList holds the ids of companies already mapped to this port. Picking
                // one of them shows an alert, clears the lookup when the alert closes, and leaves
                // the current selection and Yard.CmpId untouched.
                if (_mapCompanyList != null && _mapCompanyList.Any()
                                            && _mapCompanyList.Contains(selectedItem.Entity.CompanyId))
                {
                    VMService.DialogService.Alert(new DialogParameters
                    {
                        Content = Messages.CompanyAlredyMap,
                        Closed = x => { CompanyLookup.Clear(); }
                    });
                    return;
                }

                // Only the id, name and web address are copied, so CpoId, YrdId and PortId on the
                // new selection are empty.
                SelectedCompanyOnPort = new CompanyPortMapResponse
                {
                    CmpId = selectedItem.Entity.CompanyId,
                    CmpName = selectedItem.Entity.CompanyName,
                    CmpWww = selectedItem.Entity.WebAddress
                };
                if (Yard != null)
                {
                    Yard.CmpId = selectedItem.Entity.CompanyId;
                }
            }else
            {
                // Keeps the yard's company id in step with the cleared selection.
                SelectedCompanyOnPort = null;
                if (Yard != null)
                {
                    Yard.CmpId = null;
                }
            }
        }

        #endregion Private method

        #region Data Retrieve Methods

        /// <summary>
        /// Uses the busy counter around the call. A cancelled request is swallowed and leaves
        /// yardDetail null, so InitYardDetail still runs and builds an empty yard. Any other
        /// exception propagates and skips InitYardDetail, leaving Yard unset.
        /// </summary>
        private async Task GetYardDetail(CancellationToken token)
        {
            AddIsBusy();
            YardDetail yardDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_yardId))
                {
                    yardDetail = await VMService.DataService.MaintainerService.GetYardDetail(_yardId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            InitYardDetail(yardDetail);
        }

        /// <summary>
        /// The yard always ends up non-null; a new yard takes the port and the company it is added
        /// for. Changes to the yard or to its berths re-evaluate the save command.
        /// </summary>
        private void InitYardDetail(YardDetail yardDetail)
        {
            if (yardDetail != null)
            {
                Yard = new YardDetailViewModel(yardDetail, NavigationContext, false);
            }
            else
            {
                // The new yard takes its port id from the parameter and its company and
                // company-port ids from the current selection, whichever of them are set.
                Yard = new YardDetailViewModel(new YardDetail
                {
                    PrtId = _portId,
                    CmpId = SelectedCompanyOnPort != null ? SelectedCompanyOnPort.CmpId : null,
                    CpoId = SelectedCompanyOnPort != null ? SelectedCompanyOnPort.CpoId : null
                }, NavigationContext, false);
            }

            Yard.OnValueChange = RaiseCommandChanges;
            // SaveExecuted is where the work after a save continues; SaveAsync only starts the
            // save.
            Yard.SaveExecuted += SaveExecuted;
            // The berth list is rebuilt on every initialisation, with one view model wrapped
            // around each berth already on the loaded entity.
            YardBerthDetailList = new YardBerthDetailCollection(NavigationContext);
            if (Yard.Entity != null && Yard.Entity.YardBerthDetails != null && Yard.Entity.YardBerthDetails.Any())
            {
                YardBerthDetailList.AddRange(Yard.Entity.YardBerthDetails.Select(x => new YardBerthDetailViewModel(x, NavigationContext)));
            }

            YardBerthDetailList.OnValueChanges = RaiseCommandChanges;
        }

        #endregion Data Retrieve Methods

        #region Save Method

        /// <summary>
        /// Acts only when the save reports success. The yard's id is taken from the sender, so a
        /// newly added yard's id, assigned by the save, is what the attachments and the callback
        /// receive. The follow-up task is started without being awaited.
        /// </summary>
        private void SaveExecuted(object sender, Events.EventArgs<bool> e)
        {
            if (e != null && e.Data)
            {
                var yardDetailViewModel = sender as YardDetailViewModel;
                if (yardDetailViewModel != null)
                {
                    _yardId = yardDetailViewModel.YrdId;
                }
                var saveTask = SaveExecutedAsync();
            }
        }

        /// <summary>
        /// The order matters: attachments need the final _yardId, the callback reports that same
        /// id, and the dirty flags are cleared before closing. Unlike Close, this clears the
        /// context, its parent and its grandparent whether or not they are dirty.
        /// </summary>
        private async Task SaveExecutedAsync()
        {
            // To add attachments to db
            await UploadAttachments();
            OnYardDeatilUpdate();

            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                    if (NavigationContext.ParentNavigationContext.ParentNavigationContext != null)
                    {
                        NavigationContext.ParentNavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }
            }
            CloseAfterSave();
        }

        /// <summary>
        /// Enabled when the yard, the berth collection, any single berth or any attachment is
        /// dirty. For example, adding only an attachment enables Save, which still saves the yard
        /// before the upload happens.
        /// </summary>
        private bool CanSave()
        {
            return (Yard != null && Yard.IsDirty)
                   || (YardBerthDetailList != null
                    && (YardBerthDetailList.IsDirty
                    || (YardBerthDetailList.Any() && YardBerthDetailList.Any(x => x.IsDirty))))
                   || (Items != null && Items.Any() && Items.Any(x => x.IsDirty));
        }

        /// <summary>
        /// A failed validation does nothing here. SaveAsync is started without being awaited.
        /// </summary>
        private void Save()
        {
            if (Yard != null && Yard.Validate())
            {
                var task = SaveAsync();
            }
        }

        /// <summary>
        /// SetSave runs before the save so the entity carries the berth changes. A cancelled save
        /// is swallowed and no SaveExecuted success follows, so the screen stays open.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            SetSave();
            try
            {
                if (Yard != null)
                {
                    await Yard.Save();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void SetSave()
        {
            if (Yard != null)
            {
                if (YardBerthDetailList != null && YardBerthDetailList.Any())
                {
                    // Keeps new berths that were not deleted and existing berths that are dirty.
                    // For example, given a new berth, a new berth marked deleted and an unchanged
                    // existing berth, only the first is sent. An empty list leaves the entity's
                    // berths as they were loaded.
                    Yard.Entity.YardBerthDetails =
                        YardBerthDetailList.Where(x => (string.IsNullOrWhiteSpace(x.YbdId) && !x.YbdDeleted)
                                                    || (!string.IsNullOrWhiteSpace(x.YbdId) && x.IsDirty))
                            .Select(y => y.Entity)
                            .ToList();
                }
            }
        }

        /// <summary>
        /// Passes the yard id to the caller's add callback, or does nothing if no callback was
        /// supplied.
        /// </summary>
        private void OnYardDeatilUpdate()
        {
            if (_onYardDetailUpdate != null)
            {
                _onYardDetailUpdate.Invoke(_yardId);
            }
        }

        #endregion Save Method

        #region Attachment Methods

        /// <summary>
        /// The attachments of the yard; a new yard starts with an empty list, and its documents are
        /// uploaded once the save has given it an id.
        /// </summary>
        private void InitialiseAttachments()
        {
            Items = new DocumentDetailCollectionViewModel(NavigationContext,
                                                          new EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters
                                                          {
                                                              SourceId = _yardId,
                                                              DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.DATAMAINTAINER_YARD,
                                                              Category = DocumentCategory.YARD_ATTACHMENT,
                                                              EtxId = "METX00000001"
                                                          });
            Items.Refresh();
        }

        /// <summary>
        /// Every exception is swallowed, so a failed upload still lets the callback run and the
        /// screen close.
        /// </summary>
        private async Task UploadAttachments()
        {
            AddIsBusy();
            try
            {
                await Items.UploadAttachments(null, _yardId, DocumentCategory.YARD_ATTACHMENT);
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion Attachment Methods

        #region Port Detail
        /// <summary>
        /// Called with _portId even when it is null. Only the service list from the response is
        /// copied onto the port view model received in the parameter. A cancelled or empty response
        /// leaves it unchanged.
        /// </summary>
        private async Task GetPortDetailsById(CancellationToken token)
        {
            PortDetailsResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.PortCallService.GetPortDetailsById(_portId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && PortDetail != null)
            {
                PortDetail.PrtServices = response.PrtServices;
            }
        }
        #endregion Port Detail
        #region Reset Method

        /// <summary>
        /// Cleans up each attachment and berth view model, the yard and the port detail, then
        /// clears and drops the lists and the command. A later RaiseCommandChanges finds no
        /// command, and a later SaveCommand read creates a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedCompanyOnPort != null)
            {
                _selectedCompanyOnPort = null;
            }

            if (_items != null)
            {
                if (_items.Any())
                {
                    _items.ForEach(y => y.Cleanup());
                }

                _items.Clear();
                _items = null;
            }

            if (_yard != null)
            {
                _yard.Cleanup();
                _yard = null;
            }

            if (_portDetail != null)
            {
                _portDetail.Cleanup();
                _portDetail = null;
            }

            if (_yardBerthDetailList != null)
            {
                if (_yardBerthDetailList.Any())
                {
                    _yardBerthDetailList.ForEach(x => x.Cleanup());
                }

                _yardBerthDetailList.Clear();
                _yardBerthDetailList = null;
            }

            if (_longitudeDirectionList != null)
            {
                _longitudeDirectionList.Clear();
                _longitudeDirectionList = null;
            }

            if (_latitudeDirectionList != null)
            {
                _latitudeDirectionList.Clear();
                _latitudeDirectionList = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            base.Cleanup();
        }

        #endregion Reset Method

        /// <summary>
        /// Can become null when the lookup is cleared, which is why InitYardDetail checks it before
        /// reading its ids.
        /// </summary>
        public CompanyPortMapResponse SelectedCompanyOnPort
        {
            get { return _selectedCompanyOnPort; }
            set
            {
                _selectedCompanyOnPort = value;
                RaisePropertyChanged(() => SelectedCompanyOnPort);
            }
        }

        /// <summary>
        /// Set by InitialiseAttachments; CanSave, UploadAttachments and Cleanup all read it.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Set by InitYardDetail once loading completes, so it is null until then and CanSave and
        /// Save check for that.
        /// </summary>
        public YardDetailViewModel Yard
        {
            get { return _yard; }
            set
            {
                _yard = value;
                RaisePropertyChanged(() => Yard);
            }
        }

        public PortDetailsViewModel PortDetail
        {
            get { return _portDetail; }
            set
            {
                _portDetail = value;
                RaisePropertyChanged(() => PortDetail);
            }
        }

        /// <summary>
        /// Replaced on each InitYardDetail; SetSave reads its items into the yard entity before
        /// saving.
        /// </summary>
        public YardBerthDetailCollection YardBerthDetailList
        {
            get { return _yardBerthDetailList; }
            set
            {
                _yardBerthDetailList = value;
                RaisePropertyChanged(() => YardBerthDetailList);
            }
        }

        /// <summary>
        /// Holds the two longitude hemisphere letters, E and W; the latitude list below holds N and
        /// S.
        /// </summary>
        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set
            {
                _longitudeDirectionList = value;
                RaisePropertyChanged(() => LongitudeDirectionList);
            }
        }

        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set
            {
                _latitudeDirectionList = value;
                RaisePropertyChanged(() => LatitudeDirectionList);
            }
        }

        /// <summary>
        /// Set from the parameter's edit flag. It chooses the title and whether the company lookup
        /// is built.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                _isInEditMode = value;
                RaisePropertyChanged(() => IsInEditMode);
            }
        }

        /// <summary>
        /// Stays null in edit mode on a first refresh, since BindLookup builds it only when adding.
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                _companyLookup = value;
                RaisePropertyChanged(() => CompanyLookup);
            }
        }
    }
}
