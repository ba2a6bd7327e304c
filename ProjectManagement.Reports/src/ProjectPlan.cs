/*
 * Defines a Telerik report whose constructors register its parameters. These are a hidden Language
 * value taken from the session, a hidden Korisnik value from Utilities.Text.String.Random, a
 * Project id, and ten Boolean switches for budget, activities, notes, expenses, resources,
 * milestones, alterations, problems, risks and demographic data. The parameterless constructor
 * leaves every switch off and lets the user pick the project from a list that ReportsRepository
 * supplies. The (projectId, visible) constructor presets the project, turns on every switch except
 * ShowComments, and ties most parameters' visibility to its flag. Both constructors read the
 * session through HttpContext.Current, so they must run inside a web request whose session holds
 * "lang".
 */
namespace ProjectManagement.Reports
{
    using ProjectManagement.Model.EntityDataModel;
    using Repository;
    using System;
    using System.Web;
    using Telerik.Reporting;
    using Utilities.Text;

    /// <summary>
    /// Summary description for ProjectPlan.
    /// </summary>
    public partial class ProjectPlan : Telerik.Reporting.Report
    {
        /// <summary>
        /// Report items and data sources kept as fields of the report; neither constructor here
        /// reads or assigns them.
        /// </summary>
        private TextBox textBox2;
        private TextBox textBox3;
        private TextBox textBox4;
        private SqlDataSource BasicDataSource;
        private TextBox textBox5;
        private TextBox textBox6;
        private TextBox textBox7;
        private TextBox textBox8;
        private TextBox textBox9;
        private TextBox textBox10;
        private TextBox textBox11;
        private TextBox textBox12;
        private TextBox textBox13;
        private TextBox textBox14;
        private TextBox textBox19;
        private TextBox textBox20;
        private TextBox textBox21;
        private TextBox textBox22;
        private TextBox textBox23;
        private TextBox textBox24;
        private TextBox textBox16;
        private TextBox textBox15;
        private TextBox textBox45;
        private TextBox textBox46;
        private TextBox textBox17;
        private Table table1;
        private TextBox textBox27;
        private TextBox textBox28;
        private TextBox textBox29;
        private TextBox textBox31;
        private TextBox textBox18;
        private TextBox textBox25;
        private TextBox textBox26;
        private TextBox textBox30;
        private SqlDataSource BudgetDS;
        private ReportHeaderSection reportHeaderSection1;
        private HtmlTextBox htmlTextBox2;
        private TextBox textBox176;
        private TextBox textBox187;
        private Table table11;
        private TextBox textBox171;
        private TextBox textBox172;
        private TextBox textBox173;
        private TextBox textBox174;
        private TextBox textBox175;
        private TextBox textBox179;
        private TextBox textBox180;
        private TextBox textBox181;
        private TextBox textBox182;
        private TextBox textBox183;
        private SqlDataSource CommentsDS;
        private TextBox textBox154;
        private Table table10;
        private TextBox textBox155;
        private TextBox textBox156;
        private TextBox textBox157;
        private TextBox textBox158;
        private TextBox textBox159;
        private TextBox textBox160;
        private TextBox textBox161;
        private TextBox textBox162;
        private TextBox textBox163;
        private TextBox textBox164;
        private TextBox textBox165;
        private TextBox textBox166;
        private TextBox textBox167;
        private TextBox textBox168;
        private TextBox textBox169;
        private TextBox textBox170;
        private SqlDataSource DemographicDataDS;
        private TextBox textBox153;
        private Table table9;
        private TextBox textBox137;
        private TextBox textBox138;
        private TextBox textBox139;
        private TextBox textBox140;
        private TextBox textBox141;
        private TextBox textBox142;
        private TextBox textBox143;
        private TextBox textBox144;
        private TextBox textBox145;
        private TextBox textBox146;
        private TextBox textBox147;
        private TextBox textBox148;
        private TextBox textBox149;
        private TextBox textBox150;
        private TextBox textBox151;
        private TextBox textBox152;
        private SqlDataSource RiskDS;
        private TextBox textBox120;
        private Table table8;
        private TextBox textBox121;
        private TextBox textBox122;
        private TextBox textBox123;
        private TextBox textBox124;
        private TextBox textBox125;
        private TextBox textBox126;
        private TextBox textBox127;
        private TextBox textBox128;
        private TextBox textBox129;
        private TextBox textBox130;
        private TextBox textBox131;
        private TextBox textBox132;
        private TextBox textBox133;
        private TextBox textBox134;
        private TextBox textBox135;
        private TextBox textBox136;
        private SqlDataSource ProblemsDS;
        private TextBox textBox117;
        private Table table7;
        private TextBox textBox103;
        private TextBox textBox104;
        private TextBox textBox105;
        private TextBox textBox106;
        private TextBox textBox107;
        private TextBox textBox108;
        private TextBox textBox109;
        private TextBox textBox119;
        private TextBox textBox110;
        private TextBox textBox111;
        private TextBox textBox112;
        private TextBox textBox113;
        private TextBox textBox114;
        private TextBox textBox115;
        private TextBox textBox116;
        private TextBox textBox118;
        private SqlDataSource AlterationsDS;
        private TextBox textBox84;
        private Table table6;
        private TextBox textBox85;
        private TextBox textBox86;
        private TextBox textBox91;
        private TextBox textBox92;
        private TextBox textBox93;
        private TextBox textBox94;
        private TextBox textBox95;
        private TextBox textBox96;
        private TextBox textBox97;
        private TextBox textBox98;
        private TextBox textBox99;
        private TextBox textBox100;
        private TextBox textBox101;
        private TextBox textBox102;
        private SqlDataSource MilestonesDS;
        private TextBox textBox79;
        private Table table5;
        private TextBox textBox80;
        private TextBox textBox81;
        private TextBox textBox82;
        private TextBox textBox83;
        private TextBox textBox87;
        private TextBox textBox88;
        private TextBox textBox89;
        private TextBox textBox90;
        private SqlDataSource ResourcesDS;
        private SqlDataSource TasksDS;
        private TextBox textBox47;
        private Table table3;
        private TextBox textBox48;
        private TextBox textBox49;
        private TextBox textBox50;
        private TextBox textBox51;
        private TextBox textBox52;
        private TextBox textBox53;
        private TextBox textBox61;
        private TextBox textBox68;
        private TextBox textBox62;
        private TextBox textBox54;
        private TextBox textBox55;
        private TextBox textBox56;
        private TextBox textBox57;
        private TextBox textBox58;
        private TextBox textBox59;
        private TextBox textBox60;
        private SqlDataSource ExpensesDS;
        private TextBox textBox40;
        private Table table2;
        private TextBox textBox32;
        private TextBox textBox33;
        private TextBox textBox34;
        private TextBox textBox35;
        private TextBox textBox42;
        private TextBox textBox44;
        private TextBox textBox36;
        private TextBox textBox38;
        private TextBox textBox39;
        private TextBox textBox41;
        private TextBox textBox43;
        private SqlDataSource ActivitiesDS;
        private TextBox textBox189;
        private TextBox textBox188;
        private TextBox textBox177;
        private TextBox textBox1;
        private PictureBox pictureBox1;
        private TextBox textBox37;
        private TextBox textBox178;
        private TextBox textBox184;

