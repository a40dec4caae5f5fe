/*
 * Wraps a LinkedDefect for a list of defects linked to a record. It exposes the due and completed
 * dates with write-through and dirty tracking. It offers a command that opens the linked defect in
 * the defect manager's add/edit view, and an unmap command that flags the link deleted and
 * notifies the owner. Cleanup removes every NavigatingViewDefects subscriber and the delete
 * callback before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkedDefectViewModel : BaseEntityWrapper<LinkedDefect>
    {
        #region Properties

        #region Mapped Properties
        /// <summary>
        /// Writes through only when Entity exists and marks it dirty only on a real change; the
        /// notification is raised whenever Entity exists.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity == null ? null : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? DateCompleted
        {
            get { return Entity == null ? null : Entity.DateCompleted; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateCompleted, value))
                    {
                        Entity.DateCompleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateCompleted);
                }
            }
        }
        #endregion

        #region Unmapped Properties
        public event EventHandler NavigatingViewDefects;
        /// <summary>
        /// A single public delegate field, so assigning with = replaces any earlier subscriber.
        /// </summary>
        public Action OnDeletedChanged;

        private bool _isDeleted;
        private bool _isCorrectiveActionLinked;
        #endregion

        #region Commands

        private RelayCommand _viewDefectDetailsCommand;
        public RelayCommand ViewDefectDetailsCommand
        {
            // Created on first access and then reused, so bindings always see the same command
            // instance.
            get { return _viewDefectDetailsCommand ?? (_viewDefectDetailsCommand = new RelayCommand(ViewDefectDetails)); }
        }

        private RelayCommand _unmapCommand;
        public RelayCommand UnmapCommand
        {
            // CanUnmap decides whether the command can execute.
            get { return _unmapCommand ?? (_unmapCommand = new RelayCommand(Unmap, CanUnmap)); }
        }
        #endregion
        #endregion

        #region Methods

        #region Command Functions

        private void Unmap()
        {
            // The flag is set before the callback, so the owner sees IsDeleted as true when it
            // reacts.
            IsDeleted = true;
            if (OnDeletedChanged != null)
            {
                OnDeletedChanged();
            }
        }

        private void ViewDefectDetails()
        {
            // Subscribers are notified before navigation starts.
            if (NavigatingViewDefects != null) { NavigatingViewDefects(this, EventArgs.Empty); }

            // The form name falls back to Constant.Tec01 when GlobalSettings is null or its
            // DefectFormName is blank.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, Category, null, VesselId, null, DwoId, VMService.ModuleService.GlobalSettings == null || string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? Constant.Tec01 : VMService.ModuleService.GlobalSettings.DefectFormName, null, false, true, null, null, false, false, IsCorrectiveActionLinked);
        }
        #endregion


        #region Cleanup
        public override void Cleanup()
        {
            if (NavigatingViewDefects != null)
            {
                // GetInvocationList returns a separate array, so removing handlers inside the loop
                // does not disturb the iteration.
                foreach (EventHandler receiver in NavigatingViewDefects.GetInvocationList())
                {
                    NavigatingViewDefects -= receiver;
                }
                NavigatingViewDefects = null;
            }
            OnDeletedChanged = null;

            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
