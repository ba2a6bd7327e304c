// Stand-in for Telerik.Web.UI RadHtmlChart (commercial, not served): a chart drawn as inline SVG from the
// series the page adds to its PlotArea; bar series as horizontal bars up to the Y axis maximum, pie and donut
// series as slices from StartAngle, each value written in the series' label format.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI.HtmlChart;
using Telerik.Web.UI.HtmlChart.PlotArea;
using Telerik.Web.UI.HtmlChart.PlotArea.Series;

namespace Telerik.Web.UI.HtmlChart
{
    public enum BarColumnLabelsPosition { Center, InsideBase, InsideEnd, OutsideEnd }

    public enum PieAndDonutLabelsPosition { Center, InsideEnd, OutsideEnd, Circle }

    public class SeriesLabelsAppearance
    {
        public string DataFormatString { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class BarColumnSeriesLabelsAppearance : SeriesLabelsAppearance
    {
        public BarColumnLabelsPosition Position { get; set; }
    }

    public class PieLabelsAppearance : SeriesLabelsAppearance
    {
        public PieAndDonutLabelsPosition Position { get; set; }
    }

    public class SeriesTooltipsAppearance
    {
        public string DataFormatString { get; set; }
    }
}

namespace Telerik.Web.UI.HtmlChart.PlotArea.Series
{
    public abstract class SeriesBase
    {
        private readonly SeriesTooltipsAppearance tooltipsAppearance = new SeriesTooltipsAppearance();

        public string Name { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesTooltipsAppearance TooltipsAppearance { get { return tooltipsAppearance; } }

        /// <summary>
        /// The value becomes text before string.Format runs, so a numeric specifier in the
        /// placeholder has no effect: 1234.5 with "{0:N2}" gives "1234.5", not "1,234.50", while
        /// RadHtmlChart applies the format to the number.
        /// </summary>
        internal static string Format(string format, decimal? value)
        {
            string v = value.HasValue ? value.Value.ToString("0.##", CultureInfo.CurrentCulture) : "";
            return string.IsNullOrEmpty(format) ? v : string.Format(CultureInfo.CurrentCulture, format, v);
        }
    }
}

namespace Telerik.Web.UI.HtmlChart.PlotArea
{
    public class SeriesCollection : List<SeriesBase>
    {
    }
}

namespace Telerik.Web.UI
{
    public class AxisTitleAppearance
    {
        public string Text { get; set; }
    }

    public class Axis
    {
        private readonly AxisTitleAppearance titleAppearance = new AxisTitleAppearance();

        public decimal? MaxValue { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public AxisTitleAppearance TitleAppearance { get { return titleAppearance; } }
    }

    public class PlotArea
    {
        private readonly SeriesCollection series = new SeriesCollection();
        private readonly Axis yAxis = new Axis();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get { return series; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Axis YAxis { get { return yAxis; } }
    }

    public class ChartTitle
    {
        public string Text { get; set; }
    }

    public class CategorySeriesItem
    {
        public CategorySeriesItem()
        {
        }

        public CategorySeriesItem(decimal? y, Color backgroundColor)
        {
            Y = y;
            BackgroundColor = backgroundColor;
        }

        public decimal? Y { get; set; }
        public Color BackgroundColor { get; set; }
    }

    public class SeriesItemCollection<T> : List<T>
    {
    }

