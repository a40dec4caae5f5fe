/*
 * Holds the text fields of a master billing template: its id, source company ids, currency,
 * descriptions, name, period text and attribute. Each property passes straight through to the
 * Entity held by the base class, and the constructors choose between wrapping a given template and
 * creating an empty one. None of these setters raises notifications for the status properties in
 * the other part, because those read only HMI_Active.
 */
using Sdcontracts;
using System;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.MetaFields;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance 
{
    /// <summary>
    /// Wraps a master billing template. HMI_Active is the one stored flag; HMIStatus, HMIStatusId
    /// and HMIActiveInActive are read-only views of it.
    /// </summary>
    public partial class MasterTemplateListResponseViewModel: BaseEntityWrapper<MasterTemplateListResponse> {

        /// <summary>
        /// The template id can be assigned like any other field, and changing it marks the wrapper
        /// dirty as an ordinary edit.
        /// </summary>
        public string HMI_ID
        {
            get { return (Entity != null) ? Entity.HMI_ID : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HMI_ID, value)) {
                            Entity.HMI_ID = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HMI_ID);
                    }
            }
        }

        /// <summary>
        /// SRC_COY_ID and SRC_CMP_ID are separate fields set independently, and neither setter
        /// reads or updates the other.
        /// </summary>
        public string SRC_COY_ID
        {
            get { return (Entity != null) ? Entity.SRC_COY_ID : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.SRC_COY_ID, value)) {
                            Entity.SRC_COY_ID = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => SRC_COY_ID);
                    }
            }
        }

        public string SRC_CMP_ID
        {
            get { return (Entity != null) ? Entity.SRC_CMP_ID : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.SRC_CMP_ID, value)) {
                            Entity.SRC_CMP_ID = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => SRC_CMP_ID);
                    }
            }
        }

        /// <summary>
        /// The currency id is stored as text, with no lookup or validation here.
        /// </summary>
        public string CUR_ID
        {
            get { return (Entity != null) ? Entity.CUR_ID : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.CUR_ID, value)) {
                            Entity.CUR_ID = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => CUR_ID);
                    }
            }
        }

        /// <summary>
        /// HMI_Desc, HMI_MasterName and HMI_PeriodDesc are three independent texts, so changing the
        /// name does not update the description or the period text.
        /// </summary>
        public string HMI_Desc
        {
            get { return (Entity != null) ? Entity.HMI_Desc : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HMI_Desc, value)) {
                            Entity.HMI_Desc = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HMI_Desc);
                    }
            }
        }
        /// <summary>
        /// Stored as a plain string that nothing here parses.
        /// </summary>
        public string Attribute
        {
            get { return (Entity != null) ? Entity.Attribute : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.Attribute, value)) {
                            Entity.Attribute = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => Attribute);
                    }
            }
        }
        public string HMI_MasterName
        {
            get { return (Entity != null) ? Entity.HMI_MasterName : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HMI_MasterName, value)) {
                            Entity.HMI_MasterName = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HMI_MasterName);
                    }
            }
        }

        public string HMI_PeriodDesc
        {
            get { return (Entity != null) ? Entity.HMI_PeriodDesc : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HMI_PeriodDesc, value)) {
                            Entity.HMI_PeriodDesc = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HMI_PeriodDesc);
                    }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and passes the given template on to the constructor
        /// that wraps it.
        /// </summary>
        public MasterTemplateListResponseViewModel(MasterTemplateListResponse entity, INavigationContext context) : this(entity, context,true) {
        }
        /// <summary>
        /// Wraps an existing template. Only the constructors that create a new entity pass true as
        /// the third base argument.
        /// </summary>
        public MasterTemplateListResponseViewModel(MasterTemplateListResponse entity, INavigationContext context,bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        

        /// <summary>
        /// Defaults isStartMarkingDirty to true and chains to the constructor that builds a new
        /// empty template.
        /// </summary>
        public MasterTemplateListResponseViewModel(INavigationContext context) : this(context,true) {
        }

        /// <summary>
        /// Creates the new template itself, so the wrapper has an Entity from the start and every
        /// setter takes effect.
        /// </summary>
        public MasterTemplateListResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MasterTemplateListResponse(),  context, true, isStartMarkingDirty, true) {
        }
        /// <summary>
        /// Leaves Entity to the base class. Until one is wrapped, the getters return null and the
        /// setters are ignored.
        /// </summary>
        public MasterTemplateListResponseViewModel() {
        }
    }
}
