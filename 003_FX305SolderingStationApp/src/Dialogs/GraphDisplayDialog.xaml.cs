/*
 * Shows the temperature graph that belongs to the shared view model and opens its temperature and
 * time setting dialogs on top of it. Plotting waits until the content has first rendered. The
 * graph model is then attached to this window's Closing event so that it can respond when the
 * window closes.
 */
using System;
using System.Windows.Controls;
using FX305_SolderingStationApp.Models;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// GraphDisplayDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class GraphDisplayDialog : ExtensionWindow
    {
        private GraphModel _graphModel;
        public GraphDisplayDialog()
        {
            this.InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // DataContext must already be a ViewModel at this point, or the cast throws.
            _graphModel = ((ViewModel)DataContext).GraphModel;

            _graphModel.RePlotGraph();
            Closing += _graphModel.GraphDisplayDialog_Closing;
        }

        private void TempSetting_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both setting dialogs get the same DataContext, so their edits reach the graph model
            // plotted here. Because they are modal and owned by this window, they block it until
            // closed.
            var dialog = new TempGraphTempSettingDialog
            {
                DataContext = DataContext,
                Owner = this
            };
            dialog.ShowDialog();
        }
        private void TimeSetting_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var dialog = new TempGraphTimeSettingDialog
            {
                DataContext = DataContext,
                Owner = this
            };
            dialog.ShowDialog();
        }

        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }
    }
}
