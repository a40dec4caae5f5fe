/*
 * Keeps the editable list of yard berths and drives adding, editing and deleting them. Add and
 * edit both open one add/edit view through the marine-maintenance navigation service, passing a
 * parameter whose OnAddAction is either OnAddBerthDetail or OnEditBerthDetail, and a
 * YardBerthDetail handed to that callback is applied here. Added berths become new row view models
 * built from a copy, and edits are copied onto the selected row. Delete only flags the row
 * YbdDeleted after a confirm dialog. UpdateCount recounts unflagged rows, and RaiseCommandChanges
 * refreshes command states and calls OnValueChanges after each change.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model.Port;
    using EvraTo.Framework.Common.Module.ViewModel.Port;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Represents the YardBerthDetail collection vm.
    /// </summary>
    public partial class YardBerthDetailCollection : BaseEditableCollection<YardBerthDetailViewModel>
    {
        public YardBerthDetailCollection(Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Invoked at the end of RaiseCommandChanges, after the command states are refreshed, so it
        /// fires after each add, edit and confirmed delete; Cleanup clears it.
        /// </summary>
        public System.Action OnValueChanges;

        /// <summary>
        /// Passed as SharedObject in every add and edit parameter; Cleanup sets it to null.
        /// </summary>
        private PortDetailsViewModel _PortDetail;

        private int _berthCount;

        #region Properties
        /// <summary>
        /// Read-only; it holds the value from the last UpdateCount call and changes only when that
        /// runs.
        /// </summary>
        public int BerthCount
        {
            get { return this._berthCount; }
        }
        #endregion


        #region Commands
        private RelayCommand _addBerthCommand;

        public RelayCommand AddBerthCommand
        {
            get { return this._addBerthCommand ?? (this._addBerthCommand = new RelayCommand(this.AddBerthYard)); }
        }

        private RelayCommand _editBerthCommand;

        public RelayCommand EditBerthCommand
        {
            // Can execute only while SelectedItem is set; the enabled state is re-queried when
            // RaiseCommandChanges calls RaiseCanExecuteChanged.
            get { return this._editBerthCommand ?? (this._editBerthCommand = new RelayCommand(this.EditBerthYard, this.CanEditBethYard)); }
        }

        private RelayCommand _deleteBerthCommand;

        public RelayCommand DeleteBerthCommand
        {
            get { return this._deleteBerthCommand ?? (this._deleteBerthCommand = new RelayCommand(this.DeleteBerthYard, this.CanDeleteBerthYard)); }
        }

        #endregion

        #region Implementations

        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<YardBerthDetailViewModel>(null);
        }

        /// <summary>
        /// The commands are created lazily, so the null checks skip any command never read;
        /// OnValueChanges runs after the commands, and base.RaiseCommandChanges runs last.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (this._addBerthCommand != null)
            {
                this._addBerthCommand.RaiseCanExecuteChanged();
            }
            if (this._editBerthCommand != null)
            {
                this._editBerthCommand.RaiseCanExecuteChanged();
            }
            if (this._deleteBerthCommand != null)
            {
                this._deleteBerthCommand.RaiseCanExecuteChanged();
            }
            if (this.OnValueChanges != null)
            {
                this.OnValueChanges();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Add Berth

        private void AddBerthYard()
        {
            this.VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditYardBerthDetailView(this.NavigationContext, GetAddYardBerthParameter(true));
        }
        /// <summary>
        /// With isAddMode true, BerthDetail is null and the callback is OnAddBerthDetail. With
        /// false, BerthDetail is the selected row's Entity (null if nothing is selected) and the
        /// callback is OnEditBerthDetail. Both carry _PortDetail as SharedObject, so add and edit
        /// share one view and differ only by these two values.
        /// </summary>
        private MarineMaintenanceParameter GetAddYardBerthParameter(bool isAddMode)
        {
            MarineMaintenanceParameter parameter = new MarineMaintenanceParameter()
            {
                SharedObject = _PortDetail,
                BerthDetail = isAddMode == true ? null : SelectedItem != null ? SelectedItem.Entity : null,
            };
            if (isAddMode)
            {
                parameter.OnAddAction = OnAddBerthDetail;
            }
            else
            {
                parameter.OnAddAction = OnEditBerthDetail;
            }

            return parameter;
        }
        #endregion

        #region Edit Berth
        private bool CanEditBethYard()
        {
            return (SelectedItem != null);
        }

        /// <summary>
        /// A berth returned by the add view is added as a copy, and the count follows.
        /// </summary>
        private void OnAddBerthDetail(object obj)
        {
            // A null or non-YardBerthDetail result adds nothing, yet command states are still
            // refreshed below. The returned object is copied through GetEntity, so the new row
            // does not share it with the view.
            if (obj != null && obj is YardBerthDetail)
            {
                this.Add(new YardBerthDetailViewModel(GetEntity((YardBerthDetail)obj), NavigationContext));
                UpdateCount();
            }
            RaiseCommandChanges();
        }

        private void OnEditBerthDetail(object obj)
        {
            // Fields are copied one by one onto the selected view model, so the same row instance
            // stays in Items; if nothing is selected any more, the result is dropped. A field
            // added to YardBerthDetail must be added here and in GetEntity.
            if (obj != null && obj is YardBerthDetail && SelectedItem != null)
            {
                YardBerthDetail param = (YardBerthDetail)obj;
                this.SelectedItem.YbdId = param.YbdId;
                this.SelectedItem.YrdId = param.YrdId;
                this.SelectedItem.CpoId = param.CpoId;
                this.SelectedItem.VlkIdBerthType = param.VlkIdBerthType;
                this.SelectedItem.BerthTypeName = param.BerthTypeName;
                this.SelectedItem.VlkIdDryDockType = param.VlkIdDryDockType;
                this.SelectedItem.DryDockTypeName = param.DryDockTypeName;
                this.SelectedItem.YbdBerthName = param.YbdBerthName;
                this.SelectedItem.YbdLength = param.YbdLength;
                this.SelectedItem.YbdLengthUnit = param.YbdLengthUnit;
                this.SelectedItem.YbdWidth = param.YbdWidth;
                this.SelectedItem.YbdWidthUnit = param.YbdWidthUnit;
                this.SelectedItem.YbdLiftingCapacity = param.YbdLiftingCapacity;
                this.SelectedItem.YbdLiftingCapacityUnit = param.YbdLiftingCapacityUnit;
                this.SelectedItem.YbdMaxAllowedDraft = param.YbdMaxAllowedDraft;
                this.SelectedItem.YbdMaxAllowedDraftUnit = param.YbdMaxAllowedDraftUnit;
                this.SelectedItem.YbdNoOfCranes = param.YbdNoOfCranes;
                this.SelectedItem.YbdCranesCapacity = param.YbdCranesCapacity;
                this.SelectedItem.YbdComment = param.YbdComment;
                this.SelectedItem.YbdDeleted = param.YbdDeleted;
            }
            RaiseCommandChanges();
        }

        public void UpdateCount()
        {
            // Example: four rows with one flagged YbdDeleted give 3; null or empty Items give 0.
            this._berthCount = 0;
            if (Items != null && Items.Any())
            {
                this._berthCount = Items.Count(x => x.YbdDeleted == false);
            }
        }

        /// <summary>
        /// Builds a new YardBerthDetail with each listed field copied from the argument; a field
        /// left off this list arrives unset on added rows.
        /// </summary>
        private YardBerthDetail GetEntity(YardBerthDetail ybd)
        {
            YardBerthDetail yardBerthDetail = new YardBerthDetail()
            {
                YbdId = ybd.YbdId,
                YrdId = ybd.YrdId,
                CpoId = ybd.CpoId,
                VlkIdBerthType = ybd.VlkIdBerthType,
                BerthTypeName = ybd.BerthTypeName,
                VlkIdDryDockType = ybd.VlkIdDryDockType,
                DryDockTypeName = ybd.DryDockTypeName,
                YbdBerthName = ybd.YbdBerthName,
                YbdLength = ybd.YbdLength,
                YbdLengthUnit = ybd.YbdLengthUnit,
                YbdWidth = ybd.YbdWidth,
                YbdWidthUnit = ybd.YbdWidthUnit,
                YbdLiftingCapacity = ybd.YbdLiftingCapacity,
                YbdLiftingCapacityUnit = ybd.YbdLiftingCapacityUnit,
                YbdMaxAllowedDraft = ybd.YbdMaxAllowedDraft,
                YbdMaxAllowedDraftUnit = ybd.YbdMaxAllowedDraftUnit,
                YbdNoOfCranes = ybd.YbdNoOfCranes,
                YbdCranesCapacity = ybd.YbdCranesCapacity,
                YbdComment = ybd.YbdComment,
                YbdDeleted = ybd.YbdDeleted
            };

            return yardBerthDetail;
        }

        private void EditBerthYard()
        {
            this.VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditYardBerthDetailView(this.NavigationContext, GetAddYardBerthParameter(false));
        }
        #endregion

        #region Delete Berth
        private bool CanDeleteBerthYard()
        {
            return (SelectedItem != null);
        }

        private void DeleteBerthYard()
        {
            // Only a confirmed true deletes; false or a null answer leaves everything as is. The
            // row is flagged YbdDeleted before the selection is cleared, because SelectedItem is
            // the row being deleted. The row stays in Items, and UpdateCount then leaves it out of
            // BerthCount.
            this.VMService.DialogService.Confirm("Are you sure you want to delete selected item?", (confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    this.SelectedItem.YbdDeleted = true;
                    this.SelectedItem = null;
                    AddIsDirty();
                    UpdateCount();
                    RaiseCommandChanges();
                }
            });
        }
        #endregion

        #region Clean Up

        public override void Cleanup()
        {
            // Nulls the cached commands, the port detail and the OnValueChanges callback; a later
            // read of a command property would build a new command.
            if (this._addBerthCommand != null)
            {
                this._addBerthCommand = null;
            }
            if (this._editBerthCommand != null)
            {
                this._editBerthCommand = null;
            }
            if (this._deleteBerthCommand != null)
            {
                this._deleteBerthCommand = null;
            }
            if (this._PortDetail != null)
            {
                this._PortDetail = null;
            }
            if (this.OnValueChanges != null)
            {
                this.OnValueChanges = null;
            }
        }
        #endregion
    }
}
