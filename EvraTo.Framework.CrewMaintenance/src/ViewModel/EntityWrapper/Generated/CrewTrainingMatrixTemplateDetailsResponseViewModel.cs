/*
 * Exposes a CrewTrainingMatrixTemplateDetailsResponse entity to data binding through three
 * pass-through properties. Every setter follows the same sequence: it does nothing without an
 * entity, writes and calls AddConditionalIsDirty only when the new value differs, and always
 * raises PropertyChanged for that property. The two constructor pairs either wrap a supplied
 * entity or create a fresh one. The shorter overload in each pair sets isStartMarkingDirty to
 * true.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Controls;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.CrewCompliance;


namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper.Generated
{
    // Type: CrewTrainingMatrixTemplateDetailsResponse
    public class CrewTrainingMatrixTemplateDetailsResponseViewModel : BaseEntityWrapper<CrewTrainingMatrixTemplateDetailsResponse>
    {

        public string TemplateId
        {
            get { return Entity?.TemplateId; }
            set
            {
                if (Entity == null) return;
                // Static object.Equals compares strings by value and treats two nulls as equal, so
                // assigning null over null leaves the dirty state alone.
                if (!Equals(Entity.TemplateId, value))
                {
                    Entity.TemplateId = value;
                    AddConditionalIsDirty();
                }
                // Raised even when nothing changed, which refreshes bound controls.
                RaisePropertyChanged(() => TemplateId);

            }
        }

        public string TemplateDesc
        {
            get { return Entity?.TemplateDesc; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TemplateDesc, value))
                {
                    Entity.TemplateDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TemplateDesc);

            }
        }

        public bool IsTemplateActive
        {
            // Evaluates to false both when Entity is null and when the flag is false.
            get { return Entity?.IsTemplateActive == true; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsTemplateActive, value))
                {
                    Entity.IsTemplateActive = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsTemplateActive);

            }
        }
        public CrewTrainingMatrixTemplateDetailsResponseViewModel(CrewTrainingMatrixTemplateDetailsResponse entity, INavigationContext context)
            : this(entity, context, isStartMarkingDirty: true) { }

        /// <summary>
        /// Passes false as the third base argument. The constructor that creates its own entity
        /// passes true there instead.
        /// </summary>
        public CrewTrainingMatrixTemplateDetailsResponseViewModel(CrewTrainingMatrixTemplateDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public CrewTrainingMatrixTemplateDetailsResponseViewModel(INavigationContext context)
            : this(context, isStartMarkingDirty: true) { }

        /// <summary>
        /// A new, empty entity is created here, so TemplateId and TemplateDesc start out with that
        /// type's defaults.
        /// </summary>
        public CrewTrainingMatrixTemplateDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewTrainingMatrixTemplateDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Supplies no entity or context to the base class.
        /// </summary>
        public CrewTrainingMatrixTemplateDetailsResponseViewModel()
        {

        }
    }
}
