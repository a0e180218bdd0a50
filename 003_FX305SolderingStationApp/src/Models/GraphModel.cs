using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Interface;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// The live tip temperature graph: while started, each batch of readings is added TemperatureUpdateInterval
	/// seconds apart, and the axes show the last DisplayTime seconds and the temperature range of
	/// the two graph settings. A station error pauses it; the next normal status resumes it.
	/// </summary>
	public class GraphModel : INotifyPropertyChanged
	{
		private readonly LineSeries _series = new LineSeries { StrokeThickness = 2, Color = OxyColor.FromRgb(211, 25, 26) };
		private readonly LinearAxis _timeAxis = new LinearAxis { Position = AxisPosition.Bottom, Minimum = 0 };
		private readonly LinearAxis _tempAxis = new LinearAxis { Position = AxisPosition.Left };
		private DelegateCommand _startCommand;
		private DelegateCommand _stopCommand;
		private bool _isStartGraph;
		private bool _isStoppedByError;
		private decimal _time;
		private TempUnit _tempUnit;

		public GraphModel(IApplicationSetting setting)
		{
			TempGraphTempSetting = new TempGraphTempSetting(setting);
			TempGraphTimeSetting = new TempGraphTimeSetting(setting);
			_tempUnit = setting.TempUnit;
			PlotModel.Axes.Add(_timeAxis);
			PlotModel.Axes.Add(_tempAxis);
			PlotModel.Series.Add(_series);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public PlotModel PlotModel { get; } = new PlotModel();
		public TempGraphTempSetting TempGraphTempSetting { get; }
		public TempGraphTimeSetting TempGraphTimeSetting { get; }
		public string StationId { get; set; }

		/// <summary>Seconds between two readings of a batch, as the station reports it.</summary>
		public decimal TemperatureUpdateInterval { get; set; } = 1;

		public TempUnit TempUnit
		{
			get { return _tempUnit; }
			set
			{
				_tempUnit = value;
				TempGraphTempSetting.TempUnit = value;
				TempGraphTimeSetting.TempUnit = value;
				RePlotGraph();
			}
		}

		public bool IsStartGraph
		{
			get { return _isStartGraph; }
			set { _isStartGraph = value; OnPropertyChanged(); }
		}

		/// <summary>Starts a new graph from 0 s.</summary>
		public ICommand StartCommand => _startCommand ?? (_startCommand = new DelegateCommand { ExecuteHandler = _ => Start() });

		public ICommand StopCommand => _stopCommand ?? (_stopCommand = new DelegateCommand { ExecuteHandler = _ => IsStartGraph = false });

		public void SetTempList(List<int> temps)
		{
			lock (PlotModel.SyncRoot)
			{
				foreach (var temp in temps)
				{
					_series.Points.Add(new DataPoint((double)_time, temp));
					_time += TemperatureUpdateInterval;
				}
				var first = (double)_time - TempGraphTimeSetting.DisplayTime;
				_series.Points.RemoveAll(p => p.X < first);
			}
			RePlotGraph();
		}

		/// <summary>
		/// Applies the graph settings and the station id to the axes and title and redraws.
		/// </summary>
		public void RePlotGraph()
		{
			lock (PlotModel.SyncRoot)
			{
				var unit = TempUnit == TempUnit.Fahrenheit ? "F" : "C";
				PlotModel.Title = StationId;
				_tempAxis.Title = "[°" + unit + "]";
				_tempAxis.Minimum = TempGraphTempSetting.MinDisplayTemperature;
				_tempAxis.Maximum = TempGraphTempSetting.MaxDisplayTemperature;
				_tempAxis.MajorStep = Math.Max(1, TempGraphTempSetting.TempScaleInterval);
				_timeAxis.Title = "[s]";
				_timeAxis.Minimum = Math.Max(0, (double)_time - TempGraphTimeSetting.DisplayTime);
				_timeAxis.Maximum = _timeAxis.Minimum + TempGraphTimeSetting.DisplayTime;
				_timeAxis.MajorStep = Math.Max(1, TempGraphTimeSetting.TimeScaleInterval);
			}
			PlotModel.InvalidatePlot(true);
		}

		/// <summary>Pauses a running graph while the station reports an error.</summary>
		public void GraphStopInUpdateError()
		{
			if (!IsStartGraph)
				return;
			_isStoppedByError = true;
			IsStartGraph = false;
			PlotModel.Subtitle = "Station error";
			PlotModel.InvalidatePlot(false);
		}

		/// <summary>Takes the error notice off the graph once the station is normal again.</summary>
		public void CloseErrorDialog()
		{
			PlotModel.Subtitle = null;
			PlotModel.InvalidatePlot(false);
		}

		/// <summary>Resumes the graph an error or a lost connection paused.</summary>
		public void ReStart()
		{
			if (!_isStoppedByError)
				return;
			_isStoppedByError = false;
			IsStartGraph = true;
		}

		/// <summary>The connection is lost: the graph pauses while the operator is asked.</summary>
		public void StartErrorProcess()
		{
			if (IsStartGraph)
				_isStoppedByError = true;
			IsStartGraph = false;
		}

		/// <summary>
		/// Reset chosen in the not-connected dialog ends the graph; otherwise it resumes on the
		/// next normal status.
		/// </summary>
		public void EndErrorProcess(bool isReset)
		{
			if (isReset)
				_isStoppedByError = false;
		}

		public void GraphDisplayDialog_Closing(object sender, CancelEventArgs e)
		{
			IsStartGraph = false;
			_isStoppedByError = false;
		}

		private void Start()
		{
			lock (PlotModel.SyncRoot)
			{
				_series.Points.Clear();
				_time = 0;
			}
			IsStartGraph = true;
			RePlotGraph();
		}

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
