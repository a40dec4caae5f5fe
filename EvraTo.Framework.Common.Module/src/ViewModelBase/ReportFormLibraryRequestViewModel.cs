/*
 * Wraps a ReportFormLibraryRequest entity and exposes TopSystemAreaId, FormName and SystemAreaId
 * as bindable properties that read and write the wrapped entity directly. With no entity, reads
 * give null and writes are ignored without any notification. Otherwise a value that differs by
 * Object.Equals is stored and AddConditionalIsDirty is called. The property-changed notification
 * is raised after the comparison whether or not anything changed.
 */
using System.Windows;
using EvraTo.Contracts.Models.Interfaces;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Models;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Extensions;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PMSLibrary;

namespace EvraTo.Framework.Common.Module.ViewModelBase{
	/// <summary>
	/// Represents a ViewModel for a single ReportFormLibraryRequest Instance.
	/// </summary>
	public class ReportFormLibraryRequestViewModel : BaseEntityWrapper<ReportFormLibraryRequest>
	{
		public string TopSystemAreaId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.TopSystemAreaId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.TopSystemAreaId, value))
				 { 
					 this.Entity.TopSystemAreaId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>TopSystemAreaId);
				}			
			}
		}

		public string FormName 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.FormName : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.FormName, value))
				 { 
					 this.Entity.FormName=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>FormName);
				}			
			}
		}

		public string SystemAreaId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.SystemAreaId : null; 
			} 
			set 
			{

				 // Each setter touches only its own field, so changing SystemAreaId leaves
				 // TopSystemAreaId as it was.
				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.SystemAreaId, value))
				 { 
					 this.Entity.SystemAreaId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>SystemAreaId);
				}			
			}
		}
	}
}
