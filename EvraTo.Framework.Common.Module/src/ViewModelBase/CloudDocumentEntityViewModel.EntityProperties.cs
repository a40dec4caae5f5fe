using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Unity;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a CloudDocumentEntity for binding. Each entity-backed property reads through to Entity
    /// and writes back to it. Thumbnail and FilePath are held only in this view model, so they are
    /// never written to the entity and never mark it dirty.
    /// </summary>
    public partial class CloudDocumentEntityViewModel : BaseEntityWrapper<CloudDocumentEntity>
    {      

        #region Base Code Properties
                
        /// <summary>
        /// Sets and gets the Thumbnail property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.BaseImageViewModel Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                // MVVM Light's Set assigns and raises PropertyChanged only when the value differs.
                // The entity-backed setters below raise on every assignment instead.
                Set(() => Thumbnail, ref _thumbnail, value);
            }
        }
		        
        /// <summary>
        /// Sets and gets the FilePath property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                // Like Thumbnail, this compares strings by value, so assigning an equal path
                // raises nothing.
                Set(() => FilePath, ref _filePath, value);
            }
        }

        
        /// <summary>
        /// Sets and gets the BudId property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string BudId 
        {
            get
            {
                // With no Entity, the getters return the type's default (null for strings and
                // references, false, 0) instead of throwing. Bindings can therefore evaluate
                // before an entity is attached.
                return Entity == null ? default(string) : Entity.BudId;
            }
            set
            {
                // With no Entity, a write is dropped silently. Nothing is stored, no notification
                // is raised and nothing is marked dirty, and nothing here keeps the value for an
                // entity attached later.
                if(Entity != null)
                {
                    // Only a real change marks the record dirty. Strings compare by content here,
                    // so entering the same text again leaves the dirty state as it was.
                    if(!object .Equals(Entity.BudId, value))
                    {
                        Entity.BudId = value;
                        // This runs after the entity already holds the new value, so whatever
                        // AddConditionalIsDirty inspects sees the change.
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the change check, so every assignment notifies, even
                    // one that keeps the stored value. A binding therefore re-reads the property
                    // after each write, although only a real change reaches AddConditionalIsDirty.
                    RaisePropertyChanged(()=> BudId);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the CloudFolder property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string CloudFolder 
        {
            get
            {
                return Entity == null ? default(string) : Entity.CloudFolder;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.CloudFolder, value))
                    {
                        Entity.CloudFolder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> CloudFolder);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the CmpId property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string CmpId 
        {
            get
            {
                return Entity == null ? default(string) : Entity.CmpId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> CmpId);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the CoyId property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string CoyId 
        {
            get
            {
                return Entity == null ? default(string) : Entity.CoyId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> CoyId);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the CrwId property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string CrwId 
        {
            get
            {
                return Entity == null ? default(string) : Entity.CrwId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> CrwId);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the DstIdSourceType property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string DstIdSourceType 
        {
            get
            {
                return Entity == null ? default(string) : Entity.DstIdSourceType;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.DstIdSourceType, value))
                    {
                        Entity.DstIdSourceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> DstIdSourceType);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttCancelled property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool EttCancelled 
        {
            get
            {
                // Without an Entity this reads false, which looks the same as a record that is not
                // cancelled.
                return Entity == null ? default(bool) : Entity.EttCancelled;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttCancelled, value))
                    {
                        Entity.EttCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttCancelled);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttCreatedBy property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttCreatedBy 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttCreatedBy;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttCreatedBy, value))
                    {
                        Entity.EttCreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttCreatedBy);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttDesc property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttDesc 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttDesc;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttDesc, value))
                    {
                        Entity.EttDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttDesc);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttFileName property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttFileName 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttFileName;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttFileName, value))
                    {
                        Entity.EttFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttFileName);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttFriendlyFileName property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttFriendlyFileName 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttFriendlyFileName;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttFriendlyFileName, value))
                    {
                        Entity.EttFriendlyFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttFriendlyFileName);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttId property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttId 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttId);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttReference1 property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttReference1 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttReference1;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttReference1, value))
                    {
                        Entity.EttReference1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttReference1);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttReference2 property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttReference2 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttReference2;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttReference2, value))
                    {
                        Entity.EttReference2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttReference2);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttReference3 property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttReference3 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttReference3;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttReference3, value))
                    {
                        Entity.EttReference3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttReference3);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttReference4 property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttReference4 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttReference4;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttReference4, value))
                    {
                        Entity.EttReference4 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttReference4);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttScanSitId property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttScanSitId 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttScanSitId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttScanSitId, value))
                    {
                        Entity.EttScanSitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttScanSitId);
                }
            }
         }

        /// <summary>
        /// Sets and gets the EttSequence property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int EttSequence 
        {
            get
            {
                // Without an Entity this reads 0, which cannot be told apart from a stored
                // sequence of zero.
                return Entity == null ? default(int) : Entity.EttSequence;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttSequence, value))
                    {
                        Entity.EttSequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttSequence);
                }
            }
         }

        /// <summary>
        /// Sets and gets the EttSize property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int EttSize 
        {
            get
            {
                // Without an Entity this reads 0, the same as a stored size of zero.
                return Entity == null ? default(int) : Entity.EttSize;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttSize, value))
                    {
                        Entity.EttSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttSize);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EttUpdatedBy property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EttUpdatedBy 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttUpdatedBy;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EttUpdatedBy, value))
                    {
                        Entity.EttUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EttUpdatedBy);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the EtxId property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EtxId 
        {
            get
            {
                return Entity == null ? default(string) : Entity.EtxId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.EtxId, value))
                    {
                        Entity.EtxId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> EtxId);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the FileData property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public byte[] FileData 
        {
            get
            {
                return Entity == null ? default(byte[]) : Entity.FileData;
            }
            set
            {
                if(Entity != null)
                {
                    // object.Equals compares arrays by reference, not by content. A new array
                    // holding identical bytes marks the record dirty. Changing bytes inside the
                    // existing array goes through no setter, so it neither marks the record dirty
                    // nor notifies.
                    if(!object .Equals(Entity.FileData, value))
                    {
                        Entity.FileData = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> FileData);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the FkMatchedId property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string FkMatchedId 
        {
            get
            {
                return Entity == null ? default(string) : Entity.FkMatchedId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.FkMatchedId, value))
                    {
                        Entity.FkMatchedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> FkMatchedId);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the IsFileSync property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsFileSync 
        {
            get
            {
                // Unlike IsDestSync, this is a plain bool that cannot be unset. It reads false
                // when there is no Entity.
                return Entity == null ? default(bool) : Entity.IsFileSync;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.IsFileSync, value))
                    {
                        Entity.IsFileSync = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> IsFileSync);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the VesId property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string VesId 
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> VesId);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the CloudDataSource property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.CloudDataSourceEntity CloudDataSource 
        {
            get
            {
                return Entity == null ? default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.CloudDataSourceEntity) : Entity.CloudDataSource;
            }
            set
            {
                if(Entity != null)
                {
                    // object.Equals defers to the related entity type's own Equals. Whether two
                    // instances count as the same, and so whether the record is marked dirty, is
                    // decided there and not in this class.
                    if(!object .Equals(Entity.CloudDataSource, value))
                    {
                        Entity.CloudDataSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> CloudDataSource);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the UserDetail property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.UserDetailEntity UserDetail 
        {
            get
            {
                return Entity == null ? default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.UserDetailEntity) : Entity.UserDetail;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.UserDetail, value))
                    {
                        Entity.UserDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> UserDetail);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the TechnicalDocument property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.TechnicalDocumentEntity TechnicalDocument 
        {
            get
            {
                return Entity == null ? default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.TechnicalDocumentEntity) : Entity.TechnicalDocument;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.TechnicalDocument, value))
                    {
                        Entity.TechnicalDocument = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> TechnicalDocument);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the Inspection property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.InspectionEntity Inspection 
        {
            get
            {
                return Entity == null ? default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.InspectionEntity) : Entity.Inspection;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.Inspection, value))
                    {
                        Entity.Inspection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> Inspection);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the VesselCertificate property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.VescertificateEntity VesselCertificate 
        {
            get
            {
                return Entity == null ? default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.VescertificateEntity) : Entity.VesselCertificate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.VesselCertificate, value))
                    {
                        Entity.VesselCertificate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> VesselCertificate);
                }
            }
         }
        
        
        /// <summary>
        /// Sets and gets the ByPassAutoAuditing property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool ByPassAutoAuditing 
        {
            get
            {
                // This flag is stored on the entity like the other fields, so changing it marks
                // the record dirty through the same path.
                return Entity == null ? default(bool) : Entity.ByPassAutoAuditing;
            }
            set
            {
                if(Entity != null)
                {
                    if(!object .Equals(Entity.ByPassAutoAuditing, value))
                    {
                        Entity.ByPassAutoAuditing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> ByPassAutoAuditing);
                }
            }
         }
        #endregion 

        #region Construction
        /// <summary>
        /// The overloads that take an entity wrap the given entity, and the two-argument form
        /// defaults isStartMarkingDirty to true. They pass false as the third base argument,
        /// whereas the context-only overloads pass true, so keep that split when adding overloads.
        /// </summary>
        public CloudDocumentEntityViewModel(EvraTo.DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true)
        {
        }
        
        public CloudDocumentEntityViewModel(EvraTo.DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        
        /// <summary>
        /// Wraps a new, empty CloudDocumentEntity so that a fresh record can be bound.
        /// isStartMarkingDirty defaults to true, as in the entity-taking pair.
        /// </summary>
        public CloudDocumentEntityViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : this (context, true)
        {
        }
        
        public CloudDocumentEntityViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty):base(new EvraTo.DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity or context to the base. If Entity stays null, every entity-backed
        /// getter returns its default and every setter is ignored.
        /// </summary>
        public CloudDocumentEntityViewModel()
        {
        }
						#endregion
    }
}
