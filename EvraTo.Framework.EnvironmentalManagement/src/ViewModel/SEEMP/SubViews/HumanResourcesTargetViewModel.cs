/*
 * Builds the item list for a human resources target screen from the sub-category comments held on
 * a shared SEEMP comment view model passed in the navigation parameter. The constructor copies
 * flags from that parameter and derives the edit and approve flags from the status. It then calls
 * InitTargetList, which relies on those fields already being set. When the view can be edited,
 * property changes on the shared detail and on every list item are forwarded to an optional caller
 * callback. Cleanup detaches the item handlers and releases the detail and the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
    public class HumanResourcesTargetViewModel : BaseViewModel
    {
        /// <summary>
        /// Caller-supplied notifier. It is assigned only when the view can be edited, so otherwise
        /// RaiseExtenalCommand does nothing.
        /// </summary>
        private Action _raiseExternalCommand;
        /// <summary>
        /// Copied from the parameter before InitTargetList runs. When it is set and the comment
        /// text is not blank, every built item gets that text as its default comment.
        /// </summary>
        private bool _hasComments;
        private string _comments;

        private bool _canEditView;
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }

        private SeempVesselMasterCommentViewModel _parameterDetail;
        public SeempVesselMasterCommentViewModel ParameterDetail
        {
            get { return _parameterDetail; }
            set { Set(() => ParameterDetail, ref _parameterDetail, value); }
        }

        private List<SeempVesselMasterCommentViewModel> _targetList;
        public List<SeempVesselMasterCommentViewModel> TargetList
        {
            get { return _targetList; }
            set { Set(() => TargetList, ref _targetList, value); }
        }

        private bool _isEditable;
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        private bool _isApproveVisible;
        public bool IsApproveVisible
        {
            get { return _isApproveVisible; }
            set { Set(() => IsApproveVisible, ref _isApproveVisible, value); }
        }

        private bool _isApproveEditable;
        public bool IsApproveEditable
        {
            get { return _isApproveEditable; }
            set { Set(() => IsApproveEditable, ref _isApproveEditable, value); }
        }

        public HumanResourcesTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null) : base(context)
        {
            if (param != null)
            {
                CanEditView = param.CanEditView;
                ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
                // Approval controls show only for a Submitted status.
                IsApproveVisible = param.Status == SeempStatus.Submitted;
                _hasComments = param.HasComments;
                _comments = param.Comments;
                if (!param.CanEditView)
                {
                    IsApproveEditable = false;
                    IsEditable = false;
                }
                else
                {
                    _raiseExternalCommand = RaiseExternalCommandChange;
                    // A Submitted status in an editable view gives IsApproveEditable true and
                    // IsEditable false, and any other status gives the reverse. An editable view
                    // therefore allows either approving or editing, never both.
                    IsApproveEditable = IsApproveVisible;
                    IsEditable = !IsApproveVisible;
                }

                // Must run after the assignments above, since it reads ParameterDetail, the
                // comment fields, CanEditView and the stored callback.
                InitTargetList();
            }
        }

        /// <summary>
        /// Parameterless constructor on a design context. ParameterDetail stays null, so the list
        /// is empty, and CanEditView stays false, so the change subscriptions are skipped.
        /// </summary>
        public HumanResourcesTargetViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            InitTargetList();
            IsEditable = true;
        }

        private void InitTargetList()
        {
            TargetList = new List<SeempVesselMasterCommentViewModel>();

            // Each sub-category comment entity gets its own wrapper view model built on this
            // view's navigation context.
            if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
            {
                foreach (SeempVesselMasterComment seempVesselMasterComment in ParameterDetail.Entity.SubCategoryComment)
                {
                    var item = new SeempVesselMasterCommentViewModel(seempVesselMasterComment, NavigationContext, false);
                    // When default comments apply, the view is marked dirty and the callback fires
                    // once per item, so three sub-categories give three calls.
                    if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
                    {
                        item.SetDefaultComment(_comments);
                        AddIsDirty();
                        RaiseExtenalCommand();
                    }

                    TargetList.Add(item);
                }
            }

            // Clears both display values on every item. This runs before SetStartMarkDirty below,
            // so the cleared values are already in place when that is called.
            TargetList.ForEach(x => x.TargetValueWithUnit = null);
            TargetList.ForEach(x => x.RollingAverage = null);

            if (CanEditView)
            {
                // From here on, the shared detail and each item forward any property change to the
                // caller callback.
                ParameterDetail.SetStartMarkDirty();
                ParameterDetail.PropertyChanged += RaiseExternalChanges;
                TargetList.ForEach(x => x.SetStartMarkDirty());
                TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
            }
        }

        private void RaiseExternalChanges(object sender, PropertyChangedEventArgs e)
        {
            RaiseExtenalCommand();
        }

        private void RaiseExtenalCommand()
        {
            if (_raiseExternalCommand != null)
            {
                _raiseExternalCommand.Invoke();
            }
        }

        public override void Cleanup()
        {
            if (ParameterDetail != null)
            {
                ParameterDetail.Cleanup();
                ParameterDetail = null;
            }

            if (TargetList != null)
            {
                // Handlers are detached before the list is dropped, so the items no longer call
                // back into this view.
                TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
                TargetList.ForEach(x => x.ClearIsDirty());
                TargetList.Clear();
                TargetList = null;
            }

            base.Cleanup();
        }
    }
}