    public class BarSeries : SeriesBase
    {
        private readonly SeriesItemCollection<CategorySeriesItem> seriesItems = new SeriesItemCollection<CategorySeriesItem>();
        private readonly BarColumnSeriesLabelsAppearance labelsAppearance = new BarColumnSeriesLabelsAppearance();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesItemCollection<CategorySeriesItem> SeriesItems { get { return seriesItems; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public BarColumnSeriesLabelsAppearance LabelsAppearance { get { return labelsAppearance; } }
    }

    public class PieSeriesItem
    {
        public decimal? Y { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Kept but never drawn, while RadHtmlChart pulls an exploded slice out from the pie.
        /// </summary>
        public bool Exploded { get; set; }
        public Color BackgroundColor { get; set; }
    }

    public class PieSeriesItemCollection : List<PieSeriesItem>
    {
        public void Add(decimal? y, Color backgroundColor, string name)
        {
            Add(new PieSeriesItem { Y = y, BackgroundColor = backgroundColor, Name = name });
        }
    }

    public class PieSeries : SeriesBase
    {
        private readonly PieSeriesItemCollection seriesItems = new PieSeriesItemCollection();
        private readonly PieLabelsAppearance labelsAppearance = new PieLabelsAppearance();

        public int StartAngle { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public PieSeriesItemCollection SeriesItems { get { return seriesItems; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public PieLabelsAppearance LabelsAppearance { get { return labelsAppearance; } }
    }

    public class DonutSeries : PieSeries
    {
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadHtmlChart : WebControl
    {
        private static readonly string[] Palette = { "#4572a7", "#aa4643", "#89a54e", "#80699b", "#3d96ae", "#db843d", "#92a8cd", "#a47d7c" };
        private readonly PlotArea plotArea = new PlotArea();
        private readonly ChartTitle chartTitle = new ChartTitle();

        public RadHtmlChart() : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public PlotArea PlotArea { get { return plotArea; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartTitle ChartTitle { get { return chartTitle; } }

        private static string Css(Color c, int i)
        {
            return c.IsEmpty ? Palette[i % Palette.Length] : "#" + c.R.ToString("x2") + c.G.ToString("x2") + c.B.ToString("x2");
        }

        private static string E(string s)
        {
            return HttpUtility.HtmlEncode(s ?? "");
        }

        /// <summary>
        /// Draws static SVG on the server. RadHtmlChart sends the series to the browser and draws
        /// them there with script, axes and hover tooltips. Here a tooltip is only an SVG title
        /// element.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(chartTitle.Text))
                writer.Write("<div class=\"chartTitle\">" + E(chartTitle.Text) + "</div>");
            foreach (SeriesBase series in plotArea.Series)
            {
                if (series is BarSeries)
                    writer.Write(Bars((BarSeries)series));
                else if (series is PieSeries)
                    writer.Write(Pie((PieSeries)series));
            }
        }

        private string Bars(BarSeries series)
        {
            var items = series.SeriesItems;
            decimal max = plotArea.YAxis.MaxValue ?? items.Select(i => i.Y ?? 0).DefaultIfEmpty(0).Max();
            if (max <= 0)
                max = 1;
            // Sizes are fixed here, so the control's Width and Height only style the surrounding
            // div, whereas RadHtmlChart scales the chart to them. LabelsAppearance.Position is
            // never read.
            const int width = 420, left = 10, barWidth = 300, row = 34;
            int height = items.Count * row + 30;
            var svg = new StringBuilder();
            svg.AppendFormat(CultureInfo.InvariantCulture, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\" class=\"barChart\">", width, height);
            for (int i = 0; i < items.Count; i++)
            {
                decimal y = items[i].Y ?? 0;
                int length = (int)Math.Round(Math.Max(0, Math.Min(1, y / max)) * barWidth);
                int top = 5 + i * row;
                svg.AppendFormat(CultureInfo.InvariantCulture, "<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"24\" fill=\"{3}\"><title>{4}</title></rect>",
                    left, top, length, Css(items[i].BackgroundColor, i), E(SeriesBase.Format(series.TooltipsAppearance.DataFormatString, items[i].Y)));
                if (series.LabelsAppearance.Visible)
                    svg.AppendFormat(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" font-size=\"12\">{2}</text>",
                        left + length + 4, top + 16, E(SeriesBase.Format(series.LabelsAppearance.DataFormatString, items[i].Y)));
            }
            svg.AppendFormat(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" font-size=\"12\">{2}</text>", left, height - 6, E(plotArea.YAxis.TitleAppearance.Text));
            svg.Append("</svg>");
            return svg.ToString();
        }

        private string Pie(PieSeries series)
        {
            var items = series.SeriesItems;
            decimal total = items.Sum(i => Math.Max(0, i.Y ?? 0));
            const double r = 90, cx = 100, cy = 100;
            var svg = new StringBuilder();
            svg.Append("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"200\" height=\"200\" class=\"pieChart\">");
            double angle = series.StartAngle * Math.PI / 180;
            for (int i = 0; i < items.Count && total > 0; i++)
            {
                double share = (double)(Math.Max(0, items[i].Y ?? 0) / total);
                double next = angle - share * 2 * Math.PI;
                string title = E((items[i].Name ?? "") + " " + SeriesBase.Format(series.TooltipsAppearance.DataFormatString, items[i].Y));
                string fill = Css(items[i].BackgroundColor, i);
                if (share >= 0.9999)
                    svg.AppendFormat(CultureInfo.InvariantCulture, "<circle cx=\"{0}\" cy=\"{1}\" r=\"{2}\" fill=\"{3}\"><title>{4}</title></circle>", cx, cy, r, fill, title);
                else if (share > 0)
                    svg.AppendFormat(CultureInfo.InvariantCulture,
                        "<path d=\"M{0},{1} L{2:0.##},{3:0.##} A{4},{4} 0 {5},1 {6:0.##},{7:0.##} Z\" fill=\"{8}\"><title>{9}</title></path>",
                        cx, cy, cx + r * Math.Cos(angle), cy - r * Math.Sin(angle), r, share > 0.5 ? 1 : 0,
                        cx + r * Math.Cos(next), cy - r * Math.Sin(next), fill, title);
                angle = next;
            }
            // A white disc covers the centre instead of a hole, so the page background does not
            // show through as it does in RadHtmlChart.
            if (series is DonutSeries)
                svg.AppendFormat(CultureInfo.InvariantCulture, "<circle cx=\"{0}\" cy=\"{1}\" r=\"{2}\" fill=\"#fff\" />", cx, cy, r / 2);
            svg.Append("</svg>");
            // Visible here switches a legend list below the SVG. In RadHtmlChart it shows labels
            // on the slices, and the legend is set separately.
            if (series.LabelsAppearance.Visible)
            {
                svg.Append("<ul class=\"chartLegend\">");
                for (int i = 0; i < items.Count; i++)
                    svg.Append("<li><span style=\"display:inline-block;width:10px;height:10px;background:" + Css(items[i].BackgroundColor, i) + "\"></span> "
                        + E(items[i].Name) + ": " + E(SeriesBase.Format(series.LabelsAppearance.DataFormatString, items[i].Y)) + "</li>");
                svg.Append("</ul>");
            }
            return svg.ToString();
        }
    }
}

namespace Telerik.Charting
{
    /// <summary>Names the namespace that a page imports without using anything from it.</summary>
    internal static class ChartingNamespace
    {
    }
}
