/*
 * Wraps one WorkFlowAttributeByLookupResponse record so a view can bind to and edit its fields,
 * and lets the user open an add-workflow screen chosen by that record's attribute. Every property
 * reads from and writes to the wrapped Entity. A write that changes the stored value calls
 * AddConditionalIsDirty. A write that leaves it unchanged still raises a change notification.
 * ParentId is held outside the Entity and is only passed on when navigating. AddWorkFlowCommand
 * runs AddWorkFlow, which compares AttributeId against the workflow module keys in a fixed order
 * and navigates to the add/edit view of the first match.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkFlowMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WorkFlowAttributeByLookupResponseViewModel : BaseEntityWrapper<WorkFlowAttributeByLookupResponse>
    {
        /// <summary>
        /// Public field kept outside the Entity, so setting it raises no change notification and
        /// does not mark the record dirty; its only use here is to be copied into the navigation
        /// parameter by AddWorkFlow.
        /// </summary>
        public string ParentId;
        #region All Properties

        public string AttributeId
        {
            // With no Entity the getter yields default, which is null for these string properties,
            // so bindings show an empty value rather than throwing.
            get => Entity != null ? Entity.AttributeId : default;
            set
            {
                // With no Entity the assigned value is silently discarded and no notification is
                // raised; the same guard is used by every setter in this class.
                if (Entity != null)
                {
                    // Equals on two strings is an ordinal, case-sensitive comparison, so "abc"
                    // over "ABC" counts as a change and calls AddConditionalIsDirty, while
                    // assigning the same text again does not.
                    if (!Equals(Entity.AttributeId, value))
                    {
                        Entity.AttributeId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the value changed, so a view is refreshed even on a
                    // no-op assignment.
                    RaisePropertyChanged(() => AttributeId);
                }
            }
        }

        public string LookupCode
        {
            get => Entity != null ? Entity.LookupCode : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }

        public string AttributeName
        {
            get => Entity != null ? Entity.AttributeName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeName);
                }
            }
        }

        public string Description
        {
            get => Entity != null ? Entity.Description : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public decimal? SortOrder
        {
            // Nullable decimal, so a missing Entity and an Entity with no sort order both read as
            // null.
            get => Entity?.SortOrder;
            set
            {
                if (Entity != null)
                {
                    // The boxed decimals are compared by numeric value, so assigning 1.00m over a
                    // stored 1.0m counts as unchanged: the stored 1.0m is kept and the record is
                    // not marked dirty.
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        public string ShortCode
        {
            get => Entity != null ? Entity.ShortCode : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }

        public string ReferenceId
        {
            get => Entity != null ? Entity.ReferenceId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceId, value))
                    {
                        Entity.ReferenceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceId);
                }
            }
        }

        public string WalIdParent
        {
            get => Entity != null ? Entity.WalIdParent : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WalIdParent, value))
                    {
                        Entity.WalIdParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WalIdParent);
                }
            }
        }

        private RelayCommand _addWorkFlowCommand;
        public RelayCommand AddWorkFlowCommand
        {
            // The command is created on first read and cached, so every later read returns the
            // same RelayCommand instance.
            get => _addWorkFlowCommand ?? (_addWorkFlowCommand = new RelayCommand(AddWorkFlow));
        }

        private void AddWorkFlow()
        {
            // Parameter for a new workflow (IsEdit is false), filled from the current attribute,
            // reference and ParentId values. It is built before any module match is checked.
            var param = new MarineMaintenanceParameter()
            {
                IsEdit = false,
                WorkflowModuleId = AttributeId,
                WorkflowModuleName = AttributeName,
                ReferenceModuleId = ReferenceId,
                ParentId = ParentId,
            };
            // Branches are tried in order and only the first match navigates. Each branch first
            // rejects a null or whitespace AttributeId, so a blank attribute reaches no branch.
            // Keys come from EnumsHelper.GetKeyValue and are compared to AttributeId with ordinal,
            // case-sensitive string equality.
            if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.JSA)))
            {
                // The same NavigationContext and parameter object are passed to whichever add/edit
                // view is selected.
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditJSAWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.SEEMP)))
            {
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditSEEMPWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.HazardObservation)))
            {
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditHazOccWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.Inspection)))
            {
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditInspectionWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.ChangeManagement)))
            {
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditMOCWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.OfficeChangeManagement)))
            {
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditOfficeMOCWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.WeeklyMinutes)))
            {
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditWeeklyMinutesWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.Enviromental)))
            {
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditEnvironmentalManagementWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.VoyageReporting)))
            {
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditVoyageReportingWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.OfficeHazardObservation)))
            {
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditOfficeHazOccWorkflowView(NavigationContext, param);
            }
            else if (!string.IsNullOrWhiteSpace(AttributeId) && AttributeId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Maintainer.WorkflowModule.Purchasing)))
            {
                // If AttributeId matches none of the listed module keys, no branch runs and the
                // command does nothing, with no message to the user.
                VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditPurchasingWorkflowView(NavigationContext, param);
            }
        }

        #endregion
    }
}
