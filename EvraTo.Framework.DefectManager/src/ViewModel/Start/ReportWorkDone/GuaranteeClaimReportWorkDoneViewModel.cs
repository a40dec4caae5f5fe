using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// Guarantee claim report work done View Model page
    /// </summary>
    public class GuaranteeClaimReportWorkDoneViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// The component identifier
        /// </summary>
        private string _componentId;

        /// <summary>
        /// The defect work order identifier
        /// </summary>
        private string _defectWorkOrderId;

        /// <summary>
        /// The vessel identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The items
        /// </summary>
        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// The guarantee claim report work done
        /// </summary>
        private DefectReportWorkOrderViewModel _guaranteeClaimReportWorkDone;

        /// <summary>
        /// The component details
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;

        /// <summary>
        /// The defect header detail
        /// </summary>
        private DefectDetailViewModel _defectHeaderDetail;

        /// <summary>
        /// The impact list
        /// </summary>
        private List<DefectWorkOrderAttribute> _impactList;

        /// <summary>
        /// The off hire period list
        /// </summary>
        private List<DefectWorkOrderAttribute> _offHirePeriodList;

        /// <summary>
        /// The off hire type list
        /// </summary>
        private List<Lookup> _offHireTypeList;

        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Gets or sets the guarantee claim report work done.
        /// </summary>
        /// <value>
        /// The guarantee claim report work done.
        /// </value>
        public DefectReportWorkOrderViewModel GuaranteeClaimReportWorkDone
        {
            get { return _guaranteeClaimReportWorkDone; }
            set { Set(() => GuaranteeClaimReportWorkDone, ref _guaranteeClaimReportWorkDone, value); }
        }

        /// <summary>
        /// Gets or sets the component details.
        /// </summary>
        /// <value>
        /// The component details.
        /// </value>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        /// <summary>
        /// Gets or sets the defect header detail.
        /// </summary>
        /// <value>
        /// The defect header detail.
        /// </value>
        public DefectDetailViewModel DefectHeaderDetail
        {
            get { return _defectHeaderDetail; }
            set { Set(() => DefectHeaderDetail, ref _defectHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the impact list.
        /// </summary>
        /// <value>
        /// The impact list.
        /// </value>
        public List<DefectWorkOrderAttribute> ImpactList
        {
            get { return _impactList; }
            set { Set(() => ImpactList, ref _impactList, value); }
        }

        /// <summary>
        /// Gets or sets the off hire period list.
        /// </summary>
        /// <value>
        /// The off hire period list.
        /// </value>
        public List<DefectWorkOrderAttribute> OffHirePeriodList
        {
            get { return _offHirePeriodList; }
            set { Set(() => OffHirePeriodList, ref _offHirePeriodList, value); }
        }

        /// <summary>
        /// Gets or sets the off hire type list.
        /// </summary>
        /// <value>
        /// The off hire type list.
        /// </value>
        public List<Lookup> OffHireTypeList
        {
            get { return _offHireTypeList; }
            set { Set(() => OffHireTypeList, ref _offHireTypeList, value); }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily so CanSave is wired once. Cleanup nulls the field, so a later
                // read would build a fresh command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GuaranteeClaimReportWorkDoneViewModel" /> class.
        /// </summary>
        public GuaranteeClaimReportWorkDoneViewModel() : base("Report Work Done", "Report Work Done", null)
        {
            // Sample data for the designer only. At runtime everything is loaded in RefreshAsync.
            if (IsInDesignMode)
            {
                GuaranteeClaimReportWorkDone = new DefectReportWorkOrderViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                GuaranteeClaimReportWorkDone.IsClaimApproved = true;
                GuaranteeClaimReportWorkDone.SparesReceivedDate = DateTime.Now.AddDays(-5);
                GuaranteeClaimReportWorkDone.ServiceReceivedDate = DateTime.Now.AddDays(-7);
                GuaranteeClaimReportWorkDone.ClosedDate = DateTime.Now.Date;
                GuaranteeClaimReportWorkDone.YardGuaranteeNumber = "123456789";
                GuaranteeClaimReportWorkDone.Remark = "Test guarantee claim report work done...";
                GuaranteeClaimReportWorkDone.ClaimApproved = false;
                GuaranteeClaimReportWorkDone.IsRegulatoryAuthority = false;
                GuaranteeClaimReportWorkDone.IsRegulatoryAuthority = true;

                ComponentDetails = new ComponentSearchResponseViewModel(new ComponentSearchResponse
                {
                    ComponentName = "Main Engine Detail",
                    ComponentPosition = "Bridge",
                    MakerName = "Nantong COSCO KHI Ship Engineering Co.,Ltd"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                DefectHeaderDetail = new DefectDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                DefectHeaderDetail.DueDate = DateTime.Now.Date;
                DefectHeaderDetail.DefectDescription = "Test defect description";
                DefectHeaderDetail.HeaderDetail = new DefectHeaderDetail
                {
                    DefectName = "Main Engine Overhaul",
                    DefectNumber = "O/2018/001",
                    SiteType = "Layover",
                    StaffType = "Shore Staff",
                    Priority = "Must Be Done"
                };
                Items = new DocumentDetailCollectionViewModel();
                ImpactList = new List<DefectWorkOrderAttribute>
                {
                    new DefectWorkOrderAttribute
                    {
                        DalId = "GLAS00000048",
                        AttributeName = "Slow Steam"
                    }
                };
            }
        }
        #endregion

        public override async Task RefreshAsync(object parameter)
        {
            // When the parameter is not a dictionary, the ids from the previous refresh are kept.
            // A dictionary lacking either key throws KeyNotFoundException. A value that is not a
            // string becomes null.
            if (parameter is Dictionary<string, object> startParams)
            {
                _defectWorkOrderId = startParams["DefectWorkOrderId"] as string;
                _vesselId = startParams["VesselId"] as string;
            }

            // A new report model is built on every refresh, but the handlers attached to the
            // previous one are not detached here. Cleanup only detaches from the current instance.
            GuaranteeClaimReportWorkDone = new DefectReportWorkOrderViewModel(NavigationContext,false)
            {
                DwoId = _defectWorkOrderId,
                VesselId = _vesselId
            };
            GuaranteeClaimReportWorkDone.CreateValidation();
            GuaranteeClaimReportWorkDone.IsGuaranteeClaimRequired = true;
            GuaranteeClaimReportWorkDone.PropertyChanged += GuaranteeClaimReportWorkDone_PropertyChanged;
            GuaranteeClaimReportWorkDone.SaveExecuted += GuaranteeClaimReportWorkDone_SaveExecuted;

            // The attachment collection is created once and reused across refreshes. Its source id
            // is fixed from the first refresh's _defectWorkOrderId, so a later refresh with
            // another work order still points at the first one.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _defectWorkOrderId,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.DM_GA,
                    Category = DocumentCategory.DM_GA,
                    EtxId = "GLAS00000092"
                });
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            Items.Refresh();

            // Any load still running from an earlier refresh is cancelled before a new token is
            // made. Its OperationCanceledException is swallowed in each loader, so it leaves its
            // fields as they were.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // The defect details must load first because they set _componentId. GetComponenDetail
            // reads that field, so running it in the same WhenAll would usually find it empty and
            // skip the component lookup.
            await GetDefectDetails(token);
            // These three loads are independent once _componentId is known, so they run in
            // parallel under the same token.
            await Task.WhenAll(GetComponenDetail(token), GetDropdownData(token), GetOffHireTypeList(token));
        }

        /// <summary>
        /// Raises the command caused by property changed as <seealso cref="RelayCommand"/> is used
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // RelayCommand does not requery on its own, so every change to the report or its
            // documents has to come through here to refresh the Save button.
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Calls when [confirm quit].
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is refused while any load or upload holds the busy count above zero.
            return !IsBusy;
        }

        /// <summary>
        /// Gets the defect details.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetDefectDetails(CancellationToken token)
        {
            DefectDetail defectDetails = null;
            AddIsBusy();
            try
            {
                defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_defectWorkOrderId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // When the call is cancelled or returns no header, nothing is prefilled and
            // _componentId keeps its earlier value.
            if (defectDetails != null && defectDetails.HeaderDetail != null)
            {
                DefectHeaderDetail = new DefectDetailViewModel(defectDetails, NavigationContext);

                GuaranteeClaimReportWorkDone.YardGuaranteeNumber = DefectHeaderDetail.YardGuaranteeNumber;
                // Midnight of today's local date, the same value as DateTime.Now.Date.
                GuaranteeClaimReportWorkDone.ClosedDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                GuaranteeClaimReportWorkDone.IsOffHireRequired = DefectHeaderDetail.IsOffHire;
                GuaranteeClaimReportWorkDone.ActualTime = DefectHeaderDetail.EstimatedPeriod;
                GuaranteeClaimReportWorkDone.OffHireHours = DefectHeaderDetail.OffHireHours;
                GuaranteeClaimReportWorkDone.OffHireMins = DefectHeaderDetail.OffHireMins;
                GuaranteeClaimReportWorkDone.OffHirePeriodId = DefectHeaderDetail.OffHirePeriodId;
                GuaranteeClaimReportWorkDone.ImpactId = DefectHeaderDetail.ImpactId;
                GuaranteeClaimReportWorkDone.IsRegulatoryAuthority = DefectHeaderDetail.IsClassApprovalRequired;
                GuaranteeClaimReportWorkDone.DispensationInPlace = DefectHeaderDetail.DispensationInPlace;
                GuaranteeClaimReportWorkDone.PlkIdOffHireType = DefectHeaderDetail.PlkIdOffHireType;
                // This runs after all the defaults above are copied in, so prefilled values are
                // the clean baseline. Only the user's own edits then make IsDirty true and enable
                // Save.
                GuaranteeClaimReportWorkDone.SetStartMarkDirty();
                // A blank PtrId leaves _componentId unchanged, possibly from an earlier refresh.
                if (!string.IsNullOrWhiteSpace(defectDetails.HeaderDetail.PtrId))
                { _componentId = defectDetails.HeaderDetail.PtrId; }
            }
        }

        /// <summary>
        /// Gets the component detail.
        /// </summary>
        /// <param name="token">Cancelation token instance </param>
        private async Task GetComponenDetail(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            AddIsBusy();
            try
            {
                // With no component id the request is skipped, and ComponentDetails keeps whatever
                // it held before.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService
                        .VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
            { ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext); }
        }

        /// <summary>
        ///OnPropertyChanged  for the instance of  <seealso cref="GuaranteeClaimReportWorkDone"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void GuaranteeClaimReportWorkDone_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Handles the SaveExecuted event of the GuaranteeClaimReportWorkDone control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventOccurred">The <see cref="EventArgs{T}"/> instance containing the event data.</param>
        private void GuaranteeClaimReportWorkDone_SaveExecuted(object sender, Common.Events.EventArgs<bool> eventOccurred)
        {
            if (eventOccurred != null)
            {
                // Only a successful save gets the message, broadcasts on DefectReportWorkDoneToken
                // and starts the upload. A failed save leaves the screen open for another try.
                if (eventOccurred.Data)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Guarantee claim report work done details saved successfully.");
                    Messenger.Default.Send<bool>(true, "DefectReportWorkDoneToken");
                    // Fire-and-forget. The upload then closes the screen itself, so nothing awaits
                    // it here.
                    _ = SaveGuaranteeClaimAttachments();
                }
            }
        }

        /// <summary>
        /// Saves the guarantee claim attachments.
        /// </summary>
        /// <returns></returns>
        private async Task SaveGuaranteeClaimAttachments()
        {
            // With no documents, or no work order id, nothing is uploaded but the screen still
            // closes.
            if (Items != null && Items.Any() && !string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                AddIsBusy();
                try
                {
                    await Items.UploadAttachments(_vesselId, _defectWorkOrderId, DocumentCategory.DM_GA);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // ClearIsBusy, unlike RemoveIsBusy elsewhere, resets the whole busy count. A
                    // load still in flight would no longer keep CanClose false.
                    ClearIsBusy();
                }
            }
            // Runs even when the upload was cancelled, so a cancelled upload still closes the
            // screen.
            CloseAfterSave();
        }

        /// <summary>
        /// Raisecommands the on collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void Documents_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // Save is enabled by an edit to the report or by any changed attachment. An untouched
            // screen with only prefilled values cannot be saved.
            return (GuaranteeClaimReportWorkDone != null && GuaranteeClaimReportWorkDone.IsDirty) || (Items != null && Items.Any(x => x.IsDirty));
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            // These copies run before validation and saving, so the persisted flags always match
            // what the user last chose for ClaimApproved and IsOffHireRequired, even if validation
            // then fails.
            GuaranteeClaimReportWorkDone.IsClaimApproved = GuaranteeClaimReportWorkDone.ClaimApproved;
            GuaranteeClaimReportWorkDone.IsOffHire = GuaranteeClaimReportWorkDone.IsOffHireRequired;
            bool isValid = true;
            
            // A date counts as missing when it is null or equal to DateTime.MinValue, since
            // GetValueOrDefault maps null to MinValue. For an approved claim, saving is blocked only
            // when both dates are missing; either one alone is enough.
            if (GuaranteeClaimReportWorkDone.IsClaimApproved == true && GuaranteeClaimReportWorkDone.SparesReceivedDate.GetValueOrDefault() == DateTime.MinValue && GuaranteeClaimReportWorkDone.ServiceReceivedDate.GetValueOrDefault() == DateTime.MinValue)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Either Spares received or Services received date is mandatory for approved claims.");
                isValid = false;
            }

            // The single & is deliberate: Validate() always runs, so its field errors appear even
            // when the received-date check above has already failed. With && a failed date check
            // would hide the other errors until the next attempt.
            if (GuaranteeClaimReportWorkDone.Validate() & isValid)
            {
                // Fire-and-forget. The outcome comes back through the SaveExecuted event, not
                // through this call.
                _ = SaveGuaranteeClaimReportWorkDone();
            }
        }

        /// <summary>
        /// Saves the guarantee claim report work done.
        /// </summary>
        /// <returns></returns>
        private async Task SaveGuaranteeClaimReportWorkDone()
        {
            // This is a reminder only. The save goes ahead whether or not a spares date is set.
            if (GuaranteeClaimReportWorkDone.SparesReceivedDate.GetValueOrDefault() != DateTime.MinValue)
            {
                VMService.DialogService.Alert("Kindly update ROB for spares from spares maintainer.");
            }
            
            await GuaranteeClaimReportWorkDone.Save();
        }

        /// <summary>
        /// Gets the dropdown data.
        /// </summary>
        private async Task GetDropdownData(CancellationToken token)
        {
            List<DefectWorkOrderAttribute> filters = null;
            List<DefectAttribute> filterRequest = new List<DefectAttribute>();
            filterRequest.Add(DefectAttribute.Impact);
            filterRequest.Add(DefectAttribute.OffHirePeriod);

            AddIsBusy();
            try
            {
                filters = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Both lists come from one request. A list is only replaced when at least one entry
            // carries its code, so an empty or failed reply keeps the previous lists.
            if (filters != null && filters.Any())
            {
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) &&
                    x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.Impact).ToString())))
                { 
                    // Entries with a null LookupCode are skipped. The Any check above only
                    // proves that some entry matches, not that every code is set.
                    ImpactList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.Impact).ToString())).ToList(); 
                }

                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) && 
                    x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.OffHirePeriod).ToString())))
                { 
                    OffHirePeriodList = filters.Where(x => x.LookupCode != null && x.LookupCode.
                    Equals(EnumsHelper.GetDescription(DefectAttribute.OffHirePeriod).ToString())).ToList(); 
                }
            }
        }
        /// <summary>
        /// Gets the off hire Type list.
        /// </summary>
        private async Task GetOffHireTypeList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancelled request leaves OffHireTypeList as it was. A completed one replaces
                // it even with null or an empty list.
                OffHireTypeList = await VMService.DataService.VesselServiceCoreAPI.GetPosAttributeLookup(
                    new List<PosAttributeLookupCode> { PosAttributeLookupCode.GLASOFFH }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #region Dispose Methods
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (Items != null)
            {
                // Handlers are detached before the children are cleaned up and nulled, so no late
                // event can call back into this view model after cleanup.
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }

            if (GuaranteeClaimReportWorkDone != null)
            {
                GuaranteeClaimReportWorkDone.PropertyChanged -= GuaranteeClaimReportWorkDone_PropertyChanged;
                GuaranteeClaimReportWorkDone.SaveExecuted -= GuaranteeClaimReportWorkDone_SaveExecuted;
                GuaranteeClaimReportWorkDone.Cleanup();
                GuaranteeClaimReportWorkDone = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (DefectHeaderDetail != null)
            {
                DefectHeaderDetail.Cleanup();
                DefectHeaderDetail = null;
            }

            if (ImpactList != null)
            {
                ImpactList.Clear();
                ImpactList = null;
            }

            if (OffHirePeriodList != null)
            {
                OffHirePeriodList.Clear();
                OffHirePeriodList = null;
            }

            // The backing field is used directly, so unlike the other lists no change notification
            // is raised while clearing.
            if (_offHireTypeList != null)
            {
                _offHireTypeList.Clear();
                _offHireTypeList = null;
            }
            // The base cleanup runs last, after the child view models have released their
            // handlers.
            base.Cleanup();
        }
        #endregion
    }
}
