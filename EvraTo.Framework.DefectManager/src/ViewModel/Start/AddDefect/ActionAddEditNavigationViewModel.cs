/*
 * Holds one action-taken entry for an add-or-edit dialog and returns it through the messenger when
 * it is saved. Refresh reads a dictionary parameter: a null "ActionDetail" starts a new entry
 * dated today, and otherwise the listed fields are copied into a new entry, so edits never touch
 * the passed-in object. Each property change on the entry re-evaluates the Add command, which is
 * enabled only while the entry is dirty. Add validates the entry, sends it with the token
 * "ActionAddEditToken" and then closes. Cleanup unhooks the handler and drops the entry, the
 * command and the parameter.
 */
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class ActionAddEditNavigationViewModel:BaseNavigationViewModel
    {
        #region fields
        /// <summary>
        /// Kept from the last Refresh so that Cleanup can empty and release it.
        /// </summary>
        private Dictionary<string,object> _parameter;
        private DefectActionTakenViewModel _actionDetail;
        /// <summary>
        /// Filled from the "MaximumActionDate" parameter; this class only stores and exposes it.
        /// </summary>
        private DateTime? _startDate;

        private RelayCommand _addCommand;
        #endregion
        #region Properties
        /// <summary>
        /// Gets/sets selected action detail
        /// </summary>
        public DefectActionTakenViewModel ActionDetail
        {
            get { return _actionDetail; }
            set { Set(() => ActionDetail, ref _actionDetail, value); }
        }
        /// <summary>
        /// Gets/sets start date for validation
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }
        #endregion
        #region Commmands
        /// <summary>
        /// Gets the handle Add command
        /// </summary>
        public RelayCommand AddCommand
        {
            // Created on first read; CanAdd decides whether it is enabled.
            get { return _addCommand??(_addCommand=new RelayCommand(Add,CanAdd)); }
        }
        #endregion
        #region Constructor
        public ActionAddEditNavigationViewModel() : base("", "", null)
        {
          // The sample values are used only by the designer.
          if (IsInDesignMode)
          {
              ActionDetail = new DefectActionTakenViewModel(Common.Services.Default.NavigationContext.DesignContext());
              ActionDetail.DatId = "GLAS00000011";
              ActionDetail.ReportedBy = "Jane Doe";
              ActionDetail.Action = "Defect action inserted";
              ActionDetail.Date = new DateTime(2018, 04, 16);
              ActionDetail.Cleared = false;
          }
        }



        #endregion

        #region overrides


        protected override void Refresh(object parameter)
        {
            // A parameter that is not a dictionary gives null, which skips the set-up below and
            // leaves ActionDetail unchanged.
            _parameter = parameter as Dictionary<string, object>;
            DefectActionTakenViewModel oldActionDetail = null;
            if (_parameter!=null)
            {
                // The dictionary indexer throws KeyNotFoundException if a key is absent, so
                // callers must supply both keys, with null values where they have none.
                oldActionDetail = _parameter["ActionDetail"] as DefectActionTakenViewModel;
                // A missing value or a value of another type becomes null.
                StartDate =_parameter["MaximumActionDate"] as DateTime?;

                if (oldActionDetail == null)
                {
                    Title = "Add Action";
                    ActionDetail = new DefectActionTakenViewModel(new EvraTo.Contracts.Custom.DefectManager.DefectActionTaken(), NavigationContext, false);
                    // Uses today's date with no time of day, for example 2018-04-16 00:00.
                    ActionDetail.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    // Called after the fields are filled in; CanAdd then relies on this entry's
                    // IsDirty.
                    ActionDetail.SetStartMarkDirty();
                }
                else
                {
                    Title = "Edit Action";
                    // Edit mode works on a copy: only these eight fields are carried over into a
                    // new entity.
                    ActionDetail = new DefectActionTakenViewModel(new EvraTo.Contracts.Custom.DefectManager.DefectActionTaken(), NavigationContext, false)
                    {
                        Date = oldActionDetail.Date,
                        Action = oldActionDetail.Action,
                        SerialNumber = oldActionDetail.SerialNumber,
                        ReportedBy = oldActionDetail.ReportedBy,
                        Cleared = oldActionDetail.Cleared,
                        DatId = oldActionDetail.DatId,
                        DwoId = oldActionDetail.DwoId,
                        ReportedById = oldActionDetail.ReportedById

                    };
                    ActionDetail.SetStartMarkDirty();
                }

            }
            // Each change on the entry calls RaiseCommandChanges, which keeps the Add button state
            // current.
            if (ActionDetail != null)
            {
                ActionDetail.PropertyChanged += ActionDetail_PropertyChanged;
            }
           
        }

        public override bool CanClose()
        {
            // The dialog cannot be closed while a busy operation is running.
            return !IsBusy;
        }

        #endregion

        #region methods

        private bool CanAdd()
        {
            return ActionDetail != null && ActionDetail.IsDirty;
        }

        private void Add()
        {
            // If validation fails, nothing is sent and the dialog stays open for correction.
            if (ActionDetail.Validate())
            {
                // The message is sent before the dialog closes, so receivers registered for this
                // token get the entry while this view model still holds it.
                Messenger.Default.Send(ActionDetail, "ActionAddEditToken");
                CloseAfterSave();
            }
        }
        #endregion

        #region events

        void ActionDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        #endregion

        public override void RaiseCommandChanges()
        {
            // The null check avoids creating the command only to refresh its state.
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (ActionDetail != null)
            {
                // The handler is unhooked before the entry is cleaned up, so later changes no
                // longer reach this view model.
                ActionDetail.PropertyChanged -= ActionDetail_PropertyChanged;
                ActionDetail.Cleanup();
                ActionDetail = null;
            }
            if (_addCommand != null)
            {
                _addCommand = null;
            }
            if (_parameter != null)
            {
                _parameter.Clear();
                _parameter = null;
            }
            base.Cleanup();
        }
    }
}
