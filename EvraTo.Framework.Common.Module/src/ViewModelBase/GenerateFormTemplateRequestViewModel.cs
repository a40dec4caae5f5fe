/*
 * Wraps a GenerateFormTemplateRequest entity as bindable properties: template and file
 * identifiers, a lineup id, a scanned-document group id, a notification type, and three on/off
 * flags for sending mail, printing and previewing. Every property reads through to Entity and
 * returns the type default when no entity is wrapped, so the flags read false and the strings read
 * null. A setter writes only when an Entity exists and the value differs, calling
 * AddConditionalIsDirty on a real change. It raises a change notification on every assignment made
 * while an Entity exists.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructors or overrides. The class only maps properties onto the entity.
    /// </summary>
    public class GenerateFormTemplateRequestViewModel : BaseEntityWrapper<GenerateFormTemplateRequest>
    {

        #region DocumentTemplateId
        /// <summary>
        /// Gets or sets the DocumentTemplateId property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.GenerateFormTemplateRequestFieldNames.DocumentTemplateId)]
        public string DocumentTemplateId
        {
            // Returns null without an entity, so a binding to an unset request shows nothing
            // instead of failing.
            get { return Entity == null ? default(string) : Entity.DocumentTemplateId; }
            set
            {
                if (Entity != null)
                {
                    // Two equal strings or two nulls count as unchanged, so re-selecting the same
                    // template does not mark the request dirty.
                    if (!Object.Equals(Entity.DocumentTemplateId, value))
                    {
                        Entity.DocumentTemplateId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentTemplateId);
                }
            }
        }
        #endregion DocumentTemplateId

        #region DocumentFileName
        /// <summary>
        /// Gets or sets the DocumentFileName property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.GenerateFormTemplateRequestFieldNames.DocumentFileName)]
        public string DocumentFileName
        {
            get { return Entity == null ? default(string) : Entity.DocumentFileName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentFileName, value))
                    {
                        Entity.DocumentFileName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentFileName);
                }
            }
        }
        #endregion DocumentFileName

        #region SendMailAndNotify
        /// <summary>
        /// Gets or sets the SendMailAndNotify property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.GenerateFormTemplateRequestFieldNames.SendMailAndNotify)]
        public bool SendMailAndNotify
        {
            // Reads false when no entity is wrapped, which makes "no request" look like "do not
            // send mail".
            get { return Entity == null ? default(bool) : Entity.SendMailAndNotify; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value. Setting true over true skips the
                    // dirty call, while flipping false to true makes it.
                    if (!Object.Equals(Entity.SendMailAndNotify, value))
                    {
                        Entity.SendMailAndNotify = value;

                        AddConditionalIsDirty();
                    }
                    // Sent even when the flag did not change, so a bound check box is refreshed on
                    // every set while an Entity exists.
                    RaisePropertyChanged(() => SendMailAndNotify);
                }
            }
        }
        #endregion SendMailAndNotify

        #region PrintTemplate
        /// <summary>
        /// Gets or sets the PrintTemplate property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.GenerateFormTemplateRequestFieldNames.PrintTemplate)]
        public bool PrintTemplate
        {
            // Reads false without an entity. The three flags are stored independently, and nothing
            // here stops printing and previewing from both being true.
            get { return Entity == null ? default(bool) : Entity.PrintTemplate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PrintTemplate, value))
                    {
                        Entity.PrintTemplate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrintTemplate);
                }
            }
        }
        #endregion PrintTemplate

        #region PreviewTemplate
        /// <summary>
        /// Gets or sets the PreviewTemplate property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.GenerateFormTemplateRequestFieldNames.PreviewTemplate)]
        public bool PreviewTemplate
        {
            // The same pass-through as PrintTemplate. Its value is stored on the entity as given
            // and not checked against the other flags.
            get { return Entity == null ? default(bool) : Entity.PreviewTemplate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PreviewTemplate, value))
                    {
                        Entity.PreviewTemplate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviewTemplate);
                }
            }
        }
        #endregion PreviewTemplate

        #region LineUpId
        /// <summary>
        /// Gets or sets the LineUpId property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.GenerateFormTemplateRequestFieldNames.LineUpId)]
        public string LineUpId
        {
            // The entity field here is LineUpId, with a capital U, and the attribute key comes
            // from GenerateFormTemplateRequestFieldNames.
            get { return Entity == null ? default(string) : Entity.LineUpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineUpId, value))
                    {
                        Entity.LineUpId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineUpId);
                }
            }
        }
        #endregion LineUpId

        #region DocumentScannedGroupId
        /// <summary>
        /// Gets or sets the DocumentScannedGroupId property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.GenerateFormTemplateRequestFieldNames.DocumentScannedGroupId)]
        public string DocumentScannedGroupId
        {
            // Yields null when no entity is wrapped. The setter accepts any string, empty
            // included, as a change from null.
            get { return Entity == null ? default(string) : Entity.DocumentScannedGroupId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentScannedGroupId, value))
                    {
                        Entity.DocumentScannedGroupId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentScannedGroupId);
                }
            }
        }
        #endregion DocumentScannedGroupId

        #region NotificationTypeId
        /// <summary>
        /// Gets or sets the NotificationTypeId property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.GenerateFormTemplateRequestFieldNames.NotificationTypeId)]
        public string NotificationTypeId
        {
            // When no Entity exists the setter drops the value and raises no notification, so set
            // values only after an entity is wrapped.
            get { return Entity == null ? default(string) : Entity.NotificationTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NotificationTypeId, value))
                    {
                        Entity.NotificationTypeId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NotificationTypeId);
                }
            }
        }
        #endregion NotificationTypeId


    }
}