        #region Constructors and Destructors

        /// <summary>
        /// Field initializers run before either constructor body, so each ProjectPlan instance
        /// builds its own ReportsRepository and UserRepository. Only the parameterless constructor
        /// calls repo, to fill the Project picker.
        /// </summary>
        private ReportsRepository repo = new ReportsRepository();
        private UserRepository repoUser = new UserRepository();
        /// <summary>
        /// Starts as an empty User so the field is not null when the session holds no
        /// "CurrentUser". A constructor replaces it with the session's object when one exists.
        /// </summary>
        private User korisnik = new User();
        /// <summary>
        /// Builds the interactive form of the report. Thirteen parameters are appended in a fixed
        /// order, the user picks the project from a list, and all ten section switches start
        /// unchecked and visible.
        /// </summary>
        public ProjectPlan()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            // The cast throws InvalidCastException if the session entry holds some other type. A
            // missing entry leaves korisnik as the empty User set at its declaration.
            if (HttpContext.Current.Session["CurrentUser"] != null)
            {
                korisnik = (ProjectManagement.Model.EntityDataModel.User)HttpContext.Current.Session["CurrentUser"];
            }
            // Session["lang"].ToString() throws NullReferenceException when the session has no
            // "lang" entry, and HttpContext.Current must also be non-null, so construction fails
            // instead of producing a report with no language. The parameter is hidden and allows
            // neither blank nor null, so its value is the session's, not something the user types.
            ReportParameter lang = new Telerik.Reporting.ReportParameter() 
            {
                Name = "Language",
                Text = "",
                Type = ReportParameterType.String,
                Value = HttpContext.Current.Session["lang"].ToString(),          
                AllowBlank = false,
                AllowNull = false,
                Visible = false,
            };
            this.ReportParameters.Add(lang);
            // Korisnik is hidden and filled from Utilities.Text.String.Random(null, 15) at
            // construction. The call runs again for every new report instance, and the user cannot
            // see or edit the result.
            ReportParameter kor = new Telerik.Reporting.ReportParameter()
            {
                Name = "Korisnik",
                Text = "",
                Type = ReportParameterType.String,
                Value = Utilities.Text.String.Random(null, 15),
                AllowBlank = false,
                AllowNull = false,
                Visible = false,
            };
            this.ReportParameters.Add(kor);
            // Project has no preset Value in this constructor; the user picks it from the list
            // bound below.
            ReportParameter param = new Telerik.Reporting.ReportParameter()
            {
                Name = "Project",
                Text = Utilities.Text.String.GetLexicalItem("Common_Project"),
                Type = ReportParameterType.Integer,
                AllowBlank = true,
                AllowNull = false,
                Visible = true,
            };
            // The picker lists what repo.GetProjectParam() returns. Each item's Id property
            // becomes the parameter value and its Name property the text shown, so the returned
            // items must expose those property names for the list to bind.
            param.AvailableValues.DataSource = repo.GetProjectParam();
            param.AvailableValues.ValueMember = "Id";
            param.AvailableValues.DisplayMember = "Name";
            this.ReportParameters.Add(param);

