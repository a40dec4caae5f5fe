/*
 * Backs a SEEMP screen that lists ship-specific target comments taken from the sub-category
 * comments of the shared parameter object. The constructor sets the edit and approve flags from
 * the navigation parameter, then InitTargetList builds TargetList. In edit mode, any property
 * change on the parent or on a listed item invokes the external callback. Delete records flagged
 * entities in _commentsList and SetTargetList appends the remaining ones, so that list gathers
 * both deletions and current items. Validate rejects blank comments.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using ViewModelBase = EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class ShipSpecificTargetViewModel : BaseViewModel
    {
        #region Variables
        private SeempNavParameter _parameter;
        private Action _raiseExternalCommand;
        /// <summary>
        /// Filled only by Delete and SetTargetList, and created only when a navigation parameter is
        /// given, so it stays null for the design-time constructor.
        /// </summary>
        public List<SeempVesselMasterComment> _commentsList;
        /// <summary>
        /// Together with _comments, decides whether InitTargetList applies a default comment to
        /// every built item.
        /// </summary>
        private bool _hasComments = false;
        private string _comments = null;

        private bool _canEditView;
        #endregion

        #region Properties
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }

        private ViewModelBase.SeempVesselMasterCommentViewModel _parameterDetail;
        public ViewModelBase.SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }

        private ShipSpecificTargetCollectionViewModel _targetList;
        public ShipSpecificTargetCollectionViewModel TargetList
        {
            get { return _targetList; }
            set { Set(() => TargetList, ref _targetList, value); }
        }

        private ViewModelBase.SeempVesselMasterCommentViewModel _selectedTarget;
        public ViewModelBase.SeempVesselMasterCommentViewModel SelectedTarget
        {
            get { return _selectedTarget; }
            set
            {
                // Set returns true only when the value actually changed, so the delete command's
                // can-execute is re-queried only then; _deleteCommand is null until DeleteCommand
                // is first read.
                if (Set(() => SelectedTarget, ref _selectedTarget, value))
                {
                    if (_deleteCommand != null)
                    {
                        _deleteCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        private bool _isEditable;
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        private bool _isApproveVisible = false;
        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }

        private bool _isApproveEditable = false;
        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set { Set(() => IsApproveEditable, ref _isApproveEditable, value); }
        }

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete)); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// With a null param nothing is set up: TargetList and _commentsList stay null and no
        /// callback is stored.
        /// </summary>
        public ShipSpecificTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null)
           : base(context)
        {
            if (param != null)
            {
                _parameter = param;
                CanEditView = param.CanEditView;
                _commentsList = new List<SeempVesselMasterComment>();
                ParameterDetail = (param.SharedObj as ViewModelBase.SeempVesselMasterCommentViewModel);

                // With CanEditView true and status Submitted, IsApproveEditable becomes true and
                // IsEditable false; with any other status, IsApproveEditable is false and
                // IsEditable true.
                IsApproveVisible = (param.Status == SeempStatus.Submitted);
                _hasComments = param.HasComments;
                _comments = param.Comments;

                if (!param.CanEditView)
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }
                else
                {
                    // The callback is kept only in edit mode, so read-only views never notify the
                    // caller.
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }

                InitTargetList();
            }
        }

        /// <summary>
        /// Design-time constructor: _parameter is null, so InitTargetList returns at once and
        /// TargetList stays null.
        /// </summary>
        public ShipSpecificTargetViewModel() : base(NavigationContext.DesignContext())
        {
            InitTargetList();
            IsEditable = true;
        }

        private void InitTargetList()
        {
            if (_parameter == null)
            {
                return;
            }

            // A new collection replaces any previous one and receives the same external callback.
            TargetList = new ShipSpecificTargetCollectionViewModel(NavigationContext, _parameter.VesselId, _parameter.SphId, _raiseExternalCommand);

            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null)
            {
                if (ParameterDetail.Entity.SubCategoryComment.Any())
                {
                    int counter = 0;
                    foreach (SeempVesselMasterComment item in ParameterDetail.Entity.SubCategoryComment)
                    {
                        ViewModelBase.SeempVesselMasterCommentViewModel targetvm = new ViewModelBase.SeempVesselMasterCommentViewModel(item, NavigationContext, false);

                        // This runs for every entry, so with three entries AddIsDirty and the
                        // callback run three times.
                        if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                        {
                            targetvm.SetDefaultComment(_comments);
                            AddIsDirty();
                            RaiseExtenalCommand();
                        }

                        // For entries with their own non-blank comment, SetDefaultComment is
                        // called again with that comment after any shared default. Entries with a
                        // blank comment are not added but still pass their ScaId below.
                        if (!string.IsNullOrWhiteSpace(item.Comment))
                        {
                            // The counter advances only for added entries: comments "a", "" and
                            // "b" give "Ship Specific 1" and "Ship Specific 2".
                            counter = counter + 1;
                            targetvm.CategoryName = "Ship Specific " + counter;
                            targetvm.SetDefaultComment(item.Comment);
                            TargetList.Add(targetvm);
                        }

                        // Overwritten on each pass, so the collection ends with the last entry's
                        // ScaId.
                        TargetList.ScaId = item.ScaId;
                    }
                }
            }

           
            

            // Only items present at this point get the handlers. ValidateComments is replaced with
            // one that always returns true, so blank comments are reported by Validate here
            // instead.
            if (CanEditView)
            {
                ParameterDetail.SetStartMarkDirty();
                ParameterDetail.PropertyChanged += RaiseExternalChanges;

                TargetList.ToList().ForEach(x => x.SetStartMarkDirty());
                TargetList.ToList().ForEach(x => x.PropertyChanged += RaiseExternalChanges);
                TargetList.ToList().ForEach(x => x.ValidateComments = () => true);
            }
        }

        /// <summary>
        /// Adapts the PropertyChanged signature to RaiseExtenalCommand; sender and arguments are
        /// ignored.
        /// </summary>
        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        private void RaiseExtenalCommand()
        {
            if(_raiseExternalCommand!=null)
            {
                _raiseExternalCommand.Invoke();
            }
        }

        /// <summary>
        /// Appends without clearing, so a second call adds every current entity again, after any
        /// entries already recorded by Delete.
        /// </summary>
        public void SetTargetList()
        {
            if (TargetList != null && TargetList.Any())
            {
                TargetList.ToList().ForEach(x => _commentsList.Add(x.Entity));
            }
        }

        /// <summary>
        /// Also re-queried whenever SelectedTarget changes.
        /// </summary>
        private bool CanDelete()
        {
            return TargetList != null && TargetList.Any() && SelectedTarget != null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null or empty list is valid. The loop stops at the first blank comment, so only one
        /// alert is shown.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (TargetList != null && TargetList.Any())
            {
                foreach (ViewModelBase.SeempVesselMasterCommentViewModel targetVM in TargetList)
                {
                    isValid = !string.IsNullOrWhiteSpace(targetVM.Comment) && isValid;
                    if (!isValid)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Ship specific comments cannot be blank.");
                        break;
                    }
                }
            }

            return isValid;
        }

        private void Delete()
        {
            // Requires more than one item so the list never becomes empty; with exactly one item
            // only the error is shown.
            if (TargetList.ItemsCount > 1)
            {
                VMService.DialogService.Confirm("Do you really want to delete the selected ship specific?",
                (result) =>
                {
                    // A null or false dialog result leaves the list unchanged.
                    if (result.HasValue && result.Value)
                    {
                        this.AddIsBusy();
                        // Only a selection with an SpcId is flagged for deletion and recorded in
                        // _commentsList; one without an SpcId is just removed from the list.
                        if (SelectedTarget != null && SelectedTarget.Entity != null && SelectedTarget.SpcId != null)
                        {
                            SelectedTarget.Delete = true;
                            _commentsList.Add(SelectedTarget.Entity);
                        }
                        TargetList.Remove(SelectedTarget);

                        VMService.DialogService.AlertOnUI(MessageType.Success, "Ship specific deleted successfully.");
                        this.RemoveIsBusy();
                    }
                });
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "There should be at least one ship specific.");
            }
        }


        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }

            // Each item's dirty state is cleared before the list is emptied and dropped, then base
            // cleanup runs last.
            if (TargetList != null)
            {
                TargetList.ToList().ForEach(x => x.PropertyChanged -= null);
                TargetList.ToList().ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
