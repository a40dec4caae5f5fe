/*
 * Wraps a PortDefectManagerDetails entity so a view can bind to it, and launches defect-related
 * navigation and alerts from it. Each data property reads from and writes through to Entity. A
 * setter marks the wrapper dirty only when the value really changes, but raises its change
 * notification on every assignment while an entity is present. Two lazily built relay commands and
 * several public methods take the current property values and pass them to
 * VMService.ModuleNavigationService or VMService.DialogService. The three private flags back the
 * view-only IsErrorTriangleVisible, CanViewDetail and CanExecuteRequisition properties and start
 * out false.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortDefectManagerDetailsViewModel : BaseEntityWrapper<PortDefectManagerDetails>
    {
        /// <summary>
        /// Backing field for CanViewDetail; false until something sets the property.
        /// </summary>
        private bool _canViewDetail;
        /// <summary>
        /// Backing field for CanExecuteRequisition; false until something sets the property.
        /// </summary>
        private bool _canExecuteRequisition;
        /// <summary>
        /// Backing field for IsErrorTriangleVisible; SetTriangleVisibility writes it directly,
        /// bypassing the property setter.
        /// </summary>
        private bool _isErrorTriangleVisible;
        /// <summary>
        /// Every entity-backed property below follows this pattern: the getter returns null when
        /// Entity is null, and the setter does nothing at all in that case. Otherwise
        /// AddConditionalIsDirty runs only when the static Equals finds the old and new values
        /// different, so assigning "A" over "A" leaves the dirty state alone. The change
        /// notification is still raised either way.
        /// </summary>
        public string PpaId
        {
            get
            {
                return Entity?.PpaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PpaId, value))
                    {
                        Entity.PpaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PpaId);
                }
            }
        }
        public string PosId
        {
            get
            {
                return Entity?.PosId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        public string VmaId
        {
            get
            {
                return Entity?.VmaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VmaId);
                }
            }
        }
        public string DwoId
        {
            get
            {
                return Entity?.DwoId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        public string DefectNumber
        {
            get
            {
                return Entity?.DefectNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectNumber, value))
                    {
                        Entity.DefectNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefectNumber);
                }
            }
        }
        public string DefectName
        {
            get
            {
                return Entity?.DefectName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefectName);
                }
            }
        }
        public string Category
        {
            get
            {
                return Entity?.Category;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Category);
                }
            }
        }
        /// <summary>
        /// Nullable values are boxed for Equals, so null against null counts as unchanged, and 3
        /// against 3 compares by value rather than by reference.
        /// </summary>
        public int? RequisitionCount
        {
            get
            {
                return Entity?.RequisitionCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequisitionCount, value))
                    {
                        Entity.RequisitionCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequisitionCount);
                }
            }
        }
        public string StatusId
        {
            get
            {
                return Entity?.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string Status
        {
            get
            {
                return Entity?.Status;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public string StatusDescription
        {
            get
            {
                return Entity?.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        /// StartDate also sets the window of the postpone dialog opened by
        /// OpenPostPoneActivityDialog.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return Entity?.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EstimatedCompleteDate
        {
            get
            {
                return Entity?.EstimatedCompleteDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedCompleteDate, value))
                    {
                        Entity.EstimatedCompleteDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedCompleteDate);
                }
            }
        }
        public DateTime? ActualCompleteDate
        {
            get
            {
                return Entity?.ActualCompleteDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualCompleteDate, value))
                    {
                        Entity.ActualCompleteDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActualCompleteDate);
                }
            }
        }
        public bool? IsCritical
        {
            get
            {
                return Entity?.IsCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        /// <summary>
        /// OriginalDueDate is the date SetTriangleVisibility checks against the current time.
        /// </summary>
        public DateTime? OriginalDueDate
        {
            get
            {
                return Entity?.OriginalDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }
        public string PgrId
        {
            get
            {
                return Entity?.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public string PtrId
        {
            get
            {
                return Entity?.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public DateTime? RequestedDueDate
        {
            get
            {
                return Entity?.RequestedDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        public DateTime? RescheduledDueDate
        {
            get
            {
                return Entity?.RescheduledDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduledDueDate, value))
                    {
                        Entity.RescheduledDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduledDueDate);
                }
            }
        }

        /// <summary>
        /// VesselId is passed to every navigation call in this class, so an empty value travels
        /// unchanged into each target screen.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        #region Command

        /// <summary>
        /// Cached command instance, created on first read of ViewDefectDetailCommand and reused
        /// afterwards.
        /// </summary>
        private RelayCommand _viewDefectDetailCommand;
        public RelayCommand ViewDefectDetailCommand
        {
            get
            {
                // The null-coalescing assignment builds the command only once, so every binding
                // shares a single instance tied to ViewDefectDetail.
                return _viewDefectDetailCommand ?? (_viewDefectDetailCommand = new RelayCommand(ViewDefectDetail, CanViewDetail));
            }
        }
        private RelayCommand _viewLinkRequisition;
        public RelayCommand ViewLinkRequisitionCommand
        {
            get
            {
                // Built once on first access in the same way, and runs ViewLinkRequisition.
                return _viewLinkRequisition ?? (_viewLinkRequisition = new RelayCommand(ViewLinkRequisition, CanExecuteRequisition));
            }
        }
        #endregion

        /// <summary>
        /// Opens the common postpone-to-next-port-call dialog for this card. It passes ID as the
        /// popup origin and a window running from StartDate to 90 days later. For example, a
        /// StartDate of 1 March gives a ToDate of 30 May. When StartDate is null, the
        /// null-conditional call makes both ends of the window null.
        /// </summary>
        public void OpenPostPoneActivityDialog()
        {
            VMService.ModuleNavigationService.Common.NavigateToCommonPostponeToNextPortCallDialog(NavigationContext,
               new CommonViewNavigationParameter
               {
                   VesselId = VesselId,
                   PopupOrigin = ID,
                   PpaId = PpaId,
                   FromDate = StartDate,
                   ToDate = StartDate?.AddDays(90),
                   ModuleName = PortPlanningPosponeModules.PortDefectManager
               });
        }

        /// <summary>
        /// Turns the warning triangle on when the original due date is now or already past. A null
        /// OriginalDueDate makes the lifted comparison false. The method only ever sets the flag to
        /// true, so it never clears a flag that was set earlier.
        /// </summary>
        private void SetTriangleVisibility()
        {
            if (OriginalDueDate <= DateTime.Now)
            {
                _isErrorTriangleVisible = true;
            }

            // Raised whether or not the flag changed, because the field was written directly
            // instead of through the property setter.
            RaisePropertyChanged(() => IsErrorTriangleVisible);
        }

        /// <summary>
        /// Opens the add/edit defect screen for this card. ID, PgrId, PtrId, VesselId and DwoId are
        /// passed by position, and every other argument is a fixed null or bool literal.
        /// </summary>
        private void ViewDefectDetail()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID,
                    PgrId, PtrId, VesselId, null, DwoId, null, null, false, true,
                    null, null, false, false, false);
        }

        /// <summary>
        /// Opens the linked-requisition view. It builds a DefectWorkBasketResponse holding only the
        /// name, number, DwoId and requisition count, so all its other members keep their default
        /// values.
        /// </summary>
        private void ViewLinkRequisition()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateRequisition(NavigationContext, new DefectWorkBasketResponse
            {
                DefectName = DefectName,
                DefectNumber = DefectNumber,
                DwoId = DwoId,
                RequisitionCount = RequisitionCount
            }, VesselId);
        }

        /// <summary>
        /// Opens the defect manager for this vessel, filtered to the calendar month that contains
        /// the current day. The vessel selection is passed as a vessel-type menu item with no
        /// display text. DwoId goes along as the third argument.
        /// </summary>
        public void NavigateToDefects()
        {
            // Declared nullable, but it is always assigned, so the later reads of .Value cannot
            // fail.
            DateTime? currentDate = DateTime.Now;

            // The first day of the current month at midnight.
            var startFromDate = new DateTime(currentDate.Value.Year, currentDate.Value.Month, 1);
            // One month on, minus one day, gives the last day of the month at midnight. For a day
            // in February of a leap year, the range runs from the 1st to the 29th.
            var startToDate = startFromDate.AddMonths(1).AddDays(-1);

           var SelectedVessel = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = null,
                    Identifier = VesselId
                };
                var selectedUserFilters = new DefectWorkBasketResquest
                    {
                        FromDate = startFromDate,
                        ToDate = startToDate,
                        VesselId = VesselId
                    };
                // The request has just been constructed, so these guards make sure both lists
                // exist before AddRange runs below. Category is only created empty and never
                // filled here.
                if (selectedUserFilters.Status == null)
                {
                    selectedUserFilters.Status = new List<string>();
                }

                if (selectedUserFilters.Category == null)
                {
                    selectedUserFilters.Category = new List<string>();
                }

                // A fixed set of five status codes is appended as the status filter; these
                // literals are the only statuses requested.
                var status = new List<string> { "DWO", "RS", "CA", "CP", "RO" };

                selectedUserFilters.Status.AddRange(status);

                this.VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(SelectedVessel, selectedUserFilters, DwoId);
        }

        /// <summary>
        /// The setter writes the value and notifies on every assignment, with no equality check.
        /// </summary>
        public bool IsErrorTriangleVisible
        {
            get { return _isErrorTriangleVisible; }
            set
            {
                _isErrorTriangleVisible = value;
                RaisePropertyChanged(() => IsErrorTriangleVisible);
            }
        }

        /// <summary>
        /// Settable flag with the same always-notify setter.
        /// </summary>
        public bool CanViewDetail
        {
            get { return _canViewDetail; }
            set
            {
                _canViewDetail = value;
                RaisePropertyChanged(() => CanViewDetail);
            }
        }

        /// <summary>
        /// Settable flag with the same always-notify setter.
        /// </summary>
        public bool CanExecuteRequisition
        {
            get { return _canExecuteRequisition; }
            set
            {
                _canExecuteRequisition = value;
                RaisePropertyChanged(() => CanExecuteRequisition);
            }
        }
        /// <summary>
        /// Parameterless constructor. It runs the base default constructor and sets nothing itself.
        /// </summary>
        public PortDefectManagerDetailsViewModel()
        {
        }

        /// <summary>
        /// Forwards the entity, navigation context and isStartMarkingDirty to the base wrapper,
        /// together with two fixed flags. isStartMarkingDirty defaults to true when the caller
        /// omits it.
        /// </summary>
        public PortDefectManagerDetailsViewModel(PortDefectManagerDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// True only when a port activity id is present.
        /// </summary>
        public bool HasPortActivity => !string.IsNullOrWhiteSpace(PpaId);

        /// <summary>
        /// Shows a fixed information alert through the dialog service. Nothing on this card
        /// changes.
        /// </summary>
        public void ShowCompletedToOtherCardAlert()
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "A completed defect card cannot be moved to another state.");
        }

        /// <summary>
        /// Shows a fixed information alert that directs the user to the Defect Manager module. The
        /// card stays unchanged.
        /// </summary>
        public void ShowCantMoveDefectManagerCardAlert()
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Kindly update the defect from the Defect Manager module.");
        }
    }
}
