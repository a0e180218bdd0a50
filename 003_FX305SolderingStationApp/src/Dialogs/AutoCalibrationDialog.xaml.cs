/*
 * Hosts the auto-calibration dialog. Once its content has rendered, it pulls the view model from
 * the DataContext and captures the port name and station ID. If a non-default result folder is
 * missing, it lets the user pick a new one. Two buttons open the history dialog and the setting
 * dialog; each shares this window's DataContext, and the history dialog also gets a fresh setting
 * reader for that port and ID. A Win32 message hook, attached when the window handle is created,
 * rewrites the proposed rectangle during every drag-resize so the canvas keeps the ratio recorded
 * in the constructor.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

using FX305_SolderingStationApp;
using FX305_SolderingStationApp.Interface;
using FX305_SolderingStationApp.Properties;

using Application = System.Windows.Application;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// Interaction logic for AutoCalibrationDialog.xaml
    /// </summary>
    public partial class AutoCalibrationDialog : ExtensionWindow
    {
        #region Define
        // resize horizontal and vertical same
        const int WM_SIZING = 0x214;
        /// <summary>
        /// These are the values WM_SIZING passes in wParam to say which edge or corner is being
        /// dragged; the switch in WndHookProc branches on them.
        /// </summary>
        const int WMSZ_LEFT = 1; // 左
        const int WMSZ_RIGHT = 2; // 右
        const int WMSZ_TOP = 3; // 上
        const int WMSZ_TOPLEFT = 4; // 左上
        const int WMSZ_TOPRIGHT = 5; // 右上
        const int WMSZ_BOTTOM = 6; // 下
        const int WMSZ_BOTTOMLEFT = 7; // 左下
        const int WMSZ_BOTTOMRIGHT = 8; // 右下
        #endregion


        #region Member
        /// <summary>
        /// Assigned only in OnContentRendered, as are _portName and _uid below; Button_Click reads
        /// those two, so they hold values only after the first render.
        /// </summary>
        private ViewModel _viewModel;

        /// <summary>Canvasの縦横比</summary>
        private double fixedRate;
        /// <summary>ウィンドウの幅からCanvasの幅を引いた値</summary>
        private double WDWidthExceptCanvas;
        /// <summary>ウィンドウの高さからCanvasの高さを引いた値</summary>
        private double WDHeightExceptCanvas;
        private string _portName;
        private string _uid;

        #endregion

        #region Constructor
        public AutoCalibrationDialog()
        {
            // The sizes read next come from the XAML, so they must follow InitializeComponent, and
            // the window and canvas need explicit Width and Height for the ratio and margins to be
            // numbers.
            this.InitializeComponent();

            // Window Size Fix
            this.fixedRate = this.canvas.Width / this.canvas.Height;
            this.WDWidthExceptCanvas = this.Width - this.canvas.Width;
            // These margins cover the window frame and any content outside the canvas; WndHookProc
            // subtracts them from the dragged window size to get the canvas size.
            this.WDHeightExceptCanvas = this.Height - this.canvas.Height;

            //最小サイズを指定
            this.MinWidth = this.Width;
            // The design size becomes the minimum, so the window can only grow from its initial
            // size.
            this.MinHeight = this.Height;
        }
        #endregion

        #region Event Recever

        /// <summary>描画が完了した時のイベント</summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // The opener must have set the DataContext to a ViewModel, or this cast fails.
            this._viewModel = (ViewModel)this.DataContext;
            this._portName = this._viewModel.ApplicationSetting.PortName;
            this._uid = this._viewModel.StatusModel.Id;
            var folderPath = this._viewModel.ApplicationSetting.AutoCalResultFileLocation;

            // Only a custom location is checked, so the default location is never prompted for
            // even when it does not exist.
            if (folderPath != DefaultPaths.DefaultAutoCalResultFileLocation && !System.IO.Directory.Exists(folderPath))
            {
                var dialog = new NoSaveDialog { Owner = Application.Current.MainWindow, };
                dialog.ShowDialog();

                var filePickDialog = new FileLocationSelector(Properties.Resources.Menu_Management_FileStorageLocation_AutomaticCalibrationResultFile, folderPath);
                filePickDialog.Owner = Application.Current.MainWindow;
                filePickDialog.ShowDialog();
                // DialogResult is true only when the selector is confirmed; a cancel leaves the
                // missing folder in the setting.
                if (filePickDialog.DialogResult == true)
                {
                    this._viewModel.ApplicationSetting.AutoCalResultFileLocation = filePickDialog.Path;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A new reader/writer is built on each click from the port and ID captured at render
            // time, and the history dialog reads its result folder from it.
            IApplicationSetting applicationSetting = ApplicationSettingReaderWriter.Create(this._portName, this._uid);
            var dialog = new AutoCalibrationHistoryDialog(applicationSetting)
            {
                DataContext = this.DataContext,
                Owner = Application.Current.MainWindow,
            };
            dialog.ShowDialog();
        }

        private void ButtonSetting_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new AutoCalibrationSettingDialog
            {
                DataContext = this.DataContext,
                Owner = Application.Current.MainWindow,
            };

            dialog.ShowDialog();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// リサイズのハンドラ登録
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The HWND exists by OnSourceInitialized, so the hook can be attached here and
            // receives the window's raw messages.
            var source = (HwndSource)PresentationSource.FromVisual(this);
            source.AddHook(WndHookProc);
        }

        /// <summary>
        /// ウィンドウのイベントに対するメッセージ処理
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private IntPtr WndHookProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Form Resize
            if (msg == WM_SIZING)
            {
                // ドラッグしているサイズマーク位置によって、処理を変更するため、wParamの値を確認します
                RECT rc = (RECT)Marshal.PtrToStructure(lParam, typeof(RECT));

                // lParamにはRECT構造体ポインタが入ります。RECTは -> http://msdn.microsoft.com/library/3fe3ocs7.aspx
                // RECTから、現在のフォームサイズを取得し
                int nowWidth = rc.right - rc.left; //width of window
                // Both sizes are of the outer window in screen pixels; the margins saved in the
                // constructor turn them into canvas sizes below.
                int nowHeight = rc.bottom - rc.top; //height of window

                // 現在のCanvasの幅を取得し、縦・横を比較してサイズを決定
                int nowCanvasWidth = (int)(nowWidth - this.WDWidthExceptCanvas);
                int nowCanvasHeight = (int)(nowHeight - this.WDHeightExceptCanvas);

                // Each value is how far this axis is off the canvas ratio. For a 520x300 window
                // the canvas is 500x260, so differenceWidth = 400 - 500 = -100 and
                // differenceHeight = 325 - 260 = 65.
                int differenceWidth = (int)(nowCanvasHeight * this.fixedRate) - nowCanvasWidth;
                int differenceHeight = (int)(nowCanvasWidth / this.fixedRate) - nowCanvasHeight;

                // size indicator position
                int sizemask = wParam.ToInt32();
                // Edge drags correct the other axis: dragging the right edge in the example above
                // adds 65 to bottom, giving a 500x325 canvas. Corner drags widen when the canvas
                // is too narrow for its height (differenceWidth > 0) and otherwise change height.
                // Left and top corners move left or top outward so the opposite edge stays put. In
                // the example, bottom-right takes the else branch and adds 65 to bottom.
                switch (sizemask)
                {
                    // top bottom
                    case WMSZ_TOP:
                    case WMSZ_BOTTOM:
                        rc.right += differenceWidth;
                        break;
                    // left right
                    case WMSZ_LEFT:
                    case WMSZ_RIGHT:
                        rc.bottom += differenceHeight;
                        break;
                    case WMSZ_TOPLEFT:
                        if (differenceWidth > 0)
                        {
                            rc.left -= differenceWidth;
                        }
                        else
                        {
                            rc.top -= differenceHeight;
                        }

                        break;
                    case WMSZ_TOPRIGHT:
                        if (differenceWidth > 0)
                        {
                            rc.right += differenceWidth;
                        }
                        else
                        {
                            rc.top -= differenceHeight;
                        }

                        break;
                    case WMSZ_BOTTOMLEFT:
                        if (differenceWidth > 0)
                        {
                            rc.left -= differenceWidth;
                        }
                        else
                        {
                            rc.bottom += differenceHeight;
                        }

                        break;
                    case WMSZ_BOTTOMRIGHT:
                        if (differenceWidth > 0)
                        {
                            rc.right += differenceWidth;
                        }
                        else
                        {
                            rc.bottom += differenceHeight;
                        }

                        break;
                }

                // wParamの中は、ドラッグしている場所を示す値。
                // それによって右下を引っ張っているか、左側を掴んでいるか等の位置を知ることが出来る
                // Marshal.StructureToPtr で、ポインタにRECTをコピーする
                Marshal.StructureToPtr(rc, lParam, false);
            }

            // handled is left false, so the message goes on to normal processing with the adjusted
            // rectangle.
            return IntPtr.Zero;
        }
        #endregion

        #region Use in Resize event
        /// <summary>
        /// Mirror of the Win32 RECT that WM_SIZING points to; the field order left, top, right,
        /// bottom must stay, because PtrToStructure and StructureToPtr map the fields by their
        /// sequential layout.
        /// </summary>
        public struct RECT
        {
            public int left;   //左
            public int top;    //上
            public int right;  //右
            public int bottom; //下
        }
        #endregion

    }
}
