/*
 * Wraps a FormVesselAllocationDetail entity and exposes its allocation id and the allocated
 * vessel's identifying fields (name, IMO number, flag, type, owner) for binding; the class also
 * declares IDragData. Each property uses the same pass-through: with no entity it reads null or
 * false and ignores writes. Otherwise, a value that differs by object.Equals is stored and
 * triggers AddConditionalIsDirty, and PropertyChanged is raised on every set. Nothing here checks
 * the fields against each other, so a VesselId and VesselName that disagree are stored as given.
 */
using Unity;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using EvraTo.Contracts.Custom.Common;

using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Charting;
using Telerik.Windows.Controls.TreeListView;
using EvraTo.Framework.Resource;
using Telerik.Windows.Documents.FormatProviders.Html;
using EvraTo.Contracts.DtoClasses;
using System.Windows;
using Telerik.Windows.Controls.GridView.Data;
using Microsoft.Win32;

using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class FormVesselAllocationDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Common.FormVesselAllocationDetail>, IDragData
    {

        #region Properties

        /// <summary>
        /// Allocation key; like the other string fields here, null and empty values are stored
        /// without validation.
        /// </summary>
        public System.String FormVesselAllocationId
        {
            get
            {
                return (Entity != null) ? Entity.FormVesselAllocationId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormVesselAllocationId, value))
                    {
                        Entity.FormVesselAllocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FormVesselAllocationId);
                }
            }
        }

        /// <summary>
        /// VesselId and the descriptive fields below have independent setters, so changing VesselId
        /// does not refresh VesselName or the other vessel details.
        /// </summary>
        public System.String VesselId
        {
            get
            {
                return (Entity != null) ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public System.String VesselName
        {
            get
            {
                return (Entity != null) ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Reads false with no entity; this setter only updates the entity's flag and the dirty
        /// state.
        /// </summary>
        public System.Boolean IsDeleted
        {
            get
            {
                return (Entity != null) ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Kept as a string, so the value is stored exactly as entered, with no numeric parsing.
        /// </summary>
        public System.String VesselImonumber
        {
            get
            {
                return (Entity != null) ? Entity.VesselImonumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselImonumber, value))
                    {
                        Entity.VesselImonumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselImonumber);
                }
            }
        }

        public System.String VesselVesFlag
        {
            get
            {
                return (Entity != null) ? Entity.VesselVesFlag : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselVesFlag, value))
                    {
                        Entity.VesselVesFlag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselVesFlag);
                }
            }
        }

        /// <summary>
        /// The type id and VestypeDesc are separate fields, and setting one leaves the other
        /// unchanged, so an edit must keep them in step.
        /// </summary>
        public System.String VesselVtyId
        {
            get
            {
                return (Entity != null) ? Entity.VesselVtyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselVtyId, value))
                    {
                        Entity.VesselVtyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselVtyId);
                }
            }
        }

        public System.String VestypeDesc
        {
            get
            {
                return (Entity != null) ? Entity.VestypeDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VestypeDesc, value))
                    {
                        Entity.VestypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VestypeDesc);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern; an equal value raises PropertyChanged without marking the
        /// wrapper dirty.
        /// </summary>
        public System.String VesselOwner
        {
            get
            {
                return (Entity != null) ? Entity.VesselOwner : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselOwner, value))
                    {
                        Entity.VesselOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselOwner);
                }
            }
        }
        


        #endregion //End of Properties




    }

}
