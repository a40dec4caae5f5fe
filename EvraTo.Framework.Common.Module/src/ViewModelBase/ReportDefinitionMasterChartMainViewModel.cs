/*
 * Wraps a ReportDefinitionMasterChartMain data transfer object as a view model with six string
 * properties, each reading from and writing to Entity. The constructor creates a fresh, empty
 * object and hands it to the base wrapper together with the navigation context and the caller's
 * dirty-tracking flag, so a new instance starts with every property null until values are
 * assigned. Equality between two wrappers is decided by RmhId alone, not by the other five
 * properties.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.Linq;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ReportDefinitionMasterChartMainViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.DtoClasses.ReportDefinitionMasterChartMain>
    {
        /// <summary>
        /// Holds the callback passed to the constructor as _raiseCommandChange.
        /// </summary>
        Action _myRaiseCommandChanges;
        public string RdmId
        {
            get { return Entity == null ? default(string) : Entity.RdmId; }
            set
            {
                // The constructor supplies an entity, so in normal use this branch is taken; with
                // a null Entity the value is discarded and no notification is raised.
                if (Entity != null)
                {
                    // Identical text skips the write and the dirty marking; differing text,
                    // including a change only in case such as "a1" to "A1", marks the wrapper
                    // dirty. Either way the notification below is raised.
                    if (!object.Equals(Entity.RdmId, value))
                    {
                        Entity.RdmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RdmId);
                }
            }
        }

        public string RmhChartId
        {
            get { return Entity == null ? default(string) : Entity.RmhChartId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RmhChartId, value))
                    {
                        Entity.RmhChartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RmhChartId);
                }
            }
        }

        public string RmhDesc
        {
            get { return Entity == null ? default(string) : Entity.RmhDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RmhDesc, value))
                    {
                        Entity.RmhDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RmhDesc);
                }
            }
        }

        public string RmhId
        {
            get { return Entity == null ? default(string) : Entity.RmhId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RmhId, value))
                    {
                        Entity.RmhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RmhId);
                }
            }
        }

        public string RmhReportTitle
        {
            get { return Entity == null ? default(string) : Entity.RmhReportTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RmhReportTitle, value))
                    {
                        Entity.RmhReportTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RmhReportTitle);
                }
            }
        }

        public string RmhRepType
        {
            get { return Entity == null ? default(string) : Entity.RmhRepType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RmhRepType, value))
                    {
                        Entity.RmhRepType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RmhRepType);
                }
            }
        }
        /// <summary>
        /// Compares only RmhId using object.Equals, so two wrappers with the same RmhId but
        /// different titles or descriptions are equal, and two wrappers whose RmhId is still null
        /// are also equal. vm must not be null, since its RmhId is read directly. This overload
        /// takes the view-model type and does not replace object.Equals(object).
        /// </summary>
        public bool Equals(ReportDefinitionMasterChartMainViewModel vm)
        {
            return object.Equals(vm.RmhId, this.RmhId);
        }

        /// <summary>
        /// isStartMarkingDirty is forwarded to the base wrapper, while the other three flags are
        /// fixed by this class. Because the DTO is created here, callers fill it through the
        /// property setters afterwards, and each of those assignments goes through the dirty check.
        /// </summary>
        public ReportDefinitionMasterChartMainViewModel(INavigationContext context, bool isStartMarkingDirty, Action _raiseCommandChange)
            : base(new EvraTo.Contracts.DtoClasses.ReportDefinitionMasterChartMain(), context, true, isStartMarkingDirty, true)
        {
            _myRaiseCommandChanges = _raiseCommandChange;
        } 
    }
}
