/*
 * Plots a history of calibration results as two lines: measured temperature on a left axis and
 * offset on a right axis, both against a run number along the bottom. The constructor stores the
 * rows, builds both series and then calls GraphInit. GraphInit turns each usable row into a pair
 * of points and adds a vertical divider for each qualifying run. It sizes both y axes from the
 * unit of the last row it parsed.
 */
using System.Collections.Generic;
using FX305_DeviceCommunication;
using FX305_SolderingStationApp.Properties;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Legends;
using OxyPlot.Series;
using Annotation = OxyPlot.Annotations.Annotation;
using LineAnnotation = OxyPlot.Annotations.LineAnnotation;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// HistoryGraphDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class HistoryGraphDialog : ExtensionWindow
    {
        /// <summary>
        /// Public because the window uses itself as its DataContext. GraphInit fills it once,
        /// during construction.
        /// </summary>
        public PlotModel _historyPlotModel { get; private set; } = new PlotModel();
        private LineSeries _temperatureSeries;
        private LineSeries _offsetSeries;
        /// <summary>
        /// Each array is one result row. The code reads index 1 for the date, 2 for the result, 5
        /// and 6 for temperature readings, 7 and 8 for offset candidates, and 11 for the "OFF"
        /// check.
        /// </summary>
        private IEnumerable<string[]> _collection;

        public HistoryGraphDialog(IEnumerable<string[]> collection, object dataContext)
        {
            InitializeComponent();
            DataContext = this;
            _collection = collection;

            // YAxisKey must equal the Key of an axis added below ("temp" and "offset"). The
            // tracker placeholders name properties of AutoCalibrationDataPoint, so renaming those
            // properties breaks the tracker text.
            _temperatureSeries = new LineSeries
            {
                Title = Properties.Resources.CalibrationResultGraph_MeasuredTemperature,
                StrokeThickness = 2,
                Color = OxyColor.FromArgb(255, 211, 25, 26),
                CanTrackerInterpolatePoints = false,
                YAxisKey = "temp",
                TrackerFormatString = Properties.Resources.CalibrationResultGraph_CalibrationDate + "：{DateTime}\n"
                    + Properties.Resources.CalibrationResultGraph_CalibrationResult + "：{Result}\n"
                    + Properties.Resources.CalibrationResultGraph_MeasuredTemperatureAfterCalibration + "：{Temp}°{TempUnit}\n"
                    + Properties.Resources.CalibrationResultGraph_OffsetAfterCalibration + "：{Offset}°{TempUnit}",
            };

            _offsetSeries = new LineSeries
            {
                Title = Properties.Resources.CalibrationResultGraph_Offset,
                StrokeThickness = 2,
                Color = OxyColor.FromArgb(255, 0, 108, 182),
                CanTrackerInterpolatePoints = false,
                YAxisKey = "offset",
                TrackerFormatString = Properties.Resources.CalibrationResultGraph_CalibrationDate + "：{DateTime}\n"
                    + Properties.Resources.CalibrationResultGraph_CalibrationResult + "：{Result}\n"
                    + Properties.Resources.CalibrationResultGraph_MeasuredTemperatureAfterCalibration + "：{Temp}°{TempUnit}\n"
                    + Properties.Resources.CalibrationResultGraph_OffsetAfterCalibration + "：{Offset}°{TempUnit}",
            };

            // GraphInit must run after both series exist, because it assigns their ItemsSource and
            // adds them to the model.
            GraphInit();
        }

        private void GraphInit()
        {
            // These Celsius defaults remain only when no row parses, because every parsed row
            // overwrites them.
            string tempUnit = "C";
            // Runs are numbered from 1. Only rows that yield both a temperature and an offset take
            // a number, so dropped rows leave no gaps on the x axis.
            int runNumber = 1;

            double offsetAxisMaximum = 100;
            double offsetAxisMinimum = -100;
            double temperatureAxisMaximum = 530;
            double temperatureAxisMinimum = 50;

            var temps = new List<AutoCalibrationDataPoint>();
            var offsets = new List<AutoCalibrationDataPoint>();

            foreach (var elem in _collection)
            {
                // Count check (field 11, the tip change, is read below)
                if (elem == null || elem.Length < 12)
                {
                    // Rows with fewer than 12 fields are dropped before any index is read, since
                    // 11 is the highest index used.
                    continue;
                }

                // Each value is text ending in a one-character unit, and the part before that
                // character must parse as an int. Field 6 is tried before field 5. For example,
                // "350C" gives "350" and unit "C". A bare "C" leaves an empty number, which fails
                // to parse, so the code falls through to field 5.
                int measuredTemp;
                // 測定温度：接触
                if (!string.IsNullOrEmpty(elem[6]) && int.TryParse(elem[6].Substring(0, elem[6].Length - 1), out measuredTemp))
                {
                    // The TryParse result only validates the format; the stored value comes from
                    // TemperatureConverter.ParseTemperature.
                    measuredTemp = TemperatureConverter.ParseTemperature(elem[6]);
                    tempUnit = elem[6].Substring(elem[6].Length - 1, 1);
                }
                // 測定温度：非接触
                else if (!string.IsNullOrEmpty(elem[5]) && int.TryParse(elem[5].Substring(0, elem[5].Length - 1), out measuredTemp))
                {
                    measuredTemp = TemperatureConverter.ParseTemperature(elem[5]);
                    tempUnit = elem[5].Substring(elem[5].Length - 1, 1);
                }
                else
                {
                    continue;
                }

                // The offset follows the same rule, trying field 8 before field 7. Its unit
                // overwrites the one taken from the temperature field.
                int offset;
                // 校正後温度
                if (!string.IsNullOrEmpty(elem[8]) && int.TryParse(elem[8].Substring(0, elem[8].Length - 1), out offset))
                {
                    offset = TemperatureConverter.ParseTemperature(elem[8]);
                    tempUnit = elem[8].Substring(elem[8].Length - 1, 1);
                }
                // ズレ量
                else if (!string.IsNullOrEmpty(elem[7]) && int.TryParse(elem[7].Substring(0, elem[7].Length - 1), out offset))
                {
                    offset = TemperatureConverter.ParseTemperature(elem[7]);
                    tempUnit = elem[7].Substring(elem[7].Length - 1, 1);
                }
                else
                {
                    // A row with no usable offset is dropped, even when a temperature was found.
                    continue;
                }

                // Both points carry all of the row's details, so the tracker shows the same text
                // on either line. Only Y differs: temperature here, offset in the next point.
                var temperaturePoint = new AutoCalibrationDataPoint(runNumber, measuredTemp)
                {
                    DateTime = elem[1],
                    Result = elem[2],
                    Temp = measuredTemp,
                    Offset = offset,
                    TempUnit = tempUnit
                };

                var offsetPoint = new AutoCalibrationDataPoint(runNumber, offset)
                {
                    DateTime = elem[1],
                    Result = elem[2],
                    Temp = measuredTemp,
                    Offset = offset,
                    TempUnit = tempUnit
                };

                temps.Add(temperaturePoint);
                offsets.Add(offsetPoint);

                // The ranges are reset on every row, so the last row's unit decides both axes. "C"
                // gives 50 to 530 and -100 to 100; any other unit gives 120 to 990 and -180 to
                // 180.
                if (tempUnit == "C")
                {
                    offsetAxisMaximum = 100;
                    offsetAxisMinimum = -100;
                    temperatureAxisMaximum = 530;
                    temperatureAxisMinimum = 50;
                }
                else
                {
                    offsetAxisMaximum = 180;
                    offsetAxisMinimum = -180;
                    temperatureAxisMaximum = 990;
                    temperatureAxisMinimum = 120;
                }

                // 校正結果が成功でなければ、次回の校正実施日時の分割線を除く
                if (elem[11] == "OFF")
                {
                    // A run marked "OFF" still takes its number but gets no divider line.
                    ++runNumber;
                    continue;
                }

                // The divider sits exactly on this run's x value and uses the same color as the
                // offset line.
                var annotation = new LineAnnotation
                {
                    Type = LineAnnotationType.Vertical,
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = OxyColor.FromRgb(0, 108, 182),
                    X = runNumber
                };

                _historyPlotModel.Annotations.Add(annotation);
                runNumber++;
            }

            // Because each item implements IDataPointProvider, OxyPlot reads positions through
            // GetDataPoint and needs no field mapping.
            _temperatureSeries.ItemsSource = temps;
            _offsetSeries.ItemsSource = offsets;
            _historyPlotModel.Series.Add(_temperatureSeries);
            _historyPlotModel.Series.Add(_offsetSeries);

            // With fewer than two points, the maximum is held at 2 so the axis still has a span.
            // One point shows 1 to 2, and five points show 1 to 5.
            var xAxis = new LinearAxis
            {
                Font = "Arial",
                TitleFont = Properties.Resources.ApplicationFontFamily,
                Title = "\r\n" + Properties.Resources.CalibrationResultGraph_Number,
                Position = AxisPosition.Bottom,
                Minimum = 1,
                Maximum = temps.Count < 2 ? 2 : temps.Count,
                MajorStep = 1,
                MinorStep = 1
            };

            // 測定温度グラフ用Y軸
            var temperatureAxis = new LinearAxis
            {
                Font = "Arial",
                TitleFont = Properties.Resources.ApplicationFontFamily,
                Title = Properties.Resources.CalibrationResultGraph_MeasuredTemperature + "[°" + tempUnit + "]\r\n",
                Position = AxisPosition.Left,
                Minimum = temperatureAxisMinimum,
                Maximum = temperatureAxisMaximum,
                MajorStep = 50,
                MinorStep = 50,
                Key = "temp"
            };

            _historyPlotModel.Axes.Add(xAxis);
            _historyPlotModel.Axes.Add(temperatureAxis);
            _historyPlotModel.Legends.Add(new Legend
            {
                LegendPosition = LegendPosition.TopRight,
                LegendFontSize = 12
            });

            // ズレ量グラフ用Y軸
            var offsetAxis = new LinearAxis
            {
                Font = "Arial",
                TitleFont = Properties.Resources.ApplicationFontFamily,
                Title = "\r\n" + Properties.Resources.CalibrationResultGraph_Offset + "[°" + tempUnit + "]",
                Position = AxisPosition.Right,
                Minimum = offsetAxisMinimum,
                Maximum = offsetAxisMaximum,
                MajorStep = 20,
                MinorStep = 20,
                Key = "offset"
            };

            _historyPlotModel.Axes.Add(offsetAxis);
            _historyPlotModel.Legends.Add(new Legend
            {
                LegendPosition = LegendPosition.TopRight,
                LegendFontSize = 12
            });

            // Passing true makes OxyPlot re-read the ItemsSource collections before it redraws.
            _historyPlotModel.InvalidatePlot(true);
        }

        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// One plotted point: Count is the run number on x and Y is the plotted value. The other
        /// properties only feed the tracker text.
        /// </summary>
        private class AutoCalibrationDataPoint : IDataPointProvider
        {
            public string DateTime { get; set; }
            public string Result { get; set; }
            public double Temp { get; set; }
            public double Offset { get; set; }
            public string TempUnit { get; set; }

            public int Count { get; }

            public double Y { get; }

            public AutoCalibrationDataPoint(int count, double y)
            {
                Count = count;
                Y = y;
            }

            public DataPoint GetDataPoint()
            {
                return new DataPoint(Count, Y);
            }
        }
    }
}
