/*
 * Hosts the main window: it keeps the canvas at its designed aspect ratio while the user drags the
 * frame, saves and restores the window bounds through the application settings, and turns menu and
 * button clicks into dialogs that act on the ViewModel set as DataContext. The resize rule lives
 * in a Win32 message hook that is added once the window handle exists. The ratio and margins that
 * rule needs are measured in the constructor from the designed sizes. Setting dialogs are modal
 * and wrapped in StatusModel running flags, while the graph dialog is modeless and clears its flag
 * when it closes.
 */
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Interface;
using FX305_SolderingStationApp.Dialogs;
using FX305_SolderingStationApp.Models;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace FX305_SolderingStationApp
{
	public partial class MainWindow
		: ExtensionWindow
    {
		/// <summary>
		/// Set on the first render and read by the menu and button handlers, which therefore rely
		/// on that render having happened.
		/// </summary>
		private ViewModel viewModel;
		/// <summary>
		/// Canvas width divided by canvas height at design size, e.g. 400 by 300 gives about 1.333;
		/// WndHookProc keeps the canvas at this ratio.
		/// </summary>
		private readonly double fixedRate;
		private readonly double WDWidthExceptCanvas;  //キャンバス以外の余白
		private readonly double WDHeightExceptCanvas; //キャンバス以外の余白

		private const int WM_SIZE = 0x0005;
        private const int WM_SIZING = 0x0214;
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;    //フレーム部をダブルクリックしたとき
        private const int SIZE_MAXHIDE = 2;

        /// <summary>
        /// Values of wParam in WM_SIZING that name which edge or corner of the frame is being
        /// dragged.
        /// </summary>
        private const int WMSZ_LEFT = 1;
        private const int WMSZ_RIGHT = 2;
        private const int WMSZ_TOP = 3;
        private const int WMSZ_TOPLEFT = 4;
        private const int WMSZ_TOPRIGHT = 5;
        private const int WMSZ_BOTTOM = 6;
        private const int WMSZ_BOTTOMLEFT = 7;
        private const int WMSZ_BOTTOMRIGHT = 8;

        /// <summary>サイズを保持する構造体(NativeMethods)</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SIZE
        {
 			public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>座標を保持する構造体(NativeMethods)</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
 			public int left;
            public int top;
            public int right;
            public int bottom;
        }

        public MainWindow(IDeviceCommunicationLogger logger, IApplicationSetting setting)
            : base()
        {
			InitializeComponent();

			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_Closing);
			this.Closed += new EventHandler(this.MainWindow_Closed);

            this.Title = "DALTELIO Control Software : FX-305";

			ContentRendered += new EventHandler(this.MainWindow_ContentRendered);

			// Measured before RecoverWindowPosition changes Width and Height, so the ratio, the
			// margins and the minimum size all come from the designed layout and not from a
			// restored size.
			fixedRate = canvas.Width / canvas.Height;
			WDWidthExceptCanvas = Width - canvas.Width;
			WDHeightExceptCanvas = Height - canvas.Height;

			// The minimum size is the starting size less half the canvas in each direction, e.g. a
			// 400x300 canvas takes 200 off the width and 150 off the height.
			MinWidth = Width - canvas.Width * 0.5;
			MinHeight = Height - canvas.Height * 0.5;

			// Runs after the minimum size is set, so a restored size below MinWidth or MinHeight
			// is still limited by WPF.
			RecoverWindowPosition();
		}

		/// <summary>
		/// viewModel is only assigned in ContentRendered, so it stays null if the window closes
		/// before its first render; the DataContext is set before the window is shown.
		/// </summary>
		private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			((ViewModel)DataContext).CloseMainWindow(false, SolderingStationApp.ApplicationEnd_DALTELIO_FX305);
		}

		private void MainWindow_Closed(object sender, EventArgs e)
		{
			SaveWindowPosition();
		}

		/// <summary>
		/// The DataContext is already assigned by the time content renders, so the cast picks up
		/// the view model that App created.
		/// </summary>
		private void MainWindow_ContentRendered(object sender, EventArgs e)
		{
			viewModel = (ViewModel)DataContext;
		}

		private void SaveWindowPosition()
		{
			Properties.Settings settings = Properties.Settings.Default;
			// The maximized flag must be read before WindowState is set to Normal, which would
			// otherwise overwrite it.
			settings.WindowMax = WindowState == WindowState.Maximized;
			WindowState = WindowState.Normal;
			settings.WindowLeft = Left;
			settings.WindowTop = Top;
			settings.WindowHeight = Height;
			settings.WindowWidth = Width;
			settings.Save();
		}

		private void RecoverWindowPosition()
		{
			Properties.Settings settings = Properties.Settings.Default;

			// Each saved value is used only when it fits the current screens, otherwise the
			// designed value stays; e.g. a saved left of 1800 with width 300 on a 1920-wide
			// virtual screen gives 2100, which is not below 1920, so Left is not set.
			if (settings.WindowLeft >= 0.0
				&& (settings.WindowLeft + settings.WindowWidth) < SystemParameters.VirtualScreenWidth)
			{
				Left = settings.WindowLeft;
			}

			if (settings.WindowTop >= 0.0
				&& (settings.WindowTop + settings.WindowHeight) < SystemParameters.VirtualScreenHeight)
			{
				Top = settings.WindowTop;
			}

			// Width and height are checked against the work area, not the virtual screen, so a
			// saved size is used only if it fits the primary work area.
			if (settings.WindowWidth >= 0.0
				&& settings.WindowWidth <= SystemParameters.WorkArea.Width)
			{
				Width = settings.WindowWidth;
			}

			if (settings.WindowHeight >= 0.0
				&& settings.WindowHeight <= SystemParameters.WorkArea.Height)
			{
				Height = settings.WindowHeight;
			}

			if (settings.WindowMax)
			{
                // Maximizing is deferred to Loaded, so the restored normal bounds are applied
                // first.
                Loaded += (o, e) => WindowState = WindowState.Maximized;
			}
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);

            // The HwndSource only exists once the native window has been created, which is why the
            // hook is added here and not in the constructor.
            HwndSource src = (HwndSource)PresentationSource.FromVisual(this);
            src.AddHook(new HwndSourceHook(WndHookProc));
        }

        private IntPtr WndHookProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                // lParam points to the proposed frame rectangle in screen pixels; whatever is
                // written back to it becomes the size the drag produces.
                case WM_SIZING:
                    {
                        //https://stackoverflow.com/questions/674601/aspect-ratio-of-a-wpf-window-in-resize-mode

                        //Rect 構造体にウィンドウ全体の座標が格納されて渡ってくるので
                        //構造体に再マッピングする。
                        //Left,Top,Right,Bottom で渡ってくる。
                        RECT rct = (RECT)Marshal.PtrToStructure(lParam, typeof(RECT));

                        int currentSizeWidth = rct.right - rct.left;    //ドラッグ操作後ウィンドウの横幅
                        int currentSizeHeight = rct.bottom - rct.top;   //ドラッグ操作後ウィンドウの縦幅

                        // Removing the fixed margins turns the frame size into the canvas size, so
                        // the ratio is applied to the canvas alone.
                        int convertedWidth = (int)(currentSizeWidth - WDWidthExceptCanvas);
                        int convertedHeight = (int)(currentSizeHeight - WDHeightExceptCanvas);

                        //調整したいキャンバスサイズ
                        int fixedWidth = (int)(convertedHeight * fixedRate);
                        int fixedHeight = (int)(convertedWidth / fixedRate);

                        // Worked example with ratio 4/3 and margins 16 by 39: a 616 by 539 frame
                        // gives a 600 by 500 canvas, fixedWidth 666 and fixedHeight 450, so
                        // differenceWidth is 66 and differenceHeight is -50.
                        int differenceWidth = fixedWidth - convertedWidth;
                        int differenceHeight = fixedHeight - convertedHeight;

                        switch (wParam.ToInt32())
                        {
                            // Dragging the top or bottom edge changes the height, so the width
                            // follows it by moving the right edge.
                            case WMSZ_TOP:
                            case WMSZ_BOTTOM:
                                rct.right += differenceWidth;            //横幅をあわせる。
                                break;
                            // Dragging a side changes the width, so the bottom edge moves; in the
                            // example it rises by 50 and gives a 600 by 450 canvas.
                            case WMSZ_LEFT:
                            case WMSZ_RIGHT:
                                rct.bottom += differenceHeight;            //高さを横幅にあわせて調整。
                                break;
                            // At a corner a positive differenceWidth means the canvas is too
                            // narrow for its height, so the width grows to 666; otherwise the
                            // height is adjusted to suit the width. The top and left edges move in
                            // the negative direction, so their difference is subtracted.
                            case WMSZ_TOPLEFT:
                                if (differenceWidth > 0)
                                    rct.left -= differenceWidth;     //上と左はマイナスをかける
                                else
                                    rct.top -= differenceHeight;
                                break;
                            case WMSZ_TOPRIGHT:
                                if (differenceWidth > 0)
                                    rct.right += differenceWidth;    //上と右はそのまま
                                else
                                    rct.top -= differenceHeight;     //上と左はマイナスをかける
                                break;
                            case WMSZ_BOTTOMLEFT:
                                if (differenceWidth > 0)
                                    rct.left -= differenceWidth;     //下と左はマイナスをかける
                                else
                                    rct.bottom += differenceHeight;    //下と右はそのまま
                                break;
                            case WMSZ_BOTTOMRIGHT:
                                if (differenceWidth > 0)
                                    rct.right += differenceWidth;   //下と右はそのまま
                                else
                                    rct.bottom += differenceHeight;
                                break;
                        }

                        //サイズ調整をしたものを、再マッピングして戻す
                        //これで実際のウィンドウサイズも調整される。
                        Marshal.StructureToPtr(rct, lParam, false);

                    }
                    break;

                default:
                    break;
            }
			
            // handled is never set to true, so WPF still processes every message, including the
            // changed WM_SIZING.
            return IntPtr.Zero;
        }

        public void Dispose() { }

        /// <summary>
        /// The graph can be opened once the status display is loaded; StatusModel starts with the
        /// graph counted as running.
        /// </summary>
        private void UserControlStatus_Loaded(object sender, RoutedEventArgs e)
		{
			((ViewModel)DataContext).StatusModel.IsRunningShowGraph = false;
		}

		/// <summary>
		/// Close only runs when the dialog returns true, and it then raises MainWindow_Closing,
		/// which hands shutdown to the view model.
		/// </summary>
		private void MenuExit_Click(object sender, RoutedEventArgs e)
		{
			if (new ExitDialog { Owner = this }.ShowDialog() == true)
				Close();
		}

		private void MenuVersionInfo_Click(object sender, RoutedEventArgs e)
		{
			new VerInfo { Owner = this }.ShowDialog();
		}

		/// <summary>
		/// The new station password is sent through SetSystemParameterCommand with the other
		/// system parameters unchanged.
		/// </summary>
		private void MenuChangePassword_Click(object sender, RoutedEventArgs e)
		{
			var dialog = new ChangePasswordDialog(Properties.Resources.Dialog_ChangePassword) { Owner = this };
			if (dialog.ShowDialog() != true)
				return;
			// The new password is set on the Clone result, and only that object goes to
			// SetSystemParameterCommand. When HasPasswordError is true, nothing is sent and the
			// parameter error dialog is shown instead.
			SystemParameterModel sendModel = viewModel.SystemParameterModel.Clone();
			sendModel.Password = dialog.Password;
			if (sendModel.HasPasswordError)
			{
				viewModel.ChannelParameterModel.ShowParameterErrorDialog(this);
				return;
			}
			// Any exception from the command is reported with the update error dialog rather than
			// leaving the handler.
			try
			{
				viewModel.SystemParameterModel.SetSystemParameterCommand.Execute(sendModel);
			}
			catch (Exception)
			{
				viewModel.ChannelParameterModel.ShowUpdateErrorDialog(this);
			}
		}

		/// <summary>
		/// path is taken from the selector even when the dialog is cancelled; callers only use it
		/// when the return value is true.
		/// </summary>
		private bool SelectFolder(string caption, string location, out string path)
		{
			var selector = new FileLocationSelector(caption, location) { Owner = this };
			bool isSelected = selector.ShowDialog() == true;
			path = selector.Path;
			return isSelected;
		}

		/// <summary>
		/// The dialog opens at the currently stored location, and the setting changes only if a
		/// folder is confirmed.
		/// </summary>
		private void MenuParameterFileLocation_Click(object sender, RoutedEventArgs e)
		{
			ModelMenuManagement menu = viewModel.ModelMenuManagement;
			if (SelectFolder(Properties.Resources.Menu_Management_FileStorageLocation_ParameterSettingFile, menu.ParameterFile, out string path))
				menu.ParameterFile = path;
		}

		private void MenuAutoCalResultFileLocation_Click(object sender, RoutedEventArgs e)
		{
			ModelMenuManagement menu = viewModel.ModelMenuManagement;
			if (SelectFolder(Properties.Resources.Menu_Management_FileStorageLocation_AutomaticCalibrationResultFile, menu.AutoCalResultFile, out string path))
				menu.AutoCalResultFile = path;
		}

		private void MenuSensorTemperatureFileLocation_Click(object sender, RoutedEventArgs e)
		{
			ModelMenuManagement menu = viewModel.ModelMenuManagement;
			if (SelectFolder(Properties.Resources.Menu_Management_FileStorageLocation_TipTemperatureMonitorFile, menu.SensorTemperatureFile, out string path))
				menu.SensorTemperatureFile = path;
		}

		private void MenuFileDivisionInterval_Click(object sender, RoutedEventArgs e)
		{
			ModelMenuManagement menu = viewModel.ModelMenuManagement;
			// The dialog is seeded with the current interval, and the setting changes only when
			// the dialog returns true.
			var dialog = new FileDivisionIntervalDialog(Properties.Resources.Menu_Management_TipTemperatureMoniterFileSplitInterval, menu.SensorTempFileDivisionInterval) { Owner = this };
			if (dialog.ShowDialog() == true)
				menu.SensorTempFileDivisionInterval = dialog.DivisionInterval;
		}

		/// <summary>
		/// The running flags are set while a setting dialog is open: they lock the other setting
		/// functions and tell LogicModel which dialog to close after a connection reset.
		/// </summary>
		private void ButtonOffsetChange_Click(object sender, RoutedEventArgs e)
		{
			// ShowDialog blocks until the dialog closes, so this flag is true exactly while the
			// offset dialog is open.
			viewModel.StatusModel.IsRunningChangeOffSet = true;
			new OffsetChangeDialog { Owner = this, DataContext = viewModel }.ShowDialog();
			viewModel.StatusModel.IsRunningChangeOffSet = false;
			// After the dialog closes, the offset dialog enable flag is also cleared, so it does
			// not carry over into the next opening.
			viewModel.ChannelParameterModel.IsOffsetDialogEnabled = false;
		}

		private void ButtonParameterSetting_Click(object sender, RoutedEventArgs e)
		{
			// Same wrapping as the offset dialog, and the parameter setting enable flag is cleared
			// after the dialog closes.
			viewModel.StatusModel.IsRunningParameterSetting = true;
			new ParameterSettingDialog { Owner = this, DataContext = viewModel }.ShowDialog();
			viewModel.StatusModel.IsRunningParameterSetting = false;
			viewModel.SystemParameterModel.IsParameterSettingDialogEnabled = false;
		}

		private void ButtonAutoCalibration_Click(object sender, RoutedEventArgs e)
		{
			// Only the running flag wraps this dialog; no enable flag is reset afterwards.
			viewModel.StatusModel.IsRunningAutoCal = true;
			new AutoCalibrationDialog { Owner = this, DataContext = viewModel }.ShowDialog();
			viewModel.StatusModel.IsRunningAutoCal = false;
		}

		/// <summary>
		/// The graph stays open beside the main window, so setting functions can run while it
		/// shows the temperatures.
		/// </summary>
		private void ButtonGraphDisplay_Click(object sender, RoutedEventArgs e)
		{
			// Show returns at once, so the flag cannot be cleared on the next line; it is cleared
			// by the Closed handler instead.
			viewModel.StatusModel.IsRunningShowGraph = true;
			var dialog = new GraphDisplayDialog { Owner = this, DataContext = viewModel };
			dialog.Closed += (o, args) => viewModel.StatusModel.IsRunningShowGraph = false;
			dialog.Show();
		}

	}
}
