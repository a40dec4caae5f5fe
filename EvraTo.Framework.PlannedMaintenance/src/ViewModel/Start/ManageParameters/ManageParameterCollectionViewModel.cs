/*
 * An editable list of a rounds job's parameters. The host adds existing parameters through
 * AddParameters, and RefreshItems loads the lookup list of parameter data types. Removal is soft:
 * a confirmed remove sets IsDeleted on the selected items, and every count skips deleted items.
 * Selection changes, property edits, updates and removals all end in RaiseCommandChanges or
 * RaiseExternalChanges, which call the ExternalChanges callback so the host can re-evaluate its
 * own commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageParameters
{
    public class ManageParameterCollectionViewModel : BaseEditableCollection<Common.Module.ViewModelBase.RoundsJobParameterViewModel>
    {
        /// <summary>
        /// Callback the host sets to hear about changes. It is invoked on every RaiseCommandChanges
        /// and after a confirmed removal, and Cleanup clears it.
        /// </summary>
        public Action ExternalChanges;
        string _vesselId;
        string _jobId;
        /// <summary>
        /// Count of non-deleted items. Create uses it as the base for the next sequence number.
        /// </summary>
        int _count;
        int _parametersCount;
        List<MaintenanceAttributeLookup> _parameterDataTypes;
        RelayCommand _removeCommand;

        /// <summary>
        /// Changes only in UpdateParameterCount, which also raises the change notification for it.
        /// </summary>
        public int ParametersCount
        {
            get
            {
                return _parametersCount;
            }
        }

        public List<MaintenanceAttributeLookup> ParameterDataTypes
        {
            get
            {
                return _parameterDataTypes;
            }
            set
            {
                Set(() => ParameterDataTypes, ref _parameterDataTypes, value);
            }
        }

        /// <summary>
        /// Created lazily. It can execute only while at least one item is selected and not deleted.
        /// </summary>
        public RelayCommand RemoveCommand
        {
            get
            {
                return _removeCommand ??
                    (_removeCommand = new RelayCommand(() => Remove(), () => CanRemove()));
            }
        }

        public ManageParameterCollectionViewModel(INavigationContext context, string vesselId, string jobId) : base(context)
        {
            _vesselId = vesselId;
            _jobId = jobId;
        }

        public ManageParameterCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                CreateDummyData();
            }
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            await GetParameterDataTypes(token);
        }

        /// <summary>
        /// Recounts the non-deleted items and numbers the new item one past them. For example, 3
        /// items with 1 deleted give _count 2, so the new item gets SequenceNumber 3. The item's
        /// OnSelected hook is wired to RaiseCommandChanges, so a selection change re-evaluates the
        /// remove command.
        /// </summary>
        public override object Create()
        {
            RaiseCommandChanges();
            _count = Items != null ? Items.Count(parameter => !parameter.IsDeleted) : 0;
            var item = new Common.Module.ViewModelBase.RoundsJobParameterViewModel(NavigationContext)
            {
                PjbId = _jobId,
                SequenceNumber = ++_count,
                OnSelected = RaiseCommandChanges,
            };

            return item;
        }

        /// <summary>
        /// Fails at once when the item is null or the list is empty. IsDuplicate is set before
        /// item.Validate runs. It is true when another non-deleted item with a different ID has
        /// exactly the same name, compared case-sensitively. A failed Validate returns false
        /// without an alert, while a duplicate shows a warning and then returns false.
        /// </summary>
        protected override bool ValidateItem(Common.Module.ViewModelBase.RoundsJobParameterViewModel item, IDictionary<string, object> oldValues)
        {
            if(item != null && Items != null && Items.Any())
            {
                item.IsDuplicate = Items.Any(parameter => parameter.ID != item.ID && !parameter.IsDeleted && parameter.ParameterName.Equals(item.ParameterName));
                if (item != null && !item.Validate())
                    return false;

                if (item.IsDuplicate)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Parameter with same name and type is already added.");
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Notifies the host first, then the remove command, then the base commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            RaiseExternalChanges();

            // Tests the field rather than the property, so the command is not created just to send
            // a notification.
            if (_removeCommand != null)
            {
                RemoveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Recounts before notifying, so the host sees the current ParametersCount.
        /// </summary>
        protected override void UpdateItem(Common.Module.ViewModelBase.RoundsJobParameterViewModel item)
        {
            UpdateParameterCount();
            RaiseCommandChanges();
            base.UpdateItem(item);
        }

        /// <summary>
        /// Requests only the PMSParameterTypeId lookup code. If the request is canceled,
        /// ParameterDataTypes keeps its previous value. AddIsBusy and RemoveIsBusy are paired
        /// through finally.
        /// </summary>
        private async Task GetParameterDataTypes(CancellationToken token)
        {
            AddIsBusy();

            List<MaintenanceAttributeLookupCode> lookupCodes = new List<MaintenanceAttributeLookupCode>()
            {
                MaintenanceAttributeLookupCode.PMSParameterTypeId
            };

            try
            {
                ParameterDataTypes = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Wraps each contract item and subscribes to its PropertyChanged, so any edit to a loaded
        /// parameter triggers RaiseCommandChanges. A null or empty list adds nothing but still
        /// recounts.
        /// </summary>
        public void AddParameters(List<RoundsJobParameter> items)
        {
            if (items != null && items.Any())
            {
                items.ForEach(item =>
                {
                    var parameter = new Common.Module.ViewModelBase.RoundsJobParameterViewModel(item, NavigationContext)
                    {
                        OnSelected = RaiseCommandChanges
                    };
                    parameter.PropertyChanged += Parameter_PropertyChanged;
                    Add(parameter);
                });
                _count = items.Count;
            }
            UpdateParameterCount();
        }

        private void Parameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps _count equal to the non-deleted count, so the next Create continues numbering from
        /// it.
        /// </summary>
        private void UpdateParameterCount()
        {
            _parametersCount = Items != null ? Items.Count(parameter => !parameter.IsDeleted) : 0;
            _count = _parametersCount;
            RaisePropertyChanged(() => ParametersCount);
        }

        private void CreateDummyData()
        {
            base.Add(new Common.Module.ViewModelBase.RoundsJobParameterViewModel
            {
                ParameterName = "Test",
                MlaIdDataType = EnumsHelper.GetKeyValue(RoundJobParameterType.Text),
                IsReadOnly = true,
            });

            base.Add(new Common.Module.ViewModelBase.RoundsJobParameterViewModel
            {
                ParameterName = "Number",
                MlaIdDataType = EnumsHelper.GetKeyValue(RoundJobParameterType.Number),
                IsReadOnly = false,
            });
        }

        private bool CanRemove()
        {
            return Items != null && Items.Any(parameter => !parameter.IsDeleted && parameter.IsSelected);
        }

        /// <summary>
        /// Only opens the confirmation dialog. The soft delete happens in
        /// OnRemoveConfirmationClosed.
        /// </summary>
        private void Remove()
        {
            VMService.DialogService.Confirm(GetRemoveConfirmationParameters());
        }

        private DialogParameters GetRemoveConfirmationParameters()
        {
            return new DialogParameters
            {
                Content = "Are you sure you want to delete the selected item(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnRemoveConfirmationClosed,
            };
        }

        /// <summary>
        /// Deletes only when the dialog reports true. False, or null when the dialog is dismissed,
        /// does nothing. Selected items stay in the collection with IsDeleted set, and then the
        /// count and the host are updated.
        /// </summary>
        private void OnRemoveConfirmationClosed(bool? shouldDelete)
        {
            if (Equals(shouldDelete, true))
            {
                if (Items != null && Items.Any(parameter => parameter.IsSelected))
                {
                    Items.Where(parameter => parameter.IsSelected)
                        .ToList()
                        .ForEach(parameter => parameter.IsDeleted = true);
                    UpdateParameterCount();
                    RaiseExternalChanges();
                }
            }
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        public override void Cleanup()
        {
            ExternalChanges = null;
            _removeCommand = null;

            base.Cleanup();
        }
    }
}
