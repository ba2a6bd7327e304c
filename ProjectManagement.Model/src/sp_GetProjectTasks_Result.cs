/*
 * Holds one record of the ProjectManagementModel complex type sp_GetProjectTasks_Result. The
 * record has two required strings, two optional strings and two optional dates. Every setter runs
 * three steps in order: report the change as starting, check the value with
 * StructuralObject.SetValidValue, then report the change as done. The factory method fills the two
 * required strings through those same setters, so a null for either one fails at creation.
 * Instances serialize both as a reference-preserving data contract and as a Serializable object.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ProjectManagement.Model.EntityDataModel
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmComplexTypeAttribute(NamespaceName = "ProjectManagementModel", Name = "sp_GetProjectTasks_Result")]
	[Serializable]
	[DataContract(IsReference = true)]
	public class sp_GetProjectTasks_Result : ComplexObject
	{
		#region Factory Method
		
		/// <summary>
		/// Create a new sp_GetProjectTasks_Result object.
		/// </summary>
		/// <param name="taskName">Initial value of the TaskName property.</param>
		/// <param name="isClosed">Initial value of the IsClosed property.</param>
		public static sp_GetProjectTasks_Result Createsp_GetProjectTasks_Result(global::System.String taskName, global::System.String isClosed)
		{
			// The default constructor leaves every field at its default, so TaskName and IsClosed
			// start as null even though they are marked non-nullable. That rule is enforced only
			// when their setters run.
			sp_GetProjectTasks_Result sp_GetProjectTasks_Result = new sp_GetProjectTasks_Result();
			// Assigning through the properties rather than the fields runs the null check. For
			// example, Createsp_GetProjectTasks_Result("Design", null) sets TaskName, then throws
			// from the IsClosed setter and returns nothing.
			sp_GetProjectTasks_Result.TaskName = taskName;
			sp_GetProjectTasks_Result.IsClosed = isClosed;
			return sp_GetProjectTasks_Result;
		}
		
		#endregion
		#region Primitive Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember()]
		public global::System.String TaskName
		{
			get
			{
				return _TaskName;
			}
			set
			{
				// The change-starting report goes out before SetValidValue. So if the value is
				// rejected, listeners have been told a change is starting, but the field keeps its
				// old value and no change-done report follows.
				ReportPropertyChanging("TaskName");
				// The false argument makes SetValidValue throw on null here, unlike the Activity
				// and TaskUsers setters, which pass true and store null.
				_TaskName = StructuralObject.SetValidValue(value, false, "TaskName");
				ReportPropertyChanged("TaskName");
			}
		}
		private global::System.String _TaskName;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String Activity
		{
			get
			{
				return _Activity;
			}
			set
			{
				ReportPropertyChanging("Activity");
				_Activity = StructuralObject.SetValidValue(value, true, "Activity");
				ReportPropertyChanged("Activity");
			}
		}
		private global::System.String _Activity;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public global::System.String TaskUsers
		{
			get
			{
				return _TaskUsers;
			}
			set
			{
				ReportPropertyChanging("TaskUsers");
				_TaskUsers = StructuralObject.SetValidValue(value, true, "TaskUsers");
				ReportPropertyChanged("TaskUsers");
			}
		}
		private global::System.String _TaskUsers;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember()]
		public global::System.String IsClosed
		{
			get
			{
				return _IsClosed;
			}
			set
			{
				ReportPropertyChanging("IsClosed");
				_IsClosed = StructuralObject.SetValidValue(value, false, "IsClosed");
				ReportPropertyChanged("IsClosed");
			}
		}
		private global::System.String _IsClosed;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.DateTime> TaskDate
		{
			get
			{
				return _TaskDate;
			}
			set
			{
				ReportPropertyChanging("TaskDate");
				// A Nullable<DateTime> has nothing for SetValidValue to reject, so it hands the
				// value back unchanged and null simply means no date.
				_TaskDate = StructuralObject.SetValidValue(value, "TaskDate");
				ReportPropertyChanged("TaskDate");
			}
		}
		private Nullable<global::System.DateTime> _TaskDate;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		[DataMember()]
		public Nullable<global::System.DateTime> SolveDate
		{
			get
			{
				return _SolveDate;
			}
			set
			{
				ReportPropertyChanging("SolveDate");
				_SolveDate = StructuralObject.SetValidValue(value, "SolveDate");
				ReportPropertyChanged("SolveDate");
			}
		}
		private Nullable<global::System.DateTime> _SolveDate;

		#endregion

	}
}
