/*
 * Exposes an AppraisalQuestionLibraryRequest entity to WPF bindings through three string
 * properties that read from and write to the wrapped Entity. Each setter writes only while an
 * Entity is present. It calls AddConditionalIsDirty only when the value actually differs, and
 * raises PropertyChanged either way. The first constructor builds a new, empty request and passes
 * it to BaseEntityWrapper with the navigation context and the isStartMarkingDirty flag.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Maintainer;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Resource.UserControls.MiscUserControls.PictureUpload;
using EvraTo.Framework.Resource.UserControls.MiscUserControls.AttachmentUpload;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AppraisalQuestionLibraryRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Maintainer.AppraisalQuestionLibraryRequest>
    {

        /// <summary>
        /// QuestionName
        /// </summary>
        public string QuestionName
        {
            // Returns null instead of throwing while no entity is wrapped, so bindings can read
            // the property before an entity is attached.
            get { return Entity == null ? null : Entity.QuestionName; }
            set
            {
                // With no entity the assignment is dropped silently and no change notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so setting an already null name to
                    // null neither writes nor calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.QuestionName, value))
                    {
                        Entity.QuestionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QuestionName);
                }
            }
        }

        /// <summary>
        /// QalId
        /// </summary>
        public string QalId
        {
            get { return Entity == null ? null : Entity.QalId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QalId, value))
                    {
                        Entity.QalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QalId);
                }
            }
        }
        /// <summary>
        /// AfmId
        /// </summary>
        public string AfmId
        {
            get { return Entity == null ? null : Entity.AfmId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AfmId);
                }
            }
        }

        /// <summary>
        /// This constructor always wraps a newly created request, so edits start from empty fields
        /// and never touch a request the caller already holds.
        /// </summary>
        public AppraisalQuestionLibraryRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.Maintainer.AppraisalQuestionLibraryRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public AppraisalQuestionLibraryRequestViewModel()
        {
        }
    }
}