            // Each section switch below follows the same pattern: a Boolean parameter labelled
            // with a lexical item looked up by key, defaulting to false and visible. Adding a
            // section therefore means adding one more block of this shape plus its matching
            // ReportParameters.Add call, since a parameter object that is never added has no
            // effect on the report.
            ReportParameter param1 = new Telerik.Reporting.ReportParameter()
            {
                Name = "ShowBudget",
                Text = Utilities.Text.String.GetLexicalItem("UI_Budget"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = true,
            };
            this.ReportParameters.Add(param1);

            ReportParameter param2 = new Telerik.Reporting.ReportParameter()
            {
                Name = "ShowActivities",
                Text = Utilities.Text.String.GetLexicalItem("UI_Activities"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value =false,
                Visible = true,
            };
            this.ReportParameters.Add(param2);

            // ShowComments takes its label from the "UI_Notes" key. This constructor shows it,
            // whereas the preset constructor always hides it.
            ReportParameter param3 = new Telerik.Reporting.ReportParameter()
            {
                Name = "ShowComments",
                Text = Utilities.Text.String.GetLexicalItem("UI_Notes"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = true,
            };
            this.ReportParameters.Add(param3);
            // From here the switch names drop the Show prefix (Expenses, Resources, Milestones and
            // so on). Anything that reads these parameters by name must use exactly these
            // spellings.
            ReportParameter p4 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Expenses",
                Text = Utilities.Text.String.GetLexicalItem("UI_Expenses"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = true,
            };
            this.ReportParameters.Add(p4);
            ReportParameter p5 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Resources",
                Text = Utilities.Text.String.GetLexicalItem("UI_Resources"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = true,
            };
            this.ReportParameters.Add(p5);
            ReportParameter p6 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Milestones",
                Text = Utilities.Text.String.GetLexicalItem("UI_Milestones"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = true,
            };
            this.ReportParameters.Add(p6);
            ReportParameter p7 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Alterations",
                Text = Utilities.Text.String.GetLexicalItem("UI_Alterations"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = true,
            };
            this.ReportParameters.Add(p7);
            ReportParameter p8 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Problems",
                Text = Utilities.Text.String.GetLexicalItem("UI_Problems"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = true,
            };
            this.ReportParameters.Add(p8);
            ReportParameter p9 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Risks",
                Text = Utilities.Text.String.GetLexicalItem("UI_Risks"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = true,
            };
            this.ReportParameters.Add(p9);
            ReportParameter p10 = new Telerik.Reporting.ReportParameter()
            {
                Name = "DemographicData",
                Text = Utilities.Text.String.GetLexicalItem("UI_DemographicData"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = true,
            };
            // DemographicData is the last of the thirteen parameters. The order of the Add calls
            // sets the order of ReportParameters, and the (projectId, visible) constructor uses
            // the same order.
            this.ReportParameters.Add(p10);
        }
        /// <summary>
        /// Builds the report for one known project, for example new ProjectPlan(42, false). Project
        /// is preset to 42 and nine switches start true. With visible false every parameter is
        /// hidden, so none is offered to the user. With visible true, the same presets appear in
        /// the parameter area and can still be changed there.
        /// </summary>
        public ProjectPlan(long projectId,bool visible)
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            // Same session read as the parameterless constructor: a missing "CurrentUser" keeps
            // the empty User.
            if (HttpContext.Current.Session["CurrentUser"] != null)
            {
                korisnik = (ProjectManagement.Model.EntityDataModel.User)HttpContext.Current.Session["CurrentUser"];
            }
            // Unlike the parameterless constructor, Language visibility follows the visible
            // argument. Passing true exposes the session language, with an empty Text label, in
            // the parameter area.
            ReportParameter lang = new Telerik.Reporting.ReportParameter()
            {
                Name = "Language",
                Text = "",
                Type = ReportParameterType.String,
                Value = HttpContext.Current.Session["lang"].ToString(),
                AllowBlank = false,
                AllowNull = false,
                Visible = visible,
            };
            this.ReportParameters.Add(lang);
            // Korisnik stays hidden even when visible is true. As in the other constructor, it
            // gets its value from a fresh Utilities.Text.String.Random(null, 15) call for each
            // instance.
            ReportParameter kor = new Telerik.Reporting.ReportParameter()
            {
                Name = "Korisnik",
                Text = "",
                Type = ReportParameterType.String,
                Value = Utilities.Text.String.Random(null, 15),
                AllowBlank = false,
                AllowNull = false,
                Visible = false,
            };
            this.ReportParameters.Add(kor);
            // No AvailableValues list is bound here, so repo is not called and projectId is used
            // exactly as passed in.
            ReportParameter param = new Telerik.Reporting.ReportParameter()
            {
                Name = "Project",
                Text = Utilities.Text.String.GetLexicalItem("Common_Project"),
                Type = ReportParameterType.Integer,
                AllowBlank = true,
                AllowNull = false,
                Visible = visible,
                Value = projectId,
            };
            this.ReportParameters.Add(param);

            // Budget starts on here, the reverse of the parameterless constructor's default; every
            // switch below does the same except ShowComments.
            ReportParameter param1 = new Telerik.Reporting.ReportParameter()
            {
                Name = "ShowBudget",
                Text = Utilities.Text.String.GetLexicalItem("UI_Budget"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = true,
                Visible = visible,
            };
            this.ReportParameters.Add(param1);

            ReportParameter param2 = new Telerik.Reporting.ReportParameter()
            {
                Name = "ShowActivities",
                Text = Utilities.Text.String.GetLexicalItem("UI_Activities"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = true,
                Visible = visible,
            };
            this.ReportParameters.Add(param2);

            // ShowComments alone starts false and stays hidden whatever visible is, so in this
            // form of the report notes cannot be switched on from the parameter area.
            ReportParameter param3 = new Telerik.Reporting.ReportParameter()
            {
                Name = "ShowComments",
                Text = Utilities.Text.String.GetLexicalItem("UI_Notes"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = false,
                Visible = false,
            };
            this.ReportParameters.Add(param3);
            // Expenses through DemographicData repeat the ShowBudget pattern: default true, shown
            // only when visible is true.
            ReportParameter p4 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Expenses",
                Text = Utilities.Text.String.GetLexicalItem("UI_Expenses"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = true,
                Visible = visible,
            };
            this.ReportParameters.Add(p4);
            ReportParameter p5 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Resources",
                Text = Utilities.Text.String.GetLexicalItem("UI_Resources"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = true,
                Visible = visible,
            };
            this.ReportParameters.Add(p5);
            ReportParameter p6 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Milestones",
                Text = Utilities.Text.String.GetLexicalItem("UI_Milestones"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = true,
                Visible = visible,
            };
            this.ReportParameters.Add(p6);
            ReportParameter p7 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Alterations",
                Text = Utilities.Text.String.GetLexicalItem("UI_Alterations"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = true,
                Visible = visible,
            };
            this.ReportParameters.Add(p7);
            ReportParameter p8 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Problems",
                Text = Utilities.Text.String.GetLexicalItem("UI_Problems"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = true,
                Visible = visible,
            };
            this.ReportParameters.Add(p8);
            ReportParameter p9 = new Telerik.Reporting.ReportParameter()
            {
                Name = "Risks",
                Text = Utilities.Text.String.GetLexicalItem("UI_Risks"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = true,
                Visible = visible,
            };
            this.ReportParameters.Add(p9);
            ReportParameter p10 = new Telerik.Reporting.ReportParameter()
            {
                Name = "DemographicData",
                Text = Utilities.Text.String.GetLexicalItem("UI_DemographicData"),
                Type = ReportParameterType.Boolean,
                AllowBlank = true,
                AllowNull = false,
                Value = true,
                Visible = visible,
            };
            // Both constructors register the same thirteen names, so any change to a parameter's
            // name or type has to be made in both.
            this.ReportParameters.Add(p10);
        }
        #endregion
    }
}
