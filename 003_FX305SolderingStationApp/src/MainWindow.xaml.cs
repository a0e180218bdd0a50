using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Interface;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace FX305_SolderingStationApp
{
	public partial class MainWindow
		: ExtensionWindow
    {
		private ViewModel viewModel;
		private readonly double fixedRate;
		private readonly double WDWidthExceptCanvas;  //キャンバス以外の余白
		private readonly double WDHeightExceptCanvas; //キャンバス以外の余白

		private const int WM_SIZE = 0x0005;
        private const int WM_SIZING = 0x0214;
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;    //フレーム部をダブルクリックしたとき
        private const int SIZE_MAXHIDE = 2;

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

			// The ratio and margins come from the canvas and window sizes set in XAML, so both
			// must be set there; a canvas height of zero would make the ratio infinite.
			fixedRate = canvas.Width / canvas.Height;
			WDWidthExceptCanvas = Width - canvas.Width;
			WDHeightExceptCanvas = Height - canvas.Height;

			// The minimum size is the starting size plus half the canvas in each direction, e.g. a
			// 400x300 canvas adds 200 to the width and 150 to the height.
			MinWidth = Width + canvas.Width * 0.5;
			MinHeight = Height + canvas.Height * 0.5;

			RecoverWindowPosition();
		}

		/// <summary>
		/// viewModel is only assigned in ContentRendered, so it stays null if the window closes
		/// before its first render.
		/// </summary>
		private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			viewModel.CloseMainWindow(false, SolderingStationApp.ApplicationEnd_DALTELIO_FX305);
		}

		private void MainWindow_Closed(object sender, EventArgs e)
		{
			SaveWindowPosition();
		}

		private void MainWindow_ContentRendered(object sender, EventArgs e)
		{
			viewModel = (ViewModel)DataContext;
		}

		private void SaveWindowPosition()
		{
			Properties.Settings settings = Properties.Settings.Default;
			// The maximized flag is read first, then the window is set back to Normal so the saved
			// bounds are the restored ones, not the full screen.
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

			// A stored value is applied only if it keeps the window on the virtual screen or
			// within the work area; otherwise the XAML value is kept.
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
                // The maximized state is applied on Loaded, after the restored bounds are set, so
                // un-maximizing returns to the saved size.
                Loaded += (o, e) => WindowState = WindowState.Maximized;
			}
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);
			IntPtr handle = new WindowInteropHelper(this).Handle;

            HwndSource src = (HwndSource)PresentationSource.FromVisual(this);
            // The hook is added here because the window's native handle exists only from
            // SourceInitialized on.
            src.AddHook(new HwndSourceHook(WndHookProc));
        }

        private IntPtr WndHookProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_SIZING:
                    {
                        //https://stackoverflow.com/questions/674601/aspect-ratio-of-a-wpf-window-in-resize-mode

                        //Rect 構造体にウィンドウ全体の座標が格納されて渡ってくるので
                        //構造体に再マッピングする。
                        //Left,Top,Right,Bottom で渡ってくる。
                        RECT rct = (RECT)Marshal.PtrToStructure(lParam, typeof(RECT));

                        int currentSizeWidth = rct.right - rct.left;    //ドラッグ操作後ウィンドウの横幅
                        int currentSizeHeight = rct.bottom - rct.top;   //ドラッグ操作後ウィンドウの縦幅

                        // The drag rectangle includes the frame, so the fixed margins are removed
                        // to get the canvas size the drag would give.
                        int convertedWidth = (int)(currentSizeWidth - WDWidthExceptCanvas);
                        int convertedHeight = (int)(currentSizeHeight - WDHeightExceptCanvas);

                        //調整したいキャンバスサイズ
                        int fixedWidth = (int)(convertedHeight * fixedRate);
                        // Both targets are computed, e.g. with ratio 4:3 and a 400x200 canvas
                        // area, fixedWidth is 266 and fixedHeight is 300.
                        int fixedHeight = (int)(convertedWidth / fixedRate);

                        int differenceWidth = fixedWidth - convertedWidth;
                        int differenceHeight = fixedHeight - convertedHeight;

                        // For edge drags the opposite dimension follows the dragged one; for
                        // corner drags only one side is grown, whichever makes the canvas larger,
                        // so the window never shrinks below the user's drag.
                        switch (wParam.ToInt32())
                        {
                            case WMSZ_TOP:
                            case WMSZ_BOTTOM:
                                rct.right += differenceWidth;            //横幅をあわせる。
                                break;
                            case WMSZ_LEFT:
                            case WMSZ_RIGHT:
                                rct.bottom += differenceHeight;            //高さを横幅にあわせて調整。
                                break;
                            case WMSZ_TOPLEFT:
                                // Left and top edges grow by moving their coordinate down, so the
                                // difference is subtracted; right and bottom grow by adding it.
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
			
            return IntPtr.Zero;
        }

        public void Dispose() { }

        private void UserControlStatus_Loaded(object sender, RoutedEventArgs e)
		{

		}

	}
}
