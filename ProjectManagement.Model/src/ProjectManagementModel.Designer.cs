using System.Data.Objects.DataClasses;

namespace ProjectManagement.Model.EntityDataModel
{
    #region Complex Types
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
	[global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectActivities_Result")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
    public partial class sp_GetProjectActivities_Result : global::System.Data.Objects.DataClasses.ComplexObject
    {
        #region Primitive Properties
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string nomenclature
        {
			get
			{
				return _nomenclature;
			}
			set
			{
				OnnomenclatureChanging(value);
                ReportPropertyChanging("nomenclature");
                _nomenclature = StructuralObject.SetValidValue(value, true, "nomenclature");
                ReportPropertyChanged("nomenclature");
                OnnomenclatureChanged();
            }
        }
        private string _nomenclature;
        partial void OnnomenclatureChanging(string value);
        partial void OnnomenclatureChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string name
        {
			get
			{
				return _name;
			}
			set
			{
				OnnameChanging(value);
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, true, "name");
                ReportPropertyChanged("name");
                OnnameChanged();
            }
        }
        private string _name;
        partial void OnnameChanging(string value);
        partial void OnnameChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> startDate
        {
			get
			{
				return _startDate;
			}
			set
			{
				OnstartDateChanging(value);
                ReportPropertyChanging("startDate");
                _startDate = StructuralObject.SetValidValue(value, "startDate");
                ReportPropertyChanged("startDate");
                OnstartDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _startDate;
        partial void OnstartDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnstartDateChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> endDate
        {
			get
			{
				return _endDate;
			}
			set
			{
				OnendDateChanging(value);
                ReportPropertyChanging("endDate");
                _endDate = StructuralObject.SetValidValue(value, "endDate");
                ReportPropertyChanged("endDate");
                OnendDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _endDate;
        partial void OnendDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnendDateChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> progress
        {
			get
			{
				return _progress;
			}
			set
			{
				OnprogressChanging(value);
                ReportPropertyChanging("progress");
                _progress = StructuralObject.SetValidValue(value, "progress");
                ReportPropertyChanged("progress");
                OnprogressChanged();
            }
        }
        private global::System.Nullable<int> _progress;
        partial void OnprogressChanging(global::System.Nullable<int> value);
        partial void OnprogressChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> id
        {
			get
			{
				return _id;
			}
			set
			{
				OnidChanging(value);
                ReportPropertyChanging("id");
                _id = StructuralObject.SetValidValue(value, "id");
                ReportPropertyChanged("id");
                OnidChanged();
            }
        }
        private global::System.Nullable<long> _id;
        partial void OnidChanging(global::System.Nullable<long> value);
        partial void OnidChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> parentId
        {
			get
			{
				return _parentId;
			}
			set
			{
				OnparentIdChanging(value);
                ReportPropertyChanging("parentId");
                _parentId = StructuralObject.SetValidValue(value, "parentId");
                ReportPropertyChanged("parentId");
                OnparentIdChanged();
            }
        }
        private global::System.Nullable<long> _parentId;
        partial void OnparentIdChanging(global::System.Nullable<long> value);
        partial void OnparentIdChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ActivityUsers
        {
			get
			{
				return _ActivityUsers;
			}
			set
			{
				OnActivityUsersChanging(value);
                ReportPropertyChanging("ActivityUsers");
                _ActivityUsers = StructuralObject.SetValidValue(value, true, "ActivityUsers");
                ReportPropertyChanged("ActivityUsers");
                OnActivityUsersChanged();
            }
        }
        private string _ActivityUsers;
        partial void OnActivityUsersChanging(string value);
        partial void OnActivityUsersChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> Price
        {
			get
			{
				return _Price;
			}
			set
			{
				OnPriceChanging(value);
                ReportPropertyChanging("Price");
                _Price = StructuralObject.SetValidValue(value, "Price");
                ReportPropertyChanged("Price");
                OnPriceChanged();
            }
        }
        private global::System.Nullable<decimal> _Price;
        partial void OnPriceChanging(global::System.Nullable<decimal> value);
        partial void OnPriceChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency
        {
			get
			{
				return _Currency;
			}
			set
			{
				OnCurrencyChanging(value);
                ReportPropertyChanging("Currency");
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
	[global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectActivitiesNew_Result")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
    public partial class sp_GetProjectActivitiesNew_Result : global::System.Data.Objects.DataClasses.ComplexObject
    {
        #region Primitive Properties
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string nomenclature
        {
			get
			{
				return _nomenclature;
			}
			set
			{
				OnnomenclatureChanging(value);
                ReportPropertyChanging("nomenclature");
                _nomenclature = StructuralObject.SetValidValue(value, true, "nomenclature");
                ReportPropertyChanged("nomenclature");
                OnnomenclatureChanged();
            }
        }
        private string _nomenclature;
        partial void OnnomenclatureChanging(string value);
        partial void OnnomenclatureChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string name
        {
			get
			{
				return _name;
			}
			set
			{
				OnnameChanging(value);
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, true, "name");
                ReportPropertyChanged("name");
                OnnameChanged();
            }
        }
        private string _name;
        partial void OnnameChanging(string value);
        partial void OnnameChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string description
        {
			get
			{
				return _description;
			}
			set
			{
				OndescriptionChanging(value);
                ReportPropertyChanging("description");
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
                OndescriptionChanged();
            }
        }
        private string _description;
        partial void OndescriptionChanging(string value);
        partial void OndescriptionChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> startDate
        {
			get
			{
				return _startDate;
			}
			set
			{
				OnstartDateChanging(value);
                ReportPropertyChanging("startDate");
                _startDate = StructuralObject.SetValidValue(value, "startDate");
                ReportPropertyChanged("startDate");
                OnstartDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _startDate;
        partial void OnstartDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnstartDateChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> endDate
        {
			get
			{
				return _endDate;
			}
			set
			{
				OnendDateChanging(value);
                ReportPropertyChanging("endDate");
                _endDate = StructuralObject.SetValidValue(value, "endDate");
                ReportPropertyChanged("endDate");
                OnendDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _endDate;
        partial void OnendDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnendDateChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> solveDate
        {
			get
			{
				return _solveDate;
			}
			set
			{
				OnsolveDateChanging(value);
                ReportPropertyChanging("solveDate");
                _solveDate = StructuralObject.SetValidValue(value, "solveDate");
                ReportPropertyChanged("solveDate");
                OnsolveDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _solveDate;
        partial void OnsolveDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnsolveDateChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string priorityName
        {
			get
			{
				return _priorityName;
			}
			set
			{
				OnpriorityNameChanging(value);
                ReportPropertyChanging("priorityName");
                _priorityName = StructuralObject.SetValidValue(value, true, "priorityName");
                ReportPropertyChanged("priorityName");
                OnpriorityNameChanged();
            }
        }
        private string _priorityName;
        partial void OnpriorityNameChanging(string value);
        partial void OnpriorityNameChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> progress
        {
			get
			{
				return _progress;
			}
			set
			{
				OnprogressChanging(value);
                ReportPropertyChanging("progress");
                _progress = StructuralObject.SetValidValue(value, "progress");
                ReportPropertyChanged("progress");
                OnprogressChanged();
            }
        }
        private global::System.Nullable<int> _progress;
        partial void OnprogressChanging(global::System.Nullable<int> value);
        partial void OnprogressChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> id
        {
			get
			{
				return _id;
			}
			set
			{
				OnidChanging(value);
                ReportPropertyChanging("id");
                _id = StructuralObject.SetValidValue(value, "id");
                ReportPropertyChanged("id");
                OnidChanged();
            }
        }
        private global::System.Nullable<long> _id;
        partial void OnidChanging(global::System.Nullable<long> value);
        partial void OnidChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> parentId
        {
			get
			{
				return _parentId;
			}
			set
			{
				OnparentIdChanging(value);
                ReportPropertyChanging("parentId");
                _parentId = StructuralObject.SetValidValue(value, "parentId");
                ReportPropertyChanged("parentId");
                OnparentIdChanged();
            }
        }
        private global::System.Nullable<long> _parentId;
        partial void OnparentIdChanging(global::System.Nullable<long> value);
        partial void OnparentIdChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ActivityUsers
        {
			get
			{
				return _ActivityUsers;
			}
			set
			{
				OnActivityUsersChanging(value);
                ReportPropertyChanging("ActivityUsers");
                _ActivityUsers = StructuralObject.SetValidValue(value, true, "ActivityUsers");
                ReportPropertyChanged("ActivityUsers");
                OnActivityUsersChanged();
            }
        }
        private string _ActivityUsers;
        partial void OnActivityUsersChanging(string value);
        partial void OnActivityUsersChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> Price
        {
			get
			{
				return _Price;
			}
			set
			{
				OnPriceChanging(value);
                ReportPropertyChanging("Price");
                _Price = StructuralObject.SetValidValue(value, "Price");
                ReportPropertyChanged("Price");
                OnPriceChanged();
            }
        }
        private global::System.Nullable<decimal> _Price;
        partial void OnPriceChanging(global::System.Nullable<decimal> value);
        partial void OnPriceChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency
        {
			get
			{
				return _Currency;
			}
			set
			{
				OnCurrencyChanging(value);
                ReportPropertyChanging("Currency");
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> WorkingFund
        {
			get
			{
				return _WorkingFund;
			}
			set
			{
				OnWorkingFundChanging(value);
                ReportPropertyChanging("WorkingFund");
                _WorkingFund = StructuralObject.SetValidValue(value, "WorkingFund");
                ReportPropertyChanged("WorkingFund");
                OnWorkingFundChanged();
            }
        }
        private global::System.Nullable<decimal> _WorkingFund;
        partial void OnWorkingFundChanging(global::System.Nullable<decimal> value);
        partial void OnWorkingFundChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> hours
        {
			get
			{
				return _hours;
			}
			set
			{
				OnhoursChanging(value);
                ReportPropertyChanging("hours");
                _hours = StructuralObject.SetValidValue(value, "hours");
                ReportPropertyChanged("hours");
                OnhoursChanged();
            }
        }
        private global::System.Nullable<int> _hours;
        partial void OnhoursChanging(global::System.Nullable<int> value);
        partial void OnhoursChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> minutes
        {
			get
			{
				return _minutes;
			}
			set
			{
				OnminutesChanging(value);
                ReportPropertyChanging("minutes");
                _minutes = StructuralObject.SetValidValue(value, "minutes");
                ReportPropertyChanged("minutes");
                OnminutesChanged();
            }
        }
        private global::System.Nullable<int> _minutes;
        partial void OnminutesChanging(global::System.Nullable<int> value);
        partial void OnminutesChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> hoursPay
        {
			get
			{
				return _hoursPay;
			}
			set
			{
				OnhoursPayChanging(value);
                ReportPropertyChanging("hoursPay");
                _hoursPay = StructuralObject.SetValidValue(value, "hoursPay");
                ReportPropertyChanged("hoursPay");
                OnhoursPayChanged();
            }
        }
        private global::System.Nullable<int> _hoursPay;
        partial void OnhoursPayChanging(global::System.Nullable<int> value);
        partial void OnhoursPayChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> minutesPay
        {
			get
			{
				return _minutesPay;
			}
			set
			{
				OnminutesPayChanging(value);
                ReportPropertyChanging("minutesPay");
                _minutesPay = StructuralObject.SetValidValue(value, "minutesPay");
                ReportPropertyChanged("minutesPay");
                OnminutesPayChanged();
            }
        }
        private global::System.Nullable<int> _minutesPay;
        partial void OnminutesPayChanging(global::System.Nullable<int> value);
        partial void OnminutesPayChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> trosakvremena
        {
			get
			{
				return _trosakvremena;
			}
			set
			{
				OntrosakvremenaChanging(value);
                ReportPropertyChanging("trosakvremena");
                _trosakvremena = StructuralObject.SetValidValue(value, "trosakvremena");
                ReportPropertyChanged("trosakvremena");
                OntrosakvremenaChanged();
            }
        }
        private global::System.Nullable<decimal> _trosakvremena;
        partial void OntrosakvremenaChanging(global::System.Nullable<decimal> value);
        partial void OntrosakvremenaChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> Costs
        {
			get
			{
				return _Costs;
			}
			set
			{
				OnCostsChanging(value);
                ReportPropertyChanging("Costs");
                _Costs = StructuralObject.SetValidValue(value, "Costs");
                ReportPropertyChanged("Costs");
                OnCostsChanged();
            }
        }
        private global::System.Nullable<decimal> _Costs;
        partial void OnCostsChanging(global::System.Nullable<decimal> value);
        partial void OnCostsChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> PlannedCosts
        {
			get
			{
				return _PlannedCosts;
			}
			set
			{
				OnPlannedCostsChanging(value);
                ReportPropertyChanging("PlannedCosts");
                _PlannedCosts = StructuralObject.SetValidValue(value, "PlannedCosts");
                ReportPropertyChanged("PlannedCosts");
                OnPlannedCostsChanged();
            }
        }
        private global::System.Nullable<decimal> _PlannedCosts;
        partial void OnPlannedCostsChanging(global::System.Nullable<decimal> value);
        partial void OnPlannedCostsChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> CostsRes
        {
			get
			{
				return _CostsRes;
			}
			set
			{
				OnCostsResChanging(value);
                ReportPropertyChanging("CostsRes");
                _CostsRes = StructuralObject.SetValidValue(value, "CostsRes");
                ReportPropertyChanged("CostsRes");
                OnCostsResChanged();
            }
        }
        private global::System.Nullable<decimal> _CostsRes;
        partial void OnCostsResChanging(global::System.Nullable<decimal> value);
        partial void OnCostsResChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> TotalCosts
        {
			get
			{
				return _TotalCosts;
			}
			set
			{
				OnTotalCostsChanging(value);
                ReportPropertyChanging("TotalCosts");
                _TotalCosts = StructuralObject.SetValidValue(value, "TotalCosts");
                ReportPropertyChanged("TotalCosts");
                OnTotalCostsChanged();
            }
        }
        private global::System.Nullable<decimal> _TotalCosts;
        partial void OnTotalCostsChanging(global::System.Nullable<decimal> value);
        partial void OnTotalCostsChanged();

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
	[global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectActivityNewByResources_Result")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
    public partial class sp_GetProjectActivityNewByResources_Result : global::System.Data.Objects.DataClasses.ComplexObject
    {
        #region Primitive Properties
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> RedniBroj
        {
			get
			{
				return _RedniBroj;
			}
			set
			{
				OnRedniBrojChanging(value);
                ReportPropertyChanging("RedniBroj");
                _RedniBroj = StructuralObject.SetValidValue(value, "RedniBroj");
                ReportPropertyChanged("RedniBroj");
                OnRedniBrojChanged();
            }
        }
        private global::System.Nullable<int> _RedniBroj;
        partial void OnRedniBrojChanging(global::System.Nullable<int> value);
        partial void OnRedniBrojChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
			get
			{
				return _Name;
			}
			set
			{
				OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Activity
        {
			get
			{
				return _Activity;
			}
			set
			{
				OnActivityChanging(value);
                ReportPropertyChanging("Activity");
                _Activity = StructuralObject.SetValidValue(value, true, "Activity");
                ReportPropertyChanged("Activity");
                OnActivityChanged();
            }
        }
        private string _Activity;
        partial void OnActivityChanging(string value);
        partial void OnActivityChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ActivityUsers
        {
			get
			{
				return _ActivityUsers;
			}
			set
			{
				OnActivityUsersChanging(value);
                ReportPropertyChanging("ActivityUsers");
                _ActivityUsers = StructuralObject.SetValidValue(value, true, "ActivityUsers");
                ReportPropertyChanged("ActivityUsers");
                OnActivityUsersChanged();
            }
        }
        private string _ActivityUsers;
        partial void OnActivityUsersChanging(string value);
        partial void OnActivityUsersChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ActivityDescription
        {
			get
			{
				return _ActivityDescription;
			}
			set
			{
				OnActivityDescriptionChanging(value);
                ReportPropertyChanging("ActivityDescription");
                _ActivityDescription = StructuralObject.SetValidValue(value, true, "ActivityDescription");
                ReportPropertyChanged("ActivityDescription");
                OnActivityDescriptionChanged();
            }
        }
        private string _ActivityDescription;
        partial void OnActivityDescriptionChanging(string value);
        partial void OnActivityDescriptionChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> ActualAmount
        {
			get
			{
				return _ActualAmount;
			}
			set
			{
				OnActualAmountChanging(value);
                ReportPropertyChanging("ActualAmount");
                _ActualAmount = StructuralObject.SetValidValue(value, "ActualAmount");
                ReportPropertyChanged("ActualAmount");
                OnActualAmountChanged();
            }
        }
        private global::System.Nullable<decimal> _ActualAmount;
        partial void OnActualAmountChanging(global::System.Nullable<decimal> value);
        partial void OnActualAmountChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> JedCijena
        {
			get
			{
				return _JedCijena;
			}
			set
			{
				OnJedCijenaChanging(value);
                ReportPropertyChanging("JedCijena");
                _JedCijena = StructuralObject.SetValidValue(value, "JedCijena");
                ReportPropertyChanged("JedCijena");
                OnJedCijenaChanged();
            }
        }
        private global::System.Nullable<decimal> _JedCijena;
        partial void OnJedCijenaChanging(global::System.Nullable<decimal> value);
        partial void OnJedCijenaChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> ActualCost
        {
			get
			{
				return _ActualCost;
			}
			set
			{
				OnActualCostChanging(value);
                ReportPropertyChanging("ActualCost");
                _ActualCost = StructuralObject.SetValidValue(value, "ActualCost");
                ReportPropertyChanged("ActualCost");
                OnActualCostChanged();
            }
        }
        private global::System.Nullable<decimal> _ActualCost;
        partial void OnActualCostChanging(global::System.Nullable<decimal> value);
        partial void OnActualCostChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency
        {
			get
			{
				return _Currency;
			}
			set
			{
				OnCurrencyChanging(value);
                ReportPropertyChanging("Currency");
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
	[global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectActivityNewByResourcesGroup_Result")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
    public partial class sp_GetProjectActivityNewByResourcesGroup_Result : global::System.Data.Objects.DataClasses.ComplexObject
    {
        #region Primitive Properties
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
			get
			{
				return _Name;
			}
			set
			{
				OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> PlanedAmount
        {
			get
			{
				return _PlanedAmount;
			}
			set
			{
				OnPlanedAmountChanging(value);
                ReportPropertyChanging("PlanedAmount");
                _PlanedAmount = StructuralObject.SetValidValue(value, "PlanedAmount");
                ReportPropertyChanged("PlanedAmount");
                OnPlanedAmountChanged();
            }
        }
        private global::System.Nullable<decimal> _PlanedAmount;
        partial void OnPlanedAmountChanging(global::System.Nullable<decimal> value);
        partial void OnPlanedAmountChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> PlanedCost
        {
			get
			{
				return _PlanedCost;
			}
			set
			{
				OnPlanedCostChanging(value);
                ReportPropertyChanging("PlanedCost");
                _PlanedCost = StructuralObject.SetValidValue(value, "PlanedCost");
                ReportPropertyChanged("PlanedCost");
                OnPlanedCostChanged();
            }
        }
        private global::System.Nullable<decimal> _PlanedCost;
        partial void OnPlanedCostChanging(global::System.Nullable<decimal> value);
        partial void OnPlanedCostChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Value
        {
			get
			{
				return _Value;
			}
			set
			{
				OnValueChanging(value);
                ReportPropertyChanging("Value");
                _Value = StructuralObject.SetValidValue(value, true, "Value");
                ReportPropertyChanged("Value");
                OnValueChanged();
            }
        }
        private string _Value;
        partial void OnValueChanging(string value);
        partial void OnValueChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency
        {
			get
			{
				return _Currency;
			}
			set
			{
				OnCurrencyChanging(value);
                ReportPropertyChanging("Currency");
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
	[global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="ProjectManagementModel", Name="sp_GetProjectActivityNewByResourcesSum_Result")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
    public partial class sp_GetProjectActivityNewByResourcesSum_Result : global::System.Data.Objects.DataClasses.ComplexObject
    {
        #region Primitive Properties
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
			get
			{
				return _Name;
			}
			set
			{
				OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> Cost
        {
			get
			{
				return _Cost;
			}
			set
			{
				OnCostChanging(value);
                ReportPropertyChanging("Cost");
                _Cost = StructuralObject.SetValidValue(value, "Cost");
                ReportPropertyChanged("Cost");
                OnCostChanged();
            }
        }
        private global::System.Nullable<decimal> _Cost;
        partial void OnCostChanging(global::System.Nullable<decimal> value);
        partial void OnCostChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> Amount
        {
			get
			{
				return _Amount;
			}
			set
			{
				OnAmountChanging(value);
                ReportPropertyChanging("Amount");
                _Amount = StructuralObject.SetValidValue(value, "Amount");
                ReportPropertyChanged("Amount");
                OnAmountChanged();
            }
        }
        private global::System.Nullable<decimal> _Amount;
        partial void OnAmountChanging(global::System.Nullable<decimal> value);
        partial void OnAmountChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Currency
        {
			get
			{
				return _Currency;
			}
			set
			{
				OnCurrencyChanging(value);
                ReportPropertyChanging("Currency");
                _Currency = StructuralObject.SetValidValue(value, true, "Currency");
                ReportPropertyChanged("Currency");
                OnCurrencyChanged();
            }
        }
        private string _Currency;
        partial void OnCurrencyChanging(string value);
        partial void OnCurrencyChanged();

        #endregion

    }

    #endregion

}
