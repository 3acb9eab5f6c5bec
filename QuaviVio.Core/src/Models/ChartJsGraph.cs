/*
 * Property-only classes shaped like a Chart.js chart configuration: a graph holds its chart type,
 * data made of labels and datasets, and options for the legend, title and axis scales.
 */
using System.Collections.Generic;

namespace QuaviVio.Core.Models
{
    //http://www.chartjs.org/docs/
    public class ChartJsGraph
    {
        public string type { get; set; }
        public ChartJsGraphData data { get; set; }
        public ChartJsGraphOptions options { get; set; }
    }

    public class ChartJsGraphData
    { 
        public IList<string> labels { get; set; }
        public IList<ChartJsGraphDataset> datasets { get; set; }
    }

    public class ChartJsGraphDataset
    {
        /// <summary>
        /// A type set on the dataset, separate from the graph type, lets one chart mix kinds of
        /// dataset.
        /// </summary>
        public string type { get; set; }
        public string label { get; set; }
        public IList<string> backgroundColor { get; set; }
        /// <summary>
        /// Nullable entries allow gaps, and each value lines up by index with an entry in the
        /// parent labels list.
        /// </summary>
        public IList<float?> data { get; set; }
    }

    public class ChartJsGraphOptions
    {
        public ChartJsGraphOptionsLegend legend { get; set; }
        public ChartJsGraphOptionsTitle title { get; set; }
        public ChartJsGraphOptionsScales scales { get; set; }
    }

    public class ChartJsGraphOptionsLegend
    {
        public bool display { get; set; }
    }
    public class ChartJsGraphOptionsTitle
    {
        public bool display { get; set; }
        public string text { get; set; }
    }
    public class ChartJsGraphOptionsScales
    {
        /// <summary>
        /// These are lists, since Chart.js configurations of this shape allow several x and y axes.
        /// </summary>
        public IList<ChartJsGraphOptionsScalesAxis> xAxes { get; set; }
        public IList<ChartJsGraphOptionsScalesAxis> yAxes { get; set; }
    }

    public class ChartJsGraphOptionsScalesAxis
    {
        public bool stacked { get; set; }
        public ChartJsScaleLabel scaleLabel { get; set; }
    }

    public class ChartJsScaleLabel
    {
        public bool display { get; set; }
        public string labelString { get; set; }
    }
}
