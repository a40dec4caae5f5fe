/*
 * Keeps the list of jobs linked to the current record and lets the user link or unlink one job at
 * a time. Mapping opens a single-select job dialog, passing the ids of jobs still linked, and the
 * dialog hands its selection back to FillMapList. Unlinking asks for confirmation first, then only
 * flags the job as deleted, so a later map of the same job brings the existing entry back. Both
 * paths end in RaiseCommandChange, which re-evaluates the commands and notifies the owner through
 * OnRaiseActionChange.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkJobMaintainer
{
    public partial class CommonLinkJobMaintainerCollectionViewModel : SpecialisedObservableCollection<Module.ViewModelBase.GenericSearchJobResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Created lazily by the command properties; Cleanup sets them back to null, so a later
        /// property read builds fresh commands.
        /// </summary>
        RelayCommand _mapJobLinkCommand;
        RelayCommand<string> _unmapJobLinkCommand;
        #endregion

        /// <summary>
        /// Raised after the map and unmap commands were re-evaluated, so the owner can update its own actions.
        /// </summary>
        public Action OnRaiseActionChange;

        public CommonLinkJobMaintainerCollectionViewModel()
        {
        }

        public CommonLinkJobMaintainerCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #region Commands
        public RelayCommand MapJobLinkCommand
        {
            get
            {
                return _mapJobLinkCommand ??
                (
                    _mapJobLinkCommand = new RelayCommand(MapJobLink, CanMapJobLink)

                );
            }
        }

        public RelayCommand<string> UnMapJobLinkCommand
        {
            get
            {
                return _unmapJobLinkCommand ??
                (
                    _unmapJobLinkCommand = new RelayCommand<string>(UnMapJobLink)

                );
            }
        }

        private bool CanMapJobLink()
        {
            // Mapping is allowed only while no entry is still linked. For example, two entries
            // that are both IsDeleted give a count of 0 and enable the command, while one entry
            // not deleted disables it.
            return Items != null && (!Items.Any() || Items.Where(x => !x.IsDeleted).Count() < 1);
        }

        private void MapJobLink()
        {
            var param = new CommonViewNavigationParameter
            {
                OnDataSaveAction = FillMapList,
                IsFinalSave = false,
                ExistingIds = Items != null && Items.Any(x => !x.IsDeleted) ? Items.Where(x => !x.IsDeleted).Select(x => x.JobId).ToList() : null,
                IsSingleSelect = true
            };
            VMService.ModuleNavigationService.Common.NavigateCommonLinkJobMaintainerDialogView(NavigationContext, param);
        }

        /// <summary>
        /// Receives the dialog's selection; anything other than a List of GenericSearchJobResponse
        /// is ignored.
        /// </summary>
        private void FillMapList(object obj)
        {
            if (Items != null)
            {

                if (obj != null && obj is List<GenericSearchJobResponse>)
                {
                    var data = obj as List<GenericSearchJobResponse>;
                    if (data != null && data.Any())
                    {
                        data.ForEach(x =>
                        {
                            // An id already present, even if flagged deleted, is revived instead
                            // of added again, so Items never holds two entries for one job.
                            if (Items.Any(j => j.JobId == x.JobId))
                            {
                                var item = Items.Where(j => x.JobId == j.JobId).FirstOrDefault();
                                if (item != null)
                                {
                                    item.IsDeleted = false;
                                }
                                item = null;
                            }
                            else
                            {
                                Add(new GenericSearchJobResponseViewModel(x, NavigationContext, true));
                            }
                        });
                    }
                }

            }
            // Runs even when nothing was added, so the map command is disabled again once a job is
            // linked.
            RaiseCommandChange();
        }

        private void UnMapJobLink(string jobId)
        {
            // Blank ids and an empty list skip the dialog entirely.
            if (!string.IsNullOrWhiteSpace(jobId) && Items != null && Items.Any())
            {
                var dialogParameter = new DialogParameters
                {
                    Content = "Do you want to unlink selected Job?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>((value) =>
                    {
                        // The dialog reports a nullable bool; only an explicit true unlinks, while
                        // false or null leaves every entry unchanged.
                        if (Equals(value, true))
                        {
                            var item = Items.Where(x => x.JobId == jobId).FirstOrDefault();
                            if (item != null)
                            {
                                // Flagged rather than removed, so the entry stays in Items and the
                                // map command becomes available again.
                                item.IsDeleted = true;
                            }
                            item = null;
                            RaiseCommandChange();
                        }
                    }),
                };
                VMService.DialogService.Confirm(dialogParameter);
            }
        }
        #endregion

        #region Action
        private void RaiseCommandChange()
        {
            // Checking the fields instead of the properties avoids creating a command only to
            // raise its event.
            if (_mapJobLinkCommand != null)
            {
                MapJobLinkCommand.RaiseCanExecuteChanged();
            }

            if (_unmapJobLinkCommand != null)
            {
                UnMapJobLinkCommand.RaiseCanExecuteChanged();
            }

            if (OnRaiseActionChange != null)
            {
                OnRaiseActionChange();
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_mapJobLinkCommand != null)
            {
                _mapJobLinkCommand = null;
            }
            if (_unmapJobLinkCommand != null)
            {
                _unmapJobLinkCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
