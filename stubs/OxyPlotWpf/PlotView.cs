// Stand-in for OxyPlot.Wpf's PlotView, which no package registry here serves. A renderer is not
// rebuilt: this plain control only holds the PlotModel bound to its Model property (the models
// themselves come from the real OxyPlot.Core) and shows the model's title, so the windows that
// declare <oxy:PlotView Model="..."/> load and run.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    public class PlotView : ContentControl
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            nameof(Model), typeof(PlotModel), typeof(PlotView),
            new PropertyMetadata(null, (d, e) => ((PlotView)d).Content = (e.NewValue as PlotModel)?.Title));

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }
    }
}
