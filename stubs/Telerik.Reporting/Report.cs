// Stand-in for Telerik Reporting's report model (Telerik.Reporting, commercial, not served): a report with its
// parameters, its data source and its items. Nothing is laid out or drawn: the ReportViewer stand-in reads the
// parameters, runs the data sources and shows their rows as HTML tables.
using System.Collections.Generic;

namespace Telerik.Reporting
{
    public interface IReportDocument
    {
    }

    public class ReportItemBase
    {
        private readonly List<ReportItemBase> items = new List<ReportItemBase>();
        private readonly List<Binding> bindings = new List<Binding>();

        public string Name { get; set; }

        public List<ReportItemBase> Items { get { return items; } }

        // only "Visible" bindings to a parameter are read (by the viewer)
        public List<Binding> Bindings { get { return bindings; } }
    }

    public class Report : ReportItemBase, IReportDocument
    {
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public List<ReportParameter> ReportParameters { get { return parameters; } }

        // the report's own rows (a SqlDataSource)
        public object DataSource { get; set; }
    }

    public class ReportHeaderSection : ReportItemBase
    {
    }

    // a caption above the tables that follow it
    public class TextBox : ReportItemBase
    {
        public string Value { get; set; }
    }

    public class HtmlTextBox : TextBox
    {
    }

    public class PictureBox : ReportItemBase
    {
    }

    // rows of its data source
    public class Table : ReportItemBase
    {
        public object DataSource { get; set; }
    }

    public class Binding
    {
        public Binding(string propertyPath, string expression)
        {
            PropertyPath = propertyPath;
            Expression = expression;
        }

        public string PropertyPath { get; set; }
        public string Expression { get; set; }
    }

    public enum ReportParameterType
    {
        Boolean,
        DateTime,
        Integer,
        Float,
        String
    }

    public class ReportParameter
    {
        private readonly ReportParameterAvailableValues availableValues = new ReportParameterAvailableValues();

        public string Name { get; set; }
        public string Text { get; set; }
        public ReportParameterType Type { get; set; }
        public object Value { get; set; }
        public bool AllowBlank { get; set; }
        public bool AllowNull { get; set; }
        public bool Visible { get; set; }

        public ReportParameterAvailableValues AvailableValues { get { return availableValues; } }
    }

    // the choices of a parameter: the items of DataSource, each offering its ValueMember shown as its DisplayMember
    public class ReportParameterAvailableValues
    {
        public object DataSource { get; set; }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
    }

    public class InstanceReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }
}
