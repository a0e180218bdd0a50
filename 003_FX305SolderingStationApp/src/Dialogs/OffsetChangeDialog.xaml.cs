using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// Interaction logic for OffsetChangeDialog.xaml
    /// </summary>
    public partial class OffsetChangeDialog : ExtensionWindow
    {
        /// <summary>
        /// Assigned in OnContentRendered, so handlers that use it assume the window has already
        /// rendered.
        /// </summary>
        ViewModel _viewModel;
        private ContinuousClick continuousClick = new ContinuousClick();
        /// <summary>
        /// Anchored, so only text made of digits and minus signs passes; a single typed character
        /// is checked on its own.
        /// </summary>
        private readonly Regex _regex = new Regex("^[-0-9]+$"); //regex that matches allowed text
        public OffsetChangeDialog()
        {
            InitializeComponent();
            buttonOK.IsDefault = true;
        }
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // The DataContext must be a ViewModel by the time content renders; any other type
            // throws here.
            _viewModel = (ViewModel)this.DataContext;
            _viewModel.CloseOffsetChangeDialog = new Action(Close);
            // Seeds the editable text from the current offset and keeps the starting value in
            // BeforeTempOffset.
            _viewModel.ChannelParameterModel.SettingTempOffset = _viewModel.ChannelParameterModel.TempOffset.ToString();
            _viewModel.ChannelParameterModel.BeforeTempOffset = _viewModel.ChannelParameterModel.TempOffset;
            _viewModel.ChannelParameterModel.IsOffsetDialogEnabled = true;
            _viewModel.ChannelParameterModel.OffsetDialog = this;

        }
        private void OffsetText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Set Handled to true if _regex does not match the entered text.
            e.Handled = !_regex.IsMatch(e.Text);
        }
        private void OffsetText_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Validate text *before* pasting
            string text = e.DataObject.GetData(typeof(string)) as string;
            if (text == null || !_regex.IsMatch(text))
            {
                e.CancelCommand(); // If validation fails cancel the command (i.e do not paste this).
            }
        }
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void OffsetUpButton_Downed(object sender, MouseButtonEventArgs e)
        {
            int offset;
            // If the text does not parse, offset stays 0 and the first step sets it to 1. Example:
            // max "50", text "50" returns with no change.
            if (Int32.TryParse(offsetText.Text, out offset) && Int32.Parse(max.Text) <= offset) return; // Cannot exceed the upper limit.
            offset++;
            _viewModel.ChannelParameterModel.SettingTempOffset = offset.ToString();
            // Subscribed on every press and removed on release; a press that returns early at the
            // limit adds no handler.
            continuousClick.Value_Increment += OffsetIncrement;
            continuousClick.Start_IncrementTimerLowSpeed();
        }
        private void OffsetUpButton_Upped(object sender, MouseButtonEventArgs e)
        {
            continuousClick.Stop_Increment();
            continuousClick.Value_Increment -= OffsetIncrement;
        }
        private void OffsetIncrement(object sender, EventArgs e)
        {
            // The timer callback may run off the UI thread, so control text is read through the
            // Dispatcher.
            var offsetVal = Dispatcher.Invoke(new Func<string>(OffsetText_Get));
            var maxVal = Dispatcher.Invoke(new Func<string>(MaxText_Get));
            int offset;
            if (Int32.TryParse(offsetVal, out offset)) // Entering a non-number will be ignored.
            {
                // Example: max 50, offset 49 still steps to 50; offset 50 stops. Unparsable text
                // skips this check, and Inc_Offset then ignores it.
                if (Int32.Parse(maxVal) < (offset + 1)) return; // Cannot exceed the upper limit.
            }
            Dispatcher.Invoke(new Action<int>(Inc_Offset), 1);
        }
        private void OffsetDownButton_Downed(object sender, MouseButtonEventArgs e)
        {
            int offset;
            // Mirrors the up button: unparsable text starts from 0 and becomes -1.
            if (Int32.TryParse(offsetText.Text, out offset) && Int32.Parse(min.Text) >= offset) return; // Cannot be below the lower limit.
            offset--;
            _viewModel.ChannelParameterModel.SettingTempOffset = offset.ToString();
            continuousClick.Value_Decrement += OffsetDecrement;
            continuousClick.Start_DecrementTimerLowSpeed();
        }
        private void OffsetDownButton_Upped(object sender, MouseButtonEventArgs e)
        {
            continuousClick.Stop_Decrement();
            continuousClick.Value_Decrement -= OffsetDecrement;
        }
        private void OffsetDecrement(object sender, EventArgs e)
        {
            var offsetVal = Dispatcher.Invoke(new Func<string>(OffsetText_Get));
            var minVal = Dispatcher.Invoke(new Func<string>(MinText_Get));
            int offset;
            if (Int32.TryParse(offsetVal, out offset)) // Entering a non-number will be ignored.
            {
                // Example: min -50, offset -49 steps to -50; offset -50 stops.
                if ((offset - 1) < Int32.Parse(minVal)) return; // Cannot be below the lower limit.
            }
            Dispatcher.Invoke(new Action<int>(Dec_Offset), 1);
        }
        /// <summary>
        /// Reads the TextBox again on the UI thread, so the value it steps from can differ from the
        /// one checked in OffsetIncrement.
        /// </summary>
        public void Inc_Offset(int value)
        {
            int offset;
            if (Int32.TryParse(offsetText.Text, out offset)) // Entering a non-number will be ignored.
            {
                offset = offset + value;
                _viewModel.ChannelParameterModel.SettingTempOffset = offset.ToString();
            }
        }
        public void Dec_Offset(int value)
        {
            int offset;
            if (Int32.TryParse(offsetText.Text, out offset)) // Entering a non-number will be ignored.
            {
                offset = offset - value;
                _viewModel.ChannelParameterModel.SettingTempOffset = offset.ToString();
            }
        }
        public string OffsetText_Get()
        {
            return offsetText.Text;
        }
        public string MaxText_Get()
        {
            return max.Text;
        }
        public string MinText_Get()
        {
            return min.Text;
        }
    }
}
