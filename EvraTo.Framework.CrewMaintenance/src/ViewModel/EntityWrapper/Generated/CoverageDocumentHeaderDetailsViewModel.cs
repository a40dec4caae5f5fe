/*
 * Wraps a CoverageDocumentHeaderDetails entity so views can bind to its flag fields. Each setter
 * writes straight into the wrapped entity, calls AddConditionalIsDirty only when the value
 * actually differs, and then raises PropertyChanged. The constructors either wrap an existing
 * entity or create a new one, and pass their flags on to BaseEntityWrapper.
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
using EvraTo.Framework.Common.Model.Crew;


namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper.Generated
{
    // Type: CoverageDocumentHeaderDetails
    public class CoverageDocumentHeaderDetailsViewModel : BaseEntityWrapper<CoverageDocumentHeaderDetails>
    {

        public string FlagId
        {
            get { return Entity?.FlagId; }
            // With no entity the setter returns at once and raises nothing. Otherwise
            // PropertyChanged is raised even when the value is unchanged, but
            // AddConditionalIsDirty runs only on a real change.
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FlagId, value))
                {
                    Entity.FlagId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FlagId);
            }
        }

        public bool IsAllFlags
        {
            // Comparing with == true makes the getter return false when Entity is null.
            get { return Entity?.IsAllFlags == true; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsAllFlags, value))
                {
                    Entity.IsAllFlags = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsAllFlags);
            }
        }

        public bool IsActive
        {
            get { return Entity?.IsActive == true; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsActive, value))
                {
                    Entity.IsActive = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsActive);

            }
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public CoverageDocumentHeaderDetailsViewModel(CoverageDocumentHeaderDetails entity, INavigationContext context)
            : this(entity, context, isStartMarkingDirty: true) { }

        public CoverageDocumentHeaderDetailsViewModel(CoverageDocumentHeaderDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public CoverageDocumentHeaderDetailsViewModel(INavigationContext context)
            : this(context, isStartMarkingDirty: true) { }

        /// <summary>
        /// Builds a new entity itself and passes true as the third base argument, where the
        /// wrapping constructor passes false.
        /// </summary>
        public CoverageDocumentHeaderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CoverageDocumentHeaderDetails(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Runs the base parameterless constructor with no entity or context supplied here.
        /// </summary>
        public CoverageDocumentHeaderDetailsViewModel()
        {

        }
    }
}
