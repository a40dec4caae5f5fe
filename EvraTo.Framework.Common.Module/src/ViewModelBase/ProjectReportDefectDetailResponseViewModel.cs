/*
 * Wraps a ProjectReportDefectDetailResponse entity so a view can bind to its defect, vessel,
 * status and project fields and jump from a row to the vessel or to the defect. Every property
 * reads the wrapped Entity and returns null when there is none. Setters write back only while an
 * entity is present, mark the wrapper dirty through AddConditionalIsDirty only on a real change,
 * and raise a change notification whenever an entity is present. Two date-only properties drop the
 * time of day for filtering. Two lazily built RelayCommands call VMService's module navigation
 * service when the required identifiers are non-blank.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ProjectReportDefectDetailResponseViewModel : BaseEntityWrapper<ProjectReportDefectDetailResponse>
    {
        /// <summary>
        /// Backing fields for the commands, left null until each command property is first read.
        /// </summary>
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _navigateToDefectLinkCommand;

        /// <summary>
        /// Every string and date property below follows this pattern. With no Entity the setter
        /// does nothing at all: the value is dropped, nothing is marked dirty and no notification
        /// is raised.
        /// </summary>
        public string DwoId
        {
            get => Entity?.DwoId;
            set
            {
                if (Entity != null)
                {
                    // The static Equals accepts null on either side, so clearing a null field to
                    // null, or setting "A" over "A", counts as no change and leaves the dirty
                    // state alone.
                    if (!Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change, so bound controls re-read the
                    // property on every assignment made while an entity exists.
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        /// <summary>
        /// VesId is the key both navigation methods check first; a null, empty or whitespace value
        /// turns both commands into no-ops.
        /// </summary>
        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string TechnicalOffice
        {
            get => Entity?.TechnicalOffice;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalOffice, value))
                    {
                        Entity.TechnicalOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechnicalOffice);
                }
            }
        }

        public string DefectName
        {
            get => Entity?.DefectName;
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

        public string DefectNumber
        {
            get => Entity?.DefectNumber;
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

        /// <summary>
        /// StatusId, StatusName and StatusShortCode are stored independently; setting one does not
        /// update or notify the other two.
        /// </summary>
        public string StatusId
        {
            get => Entity?.StatusId;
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

        public string StatusName
        {
            get => Entity?.StatusName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusName, value))
                    {
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusName);
                }
            }
        }

        public string StatusShortCode
        {
            get => Entity?.StatusShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public DateTime? ReportedDate
        {
            // A null Entity yields a null date rather than throwing, matching the null-conditional
            // getters of the string properties.
            get => Entity != null ? Entity.ReportedDate : default(DateTime?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }

        public DateTime? EstimatedCompleteDate
        {
            // Same null handling as ReportedDate; the setters of both dates notify only their own
            // name, not the filter properties below.
            get => Entity != null ? Entity.EstimatedCompleteDate : default(DateTime?);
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

        public string Category
        {
            get => Entity?.Category;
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

        public string SystemArea
        {
            get => Entity?.SystemArea;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        public string SubSystemArea
        {
            get => Entity?.SubSystemArea;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubSystemArea, value))
                    {
                        Entity.SubSystemArea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubSystemArea);
                }
            }
        }

        public string SiteTypeDescription
        {
            get => Entity?.SiteTypeDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteTypeDescription, value))
                    {
                        Entity.SiteTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SiteTypeDescription);
                }
            }
        }

        public string Priority
        {
            get => Entity?.Priority;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        public string AccId
        {
            get => Entity?.AccId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public string PrjDescription
        {
            get => Entity?.PrjDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrjDescription, value))
                    {
                        Entity.PrjDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrjDescription);
                }
            }
        }

        /// <summary>
        /// Keeps only the calendar day of ReportedDate, so a report made in the afternoon becomes
        /// midnight of that same day and compares equal to any other report from that day. It
        /// yields null when there is no entity or no date. No setter raises a change for this name,
        /// so a binding to it is not told when ReportedDate is assigned through the setter.
        /// </summary>
        public DateTime? ReportedDateFilter => Entity?.ReportedDate == null ? null : Entity.ReportedDate?.Date;

        /// <summary>
        /// Same day-only reduction for the estimated completion date, with null when either the
        /// entity or the date is missing.
        /// </summary>
        public DateTime? EstimatedCompleteDateFilter => Entity?.EstimatedCompleteDate == null ? null : Entity.EstimatedCompleteDate?.Date;

        #region commands

        /// <summary>
        /// Each command is built on first read and the same instance is returned afterwards. No
        /// can-execute predicate is given, so the commands always report as executable; the
        /// blank-identifier checks live inside the methods they run.
        /// </summary>
        public RelayCommand NavigateVesselCommand => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
        public RelayCommand NavigateToDefectLinkCommand => _navigateToDefectLinkCommand ?? (_navigateToDefectLinkCommand = new RelayCommand(NavigateToDefectLink));

        #endregion

        #region private methods

        /// <summary>
        /// Navigates only when VesId holds non-whitespace text; with no entity VesId is null, so
        /// the call is skipped.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(VesId))
            {
                // The vessel identifier is passed as read, without trimming, along with two fixed
                // false flags.
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesId, false, false);
            }
        }

        /// <summary>
        /// Both the vessel identifier and the defect work-order identifier must be non-blank.
        /// DefectNumber is not checked and may reach the request as null.
        /// </summary>
        private void NavigateToDefectLink()
        {
            if (!string.IsNullOrWhiteSpace(VesId) && !string.IsNullOrWhiteSpace(DwoId))
            {
                // The vessel menu item is built before the request so the navigation call receives
                // the vessel context and the defect request together.
                var selectedUserMenuItem = GetSelectedVesselMenuItem();

                // The request carries only the vessel and the defect number; DwoId is not set on
                // it and goes to the navigation call as its own argument.
                var defectResquest = new DefectWorkBasketResquest
                {
                    VesselId = VesId,
                    DefectNumber = DefectNumber
                };

                // Three fixed false flags are passed with the menu item, the request and DwoId.
                VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(selectedUserMenuItem, defectResquest, DwoId, false, false, false);
            }
        }
        /// <summary>
        /// Builds a new vessel-typed menu item on each call from the current VesselName and VesId,
        /// so later edits to those properties are picked up the next time the command runs.
        /// DisplayText may be null when the entity has no vessel name.
        /// </summary>
        private UserMenuItem GetSelectedVesselMenuItem()
        {
            var usermenuItem = new UserMenuItem()
            {
                DisplayText = VesselName,
                Identifier = VesId,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            return usermenuItem;
        }        

        #endregion
    }
}
