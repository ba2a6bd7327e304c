/*
 * Holds one project record of the sp_GetProjectsOverviewNew_Result complex type. Five members are
 * required: Name, ProjectNumber, Id, Category and Status. The rest are optional: category and
 * status ids, start and end dates, manager and team-member strings, and the same symbol and
 * decimal amounts as the overview-sum record. The factory method fills the five required members
 * through their setters, so the null checks on the four required strings run at creation. Every
 * setter reports the change as starting, validates with StructuralObject.SetValidValue, assigns,
 * then reports the change as done. No member is marked as an entity key.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmComplexTypeAttribute(NamespaceName = "ProjectManagementModel", Name = "sp_GetProjectsOverviewNew_Result")]
	[Serializable]
	[DataContract(IsReference = true)]
	public class sp_GetProjectsOverviewNew_Result : ComplexObject
	{
		#region Factory Method
		
		/// <summary>
		/// Create a new sp_GetProjectsOverviewNew_Result object.
		/// </summary>
		/// <param name="name">Initial value of the Name property.</param>
		/// <param name="projectNumber">Initial value of the ProjectNumber property.</param>
		/// <param name="id">Initial value of the Id property.</param>
		/// <param name="category">Initial value of the Category property.</param>
		/// <param name="status">Initial value of the Status property.</param>
		public static sp_GetProjectsOverviewNew_Result Createsp_GetProjectsOverviewNew_Result(global::System.String name, global::System.String projectNumber, global::System.Int64 id, global::System.String category, global::System.String status)
		{
			// The default constructor leaves the required strings null and Id at 0. Only the
			// factory method or explicit property assignments fill them.
			sp_GetProjectsOverviewNew_Result sp_GetProjectsOverviewNew_Result = new sp_GetProjectsOverviewNew_Result();
			// The assignment order matters when a value is rejected. For example, a null category
			// lets Name, ProjectNumber and Id be set, then throws at Category, and the half-filled
			// object is never returned.
			sp_GetProjectsOverviewNew_Result.Name = name;
			sp_GetProjectsOverviewNew_Result.ProjectNumber = projectNumber;
			// Id is a non-nullable Int64, so no null check applies and 0 is accepted like any
			// other value.
			sp_GetProjectsOverviewNew_Result.Id = id;
			sp_GetProjectsOverviewNew_Result.Category = category;
			sp_GetProjectsOverviewNew_Result.Status = status;
			return sp_GetProjectsOverviewNew_Result;
		}
		
		#endregion
		#region Primitive Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember()]
		public global::System.String Name
		{
			get
			{
				// Returns the stored Name, which stays null on an instance built without the
				// factory method until it is assigned.
				return _Name;
			}
			set
			{
				// Changing is reported before validation, so a rejected null still produces the
				// change-starting report but no change-done report.
				ReportPropertyChanging("Name");
				// The false argument makes SetValidValue throw a ConstraintException for a null
				// Name.
				_Name = StructuralObject.SetValidValue(value, false, "Name");
				ReportPropertyChanged("Name");
			}
		}
		private global::System.String _Name;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember()]
		public global::System.String ProjectNumber
		{
			get
			{
				return _ProjectNumber;
			}
			set
			{
				ReportPropertyChanging("ProjectNumber");
				// ProjectNumber is stored as any non-null string. No format is checked, and an
				// empty string passes.
				_ProjectNumber = StructuralObject.SetValidValue(value, false, "ProjectNumber");
				ReportPropertyChanged("ProjectNumber");
			}
		}
		private global::System.String _ProjectNumber;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember()]
		public global::System.Int64 Id
		{
			get
			{
				return _Id;
			}
			set
			{
				ReportPropertyChanging("Id");
				// For an Int64, SetValidValue returns the value unchanged, so negative numbers and
				// 0 are both stored.
				_Id = StructuralObject.SetValidValue(value, "Id");
				ReportPropertyChanged("Id");
			}
		}
		private global::System.Int64 _Id;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember()]
		public global::System.String Category
		{
			get
			{
				return _Category;
			}
			set
			{
				ReportPropertyChanging("Category");
				// Category is required while CategoryId may be null, and nothing here keeps the
				// two consistent. A record can carry category text with no id.
				_Category = StructuralObject.SetValidValue(value, false, "Category");
				ReportPropertyChanged("Category");
			}
		}
		private global::System.String _Category;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Int64> CategoryId
		{
			get
			{
				return _CategoryId;
			}
			set
			{
				ReportPropertyChanging("CategoryId");
				// CategoryId is a nullable Int64, so null passes straight through SetValidValue.
				_CategoryId = StructuralObject.SetValidValue(value, "CategoryId");
				ReportPropertyChanged("CategoryId");
			}
		}
		private Nullable<global::System.Int64> _CategoryId;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember()]
		public global::System.String Status
		{
			get
			{
				return _Status;
			}
			set
			{
				ReportPropertyChanging("Status");
				// Status follows the same required-string rule as Category and throws on null.
				_Status = StructuralObject.SetValidValue(value, false, "Status");
				ReportPropertyChanged("Status");
			}
		}
		private global::System.String _Status;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Int64> StatusId
		{
			get
			{
				return _StatusId;
			}
			set
			{
				ReportPropertyChanging("StatusId");
				// StatusId, like CategoryId, is optional and unrelated by code to the Status text.
				_StatusId = StructuralObject.SetValidValue(value, "StatusId");
				ReportPropertyChanged("StatusId");
			}
		}
		private Nullable<global::System.Int64> _StatusId;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.DateTime> StartDate
		{
			get
			{
				return _StartDate;
			}
			set
			{
				ReportPropertyChanging("StartDate");
				// Nothing compares StartDate with EndDate, so any pair, including an end before
				// the start, is kept.
				_StartDate = StructuralObject.SetValidValue(value, "StartDate");
				ReportPropertyChanged("StartDate");
			}
		}
		private Nullable<global::System.DateTime> _StartDate;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.DateTime> EndDate
		{
			get
			{
				return _EndDate;
			}
			set
			{
				ReportPropertyChanging("EndDate");
				_EndDate = StructuralObject.SetValidValue(value, "EndDate");
				ReportPropertyChanged("EndDate");
			}
		}
		private Nullable<global::System.DateTime> _EndDate;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String ProjectManager
		{
			get
			{
				return _ProjectManager;
			}
			set
			{
				ReportPropertyChanging("ProjectManager");
				// ProjectManager passes true, so null is stored instead of raising an error.
				_ProjectManager = StructuralObject.SetValidValue(value, true, "ProjectManager");
				ReportPropertyChanged("ProjectManager");
			}
		}
		private global::System.String _ProjectManager;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String TeamMembers
		{
			get
			{
				return _TeamMembers;
			}
			set
			{
				ReportPropertyChanging("TeamMembers");
				// TeamMembers is one nullable string, kept exactly as supplied.
				_TeamMembers = StructuralObject.SetValidValue(value, true, "TeamMembers");
				ReportPropertyChanged("TeamMembers");
			}
		}
		private global::System.String _TeamMembers;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> projectPrice
		{
			get
			{
				return _projectPrice;
			}
			set
			{
				ReportPropertyChanging("projectPrice");
				// projectPrice keeps its lowercase name in the report string to match the property
				// exactly for change listeners.
				_projectPrice = StructuralObject.SetValidValue(value, "projectPrice");
				ReportPropertyChanged("projectPrice");
			}
		}
		private Nullable<global::System.Decimal> _projectPrice;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String symbol
		{
			get
			{
				return _symbol;
			}
			set
			{
				ReportPropertyChanging("symbol");
				// symbol is nullable, and nothing links it to the decimal amounts it may
				// accompany.
				_symbol = StructuralObject.SetValidValue(value, true, "symbol");
				ReportPropertyChanged("symbol");
			}
		}
		private global::System.String _symbol;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> TimeCosts
		{
			get
			{
				return _TimeCosts;
			}
			set
			{
				ReportPropertyChanging("TimeCosts");
				_TimeCosts = StructuralObject.SetValidValue(value, "TimeCosts");
				ReportPropertyChanged("TimeCosts");
			}
		}
		private Nullable<global::System.Decimal> _TimeCosts;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> ExpPrice
		{
			get
			{
				return _ExpPrice;
			}
			set
			{
				ReportPropertyChanging("ExpPrice");
				_ExpPrice = StructuralObject.SetValidValue(value, "ExpPrice");
				ReportPropertyChanged("ExpPrice");
			}
		}
		private Nullable<global::System.Decimal> _ExpPrice;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> ResourceCosts
		{
			get
			{
				return _ResourceCosts;
			}
			set
			{
				ReportPropertyChanging("ResourceCosts");
				// ResourceCosts, like TimeCosts and ExpPrice, goes through SetValidValue
				// unchanged, null included.
				_ResourceCosts = StructuralObject.SetValidValue(value, "ResourceCosts");
				ReportPropertyChanged("ResourceCosts");
			}
		}
		private Nullable<global::System.Decimal> _ResourceCosts;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.Decimal> ProjectBudget
		{
			get
			{
				return _ProjectBudget;
			}
			set
			{
				ReportPropertyChanging("ProjectBudget");
				// ProjectBudget is the last amount and is stored with no check against
				// projectPrice or the cost amounts.
				_ProjectBudget = StructuralObject.SetValidValue(value, "ProjectBudget");
				ReportPropertyChanged("ProjectBudget");
			}
		}
		private Nullable<global::System.Decimal> _ProjectBudget;

		#endregion

	}
}
