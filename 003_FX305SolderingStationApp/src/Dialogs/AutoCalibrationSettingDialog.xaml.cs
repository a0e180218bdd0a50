/*
 * Lets the user edit auto-calibration settings on a copy. When the window first renders, it takes
 * the model from the ViewModel in DataContext, clones its setting, and binds the limit boxes,
 * retry combo box, toggles and button panel to that clone instead of the model's own setting. The
 * limit boxes accept only typed or pasted digits and minus signs, refuse spaces, and turn empty
 * text into "0". The up/down buttons step the sliders within bounds read from other controls.
 * Closing calls InitializeSetting on the model's setting.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FX305_SolderingStationApp.Models;

namespace FX305_SolderingStationApp.Dialogs {
  public partial class AutoCalibrationSettingDialog : ExtensionWindow {
    /// <summary>
    /// The pattern is unanchored, so text matches if it contains at least one digit or minus sign
    /// anywhere.
    /// </summary>
    readonly Regex _regex = new Regex("[-0-9]+");
    AutoCalibrationModel _model;

    public AutoCalibrationSettingDialog() {
      InitializeComponent();
    }

    protected override void OnContentRendered(EventArgs e) {
      base.OnContentRendered(e);
      // DataContext must already be a ViewModel with a model, or _model is null and the next line
      // throws.
      _model = (DataContext as ViewModel)?.AutoCalibrationModel;
      var cloneSetting = _model.AutoCalibrationSetting.Clone();
      // TempUnit is copied from the original after cloning, so the clone shows the same unit
      // whatever Clone copies.
      cloneSetting.TempUnit = _model.AutoCalibrationSetting.TempUnit;
      maxLim.DataContext = cloneSetting;
      minLim.DataContext = cloneSetting;
      comboBoxRetryTimes.DataContext = cloneSetting;
      toggleButtonIsMeasureLeakVolt.DataContext = cloneSetting;
      toggleButtonIsMeasureTipEarthRes.DataContext = cloneSetting;
      buttonPanel.DataContext = cloneSetting;
    }

    void LimText_PreviewTextInput(object sender, TextCompositionEventArgs e) {
      e.Handled = !_regex.IsMatch(e.Text);
    }

    void LimText_Pasting(object sender, DataObjectPastingEventArgs e) {
      if (!(e.DataObject.GetData(typeof(string)) is string text) || !_regex.IsMatch(text)) e.CancelCommand();
    }

    /// <summary>
    /// The slider steps down unless the text parses and is already at or below maxMin, e.g. 250
    /// against 250. Text that doesn't parse still steps.
    /// </summary>
    void MaxLimDownButton_Click(object sender, RoutedEventArgs e) {
      if (int.TryParse(maxLim.Text, out int value)) {
        if (value <= int.Parse(maxMin.Text)) {
          return;
        }
      }
      maxSlider.Value--;
    }

    void MaxLimUpButton_Click(object sender, RoutedEventArgs e) {
      if (int.TryParse(maxLim.Text, out int value)) {
        if (int.Parse(maxMax.Text) <= value) {
          return;
        }
      }
      maxSlider.Value++;
    }

    void MinLimDownButton_Click(object sender, RoutedEventArgs e) {
      if (int.TryParse(minLim.Text, out int value)) {
        if (value <= int.Parse(minMin.Text)) {
          return;
        }
      }
      minSlider.Value--;
    }

    void MinLimUpButton_Click(object sender, RoutedEventArgs e) {
      if (int.TryParse(minLim.Text, out int value)) {
        if (int.Parse(minMax.Text) <= value) {
          return;
        }
      }
      minSlider.Value++;
    }

    void SettingTextBox_PreviewKeyDown(object sender, KeyEventArgs e) {
      if (e.Key == Key.Space) e.Handled = true;
    }

    /// <summary>
    /// Putting "0" into an empty box raises TextChanged again, but the text is no longer empty, so
    /// it stops there. SelectAll lets the next digit replace the 0.
    /// </summary>
    void SettingTextBox_TextChanged(object sender, TextChangedEventArgs e) {
      if (!(sender is TextBox textBox)) {
        return;
      }
      if (textBox.Text == "") {
        textBox.Text = "0";
        textBox.SelectAll();
      }
    }

    void AutoCalSetting_Closing(object sender, CancelEventArgs e) {
      _model?.AutoCalibrationSetting.InitializeSetting();
    }
  }
}
