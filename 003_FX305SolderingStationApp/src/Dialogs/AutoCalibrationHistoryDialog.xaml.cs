/*
 * Lets the user browse auto-calibration result CSV files. The constructor lists files in the
 * configured folder that start with the fixed prefix and whose second and third
 * underscore-separated name parts join into a number. It also collects the IDs in their first
 * column for the ID filter. A search keeps files by month, then rows by day, ID, pot size and
 * solder type, storing each row both raw for the graph and reformatted for the grid. Results show
 * in reverse read order, optionally cut to a count, and the graph button first checks that the raw
 * rows share one temperature unit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.VisualBasic.FileIO;

using FX305_SolderingStationApp;
using FX305_SolderingStationApp.Interface;
using FX305_SolderingStationApp.Properties;

using Application = System.Windows.Application;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using Point = System.Windows.Point;
using TextBox = System.Windows.Controls.TextBox;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// Interaction logic for AutoCalibrationHistoryDialog.xaml
    /// </summary>
    public partial class AutoCalibrationHistoryDialog : ExtensionWindow
    {
        #region members
        /// <summary>
        /// Filled once in the constructor, so files added to the folder later are not seen until
        /// the dialog is reopened.
        /// </summary>
        private IEnumerable<string> extractPaths;

        /// <summary>
        /// Only its AutoCalResultFileLocation is read in this class.
        /// </summary>
        private IApplicationSetting _setting;

        /// <summary>グラフ描画で使うソース</summary>
        private IEnumerable<string[]> _graphSource;

        /// <summary>選択行の情報を表示するテキストブロックのリスト</summary>
        private List<TextBlock> _itemTextList;

        /// <summary>数字のみを許容する正規表現</summary>
        private readonly Regex _regex = new Regex("[^0-9]+");

        #endregion

        #region constructor

        /// <summary>コンストラクタ</summary>
        /// <param name="setting">本体設定書込/読込クラス</param>
        public AutoCalibrationHistoryDialog(IApplicationSetting setting)
        {
            this.InitializeComponent();
            this._setting = setting;
            // The list order matches the CSV column order, since DataGrid_SelectedCellsChanged
            // writes field i of a row into entry i.
            this._itemTextList = this.SetTextBlockList();

            var paths = new List<string>();

            // A missing folder leaves the path list empty, so the dialog opens with only the two
            // fixed ID entries and no searchable files.
            if (Directory.Exists(this._setting.AutoCalResultFileLocation))
            {
                paths = Directory.EnumerateFiles(this._setting.AutoCalResultFileLocation, "FX-305CAL_*").ToList();
            }

            this.extractPaths = this.SelectCsv(paths);

            // combolistへのID情報読込
            IEnumerable<string> idList = new string[] { Properties.Resources.CalibrationResult_AllID, Properties.Resources.CalibrationResult_NoID };

            foreach (var path in this.extractPaths)
            {
                try
                {
                    // ParseText is an iterator, so the file is opened only while ToList runs; this
                    // keeps read errors inside the try. A failing file adds no IDs but stays in
                    // extractPaths. Empty IDs are left out here and are covered by the fixed
                    // second entry.
                    var ids = ParseText(path).Select(x => x[0]).Where(x => !string.IsNullOrEmpty(x)).ToList();
                    idList = idList.Concat(ids);
                }
                catch
                {
                }
            }

            // Distinct keeps first occurrences in order, so the fixed entries stay at indices 0
            // and 1 ahead of the IDs in file order.
            idList = idList.Distinct();
            this.idComboBox.ItemsSource = idList;
            this.idComboBox.SelectedIndex = 0;

            var today = DateTime.Today;
            this.minDatePicker.SelectedDate = today;
            this.maxDatePicker.SelectedDate = today;

            // The handlers are attached after the initial dates are set, so those assignments do
            // not run them.
            this.minDatePicker.SelectedDateChanged += this.MinDatePicker_SelectionChanged;
            this.maxDatePicker.SelectedDateChanged += this.MaxDatePicker_SelectionChanged;
        }
        #endregion

        /// <summary>
        /// 最大日付未指定の場合、最小日付に合わせる。
        /// 最大日付が最小日付より小さくなる場合は最小日付を最大日付に合わす。
        /// </summary>
        private void MaxDatePicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.maxDatePicker.SelectedDate == null)
            {
                this.maxDatePicker.SelectedDate = this.minDatePicker.SelectedDate;
            }

            // Example: with min on day 10 and max changed to day 5, min moves to day 5. That
            // raises MinDatePicker_SelectionChanged, which finds max not below min and stops, so
            // the two handlers do not loop.
            if (this.maxDatePicker.SelectedDate < this.minDatePicker.SelectedDate)
            {
                this.minDatePicker.SelectedDate = this.maxDatePicker.SelectedDate;
            }
        }

        /// <summary>
        /// 最小日付未指定の場合、最大日付に合わせる。
        /// 最大日付が最小日付より小さくなる場合は最大日付を最小日付に合わす。
        /// </summary>
        private void MinDatePicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.minDatePicker.SelectedDate == null)
            {
                // Setting the cleared min raises this handler again, this time with a non-null
                // date.
                this.minDatePicker.SelectedDate = this.maxDatePicker.SelectedDate;
            }

            if (this.maxDatePicker.SelectedDate < this.minDatePicker.SelectedDate)
            {
                this.maxDatePicker.SelectedDate = this.minDatePicker.SelectedDate;
            }
        }

        /// <summary>
        /// ファイル名にIDと日付が含まれているcsvファイルを抽出する
        /// </summary>
        private IEnumerable<string> SelectCsv(IEnumerable<string> filePaths)
        {
            var extractCsv = new List<string>();

            foreach (var path in filePaths)
            {
                // The name without extension is split on underscores, and a name with at least
                // three parts is kept when parts 1 and 2 joined parse as an int. Example: parts
                // "12" and "34" give 1234 and the file is kept; a non-digit part, or a join too
                // long for int, drops it.
                var fileName = Path.GetFileNameWithoutExtension(path).Split('_');

                if (fileName.Length > 2)
                {
                    if (int.TryParse(fileName[1] + fileName[2], out _))
                    {
                        extractCsv.Add(path);
                    }
                }
            }

            return extractCsv;
        }

        /// <summary>
        /// IDと日付が含まれているcsvファイルから日付に合致したファイルを選択する
        /// </summary>
        private IEnumerable<string> ChoiceCsv(IEnumerable<string> filePaths)
        {
            var choiceCsv = new List<string>();

            // An unchecked bound widens to the DateTime extreme: MinValue formats as "000101",
            // giving 101, and MaxValue as "999912", giving 999912, so every file passes that side.
            var minDate = this.isUseMinDate.IsChecked == false ? DateTime.MinValue : DateTime.Parse(this.minDatePicker.SelectedDate.ToString(), CultureInfo.CurrentCulture);
            var min = int.Parse(minDate.ToString("yyyyMM"));

            var maxDate = this.isUseMaxDate.IsChecked == false ? DateTime.MaxValue : DateTime.Parse(this.maxDatePicker.SelectedDate.ToString(), CultureInfo.CurrentCulture);
            var max = int.Parse(maxDate.ToString("yyyyMM"));

            foreach (var filePath in filePaths)
            {
                var fileName = Path.GetFileNameWithoutExtension(filePath).Split('_');
                // Parts 1 and 2 exist and parse here because the paths passed in come from
                // SelectCsv.
                var date = fileName[1] + fileName[2];

                // Filtering here is by month only; a file inside the month range is read, and its
                // rows are filtered by day in GetChoiceCollection.
                if (int.Parse(date) >= min && int.Parse(date) <= max)
                {
                    choiceCsv.Add(filePath);
                }
            }

            return choiceCsv;
        }

        /// <summary>
        /// 条件に合致したファイル情報の絞込・表示の為のリストを返却する
        /// </summary>
        private ObservableCollection<string[]> GetChoiceCollection(IEnumerable<string> paths, out IEnumerable<string[]> originalCollection)
        {
            var minDate = this.isUseMinDate.IsChecked == false ? DateTime.MinValue : DateTime.Parse(this.minDatePicker.SelectedDate.ToString(), CultureInfo.CurrentCulture);
            var min = int.Parse(minDate.ToString("yyyyMMdd"));

            var maxDate = this.isUseMaxDate.IsChecked == false ? DateTime.MaxValue : DateTime.Parse(this.maxDatePicker.SelectedDate.ToString(), CultureInfo.CurrentCulture);
            var max = int.Parse(maxDate.ToString("yyyyMMdd"));

            // Index 0 or no selection means any ID, index 1 matches rows with an empty ID, and any
            // higher index matches the selected text exactly.
            var isUseID = this.idComboBox.SelectedIndex == -1 || this.idComboBox.SelectedIndex == 0 ? false : true;
            var id = this.idComboBox.SelectedIndex <= 1 ? string.Empty : this.idComboBox.Text;

            var isUsePotSize = this.potSizeComboBox.SelectedIndex == -1 || this.potSizeComboBox.SelectedIndex == 0 ? false : true;
            var potsize = this.potSizeComboBox.SelectedIndex <= 0 ? string.Empty : this.potSizeComboBox.Text;
            if (isUsePotSize)
            {
                // Only the leading characters of the pot-size text are compared with column 13:
                // three when the text starts with "1", otherwise two. Example: text beginning
                // "120" gives "120", and text beginning "80" gives "80".
                potsize = potsize.Substring(0, 1) != "1" ? potsize.Substring(0, 2) : potsize.Substring(0, 3);
            }

            var isUseSolderType = this.solderTypeComboBox.SelectedIndex == -1 || this.solderTypeComboBox.SelectedIndex == 0 ? false : true;
            var solderType = this.solderTypeComboBox.SelectedIndex <= 0 ? string.Empty : this.solderTypeComboBox.Text;
            // Column 12 is compared with underscores where the combo text has hyphens; with no
            // selection the string stays empty.
            solderType = solderType.Replace("-", "_");

            var observableCollection = new ObservableCollection<string[]>();
            var choicePaths = this.ChoiceCsv(paths);
            var choicedCollection = new List<string[]>();

            foreach (var path in choicePaths)
            {
                try
                {
                    foreach (var items in ParseText(path))
                    {
                        // The date column is parsed with the current culture. A row that fails
                        // throws to the catch below, which ends that file's read but keeps the
                        // rows already added from it.
                        var itemDate = Convert.ToDateTime(items[1]).ToString("yyyyMMdd");
                        if (int.Parse(itemDate) < min || int.Parse(itemDate) > max)
                        {
                            continue;
                        }

                        if (isUseID && id != items[0])
                        {
                            continue;
                        }

                        if (isUsePotSize && potsize != items[13])
                        {
                            continue;
                        }

                        if (isUseSolderType && solderType != items[12])
                        {
                            continue;
                        }

                        // 絞り込みを通過したitem値を加工前の状態で保存
                        choicedCollection.Add((string[])items.Clone());
                        // A slash in the limit column is shown as a tilde.
                        if (items[4].IndexOf("/") != -1)
                        {
                            items[4] = items[4].Replace("/", "~");
                        }

                        items[3] = this.GetDisplayString(items[3]);
                        // The last two characters of the formatted set temperature (the degree
                        // sign and unit) are added to the limit column; an empty one adds nothing.
                        items[4] += items[3].Length < 2 ? string.Empty : items[3].Substring(items[3].Length - 2, 2);
                        items[5] = this.GetDisplayString(items[5]);
                        items[6] = this.GetDisplayString(items[6]);
                        items[7] = this.GetDisplayString(items[7]);
                        items[8] = this.GetDisplayString(items[8]);

                        observableCollection.Add(items);
                    }
                }
                catch
                {
                    // csvファイルの読込に失敗した場合は無視する
                }
            }

            originalCollection = choicedCollection.ToArray();
            return observableCollection;
        }

        private void ButtonSearch_Click(object sender, RoutedEventArgs e)
        {
            // With neither date bound enabled and no count, both the grid and the graph source are
            // emptied and no file is read.
            if (this.isUseMinDate.IsChecked != true && this.isUseMaxDate.IsChecked != true && String.IsNullOrEmpty(this.searchCount.Text))
            {
                this._graphSource = Enumerable.Empty<string[]>();
                this.dataGrid.ItemsSource = Enumerable.Empty<string[]>();
                return;
            }

            var originalDisplayCollection = this.GetChoiceCollection(this.extractPaths, out IEnumerable<string[]> data);
            // Reversing lets Take pick the last N rows read, and the second Reverse restores read
            // order. Example: rows A,B,C,D,E with a count of 2 give E,D, then D,E.
            var originalText = data.Reverse();

            if (!string.IsNullOrEmpty(this.searchCount.Text))
            {
                this._graphSource = originalText.Take(int.Parse(this.searchCount.Text)).Reverse();
            }
            else
            {
                this._graphSource = data;
            }

            // 新しい順に表示する
            var beforeChoice = originalDisplayCollection.Reverse();

            if (!string.IsNullOrEmpty(this.searchCount.Text))
            {
                this.dataGrid.ItemsSource = beforeChoice.Take(int.Parse(this.searchCount.Text));
            }
            else
            {
                this.dataGrid.ItemsSource = beforeChoice;
            }
        }

        private void ButtonGraph_Click(object sender, RoutedEventArgs e)
        {
            // Count() walks the deferred Reverse and Take chain; nothing is graphed before a
            // search or when it found no rows.
            if (this._graphSource == null || this._graphSource.Count() == 0)
            {
                //何もしない
                return;
            }
            else if (!this.Check_GraphSource(this._graphSource))
            {
                // Shown when Check_GraphSource finds rows in more than one temperature unit.
                var dialog = new TempunitFailDialog
                {
                    Owner = Application.Current.MainWindow,
                };
                dialog.ShowDialog();
                return;
            }
            //　グラフ描画する
            var graphDialog = new HistoryGraphDialog(this._graphSource, this.DataContext)
            {
                Owner = Application.Current.MainWindow,
            };
            graphDialog.ShowDialog();
        }

        private void ButtonCanacel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Together with the paste and space handlers below, this keeps the search count to digits,
        /// which ButtonSearch_Click then reads with int.Parse.
        /// </summary>
        private void SearchCount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // 入力された文字が数字以外であればCancelする
            e.Handled = this._regex.IsMatch(e.Text);
        }

        // 入力された文字がキーボードショートカットによるペースト操作やマウス右クリックによるペースト操作などで入力された場合
        private void SearchCount_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // 入力された文字が数字以外であればCancelする
            string str = e.DataObject.GetData(typeof(string)) as string;
            // Pasted data with no string form comes back null and is rejected, along with any text
            // containing a non-digit.
            if (str == null || this._regex.IsMatch(str))
            { e.CancelCommand(); }
        }

        // 入力された文字がスペースであればCancelする
        private void SearchCount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space) { e.Handled = true; }
        }

        private void DataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            var grid = (DataGrid)sender;

            // 選択行がない場合は何もしない
            if (grid?.SelectedItem == null)
            {
                return;
            }

            // SelectedItem is one of the display-formatted arrays from the grid's ItemsSource, so
            // temperatures arrive already formatted, and field i goes to text block i.
            var rowItems = grid.SelectedItem as string[];
            var count = 0;
            foreach (var item in rowItems)
            {
                // Fields 9 and 10 are left raw by GetChoiceCollection, so their units are added
                // here.
                if (count == 9)
                {
                    this._itemTextList[count].Text = item + " mV";
                }
                else if (count == 10)// 単位「Ω」
                {
                    this._itemTextList[count].Text = item + " Ω";
                }
                else
                {
                    this._itemTextList[count].Text = item;
                }

                count++;
            }
        }

        /// <summary>
        /// 右ペインのテキストブロックをリストにして返却
        /// </summary>
        private List<TextBlock> SetTextBlockList()
        {
            return new List<TextBlock>()
            {
                this.stationID,
                this.dateTime,
                this.result,
                this.setTemp,
                this.tempLim,
                this.beforeTemp,
                this.afterTemp,
                this.beforeOffset,
                this.afterOffset,
                this.leakVolt,
                this.earthRes,
                this.tipChange,
                this.solderType,
                this.potSize,
                this.lifetimerTime,
            };
        }

        /// <summary>
        /// 温度を表示用の文字列にして返却
        /// </summary>
        private string GetDisplayString(string item)
        {
            //値がない場合
            if (string.IsNullOrEmpty(item) || item == "---")
            {
                // Empty values and the "---" placeholder pass through unchanged.
                return item;
            }

            try
            {
                // The result is the parsed value, then " °", then the raw value's last character
                // taken as the unit; text the converter rejects is returned as it was.
                var temp = FX305_DeviceCommunication.TemperatureConverter.ParseTemperature(item);
                var tempUnit = item.Substring(item.Length - 1);
                return temp + " °" + tempUnit;
            }
            catch
            {
                // 予期せぬ文字列
                return item;
            }
        }

        /// <summary>
        /// グラフ描画ソースの検査
        /// グラフ描画の温度単位が統一されているか
        /// </summary>
        private bool Check_GraphSource(IEnumerable<string[]> graphSource)
        {
            // The first row with a usable temperature and offset sets the reference unit, and each
            // later usable row must match it. Rows with fewer than 9 fields, or where neither
            // column of a pair parses, are skipped and not counted.
            var lastTempUnit = "C";
            var lastCheckCount = 1;
            foreach (var items in graphSource)
            {
                if (items == null || items.Length < 9)
                {
                    continue;
                }

                int actTemp;
                string tempUnit;
                // Each pair prefers the later column and falls back to the earlier one; TryParse
                // on all but the last character checks that a number precedes the unit.
                if (!string.IsNullOrEmpty(items[6]) && int.TryParse(items[6].Substring(0, items[6].Length - 1), out actTemp))
                {
                    actTemp = FX305_DeviceCommunication.TemperatureConverter.ParseTemperature(items[6]);
                    tempUnit = items[6].Substring(items[6].Length - 1, 1);
                }
                else if (!string.IsNullOrEmpty(items[5]) && int.TryParse(items[5].Substring(0, items[5].Length - 1), out actTemp))
                {
                    actTemp = FX305_DeviceCommunication.TemperatureConverter.ParseTemperature(items[5]);
                    tempUnit = items[5].Substring(items[5].Length - 1, 1);
                }
                else
                {
                    // actTemp の変換に失敗
                    continue;
                }

                int actOffset;
                if (!string.IsNullOrEmpty(items[8]) && int.TryParse(items[8].Substring(0, items[8].Length - 1), out actOffset))
                {
                    actOffset = FX305_DeviceCommunication.TemperatureConverter.ParseTemperature(items[8]);
                    // The offset column's unit overwrites the one from the temperature column, so
                    // the unit compared below is the offset's.
                    tempUnit = items[8].Substring(items[8].Length - 1, 1);
                }
                else if (!string.IsNullOrEmpty(items[7]) && int.TryParse(items[7].Substring(0, items[7].Length - 1), out actOffset))
                {
                    actOffset = FX305_DeviceCommunication.TemperatureConverter.ParseTemperature(items[7]);
                    tempUnit = items[7].Substring(items[7].Length - 1, 1);
                }
                else
                {
                    // actOffset の変換に失敗
                    continue;
                }

                // 最初の要素の温度単位を保存し、以降の要素で単位が異なれば検査終了
                if (lastCheckCount == 1)
                {
                    lastTempUnit = tempUnit;
                }
                else if (lastCheckCount > 1 && lastTempUnit != tempUnit)
                {
                    return false;
                }
                // Example: rows with units C, C and F return false at the third row, while rows C
                // and one that does not parse return true.
                lastCheckCount++;
            }

            return true;
        }
        /// <summary>
        /// 指定先（path）のCSVファイルを読み込みIEnumerable型で返す
        /// </summary>
        private static IEnumerable<string[]> ParseText(string path)
        {
            // csv読み込み
            using (var parser = new TextFieldParser(path, Encoding.GetEncoding("UTF-8")))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                parser.TrimWhiteSpace = false;
                while (!parser.EndOfData)
                {
                    // LineNumber is 1 only before the first line is read, so this skips a single
                    // header line.
                    if (parser.LineNumber == 1)
                    {
                        parser.ReadFields();
                        continue;
                    }
                    var fields = parser.ReadFields();
                    yield return fields;
                }
            }
        }
    }
}
