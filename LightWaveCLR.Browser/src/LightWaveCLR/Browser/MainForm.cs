/*!
    @file   MainForm.cs

    @brief  メインウィンドウ・フォーム

    @date   October 01, 2004
*/
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using LightWaveCLR;
using WaveFront;

namespace LightWaveCLR.Browser
{
	/// <summary>
	/// アプリケーションのメイン・ウィンドウのクラス
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// アプリケーションの起動形態
		/// </summary>
		public enum AppMode {
			/// <summary>
			/// File marks a wave read from disk or built in this window by the New dialogs, and
			/// StartGUI shows the overwrite-save item only in this mode. Memory is set by MemoryLW
			/// for a wave handed in by code with no file behind it.
			/// </summary>
			File,
			Memory,
			WaveFront
		};

		/// <summary>
		/// ビュータブの種類
		/// </summary>
		public enum TabMode {
			/// <summary>
			/// The order of these values is the tab order. mainTabControl.SelectedIndex is cast
			/// straight to TabMode, and the same index picks from tabPages, tabPictures and LWMode,
			/// so all four must stay in step; moving one value breaks the mapping for every view.
			/// </summary>
			Amp, Phase, Real, Imag, Inten
		};

		/// <summary>
		/// ズーム倍率の段階
		/// </summary>
		public enum ZoomStep {
			/// <summary>
			/// Steps run from the smallest factor to the largest, in the same order as the
			/// zoomMenus array built in the constructor. Handlers set a step and then read the
			/// numeric factor back from magnification.Value.
			/// </summary>
			Zoom_16, Zoom_8, Zoom_4, Zoom_3, Zoom_2, 
			Zoom1, Zoom2, Zoom3
		};

		public const int OneDimHeight = 256;
		/// <summary>
		/// Prefix of the per-window clipboard file in the temp folder. The window id is appended,
		/// so window 2 writes "LightWave_Temp_2", and MainForm_Closing deletes exactly that name.
		/// </summary>
		private const string ClipTempFileHeader = "LightWave_Temp_";
		/// <summary>
		/// Name under which the clipboard format is registered in the constructor. Every window
		/// registers the same name, so a wave copied in one window can be read by another window's
		/// arithmetic commands.
		/// </summary>
		private const string StrLightWaveFormat = "LightWaveTempFile";

		// タブ番号から LightWave の表示モードへの対応
		public static Mode[] LWMode = new Mode[] {
			Mode.AMPLITUDE, Mode.PHASE, Mode.REAL, Mode.IMAGINARY, Mode.INTENSITY
		};

		// LightWave のエラーコードに対応するメッセージ
		private static string[] ErrMsg = new string[] {
			"メモリが不足しています",
			"ファイルがオープンできません",
			"パラメータに適合しません",
			"ファイル書き込みエラー",
			"ファイル読み込みエラー",
			"エラーが発生しました",
			"Complex形式に誤りがあります"
		};

		protected internal System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.StatusBar statusBar1;
		protected internal System.Windows.Forms.TabPage tabAmp;
		protected internal System.Windows.Forms.TabPage tabPhase;
		protected internal System.Windows.Forms.TabControl mainTabControl;
		protected internal System.Windows.Forms.TabPage tabReal;
		protected internal System.Windows.Forms.TabPage tabImag;
		protected internal System.Windows.Forms.TabPage tabInten;
		protected internal System.Windows.Forms.Panel mainPanel;
		protected internal System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.PictureBox pictureBoxPhase;
		private System.Windows.Forms.PictureBox pictureBoxAmp;
		private System.Windows.Forms.PictureBox pictureBoxReal;
		private System.Windows.Forms.PictureBox pictureBoxImag;
		private System.Windows.Forms.PictureBox pictureBoxInten;
		private System.Windows.Forms.MenuItem menuZoom_3;
		private System.Windows.Forms.MenuItem menuZoom_2;
		private System.Windows.Forms.MenuItem menuZoom1;
		private System.Windows.Forms.MenuItem menuZoom2;
		private System.Windows.Forms.MenuItem menuZoom3;
		protected internal System.Windows.Forms.MenuItem menuFile;
		protected internal System.Windows.Forms.MenuItem menuDisp;
		private System.Windows.Forms.MenuItem menuSpwProp;
		protected internal System.Windows.Forms.MenuItem menuOpen;
		protected internal System.Windows.Forms.MenuItem menuSave;
		protected internal System.Windows.Forms.MenuItem menuSaveAs;
		protected internal System.Windows.Forms.MenuItem menuExit;
		protected internal System.Windows.Forms.OpenFileDialog openFileDialog1;
		protected internal System.Windows.Forms.SaveFileDialog saveFileDialog1;
		protected internal System.Windows.Forms.StatusBarPanel stsBarPnlFile;
		protected internal System.Windows.Forms.StatusBarPanel stsBarPnlInfo;
		private System.Windows.Forms.MenuItem menuFresnelProp;
		private System.Windows.Forms.MenuItem menuFourierProp;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuVersion;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuPhysAspect;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuNormalize;
		protected internal System.Windows.Forms.MenuItem menuProc;
		private System.Windows.Forms.MenuItem menuImportImage;
		private System.Windows.Forms.OpenFileDialog importFileDialog;
		private System.Windows.Forms.SaveFileDialog exportFileDialog;
		protected internal System.Windows.Forms.MenuItem menuExportImage;
		private System.Windows.Forms.MenuItem menuZoom_4;
		private System.Windows.Forms.MenuItem menuZoom_8;
		private System.Windows.Forms.MenuItem menuZoom_16;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuDispNormalizeWin;
		private System.Windows.Forms.MenuItem menuFFT;
		private System.Windows.Forms.MenuItem menuInvFFT;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuUndoProc;
		private System.Windows.Forms.MenuItem menuRedoProc;
		private System.Windows.Forms.ToolBarButton toolBarPrev;
		private System.Windows.Forms.ToolBarButton toolBarNext;
		private System.Windows.Forms.ToolBar toolBarDisp;
		private System.Windows.Forms.ToolBarButton toolBarNormalize;
		private System.Windows.Forms.ToolBarButton toolBarNormalizeWin;
		private System.Windows.Forms.MenuItem menuDispNormalize;
		private System.Windows.Forms.ImageList imageListIcon;
		private System.Windows.Forms.MenuItem menuModifySize;
		private System.Windows.Forms.MenuItem menuEmbed;
		private System.Windows.Forms.MenuItem menuSubdivide;
		private System.Windows.Forms.MenuItem menuReplicate;
		private System.Windows.Forms.MenuItem menuEnlargeZeroFill;
		private System.Windows.Forms.MenuItem menuExtract;
		private System.Windows.Forms.MenuItem menuPhaseModulation;
		private System.Windows.Forms.MenuItem menuPhaseRandomize;
		private System.Windows.Forms.MenuItem menuPhaseLenz;
		private System.Windows.Forms.MenuItem menuQuantize;
		private System.Windows.Forms.MenuItem menuSimpleQuantize;
		private System.Windows.Forms.MenuItem menuPartialQuantize;
		private System.Windows.Forms.ToolBarButton toolBarEnlarge;
		private System.Windows.Forms.ToolBarButton toolBarReduce;
		private System.Windows.Forms.StatusBarPanel stsBarPnlFreq;
		private System.Windows.Forms.MenuItem menuStepReduce;
		private System.Windows.Forms.MenuItem menuStepEnlarge;
		private System.Windows.Forms.StatusBarPanel stsBarPnlId;
		private System.Windows.Forms.MenuItem menuNormalizeWhole;
		private System.Windows.Forms.MenuItem menuNormalizeWin;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuConstAmp;
		private System.Windows.Forms.MenuItem menuConstPhase;
		private System.Windows.Forms.MenuItem menuConstReal;
		private System.Windows.Forms.MenuItem menuConstImag;
		protected internal System.Windows.Forms.MenuItem menuSaveImage;
		private System.Windows.Forms.SaveFileDialog saveFileImage;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuOneDimX;
		private System.Windows.Forms.MenuItem menuOneDimY;
		private System.Windows.Forms.MenuItem menuItem9;
		protected internal System.Windows.Forms.MenuItem menuSaveAsCSV;
		protected internal System.Windows.Forms.MenuItem menuLine1;
		protected internal System.Windows.Forms.MenuItem menuLine2;
		private System.Windows.Forms.SaveFileDialog saveFileCSV;
		private System.Windows.Forms.MenuItem menuNew;
		private System.Windows.Forms.MenuItem menuNewWindow;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.MenuItem menuCopy;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuAdd;
		private System.Windows.Forms.MenuItem menuSubtract;
		private System.Windows.Forms.MenuItem menuMultiply;
		private System.Windows.Forms.MenuItem menuDivide;
		private System.Windows.Forms.MenuItem menuNewGaussBeam;
		private System.Windows.Forms.MenuItem menuNewPlaneWave;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuChangeParam;

		/// <summary>
		/// 必要なデザイナ変数。
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		// アプリケーションのモード（ファイルオープンかメモリ上に別想定義されてるか）
		protected internal AppMode appMode;

		// タブに表示するピクチャボックスの配列
		protected internal PictureBox [] tabPictures;
		// タブの配列
		protected internal TabPage [] tabPages;
		// タブのイメージと倍率に関する構造体
		protected internal TabImageProvider tip;

		/// <summary>
		/// Tab shown before the latest switch. ChangeTab reads this tab's scroll offset and copies
		/// it to the newly selected tab, then updates this field.
		/// </summary>
		private TabMode prevTab;

		// オープンされている／した LightWave オブジェクトの名称
		protected internal string fileName;

		// 各種ダイアログ
		protected PropDialog   pDialog;
		/// <summary>
		/// The dialogs are created once in the constructor and reused, so each keeps the values
		/// last entered and can be prefilled before it is shown again.
		/// </summary>
		protected FormQuantize formQuantize;
		protected FormSetConstValue formSetConstValue;
		protected FormPlaneWave     formPlaneWave;
		protected FormGaussBeam     formGaussBeam;
		protected FormChangeParam changeParam;
		/// <summary>
		/// Index in this array equals the ZoomStep value, so zoomMenus[(int)ZoomStep.Zoom1] is the
		/// "x 1" item.
		/// </summary>
		private MenuItem  [] zoomMenus;   // ズームメニューの配列
		private Magnification magnification;    // 倍率の構造体

		/// <summary>
		/// This window's number among running instances, taken from the registry in the
		/// constructor. It appears in the title and in the names of the temporary and clipboard
		/// files, which keeps those names apart between windows.
		/// </summary>
		protected internal int WinId;
		
		// プロセス過程は一時的な作業バッファに保存されているモードかどうか
		protected internal bool TempMode;
		
		/// <summary>
		/// Backing field of State; the setter compares against it, so assigning the state the
		/// window already has does nothing.
		/// </summary>
		private State state;

		// 1次元分布のグラフ
		private OneDimGraph formOneDimX;
		private OneDimGraph formOneDimY;
		// 1次元分布の位置を示すカーソル
		private Rectangle oneDimCursorX;
		/// <summary>
		/// This rectangle and the one for the X line hold where each cut line was last painted, in
		/// picture box coordinates. pictureBox_MouseMove hit-tests them, so they are only current
		/// after a paint.
		/// </summary>
		private Rectangle oneDimCursorY;
		/// <summary>
		/// True while the user drags the horizontal cut line; set in MouseDown when the cursor is
		/// HSplit and cleared in MouseUp. The Y flag works the same with VSplit.
		/// </summary>
		private bool oneDimSelectingX;
		private bool oneDimSelectingY;

		// クリップボード用のデータ形式
		private DataFormats.Format LightWaveFormat;
		/// <summary>
		/// Axis dialog used before CSV export; Y is disabled here and X is preselected.
		/// </summary>
		private SelectAxis formSelectAxis;

		/// <summary>
		/// Title suffix for every window title and the version box; it depends on LightWave.X64.
		/// </summary>
		public string AppName;

		/// <summary>
		/// Sets up this window's display helpers, dialogs and graph windows, then registers the
		/// window in the per-user registry to get an id. The registry work must come after the
		/// controls exist, because the title that ends the constructor depends only on AppName.
		/// </summary>
		public MainForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The picture box and tab arrays follow TabMode order, so index 0 is amplitude and
			// index 4 is intensity.
			tabPictures = new PictureBox[] { pictureBoxAmp, pictureBoxPhase, pictureBoxReal, 
											 pictureBoxImag, pictureBoxInten };
			tabPages = new TabPage[] { tabAmp, tabPhase, tabReal, tabImag, tabInten };
			zoomMenus = new MenuItem[] { menuZoom_16, menuZoom_8, menuZoom_4, menuZoom_3, 
										 menuZoom_2, menuZoom1, menuZoom2, menuZoom3 };
			// Magnification receives the zoom menu items in ZoomStep order and supplies the
			// factor, the current step and whether another step up or down exists.
			magnification = new Magnification(zoomMenus);
			// tip owns the displayed wave, the per-tab images, the zoom factor and the selection;
			// nearly every handler below works through it.
			tip = new TabImageProvider(tabPictures, tabPages);
			prevTab = TabMode.Amp;

			pDialog = new PropDialog();
			formQuantize = new FormQuantize();
			formSetConstValue = new FormSetConstValue();
			formPlaneWave = new FormPlaneWave();
			formGaussBeam = new FormGaussBeam();
			changeParam = new FormChangeParam();
			fileName = "";

			// 1次元分布のグラフ
			formOneDimX = new OneDimGraph();
			formOneDimY = new OneDimGraph();
			formOneDimX.Text = "X方向分布";
			formOneDimY.Text = "Y方向分布";
			// The X graph shows one row, chosen by a Y position; the Y graph shows one column,
			// chosen by an X position.
			formOneDimX.PositionText = "Y";
			formOneDimY.PositionText = "X";
			formOneDimX.GraphColor = Color.Lime;
			formOneDimY.GraphColor = Color.DodgerBlue;
			// Owned windows stay above the main window and close with it.
			formOneDimX.Owner = this;
			formOneDimY.Owner = this;
			// The graph's close button is wired to the same toggle as the menu item, so closing
			// the graph also unchecks the menu item and hides the window.
			formOneDimX.PressCloseBtn += new EventHandler(menuOneDimX_Click);
			// Changing the position in the graph window moves the cut line and reloads the data
			// through eventOneDimX.
			formOneDimX.PositionControl.ValueChanged += new EventHandler(eventOneDimX);
			formOneDimY.PressCloseBtn += new EventHandler(menuOneDimY_Click);
			formOneDimY.PositionControl.ValueChanged += new EventHandler(eventOneDimY);

			formSelectAxis = new SelectAxis();
			formSelectAxis.ButtonX.Checked = true;
			// CSV export always writes the X row, so the Y choice is kept disabled here and again
			// in menuSaveAsCSV_Click.
			formSelectAxis.ButtonY.Enabled = false;

			// GetFormat registers the name with the clipboard if it is new and returns the same
			// format for every window.
			LightWaveFormat = DataFormats.GetFormat(StrLightWaveFormat);

			// ツールバーボタンに対応するメニュー
			toolBarPrev.Tag = menuUndoProc;
			toolBarNext.Tag = menuRedoProc;
			toolBarEnlarge.Tag = menuStepEnlarge;
			toolBarReduce.Tag = menuStepReduce;
			toolBarNormalize.Tag = menuDispNormalize;
			toolBarNormalizeWin.Tag = menuDispNormalizeWin;

			// 起動中のウィンドウ数と ID をレジストリで管理する
			RegistryKey regWaveFront = Registry.CurrentUser;
			// CreateSubKey opens the key or creates it with all missing parent keys, so the first
			// run of the application needs no setup. The count of open windows and the ids live
			// under this key.
			regWaveFront = regWaveFront.CreateSubKey(@"SoftWare\Sample\WaveFront");

			// When no other process by this name is running, the stored maximum id is discarded so
			// that numbering starts again at 0.
			Process[] myProcesses = Process.GetProcessesByName("WaveFrontApp");
			if (myProcesses.Length <= 1) {
				regWaveFront.DeleteValue("WinMaxId", false);
			}

			// DeleteSubKeyTree throws when the key is absent, so "Window" is created first to make
			// the delete below succeed.
			regWaveFront.CreateSubKey("Window").Close();
			int cnt = (int)regWaveFront.GetValue("Count", 0);
			// A count of zero or less means no window is registered, so the old per-window keys
			// are removed and the id counter is reset to -1.
			if (cnt <= 0) {
				regWaveFront.DeleteSubKeyTree("Window");
				regWaveFront.SetValue("WinMaxId", -1);
			}
			// Count goes up by one for every window; MainForm_Closing lowers it again.
			regWaveFront.SetValue("Count", cnt + 1);

			// Ids come from the stored maximum plus one. The first window reads -1 and gets id 0;
			// a second window opened while the first runs reads 0 and gets id 1.
			WinId = (int)regWaveFront.GetValue("WinMaxId", -1);
			WinId++;
			regWaveFront.SetValue("WinMaxId", WinId);

			RegistryKey regParent = regWaveFront;
			regWaveFront = regWaveFront.CreateSubKey("Window");
			regParent.Close();
			// Each open window gets an empty subkey named like "[1]" under "Window";
			// MainForm_Closing deletes it.
			regWaveFront.CreateSubKey(String.Format("[{0}]", WinId)).Close();
			regWaveFront.Close();

			if (LightWave.X64) {
				AppName = "WaveFront x64";
			} else {
				AppName = "WaveFront";
			}
			this.Text = AppName;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuNew = new System.Windows.Forms.MenuItem();
			this.menuNewWindow = new System.Windows.Forms.MenuItem();
			this.menuNewGaussBeam = new System.Windows.Forms.MenuItem();
			this.menuNewPlaneWave = new System.Windows.Forms.MenuItem();
			this.menuOpen = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuSaveAs = new System.Windows.Forms.MenuItem();
			this.menuLine1 = new System.Windows.Forms.MenuItem();
			this.menuSaveAsCSV = new System.Windows.Forms.MenuItem();
			this.menuSaveImage = new System.Windows.Forms.MenuItem();
			this.menuLine2 = new System.Windows.Forms.MenuItem();
			this.menuImportImage = new System.Windows.Forms.MenuItem();
			this.menuExportImage = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.menuCopy = new System.Windows.Forms.MenuItem();
			this.menuDisp = new System.Windows.Forms.MenuItem();
			this.menuZoom_16 = new System.Windows.Forms.MenuItem();
			this.menuZoom_8 = new System.Windows.Forms.MenuItem();
			this.menuZoom_4 = new System.Windows.Forms.MenuItem();
			this.menuZoom_3 = new System.Windows.Forms.MenuItem();
			this.menuZoom_2 = new System.Windows.Forms.MenuItem();
			this.menuZoom1 = new System.Windows.Forms.MenuItem();
			this.menuZoom2 = new System.Windows.Forms.MenuItem();
			this.menuZoom3 = new System.Windows.Forms.MenuItem();
			this.menuStepEnlarge = new System.Windows.Forms.MenuItem();
			this.menuStepReduce = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuOneDimX = new System.Windows.Forms.MenuItem();
			this.menuOneDimY = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuDispNormalize = new System.Windows.Forms.MenuItem();
			this.menuDispNormalizeWin = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuPhysAspect = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuUndoProc = new System.Windows.Forms.MenuItem();
			this.menuRedoProc = new System.Windows.Forms.MenuItem();
			this.menuProc = new System.Windows.Forms.MenuItem();
			this.menuSpwProp = new System.Windows.Forms.MenuItem();
			this.menuFresnelProp = new System.Windows.Forms.MenuItem();
			this.menuFourierProp = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuFFT = new System.Windows.Forms.MenuItem();
			this.menuInvFFT = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuMultiply = new System.Windows.Forms.MenuItem();
			this.menuDivide = new System.Windows.Forms.MenuItem();
			this.menuAdd = new System.Windows.Forms.MenuItem();
			this.menuSubtract = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuChangeParam = new System.Windows.Forms.MenuItem();
			this.menuNormalize = new System.Windows.Forms.MenuItem();
			this.menuNormalizeWhole = new System.Windows.Forms.MenuItem();
			this.menuNormalizeWin = new System.Windows.Forms.MenuItem();
			this.menuModifySize = new System.Windows.Forms.MenuItem();
			this.menuEmbed = new System.Windows.Forms.MenuItem();
			this.menuSubdivide = new System.Windows.Forms.MenuItem();
			this.menuReplicate = new System.Windows.Forms.MenuItem();
			this.menuEnlargeZeroFill = new System.Windows.Forms.MenuItem();
			this.menuExtract = new System.Windows.Forms.MenuItem();
			this.menuPhaseModulation = new System.Windows.Forms.MenuItem();
			this.menuPhaseRandomize = new System.Windows.Forms.MenuItem();
			this.menuPhaseLenz = new System.Windows.Forms.MenuItem();
			this.menuQuantize = new System.Windows.Forms.MenuItem();
			this.menuSimpleQuantize = new System.Windows.Forms.MenuItem();
			this.menuPartialQuantize = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuConstAmp = new System.Windows.Forms.MenuItem();
			this.menuConstPhase = new System.Windows.Forms.MenuItem();
			this.menuConstReal = new System.Windows.Forms.MenuItem();
			this.menuConstImag = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuVersion = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.stsBarPnlId = new System.Windows.Forms.StatusBarPanel();
			this.stsBarPnlFile = new System.Windows.Forms.StatusBarPanel();
			this.stsBarPnlFreq = new System.Windows.Forms.StatusBarPanel();
			this.stsBarPnlInfo = new System.Windows.Forms.StatusBarPanel();
			this.mainTabControl = new System.Windows.Forms.TabControl();
			this.tabAmp = new System.Windows.Forms.TabPage();
			this.pictureBoxAmp = new System.Windows.Forms.PictureBox();
			this.tabPhase = new System.Windows.Forms.TabPage();
			this.pictureBoxPhase = new System.Windows.Forms.PictureBox();
			this.tabReal = new System.Windows.Forms.TabPage();
			this.pictureBoxReal = new System.Windows.Forms.PictureBox();
			this.tabImag = new System.Windows.Forms.TabPage();
			this.pictureBoxImag = new System.Windows.Forms.PictureBox();
			this.tabInten = new System.Windows.Forms.TabPage();
			this.pictureBoxInten = new System.Windows.Forms.PictureBox();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.toolBarDisp = new System.Windows.Forms.ToolBar();
			this.toolBarPrev = new System.Windows.Forms.ToolBarButton();
			this.toolBarNext = new System.Windows.Forms.ToolBarButton();
			this.toolBarEnlarge = new System.Windows.Forms.ToolBarButton();
			this.toolBarReduce = new System.Windows.Forms.ToolBarButton();
			this.toolBarNormalize = new System.Windows.Forms.ToolBarButton();
			this.toolBarNormalizeWin = new System.Windows.Forms.ToolBarButton();
			this.imageListIcon = new System.Windows.Forms.ImageList(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.importFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.saveFileImage = new System.Windows.Forms.SaveFileDialog();
			this.saveFileCSV = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.stsBarPnlId)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stsBarPnlFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stsBarPnlFreq)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stsBarPnlInfo)).BeginInit();
			this.mainTabControl.SuspendLayout();
			this.tabAmp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxAmp)).BeginInit();
			this.tabPhase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhase)).BeginInit();
			this.tabReal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxReal)).BeginInit();
			this.tabImag.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImag)).BeginInit();
			this.tabInten.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInten)).BeginInit();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuFile,
				this.menuEdit,
				this.menuDisp,
				this.menuProc,
				this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuNew,
				this.menuOpen,
				this.menuSave,
				this.menuSaveAs,
				this.menuLine1,
				this.menuSaveAsCSV,
				this.menuSaveImage,
				this.menuLine2,
				this.menuImportImage,
				this.menuExportImage,
				this.menuItem9,
				this.menuExit});
			this.menuFile.Text = "ファイル(&F)";
			// 
			// menuNew
			// 
			this.menuNew.Index = 0;
			this.menuNew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuNewWindow,
				this.menuNewGaussBeam,
				this.menuNewPlaneWave});
			this.menuNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.menuNew.Text = "新規作成(&N)";
			// 
			// menuNewWindow
			// 
			this.menuNewWindow.Enabled = false;
			this.menuNewWindow.Index = 0;
			this.menuNewWindow.Text = "ウィンドウ(&W)";
			this.menuNewWindow.Click += new System.EventHandler(this.menuNewWindow_Click);
			// 
			// menuNewGaussBeam
			// 
			this.menuNewGaussBeam.Index = 1;
			this.menuNewGaussBeam.Text = "ガウスビーム(&G)";
			this.menuNewGaussBeam.Click += new System.EventHandler(this.menuNewGaussBeam_Click);
			// 
			// menuNewPlaneWave
			// 
			this.menuNewPlaneWave.Index = 2;
			this.menuNewPlaneWave.Text = "平面波(&P)";
			this.menuNewPlaneWave.Click += new System.EventHandler(this.menuNewPlaneWave_Click);
			// 
			// menuOpen
			// 
			this.menuOpen.Index = 1;
			this.menuOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuOpen.Text = "開く(&O)";
			this.menuOpen.Click += new System.EventHandler(this.menuOpen_Click);
			// 
			// menuSave
			// 
			this.menuSave.Enabled = false;
			this.menuSave.Index = 2;
			this.menuSave.Text = "上書き保存(&S)";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuSaveAs
			// 
			this.menuSaveAs.Index = 3;
			this.menuSaveAs.Text = "名前を付けて保存(&A)";
			this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
			// 
			// menuLine1
			// 
			this.menuLine1.Index = 4;
			this.menuLine1.Text = "-";
			// 
			// menuSaveAsCSV
			// 
			this.menuSaveAsCSV.Enabled = false;
			this.menuSaveAsCSV.Index = 5;
			this.menuSaveAsCSV.Text = "表示中の1次元分布をCSVファイルとして保存";
			this.menuSaveAsCSV.Click += new System.EventHandler(this.menuSaveAsCSV_Click);
			// 
			// menuSaveImage
			// 
			this.menuSaveImage.Index = 6;
			this.menuSaveImage.Text = "表示中のイメージを画像ファイルとして保存";
			this.menuSaveImage.Click += new System.EventHandler(this.menuSaveImage_Click);
			// 
			// menuLine2
			// 
			this.menuLine2.Index = 7;
			this.menuLine2.Text = "-";
			// 
			// menuImportImage
			// 
			this.menuImportImage.Index = 8;
			this.menuImportImage.Text = "画像ファイルのインポート";
			this.menuImportImage.Click += new System.EventHandler(this.menuImportImage_Click);
			// 
			// menuExportImage
			// 
			this.menuExportImage.Index = 9;
			this.menuExportImage.Text = "画像ファイルとしてエクスポート";
			this.menuExportImage.Click += new System.EventHandler(this.menuExportImage_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 10;
			this.menuItem9.Text = "-";
			// 
			// menuExit
			// 
			this.menuExit.Index = 11;
			this.menuExit.Text = "終了(&X)";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.Index = 1;
			this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuCopy});
			this.menuEdit.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.menuEdit.Text = "編集(&E)";
			// 
			// menuCopy
			// 
			this.menuCopy.Index = 0;
			this.menuCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuCopy.Text = "コピー(&C)";
			this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
			// 
			// menuDisp
			// 
			this.menuDisp.Index = 2;
			this.menuDisp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuZoom_16,
				this.menuZoom_8,
				this.menuZoom_4,
				this.menuZoom_3,
				this.menuZoom_2,
				this.menuZoom1,
				this.menuZoom2,
				this.menuZoom3,
				this.menuStepEnlarge,
				this.menuStepReduce,
				this.menuItem5,
				this.menuOneDimX,
				this.menuOneDimY,
				this.menuItem4,
				this.menuDispNormalize,
				this.menuDispNormalizeWin,
				this.menuItem1,
				this.menuPhysAspect,
				this.menuItem8,
				this.menuUndoProc,
				this.menuRedoProc});
			this.menuDisp.Text = "表示(&V)";
			// 
			// menuZoom_16
			// 
			this.menuZoom_16.Index = 0;
			this.menuZoom_16.Text = "x 1/16";
			this.menuZoom_16.Click += new System.EventHandler(this.menuZoom_16_Click);
			// 
			// menuZoom_8
			// 
			this.menuZoom_8.Index = 1;
			this.menuZoom_8.Text = "x 1/8";
			this.menuZoom_8.Click += new System.EventHandler(this.menuZoom_8_Click);
			// 
			// menuZoom_4
			// 
			this.menuZoom_4.Index = 2;
			this.menuZoom_4.Text = "x 1/4";
			this.menuZoom_4.Click += new System.EventHandler(this.menuZoom_4_Click);
			// 
			// menuZoom_3
			// 
			this.menuZoom_3.Index = 3;
			this.menuZoom_3.Text = "x 1/3";
			this.menuZoom_3.Click += new System.EventHandler(this.menuZoom_3_Click);
			// 
			// menuZoom_2
			// 
			this.menuZoom_2.Index = 4;
			this.menuZoom_2.Text = "x 1/2";
			this.menuZoom_2.Click += new System.EventHandler(this.menuZoom_2_Click);
			// 
			// menuZoom1
			// 
			this.menuZoom1.Index = 5;
			this.menuZoom1.Text = "x 1";
			this.menuZoom1.Click += new System.EventHandler(this.menuZoom1_Click);
			// 
			// menuZoom2
			// 
			this.menuZoom2.Index = 6;
			this.menuZoom2.Text = "x 2";
			this.menuZoom2.Click += new System.EventHandler(this.menuZoom2_Click);
			// 
			// menuZoom3
			// 
			this.menuZoom3.Index = 7;
			this.menuZoom3.Text = "x 3";
			this.menuZoom3.Click += new System.EventHandler(this.menuZoom3_Click);
			// 
			// menuStepEnlarge
			// 
			this.menuStepEnlarge.Index = 8;
			this.menuStepEnlarge.Text = "拡大";
			this.menuStepEnlarge.Click += new System.EventHandler(this.menuStepEnlarge_Click);
			// 
			// menuStepReduce
			// 
			this.menuStepReduce.Index = 9;
			this.menuStepReduce.Text = "縮小";
			this.menuStepReduce.Click += new System.EventHandler(this.menuStepReduce_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 10;
			this.menuItem5.Text = "-";
			// 
			// menuOneDimX
			// 
			this.menuOneDimX.Index = 11;
			this.menuOneDimX.Text = "X方向の1次元分布を表示";
			this.menuOneDimX.Click += new System.EventHandler(this.menuOneDimX_Click);
			// 
			// menuOneDimY
			// 
			this.menuOneDimY.Index = 12;
			this.menuOneDimY.Text = "Ｙ方向の1次元分布を表示";
			this.menuOneDimY.Click += new System.EventHandler(this.menuOneDimY_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 13;
			this.menuItem4.Text = "-";
			// 
			// menuDispNormalize
			// 
			this.menuDispNormalize.Index = 14;
			this.menuDispNormalize.Text = "全体を正規化して表示";
			this.menuDispNormalize.Click += new System.EventHandler(this.menuDispNormalize_Click);
			// 
			// menuDispNormalizeWin
			// 
			this.menuDispNormalizeWin.Index = 15;
			this.menuDispNormalizeWin.Text = "選択範囲を正規化して表示";
			this.menuDispNormalizeWin.Click += new System.EventHandler(this.menuDispNormalizeWin_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 16;
			this.menuItem1.Text = "-";
			// 
			// menuPhysAspect
			// 
			this.menuPhysAspect.Checked = true;
			this.menuPhysAspect.Index = 17;
			this.menuPhysAspect.Text = "物理的縦横比で表示";
			this.menuPhysAspect.Click += new System.EventHandler(this.menuPhysAspect_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 18;
			this.menuItem8.Text = "-";
			// 
			// menuUndoProc
			// 
			this.menuUndoProc.Index = 19;
			this.menuUndoProc.Text = "一つ戻る";
			this.menuUndoProc.Click += new System.EventHandler(this.menuUndoProc_Click);
			// 
			// menuRedoProc
			// 
			this.menuRedoProc.Index = 20;
			this.menuRedoProc.Text = "一つ進む";
			this.menuRedoProc.Click += new System.EventHandler(this.menuRedoProc_Click);
			// 
			// menuProc
			// 
			this.menuProc.Index = 3;
			this.menuProc.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuSpwProp,
				this.menuFresnelProp,
				this.menuFourierProp,
				this.menuItem7,
				this.menuFFT,
				this.menuInvFFT,
				this.menuItem12,
				this.menuItem6,
				this.menuItem11,
				this.menuItem2,
				this.menuChangeParam,
				this.menuNormalize,
				this.menuModifySize,
				this.menuPhaseModulation,
				this.menuQuantize,
				this.menuItem3});
			this.menuProc.Text = "処理(&P)";
			// 
			// menuSpwProp
			// 
			this.menuSpwProp.Index = 0;
			this.menuSpwProp.Text = "波面展開法";
			this.menuSpwProp.Click += new System.EventHandler(this.menuSpwProp_Click);
			// 
			// menuFresnelProp
			// 
			this.menuFresnelProp.Index = 1;
			this.menuFresnelProp.Text = "フレネル回折";
			this.menuFresnelProp.Click += new System.EventHandler(this.menuFresnelProp_Click);
			// 
			// menuFourierProp
			// 
			this.menuFourierProp.Index = 2;
			this.menuFourierProp.Text = "フーリエ回折";
			this.menuFourierProp.Click += new System.EventHandler(this.menuFourierProp_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 3;
			this.menuItem7.Text = "-";
			// 
			// menuFFT
			// 
			this.menuFFT.Index = 4;
			this.menuFFT.Text = "フーリエ変換";
			this.menuFFT.Click += new System.EventHandler(this.menuFFT_Click);
			// 
			// menuInvFFT
			// 
			this.menuInvFFT.Index = 5;
			this.menuInvFFT.Text = "逆フーリエ変換";
			this.menuInvFFT.Click += new System.EventHandler(this.menuInvFFT_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 6;
			this.menuItem12.Text = "-";
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 7;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem13});
			this.menuItem6.Text = "単項演算";
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 0;
			this.menuItem13.Text = "複素共役";
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 8;
			this.menuItem11.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuMultiply,
				this.menuDivide,
				this.menuAdd,
				this.menuSubtract});
			this.menuItem11.Text = "2項演算";
			// 
			// menuMultiply
			// 
			this.menuMultiply.Index = 0;
			this.menuMultiply.Shortcut = System.Windows.Forms.Shortcut.Ins;
			this.menuMultiply.Text = "乗算 (Ins)";
			this.menuMultiply.Click += new System.EventHandler(this.menuMultiply_Click);
			// 
			// menuDivide
			// 
			this.menuDivide.Index = 1;
			this.menuDivide.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.menuDivide.Text = "除算 (Del)";
			this.menuDivide.Click += new System.EventHandler(this.menuDivide_Click);
			// 
			// menuAdd
			// 
			this.menuAdd.Index = 2;
			this.menuAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlIns;
			this.menuAdd.Text = "加算 (Ctr+Ins)";
			this.menuAdd.Click += new System.EventHandler(this.menuAdd_Click);
			// 
			// menuSubtract
			// 
			this.menuSubtract.Index = 3;
			this.menuSubtract.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
			this.menuSubtract.Text = "減算 (Ctr+Del)";
			this.menuSubtract.Click += new System.EventHandler(this.menuSubtract_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 9;
			this.menuItem2.Text = "-";
			// 
			// menuChangeParam
			// 
			this.menuChangeParam.Index = 10;
			this.menuChangeParam.Text = "波長・サンプリング変更";
			this.menuChangeParam.Click += new System.EventHandler(this.menuChangeParam_Click);
			// 
			// menuNormalize
			// 
			this.menuNormalize.Index = 11;
			this.menuNormalize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuNormalizeWhole,
				this.menuNormalizeWin});
			this.menuNormalize.Text = "正規化";
			this.menuNormalize.Click += new System.EventHandler(this.menuNormalizeWhole_Click);
			// 
			// menuNormalizeWhole
			// 
			this.menuNormalizeWhole.Index = 0;
			this.menuNormalizeWhole.Text = "全体の最大値に正規化";
			this.menuNormalizeWhole.Click += new System.EventHandler(this.menuNormalizeWhole_Click);
			// 
			// menuNormalizeWin
			// 
			this.menuNormalizeWin.Index = 1;
			this.menuNormalizeWin.Text = "選択範囲の最大値に正規化";
			this.menuNormalizeWin.Click += new System.EventHandler(this.menuNormalizeWin_Click);
			// 
			// menuModifySize
			// 
			this.menuModifySize.Index = 12;
			this.menuModifySize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuEmbed,
				this.menuSubdivide,
				this.menuReplicate,
				this.menuEnlargeZeroFill,
				this.menuExtract});
			this.menuModifySize.Text = "サイズ変更";
			// 
			// menuEmbed
			// 
			this.menuEmbed.Index = 0;
			this.menuEmbed.Text = "パターン周辺のゼロ詰め拡張(Embed)";
			this.menuEmbed.Click += new System.EventHandler(this.menuEmbed_Click);
			// 
			// menuSubdivide
			// 
			this.menuSubdivide.Index = 1;
			this.menuSubdivide.Text = "ピクセルの再分割(Subdivide)";
			this.menuSubdivide.Click += new System.EventHandler(this.menuSubdivide_Click);
			// 
			// menuReplicate
			// 
			this.menuReplicate.Index = 2;
			this.menuReplicate.Text = "パターンの反復(Replicate)";
			this.menuReplicate.Click += new System.EventHandler(this.menuReplicate_Click);
			// 
			// menuEnlargeZeroFill
			// 
			this.menuEnlargeZeroFill.Index = 3;
			this.menuEnlargeZeroFill.Text = "ピクセル間のゼロ詰め拡張(EnlargeZeroFill)";
			this.menuEnlargeZeroFill.Click += new System.EventHandler(this.menuEnlargeZeroFill_Click);
			// 
			// menuExtract
			// 
			this.menuExtract.Index = 4;
			this.menuExtract.Text = "縮小(Extract)";
			this.menuExtract.Click += new System.EventHandler(this.menuExtract_Click);
			// 
			// menuPhaseModulation
			// 
			this.menuPhaseModulation.Index = 13;
			this.menuPhaseModulation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuPhaseRandomize,
				this.menuPhaseLenz});
			this.menuPhaseModulation.Text = "位相変調";
			// 
			// menuPhaseRandomize
			// 
			this.menuPhaseRandomize.Index = 0;
			this.menuPhaseRandomize.Text = "位相の乱数化";
			this.menuPhaseRandomize.Click += new System.EventHandler(this.menuPhaseRandomize_Click);
			// 
			// menuPhaseLenz
			// 
			this.menuPhaseLenz.Index = 1;
			this.menuPhaseLenz.Text = "レンズ位相の乗算";
			this.menuPhaseLenz.Click += new System.EventHandler(this.menuPhaseLenz_Click);
			// 
			// menuQuantize
			// 
			this.menuQuantize.Index = 14;
			this.menuQuantize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuSimpleQuantize,
				this.menuPartialQuantize});
			this.menuQuantize.Text = "量子化";
			// 
			// menuSimpleQuantize
			// 
			this.menuSimpleQuantize.Index = 0;
			this.menuSimpleQuantize.Text = "単純量子化";
			this.menuSimpleQuantize.Click += new System.EventHandler(this.menuSimpleQuantize_Click);
			// 
			// menuPartialQuantize
			// 
			this.menuPartialQuantize.Index = 1;
			this.menuPartialQuantize.Text = "部分的量子化";
			this.menuPartialQuantize.Click += new System.EventHandler(this.menuPartialQuantize_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 15;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuConstAmp,
				this.menuConstPhase,
				this.menuConstReal,
				this.menuConstImag});
			this.menuItem3.Text = "定数値設定";
			// 
			// menuConstAmp
			// 
			this.menuConstAmp.Index = 0;
			this.menuConstAmp.Text = "振幅";
			this.menuConstAmp.Click += new System.EventHandler(this.menuConstAmp_Click);
			// 
			// menuConstPhase
			// 
			this.menuConstPhase.Index = 1;
			this.menuConstPhase.Text = "位相";
			this.menuConstPhase.Click += new System.EventHandler(this.menuConstPhase_Click);
			// 
			// menuConstReal
			// 
			this.menuConstReal.Index = 2;
			this.menuConstReal.Text = "実部";
			this.menuConstReal.Click += new System.EventHandler(this.menuConstReal_Click);
			// 
			// menuConstImag
			// 
			this.menuConstImag.Index = 3;
			this.menuConstImag.Text = "虚部";
			this.menuConstImag.Click += new System.EventHandler(this.menuConstImag_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 4;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuVersion});
			this.menuHelp.Text = "ヘルプ(&H)";
			// 
			// menuVersion
			// 
			this.menuVersion.Index = 0;
			this.menuVersion.Text = "バージョン情報(&A)";
			this.menuVersion.Click += new System.EventHandler(this.menuVersion_Click);
			// 
			// statusBar1
			// 
			this.statusBar1.AllowDrop = true;
			this.statusBar1.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.statusBar1.Location = new System.Drawing.Point(0, 431);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.stsBarPnlId,
				this.stsBarPnlFile,
				this.stsBarPnlFreq,
				this.stsBarPnlInfo});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(412, 23);
			this.statusBar1.TabIndex = 0;
			this.statusBar1.Text = "statusBar1";
			this.statusBar1.DragDrop += new System.Windows.Forms.DragEventHandler(this.Main_DragDrop);
			this.statusBar1.DragEnter += new System.Windows.Forms.DragEventHandler(this.Main_DragEnter);
			this.statusBar1.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar1_DrawItem);
			// 
			// stsBarPnlId
			// 
			this.stsBarPnlId.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.stsBarPnlId.Name = "stsBarPnlId";
			this.stsBarPnlId.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.stsBarPnlId.ToolTipText = "表示オブジェクトの識別番号";
			this.stsBarPnlId.Width = 50;
			// 
			// stsBarPnlFile
			// 
			this.stsBarPnlFile.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.stsBarPnlFile.MinWidth = 20;
			this.stsBarPnlFile.Name = "stsBarPnlFile";
			this.stsBarPnlFile.Text = "Ready...";
			this.stsBarPnlFile.ToolTipText = "表示イメージの処理過程";
			this.stsBarPnlFile.Width = 316;
			// 
			// stsBarPnlFreq
			// 
			this.stsBarPnlFreq.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.stsBarPnlFreq.Name = "stsBarPnlFreq";
			this.stsBarPnlFreq.ToolTipText = "S:表示されているのはスペクトル";
			this.stsBarPnlFreq.Width = 20;
			// 
			// stsBarPnlInfo
			// 
			this.stsBarPnlInfo.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.stsBarPnlInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.stsBarPnlInfo.Name = "stsBarPnlInfo";
			this.stsBarPnlInfo.ToolTipText = "波長 / サンプリング数 ( サンプリング間隔 )";
			this.stsBarPnlInfo.Width = 10;
			// 
			// mainTabControl
			// 
			this.mainTabControl.Controls.Add(this.tabAmp);
			this.mainTabControl.Controls.Add(this.tabPhase);
			this.mainTabControl.Controls.Add(this.tabReal);
			this.mainTabControl.Controls.Add(this.tabImag);
			this.mainTabControl.Controls.Add(this.tabInten);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabControl.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.mainTabControl.Location = new System.Drawing.Point(0, 61);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SelectedIndex = 0;
			this.mainTabControl.Size = new System.Drawing.Size(412, 370);
			this.mainTabControl.TabIndex = 3;
			this.mainTabControl.SelectedIndexChanged += new System.EventHandler(this.ChangeTab);
			// 
			// tabAmp
			// 
			this.tabAmp.AutoScroll = true;
			this.tabAmp.AutoScrollMinSize = new System.Drawing.Size(256, 256);
			this.tabAmp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabAmp.Controls.Add(this.pictureBoxAmp);
			this.tabAmp.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.tabAmp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tabAmp.Location = new System.Drawing.Point(4, 21);
			this.tabAmp.Name = "tabAmp";
			this.tabAmp.Size = new System.Drawing.Size(404, 345);
			this.tabAmp.TabIndex = 0;
			this.tabAmp.Text = "Amplitude";
			// 
			// pictureBoxAmp
			// 
			this.pictureBoxAmp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxAmp.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxAmp.Name = "pictureBoxAmp";
			this.pictureBoxAmp.Size = new System.Drawing.Size(400, 341);
			this.pictureBoxAmp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxAmp.TabIndex = 0;
			this.pictureBoxAmp.TabStop = false;
			this.pictureBoxAmp.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxAmp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
			this.pictureBoxAmp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
			this.pictureBoxAmp.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			this.pictureBoxAmp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
			// 
			// tabPhase
			// 
			this.tabPhase.AutoScroll = true;
			this.tabPhase.AutoScrollMinSize = new System.Drawing.Size(256, 256);
			this.tabPhase.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabPhase.Controls.Add(this.pictureBoxPhase);
			this.tabPhase.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.tabPhase.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tabPhase.Location = new System.Drawing.Point(4, 21);
			this.tabPhase.Name = "tabPhase";
			this.tabPhase.Size = new System.Drawing.Size(404, 269);
			this.tabPhase.TabIndex = 1;
			this.tabPhase.Text = "Phase";
			// 
			// pictureBoxPhase
			// 
			this.pictureBoxPhase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxPhase.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxPhase.Name = "pictureBoxPhase";
			this.pictureBoxPhase.Size = new System.Drawing.Size(400, 265);
			this.pictureBoxPhase.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxPhase.TabIndex = 0;
			this.pictureBoxPhase.TabStop = false;
			this.pictureBoxPhase.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxPhase.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
			this.pictureBoxPhase.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
			this.pictureBoxPhase.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			this.pictureBoxPhase.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
			// 
			// tabReal
			// 
			this.tabReal.AutoScroll = true;
			this.tabReal.AutoScrollMinSize = new System.Drawing.Size(256, 256);
			this.tabReal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabReal.Controls.Add(this.pictureBoxReal);
			this.tabReal.Location = new System.Drawing.Point(4, 21);
			this.tabReal.Name = "tabReal";
			this.tabReal.Size = new System.Drawing.Size(404, 269);
			this.tabReal.TabIndex = 2;
			this.tabReal.Text = "Real";
			// 
			// pictureBoxReal
			// 
			this.pictureBoxReal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxReal.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxReal.Name = "pictureBoxReal";
			this.pictureBoxReal.Size = new System.Drawing.Size(400, 265);
			this.pictureBoxReal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxReal.TabIndex = 0;
			this.pictureBoxReal.TabStop = false;
			this.pictureBoxReal.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxReal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
			this.pictureBoxReal.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
			this.pictureBoxReal.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			this.pictureBoxReal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
			// 
			// tabImag
			// 
			this.tabImag.AutoScroll = true;
			this.tabImag.AutoScrollMinSize = new System.Drawing.Size(256, 256);
			this.tabImag.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabImag.Controls.Add(this.pictureBoxImag);
			this.tabImag.Location = new System.Drawing.Point(4, 21);
			this.tabImag.Name = "tabImag";
			this.tabImag.Size = new System.Drawing.Size(404, 269);
			this.tabImag.TabIndex = 3;
			this.tabImag.Text = "Imaginary";
			// 
			// pictureBoxImag
			// 
			this.pictureBoxImag.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxImag.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxImag.Name = "pictureBoxImag";
			this.pictureBoxImag.Size = new System.Drawing.Size(400, 265);
			this.pictureBoxImag.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxImag.TabIndex = 0;
			this.pictureBoxImag.TabStop = false;
			this.pictureBoxImag.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxImag.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
			this.pictureBoxImag.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
			this.pictureBoxImag.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			this.pictureBoxImag.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
			// 
			// tabInten
			// 
			this.tabInten.AutoScroll = true;
			this.tabInten.AutoScrollMinSize = new System.Drawing.Size(256, 256);
			this.tabInten.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tabInten.Controls.Add(this.pictureBoxInten);
			this.tabInten.Location = new System.Drawing.Point(4, 21);
			this.tabInten.Name = "tabInten";
			this.tabInten.Size = new System.Drawing.Size(404, 269);
			this.tabInten.TabIndex = 4;
			this.tabInten.Text = "Intensity";
			// 
			// pictureBoxInten
			// 
			this.pictureBoxInten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxInten.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxInten.Name = "pictureBoxInten";
			this.pictureBoxInten.Size = new System.Drawing.Size(400, 265);
			this.pictureBoxInten.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxInten.TabIndex = 0;
			this.pictureBoxInten.TabStop = false;
			this.pictureBoxInten.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxInten.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
			this.pictureBoxInten.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
			this.pictureBoxInten.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			this.pictureBoxInten.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add(this.buttonOK);
			this.mainPanel.Controls.Add(this.toolBarDisp);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(412, 61);
			this.mainPanel.TabIndex = 4;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(353, 20);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(54, 27);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// toolBarDisp
			// 
			this.toolBarDisp.AutoSize = false;
			this.toolBarDisp.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.toolBarPrev,
				this.toolBarNext,
				this.toolBarEnlarge,
				this.toolBarReduce,
				this.toolBarNormalize,
				this.toolBarNormalizeWin});
			this.toolBarDisp.ButtonSize = new System.Drawing.Size(36, 38);
			this.toolBarDisp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolBarDisp.DropDownArrows = true;
			this.toolBarDisp.Enabled = false;
			this.toolBarDisp.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolBarDisp.ImageList = this.imageListIcon;
			this.toolBarDisp.Location = new System.Drawing.Point(0, 0);
			this.toolBarDisp.Name = "toolBarDisp";
			this.toolBarDisp.ShowToolTips = true;
			this.toolBarDisp.Size = new System.Drawing.Size(412, 57);
			this.toolBarDisp.TabIndex = 1;
			this.toolBarDisp.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarDisp_ButtonClick);
			// 
			// toolBarPrev
			// 
			this.toolBarPrev.Enabled = false;
			this.toolBarPrev.ImageIndex = 0;
			this.toolBarPrev.Name = "toolBarPrev";
			this.toolBarPrev.Text = "戻る";
			this.toolBarPrev.ToolTipText = "一つ戻る";
			// 
			// toolBarNext
			// 
			this.toolBarNext.Enabled = false;
			this.toolBarNext.ImageIndex = 1;
			this.toolBarNext.Name = "toolBarNext";
			this.toolBarNext.Text = "進む";
			this.toolBarNext.ToolTipText = "一つ進む";
			// 
			// toolBarEnlarge
			// 
			this.toolBarEnlarge.Enabled = false;
			this.toolBarEnlarge.ImageIndex = 4;
			this.toolBarEnlarge.Name = "toolBarEnlarge";
			this.toolBarEnlarge.Text = "拡大";
			this.toolBarEnlarge.ToolTipText = "表示倍率を上げる";
			// 
			// toolBarReduce
			// 
			this.toolBarReduce.Enabled = false;
			this.toolBarReduce.ImageIndex = 5;
			this.toolBarReduce.Name = "toolBarReduce";
			this.toolBarReduce.Text = "縮小";
			this.toolBarReduce.ToolTipText = "表示倍率を下げる";
			// 
			// toolBarNormalize
			// 
			this.toolBarNormalize.Enabled = false;
			this.toolBarNormalize.ImageIndex = 2;
			this.toolBarNormalize.Name = "toolBarNormalize";
			this.toolBarNormalize.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarNormalize.Text = "全体";
			this.toolBarNormalize.ToolTipText = "全体を正規化して表示";
			// 
			// toolBarNormalizeWin
			// 
			this.toolBarNormalizeWin.Enabled = false;
			this.toolBarNormalizeWin.ImageIndex = 3;
			this.toolBarNormalizeWin.Name = "toolBarNormalizeWin";
			this.toolBarNormalizeWin.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarNormalizeWin.Text = "選択";
			this.toolBarNormalizeWin.ToolTipText = "選択範囲を正規化して表示";
			// 
			// imageListIcon
			// 
			this.imageListIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcon.ImageStream")));
			this.imageListIcon.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListIcon.Images.SetKeyName(0, "");
			this.imageListIcon.Images.SetKeyName(1, "");
			this.imageListIcon.Images.SetKeyName(2, "");
			this.imageListIcon.Images.SetKeyName(3, "");
			this.imageListIcon.Images.SetKeyName(4, "");
			this.imageListIcon.Images.SetKeyName(5, "");
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "LightWave LWファイル(*.lw)|*.lw|Diffractica CAファイル(*.ca)|*.ca|すべてのファイル (*.*)|*.*";
			this.openFileDialog1.RestoreDirectory = true;
			this.openFileDialog1.Title = "LWファイルを開く";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "lw";
			this.saveFileDialog1.FileName = "LightWave1";
			this.saveFileDialog1.Filter = "LightWave LWファイル(*.lw)|*.lw|Diffractica CAファイル(*.ca)|*.ca";
			this.saveFileDialog1.RestoreDirectory = true;
			this.saveFileDialog1.Title = "LWファイルを保存する";
			// 
			// importFileDialog
			// 
			this.importFileDialog.DefaultExt = "hbi";
			this.importFileDialog.Filter = "ウィンドウズ BMPファイル(*.bmp)|*.bmp|HBIファイル(*.hbi)|*.hbi|PNGファイル(*.png)|*.png|TIFFファイル(*.tif)|*.tif|すべてのファイル (*.*)|*.*";
			this.importFileDialog.RestoreDirectory = true;
			this.importFileDialog.Title = "画像ファイルのインポート";
			// 
			// exportFileDialog
			// 
			this.exportFileDialog.DefaultExt = "bmp";
			this.exportFileDialog.FileName = "doc1";
			this.exportFileDialog.Filter = "Windowsビットマップ(*.bmp)|*.bmp|ホログラムビットマップ(*.hbi)|*.hbi";
			this.exportFileDialog.RestoreDirectory = true;
			this.exportFileDialog.Title = "画像ファイルとしてエキスポート";
			// 
			// saveFileImage
			// 
			this.saveFileImage.DefaultExt = "bmp";
			this.saveFileImage.FileName = "image1";
			this.saveFileImage.Filter = "BMPファイル(*.bmp)|*.bmp|GIFファイル(*.gif)|*.gif|JPEGファイル(*.jpg)|*.jpg|PNGファイル(*.png)|*.png|TIFFファイル(*.tif)|*.tif";
			// 
			// saveFileCSV
			// 
			this.saveFileCSV.DefaultExt = "csv";
			this.saveFileCSV.FileName = "csv1";
			this.saveFileCSV.Filter = "CSVファイル(*.csv)|*.csv|全てのファイル(*.*)|*.*";
			this.saveFileCSV.RestoreDirectory = true;
			this.saveFileCSV.Title = "CSVファイルとして保存";
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(412, 454);
			this.Controls.Add(this.mainTabControl);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.mainPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Main_DragDrop);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Main_DragEnter);
			((System.ComponentModel.ISupportInitialize)(this.stsBarPnlId)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stsBarPnlFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stsBarPnlFreq)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stsBarPnlInfo)).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.tabAmp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxAmp)).EndInit();
			this.tabPhase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhase)).EndInit();
			this.tabReal.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxReal)).EndInit();
			this.tabImag.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImag)).EndInit();
			this.tabInten.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxInten)).EndInit();
			this.mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Setting a new state enables the GUI on the first load, turns on overwrite-save for
		/// State.Load and redraws everything. StartGUI runs before the switch because it disables
		/// menuSave, which State.Load then enables again.
		/// </summary>
		protected internal State State {
			get {
				return state;
			}
			set {
				if (state != value) {  // stateが同じ値なら何もしない
					// Leaving State.Ready happens only once per window, when the first wave
					// arrives, so StartGUI runs once through this path.
					if (state == State.Ready) {  // 最初に実行されたとき
						// 新規ウィンドウが作成できるようにする
						menuNewWindow.Enabled = true;
						StartGUI();  // 各ボタン，メニューのイネーブル設定など
					}
					switch (value) {
					case State.Load:     // 何か LWfile がロードされた
						menuSave.Enabled = true;
						break;
					case State.LoadImage: // 何か BMP や HBI がロードされた
						break;
					case State.Temp:     // メモリ上に LWfile がロードされた
						break;
					}
					state = value;
					// RefreshGUI runs after the field is set, so any code it reaches sees the new
					// state.
					RefreshGUI();  // 画面を更新する
				}
			}
		}
		
		// 画像の大きさに合わせてスクロール範囲を設定する
		private void SetScrollSize() {
			// A width of zero means no image has been built yet, and the scroll ranges keep their
			// old values.
			if (tip.Width != 0) {
				Size size = new Size(tip.Width, tip.Height);
				foreach (TabPage tPage in tabPages) {
					tPage.AutoScrollMinSize = size;
				}
			}
		}
		
		// OpenLWFile せずにプログラム上にメモリを確保して作成した lw をセットする
		public void MemoryLW(LightWave lw) {
			// A null fileName makes StartGUI show "(Memory Object)" and keeps the window title
			// unchanged. The state is not changed here.
			fileName = null;
			appMode = AppMode.Memory;
			tip.LightWave = lw;
			StartGUI();
		}
		
		// .ca and .de files hold CA data, and all others LW; Open and Save choose by this.
		private static bool IsCAFile(string fileName) {
			String ext = Path.GetExtension(fileName).ToLower();
			return ext == ".ca" || ext == ".de";
		}
		
		// 指定パスの LWfile を開く
		protected internal bool LoadLW(string fileName) {
			// The 32 x 32 wave is only a start object; LoadCA or LoadLW replaces its size and
			// contents.
			LightWave lw = new LightWave(32, 32);
			
			BeginWait();
			
			try {
				if(IsCAFile(fileName)) {
					lw.LoadCA(fileName);
				}
				else {
					lw.LoadLW(fileName);
				}
			}
			catch (LightWaveException lwE) {
				// ErrMsg is indexed by the integer value of the error code, so its entries must
				// follow the order of the ErrorCode values.
				MessageBox.Show(this, ErrMsg[(int)lwE.ErrorCode] + "\n" + lwE.Message, "読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				lw.Dispose();
				return false;
			}
			finally {
				// finally restores the cursor on both the success and the error return.
				EndWait();
			}
			// The window state changes only after a successful load, so a failed load leaves the
			// previous wave and name untouched.
			this.fileName = fileName;
			appMode = AppMode.File;
			tip.LightWave = lw;
			tip.LightWavePlus.Text = String.Format("LoadLW( {0} )", this.fileName);

			return true;
		}
		
		// 指定パスの HBI を開く
		protected internal bool LoadHBI(string fileName, TabMode mode) {
			LightWave lw = new LightWave(32, 32);

			BeginWait();
			
			try {
				// The tab mode chooses, through LWMode, which quantity the grey levels of the file
				// are read into.
				lw.LoadHBI(fileName, LWMode[(int)mode]);
			} catch (LightWaveException lwE) {
				MessageBox.Show(this, ErrMsg[(int)lwE.ErrorCode] + "\n" + lwE.Message, "読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				lw.Dispose();
				return false;
			}
			finally {
				EndWait();
			}
			this.fileName = fileName;
			appMode = AppMode.File;
			tip.LightWave = lw;
			tip.LightWavePlus.Text = String.Format("LoadHBI( {0} )", this.fileName);

			return true;
		}

		// 指定パスの BMP を開く
		protected internal bool LoadBMP(string fileName, TabMode mode) {
			LightWave lw = new LightWave(32, 32);
			
			BeginWait();

			try {
				lw.LoadBMP(fileName, LWMode[(int)mode]);
			} catch (LightWaveException lwE) {
				MessageBox.Show(this, ErrMsg[(int)lwE.ErrorCode] + "\n" + lwE.Message, "読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				lw.Dispose();
				return false;
			}
			finally {
				EndWait();
			}
			this.fileName = fileName;
			appMode = AppMode.File;
			tip.LightWave = lw;
			tip.LightWavePlus.Text = String.Format("LoadBMP( {0} )", this.fileName);

			return true;
		}

		// 指定パスの HBI/BMP 以外の bitmap file を開く
		protected internal bool LoadImage(string fileName, TabMode mode) {
			LightWave lw = new LightWave(32, 32);

			BeginWait();
			
			try {
				// new Bitmap reads any format GDI+ understands, which covers PNG, TIFF and the
				// other types handed here by LoadFile.
				Bitmap bmp = new Bitmap(fileName);
				
				// The field size is taken from the bitmap before Init allocates it and Clear sets
				// every sample to zero.
				lw.Nx = bmp.Width;
				lw.Ny = bmp.Height;
				
				lw.Init();
				lw.Clear();
				
				// These offsets centre the bitmap in the field; they are zero when Nx and Ny keep
				// exactly the bitmap's width and height.
				int lPos = (lw.Nx - bmp.Width)/2;
				int mPos = (lw.Ny - bmp.Height)/2;
				
				for(int j=0;j<bmp.Height;j++) {
					for(int i=0;i<bmp.Width;i++) {
						// GetBrightness gives a value from 0 to 1. Reading row Height-j-1 flips
						// the picture vertically, so the top bitmap row lands at the largest j.
						double b = bmp.GetPixel(i, bmp.Height-j-1).GetBrightness();
						switch(mode) {
							case TabMode.Amp:
								// Amplitude and intensity take the brightness as it is, from 0 to
								// 1.
								lw.set_Amplitude(i+lPos, j+mPos, b);
								break;
							case TabMode.Inten:
								lw[i+lPos, j+mPos] = b;
								break;
							case TabMode.Real:
								// Real and imaginary parts map 0..1 to -1..1: a brightness of 0.75
								// gives 0.5, and 0.5 gives 0.
								lw.set_Real(i+lPos, j+mPos, (float)(2.0*b-1.0));
								break;
							case TabMode.Imag:
								lw.set_Imag(i+lPos, j+mPos, (float)(2.0*b-1.0));
								break;
							case TabMode.Phase:
								// Phase maps 0..1 to -π..π: a brightness of 0.25 gives -π/2, and
								// 0.5 gives zero phase.
								lw.set_Phase(i+lPos, j+mPos, Math.PI*(2.0*b-1.0));
								break;
						}
					}
				}
				bmp.Dispose();
			} catch (LightWaveException lwE) {
				MessageBox.Show(this, ErrMsg[(int)lwE.ErrorCode] + "\n" + lwE.Message, "読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				lw.Dispose();
				return false;
			} catch (Exception except) {
				// A file that is no image makes new Bitmap throw.
				MessageBox.Show(this, except.Message, "読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				lw.Dispose();
				return false;
			}
			finally {
				EndWait();
			}
			this.fileName = fileName;
			appMode = AppMode.File;
			tip.LightWave = lw;
			tip.LightWavePlus.Text = String.Format("LoadImage( {0} )", this.fileName);

			
			return true;
		}
		
		// ファイル名別に開くファイルタイプにあった方法で，ファイル Load する
		protected internal void LoadFile(string fileName) {
			string ext = Path.GetExtension(fileName).ToLower();
			// These three extensions load directly; every other file is treated as an image and
			// needs a target quantity from the user first.
			if(ext == ".lw" || ext == ".ca" || ext == ".de") {
				if(LoadLW(fileName)) {
					State = State.Load;
				}
			}
			else {
				SelectModeDialog dlgSelectMode = new SelectModeDialog();
				// The dialog starts on the quantity of the tab being shown; its Mode is read after
				// it closes.
				dlgSelectMode.Mode = (TabMode)mainTabControl.SelectedIndex;
				// 各タブから処理を行いたいタブを選ぶ
				dlgSelectMode.ShowDialog(this);
				// HBI and BMP have their own loaders in LightWave; everything else goes through
				// LoadImage and GDI+.
				if(ext == ".hbi") {
					if(LoadHBI(fileName, dlgSelectMode.Mode)) {
						State = State.LoadImage;
					}
				}
				else if(ext == ".bmp") {
					if(LoadBMP(fileName, dlgSelectMode.Mode)) {
						State = State.LoadImage;
					}
				}
				else {
					if(LoadImage(fileName, dlgSelectMode.Mode)) {
						State = State.LoadImage;
					}
				}
			}
		}
		
		// 処理フォーム等を表示する前にカーソルを砂時計にする
		protected internal void BeginWait() {
			Cursor = Cursors.WaitCursor;
			RefreshCurrentTab();  // 砂時計カーソルが表示されることを確認するため，現在のタブの表示を更新する
		}
		
		// 処理が終わったらカーソルを元に戻す
		protected internal void EndWait() {
			// 砂時計を通常カーソルに戻す
			Cursor = Cursors.Default;
		}

// --------------------------- GUI Setting ---------------------------- //

		// メインフォームのスティタスバーを更新する
		protected internal void RefreshStatusBar() {
			LightWave lw = tip.LightWave;
			// In the spatial domain the pitch is shown in micrometres, in the frequency domain in
			// units of 1000 per metre. Example: Lambda 6.328e-7, 512 x 512, pitch 8e-6 gives
			// "632.8 nm / 512 x 512 (8.0μm x 8.0μm)".
			if (tip.IsFrequency == false) {
				stsBarPnlInfo.Text = String.Format("{0:f1} nm / {1} x {2}", 
													(lw.Lambda / 1.0e-9), lw.Nx, lw.Ny) + 
									  String.Format(" ({0:f1}μm x {1:f1}μm)", 
									  				(lw.Px / 1.0e-6), (lw.Py / 1.0e-6));
				stsBarPnlFreq.Text = "";
			}
			else {
				stsBarPnlInfo.Text = String.Format("{0:f1} nm / {1} x {2}", 
													(lw.Lambda / 1.0e-9), lw.Nx, lw.Ny) +
									  String.Format(" ({0:f3}k/m x {1:f3}k/m)", 
													(lw.Px / 1000.0), (lw.Py / 1000.0));
				// "S" in the small panel marks that the displayed data is a spectrum.
				stsBarPnlFreq.Text = "S";
			}
			
			// The file panel shows the caption of the current processing step rather than the file
			// name set by StartGUI.
			stsBarPnlFile.Text = tip.LightWavePlus.Caption;
			statusBar1.Refresh();  // ステータスバーの表示を更新する
		}

		// 表示している画像の大きさから拡大する倍率を決める
		protected internal void SetScaleAuto() {
			LightWave lw = tip.LightWave;
			
			// The larger of the two sizes picks the factor. A 3000 x 600 field meets the 2048 test
			// and gets 1/8; 300 x 200 stays at 1. Zoom_3 is never chosen here.
			if (lw.Nx >= 4096 || lw.Ny >= 4096) {
				magnification.Step = ZoomStep.Zoom_16;
			}
			else if(lw.Nx >= 2048 || lw.Ny >= 2048) {
				magnification.Step = ZoomStep.Zoom_8;
			}
			else if(lw.Nx >= 1024 || lw.Ny >= 1024) {
				magnification.Step = ZoomStep.Zoom_4;
			}
			else if(lw.Nx >= 512 || lw.Ny >= 512) {
				magnification.Step = ZoomStep.Zoom_2;
			}
			else {
				magnification.Step = ZoomStep.Zoom1;
			}

			// tip draws with its own copy of the factor, so it must be updated whenever the step
			// changes.
			tip.Magnify = magnification.Value;  // tip も更新する
		}
		
		// 表示している画像とグラフの更新処理
		protected internal void DrawCurrentTab() {
			Cursor = Cursors.WaitCursor;
			// Only the selected tab's image is built; the other tabs build theirs when they are
			// selected.
			tip.TabDraw((TabMode)mainTabControl.SelectedIndex);	// 画像生成
			
			// グラフ描画
			//  どのタブにいても，グラフタブにいても変更が反映できる
			int dmode = mainTabControl.SelectedIndex;
			// Both graphs take the current quantity even when hidden, so showing one later plots
			// the right quantity.
			formOneDimX.Mode = formOneDimY.Mode = (TabMode)dmode;
			
			// Data is fetched only for graphs that are shown, since fetching a cut costs a pass
			// over a row or column.
			if (menuOneDimX.Checked) {
				formOneDimX.Data = tip.GetDataX((TabMode)mainTabControl.SelectedIndex);
			}
			if (menuOneDimY.Checked) {
				formOneDimY.Data = tip.GetDataY((TabMode)mainTabControl.SelectedIndex);
			}
			
			Cursor = Cursors.Default;
		}
		
		// 表示しているタブのバッファ，ピクチャボックスを更新する
		protected internal void RefreshCurrentTab() {
			// The page and its picture box are both refreshed so the scroll area and the image
			// repaint together.
			tabPages[mainTabControl.SelectedIndex].Refresh();
			tabPictures[mainTabControl.SelectedIndex].Refresh();
		}

		// LightWave オブジェクトが確保された下，各オブジェクトの外見を初期化する
		protected internal void StartGUI() {
			// Window System以外のメニュー，ツールバー操作可能にする
			menuFile.Enabled = true;
			menuDisp.Visible = true;
			menuProc.Visible = true;
			menuOpen.Visible = true; //ファイルメニュー
			menuExit.Visible = true;
			menuSaveAs.Visible = true;
			menuExportImage.Visible = true;
			menuSaveImage.Visible= true;
			menuSaveAsCSV.Visible = true;
			menuLine1.Visible = true;
			menuLine2.Visible = true;
			// Overwrite-save stays off until the State setter reaches State.Load.
			menuSave.Enabled = false;
			toolBarDisp.Enabled = true;       // ツールバーを有効
			toolBarNormalize.Enabled = true;  // 正規化処理ツールバー有効に
			toolBarNormalizeWin.Enabled = true;
			mainTabControl.Enabled = true;    // メインフォームのタブを有効に
			
			if (fileName != null) {
				// Example title: "[2] beam.lw - WaveFront".
				this.Text = String.Format("[{0}] {1} - {2}", WinId, Path.GetFileName(fileName), AppName);	// ウィンドウのタイトルにファイル名を表示する
				stsBarPnlFile.Text = fileName;										// ステータスバーにファイル名を表示する
			}
			else {
				stsBarPnlFile.Text = "(Memory Object)";
			}
			
			// Only File mode has a path to write back to, so Memory mode hides the overwrite item.
			if (appMode == AppMode.File) {	// ファイルから読み込んだ場合 
				menuSave.Visible = true;	// 上書き保存メニューを表示する
			} else {							// メモリ中のオブジェクトを使用する場合
				menuSave.Visible = false;	// 上書き保存メニューを表示しない
			}
			
			Cursor = Cursors.Default;
			
			foreach (TabPage tp in tabPages) {
				tp.AutoScroll = true;  // タブにスクロールバーがつけられるように
			}
			
			// The zoom is fixed before RefreshGUI so that the first image is built at the chosen
			// factor.
			SetScaleAuto();  // 表示倍率決定
			// Physical aspect is switched on every time a wave is set up, whatever was chosen
			// before.
			tip.PhysicalAspect = menuPhysAspect.Checked = true;	// 物理アスペクトで表示する
			
			// 画像を生成し，各オブジェクトの初期化
			RefreshGUI();
			
			// フォーム全体を再描画する
			Invalidate();
		}
		
		/// <summary>
		/// Brings every display element in line with the current wave and settings. The image is
		/// built first so SetScrollSize can use its size, and the graph limits come from the wave's
		/// current size, which size-changing commands alter.
		/// </summary>
		private void RefreshGUI() {
			DrawCurrentTab();			// 画像を生成する
			SetScrollSize();
			RefreshStatusBar();
			RefreshCurrentTab();		// 画像のバッファ，ピクチャボックスを更新する
			SetUndoRedoMenu();			// アンドゥ・リドゥメニューの状態を更新する
			
			// 倍率を拡大・縮小できるかどうかのチェック
			toolBarEnlarge.Enabled = menuStepEnlarge.Enabled = magnification.CanStepEnlarge;
			toolBarReduce.Enabled = menuStepReduce.Enabled = magnification.CanStepReduce;
			
			// The X graph picks a row, so its position runs from 0 to Ny-1 in steps of Py; the Y
			// graph picks a column over Nx and Px.
			formOneDimX.PositionMax = tip.LightWave.Ny - 1;
			formOneDimX.PositionPitch = tip.LightWave.Py;
			formOneDimX.Data = tip.GetDataX((TabMode)mainTabControl.SelectedIndex);
			
			formOneDimY.PositionMax = tip.LightWave.Nx - 1;
			formOneDimY.PositionPitch = tip.LightWave.Px;
			formOneDimY.Data = tip.GetDataY((TabMode)mainTabControl.SelectedIndex);
			
			// A one-dimensional field has no second axis to cut, so both graph items are disabled.
			menuOneDimX.Enabled = menuOneDimY.Enabled = !tip.IsOneDimensional;
			// The three propagation commands are disabled for LINE_Y_COMPLEX data and enabled for
			// every other form.
			if (tip.LightWave.Form == ComplexForm.LINE_Y_COMPLEX) {
				menuSpwProp.Enabled = menuFresnelProp.Enabled = menuFourierProp.Enabled = false;
			}
			else {
				menuSpwProp.Enabled = menuFresnelProp.Enabled = menuFourierProp.Enabled = true;
			}
		}

		/// <summary>
		/// タブが切り替わった時の処理（文字どおり）
		/// </summary>
		private void ChangeTab(object sender, System.EventArgs e) {
			// スクロール位置を調節する
			Point p = tabPages[(int)prevTab].AutoScrollPosition;
			// AutoScrollPosition returns negative offsets but is set with positive ones, so the
			// signs are flipped. A tab scrolled 100 px right reads (-100, 0) and the new tab is
			// set to (100, 0).
			tabPages[mainTabControl.SelectedIndex].AutoScrollPosition = new Point(-p.X, -p.Y);
			
			// The previous tab is recorded only after its offset has been copied.
			prevTab = (TabMode)mainTabControl.SelectedIndex;
			
			// 画像のタブを生成，更新とグラフの更新（子ウィンドウで表示）
			DrawCurrentTab();
			RefreshCurrentTab();
			
		}

		// 表示の拡大・縮小処理を行う
		private void ChangeZoom(double m) {
			// Order matters: the factor is set first, the scroll range follows from it and the
			// image is then rebuilt at the new size.
			tip.Magnify = m;
			SetScrollSize();
			DrawCurrentTab();
		}
		
		// 伝搬計算を呼び出す
		private void InvokePropCalc(CalcPropFunc cfunc, double a, string text, string caption) {
			// CalcProp binds the propagation method and the distance so the worker thread can run
			// them with no arguments. The caption for a distance of 0.1 reads "SPWProp( 0.1 )".
			CalcProp cprop = new CalcProp(cfunc, a);
			ThreadStart thread = new ThreadStart(cprop.Propagate);
			InvokeCalculation(thread, text, String.Format("{0}( {1} )", caption, a));
		}
		
		// マルチスレッドによる LightwaveCal クラスのメソッド呼び出し
		private void InvokeCalculation(ThreadStart thread, string text, string caption) {
			Thread th = new Thread(thread);
			// CalcExecForm receives the thread and shows a modal window while the calculation
			// runs.
			CalcExecForm cForm = new CalcExecForm(th);
			
			cForm.Text = text;
			// On Cancel the undo copy made by UndoStackDuplicate before the calculation is taken
			// back with CancelDuplicate, and no caption is set.
			if (cForm.ShowDialog(this) == DialogResult.Cancel) {
				tip.UndoStack.CancelDuplicate();
			}
			else {
				tip.LightWavePlus.Text = caption;
			}
			
			// The cached maximum and every tab image are discarded whatever the outcome, because a
			// cancelled calculation may have changed the data already.
			tip.LightWavePlus.InvalidateMax();
			tip.DisposeAllImage();	// 全タブの画像を無効化する
			RefreshGUI();			// 画像のタブを生成し，表示を更新する
		}
		
		// Undo/Redo の各ツールバー，メニューアイテムの有効・無効を設定する
		private void SetUndoRedoMenu() {
			// Each button mirrors its menu item, and both follow the undo stack.
			toolBarPrev.Enabled = menuUndoProc.Enabled = tip.UndoStack.CanUndo;
			toolBarNext.Enabled = menuRedoProc.Enabled = tip.UndoStack.CanRedo;
		}

		private void TempFileSave() {
			if (TempMode == true) {
				// The path is captured before the save dialog, because a save under a new name
				// replaces fileName and the temporary file must still be deleted afterwards.
				String filename = fileName;
				
				// 処理が行われていれば? のダイアログを表示する
				if (tip.UndoStack.Id > 0 && 
					MessageBoxes.ChangeFileSaveYesNo(this) == DialogResult.Yes) {
					// UndoStack.Id above zero means processing has happened since the temp file
					// was opened, so the user is asked whether to keep the result. PerformClick
					// runs the normal save-as handler.
					menuSaveAs.PerformClick();  // 名前をつけて保存メニューを Click
				}
				
				// File.Delete does not throw when the file is already gone, which is the case
				// after a save-as here, because that handler deletes the temporary file itself.
				File.Delete(filename);         // 一時ファイルを削除
			}
		}
		
		// 一時ファイルに保存する
		// 戻り値：ファイル名（保存失敗→null）
		private string SaveAsTempFile(string fName) {
			// The name is appended to the temp folder path, so a caller's name such as
			// "LightWave_Temp_2" becomes a file in that folder.
			String pName = Path.GetTempPath() + fName;

			BeginWait();
			
			try {
				tip.LightWave.SaveAsLW(pName);					// 一時ファイルを作って保存する
			}
			catch {
				// Any save failure shows a message and gives null; the cursor is restored on this
				// path as well.
				MessageBoxes.CantCreateTempFileOK(this);
				EndWait();
				return null;
			}
			
			// 一時ファイルに保存したら終了
			EndWait();
			
			return pName;
		}

		// 新規窓開く（ファイルが開かれてないときはこの窓に表示する）
		private void creatNewWindowWithTempFile(LightWave lw, string procMsg) {
			// A window with no wave yet adopts the new one itself; TempMode makes the close
			// handler offer to save it and delete its file.
			if (tip.LightWave == null) {
				tip.LightWave = lw;
				fileName = "Noname";
				appMode = AppMode.File;
				TempMode = true;
				StartGUI();
				return;
			}
			
			// Example: for "beam.lw" in window 2 with undo id 3 the temp file is "~beam~2~3.lw" in
			// the temp folder, so copies taken from different windows and steps never share a
			// name.
			string fName = Path.GetTempPath() + "~" + Path.GetFileNameWithoutExtension(fileName) + "~" + WinId.ToString() + "~" + tip.UndoStack.Id.ToString() + ".lw";
			
			try {
				lw.SaveAsLW(fName);
			} catch {
				MessageBoxes.CantCreateTempFileOK(this);
				return;
			} finally {
				// EndWait pairs with the BeginWait done by each caller.
				EndWait();
			}
			
			// 新規ウィンドウにファイルを開く
			ProcessStartInfo pInfo = new ProcessStartInfo();
			pInfo.FileName = Application.ExecutablePath;
			// The new process receives "-t", the processing message and the temp path, each quoted
			// so that spaces survive.
			pInfo.Arguments = String.Format("-t \"{0}\" \"{1}\"", procMsg, fName);
			
			Process.Start(pInfo);
		}
		
		private void creatNewWindow(string fName) {
			ProcessStartInfo pInfo = new ProcessStartInfo();
			pInfo.FileName = Application.ExecutablePath;
			// Quotes keep a path with spaces as one argument.
			pInfo.Arguments = String.Format("\"{0}\"", fName);
			
			Process.Start(pInfo);
		}

// ------------------------ Callback Function ------------------------ //

		private void menuZoom_4_Click(object sender, System.EventArgs e)
		{
			magnification.Step = ZoomStep.Zoom_4;
			ChangeZoom(magnification.Value);
		}

		private void menuZoom_8_Click(object sender, System.EventArgs e)
		{
			magnification.Step = ZoomStep.Zoom_8;
			ChangeZoom(magnification.Value);
		}

		private void menuZoom_16_Click(object sender, System.EventArgs e)
		{
			magnification.Step = ZoomStep.Zoom_16;
			ChangeZoom(magnification.Value);
			// Besides the zoom change, RefreshGUI re-evaluates the step enlarge and reduce items,
			// which this end of the range disables.
			RefreshGUI();
		}
		
		private void menuZoom_3_Click(object sender, System.EventArgs e)
		{
			magnification.Step = ZoomStep.Zoom_3;
			ChangeZoom(magnification.Value);
		}

		private void menuZoom_2_Click(object sender, System.EventArgs e)
		{
			magnification.Step = ZoomStep.Zoom_2;
			ChangeZoom(magnification.Value);
		}

		private void menuZoom1_Click(object sender, System.EventArgs e)
		{
			magnification.Step = ZoomStep.Zoom1;
			ChangeZoom(magnification.Value);
		}

		private void menuZoom2_Click(object sender, System.EventArgs e)
		{
			magnification.Step = ZoomStep.Zoom2;
			ChangeZoom(magnification.Value);
		}

		private void menuZoom3_Click(object sender, System.EventArgs e)
		{
			magnification.Step = ZoomStep.Zoom3;
			ChangeZoom(magnification.Value);
			// As for 1/16, RefreshGUI updates the step items at this other end of the range.
			RefreshGUI();
		}

		private void menuNewWindow_Click(object sender, System.EventArgs e)
		{
			// An empty name means nothing has been loaded; MemoryLW sets null, which passes this
			// test.
			if (fileName == "") return;

			BeginWait();

			// 印は開いている窓の ID となる
			string procMsg = String.Format("Creat as a copy of [{0}]", WinId);
			// A copy of the current wave is written to a temp file and opened by a new process;
			// the message names this window's id, such as "Creat as a copy of [2]".
			creatNewWindowWithTempFile(tip.LightWave, procMsg);
			// 新規ウィンドウにファイルを開く

			EndWait();
		}

		private void menuOpen_Click(object sender, EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK) {
				// A window with no wave loads the file itself; once it shows a wave, each further
				// file opens in a new process.
				if (State == State.Ready) {
					if (LoadLW(openFileDialog1.FileName)) {
						State = State.Load;
					}
				} else {
					// A new process is started rather than replacing the wave, so one window shows
					// one wave and its undo history.
					creatNewWindow(openFileDialog1.FileName);
				}
			}
		}
		
		private void menuNewGaussBeam_Click(object sender, System.EventArgs e)
		{
			// State の違いによって初期値を設ける
			if (State != State.Ready) {
				// Prefill the dialog with the current wave's size, pitch and wavelength so a new
				// beam can match it for later arithmetic.
				formGaussBeam.Nx = tip.LightWave.Nx;
				formGaussBeam.Ny = tip.LightWave.Ny;
				formGaussBeam.Px = tip.LightWave.Px;
				formGaussBeam.Py = tip.LightWave.Py;
				formGaussBeam.Lambda = tip.LightWave.Lambda;
			}
			
			if (formGaussBeam.ShowDialog(this) == DialogResult.OK) {
				BeginWait();
				
				LightWave lw = new LightWave(32,32);
				try {
					lw = new LightWave(formGaussBeam.Nx, formGaussBeam.Ny);
					
					lw.Lambda = formGaussBeam.Lambda;
					lw.Px = formGaussBeam.Px;
					lw.Py = formGaussBeam.Py;
					
					if (formGaussBeam.IsSeparable == false) {
						lw.SetGaussian(formGaussBeam.Rx, formGaussBeam.Ox, formGaussBeam.Amp);
					} else {
						lw.SetSeparableGaussian(formGaussBeam.Rx, formGaussBeam.Ry, 
												formGaussBeam.Ox, formGaussBeam.Oy, 
												formGaussBeam.Amp);
					}
				} catch (LightWaveException except) {
					// Memory and parameter errors are reported and abandon the command; any other
					// error is rethrown after finally restores the cursor.
					if (except.ErrorCode == ErrorCode.MEMORY) {
						MessageBoxes.MemoryOverOK(this);
					} else if (except.ErrorCode == ErrorCode.PARAMETER) {
						MessageBoxes.BadParameterErrorOK(this);
					} else {
						throw;
					}
					
					lw.Dispose();
					return;
				} finally {
					EndWait();
				}
				
				// In an empty window the beam is shown here and the State setter runs StartGUI;
				// otherwise it goes to a new window.
				if(State == State.Ready) {
					fileName = "GaussBeam";
					appMode = AppMode.File;
				
					tip.LightWave = lw;
					State = State.Temp;
				} else {
					// The message records the call with its arguments and is passed on to the new
					// window.
					string procMsg = "";
					if(formGaussBeam.IsSeparable == false) {
						procMsg = String.Format("SetGaussian({0},{1},{2},{3},{4},{5})", lw.Nx, lw.Ny, lw.Px, lw.Py, formGaussBeam.Rx, formGaussBeam.Ox);
					}
					else {
						procMsg = String.Format("SetSeparableGaussian({0},{1},{2},{3},{4},{5},{6},{7},{8})", lw.Nx, lw.Ny, lw.Px, lw.Py, formGaussBeam.Rx, formGaussBeam.Ry, formGaussBeam.Ox, formGaussBeam.Oy, formGaussBeam.Amp);
					}
					creatNewWindowWithTempFile(lw, procMsg);
				}
				
				// The cursor was already restored by finally; this call repeats it.
				EndWait();
			}
		}
		
		private void menuNewPlaneWave_Click(object sender, EventArgs e) {
			// The dialog takes only size and pitch from the current wave; its wavelength keeps the
			// last value entered.
			if(State != State.Ready) {
				formPlaneWave.Nx = tip.LightWave.Nx;
				formPlaneWave.Ny = tip.LightWave.Ny;
				formPlaneWave.Px = tip.LightWave.Px;
				formPlaneWave.Py = tip.LightWave.Py;
			}

			if(formPlaneWave.ShowDialog(this) == DialogResult.OK) {
				BeginWait();

				LightWave lw = new LightWave(32, 32);
				
				try {
					lw = new LightWave(formPlaneWave.Nx, formPlaneWave.Ny);
					
					lw.Lambda = formPlaneWave.Lambda;
					lw.Px = formPlaneWave.Px;
					lw.Py = formPlaneWave.Py;
					
					lw.SetPlaneWave(formPlaneWave.Kx, formPlaneWave.Ky, formPlaneWave.Amp);
				} catch (LightWaveException except) {
					if(except.ErrorCode == ErrorCode.MEMORY) {
						MessageBoxes.MemoryOverOK(this);
					}
					else if(except.ErrorCode == ErrorCode.PARAMETER) {
						MessageBoxes.BadParameterErrorOK(this);
					}
					else {
						throw;
					}
					
					lw.Dispose();
					return;
				} finally {
					EndWait();
				}
				
				// Same split as for the Gaussian beam: show here when empty, otherwise open in a
				// new window with the call recorded.
				if(State == State.Ready) {
					fileName = "PlaneWave";
					appMode = AppMode.File;
					
					tip.LightWave = lw;
					State = State.Temp;
				}
				else {
					string procMsg = String.Format("SetPlaneWave({0},{1},{2},{3},{4},{5})", lw.Nx, lw.Ny, lw.Px, lw.Py, formPlaneWave.Kx, formPlaneWave.Ky);
					
					creatNewWindowWithTempFile(lw, procMsg);
				}
				
				EndWait();
			}
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			// Close runs MainForm_Closing, which cleans the temp files and registry entry before
			// the application exits.
			Close();

			Application.Exit();
		}

		private void menuSaveAs_Click(object sender, System.EventArgs e)
		{
			// The dialog starts with the current name without its extension; the "lw" default
			// extension is added if the user types none.
			saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(fileName);
			if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
				BeginWait();
				
				try {
					string ext = Path.GetExtension(saveFileDialog1.FileName).ToLower();
					// Only ".ca" selects the CA writer here; any other extension, ".de" included,
					// is written as LW.
					if (ext == ".ca") {
						tip.LightWave.SaveAsCA(saveFileDialog1.FileName);
					}
					else {
						tip.LightWave.SaveAsLW(saveFileDialog1.FileName);
					}
				} catch (Exception except) {
					MessageBox.Show(this, except.Message, "書き込みエラー", 
									MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				} finally {
					EndWait();
				}
				
				// The wave is saved under the user's name now, so its temporary file goes and
				// closing the window no longer deletes the file it names.
				if (TempMode) {
					File.Delete(fileName);
					TempMode = false;
				}
				fileName = saveFileDialog1.FileName;
				this.Text = Path.GetFileName(fileName) + " - " + AppName;
				State = State.Load;
			}
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			BeginWait();
			
			try {
				// The format follows the current name through IsCAFile, the same rule used by
				// LoadLW.
				if(IsCAFile(fileName)) {
					tip.LightWave.SaveAsCA(fileName);
				}
				else {
					tip.LightWave.SaveAsLW(fileName);
				}
			} catch (Exception except) {
				MessageBox.Show(this, except.Message, "書き込みエラー", 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			} finally {
				EndWait();
			}
		}
		
		// 各ダイアログ（処理フォーム）から物理計算命令を実行する前に処理情報を保存する
		private bool UndoStackDuplicate() {
			// Entries above the current position are discarded before copying, so a new action
			// after an undo removes the redo steps.
			tip.UndoStack.DisposeCurrentToTop();
			// A false return means the copy could not be made for lack of memory.
			if (tip.UndoStack.Duplicate() == false) {
				// OK lets the command go ahead even though no undo copy was made; Cancel stops it.
				if (MessageBoxes.MemoryOverOKCancel(this) == DialogResult.OK) {
					return true;
				}
				return false;
			}
			return true;
		}

		private void menuSpwProp_Click(object sender, System.EventArgs e) {
			pDialog.Text = "波面展開法による伝搬計算";
			
			// The distance comes from the shared propagation dialog, which keeps the last value
			// between commands.
			if (pDialog.ShowDialog() == DialogResult.OK) {
				RefreshCurrentTab();
				
				// The undo copy is made only after the dialog is confirmed, so a cancelled dialog
				// leaves the stack unchanged.
				if (UndoStackDuplicate() == true) {
					tip.UndoStack.Text = "SPWProp()";
					
					InvokePropCalc(new CalcPropFunc(tip.LightWave.SPWProp), 
									pDialog.Distance, 
									pDialog.Text, 
									"SPWProp");
				}
			}
			RefreshCurrentTab();
		}

		private void menuFresnelProp_Click(object sender, System.EventArgs e)
		{
			pDialog.Text = "フレネル近似による伝搬計算";
			
			if (pDialog.ShowDialog() == DialogResult.OK) {
				RefreshCurrentTab();
				// Zero is rejected as well as negative distances, and the dialog value is reset to
				// zero before returning.
				if (pDialog.Distance <= 0.0) {
					MessageBox.Show(this, "フレネル回折計算では負の距離の伝播は実行できません．",
									"実行不能", MessageBoxButtons.OK, MessageBoxIcon.Error, 
									MessageBoxDefaultButton.Button1);
					pDialog.Distance = 0.0;
					return;
				}
				
				if (UndoStackDuplicate() == true) {
					InvokePropCalc(new CalcPropFunc(tip.LightWave.FresnelProp), 
									pDialog.Distance, 
									pDialog.Text, 
									"FresnelProp");
				}
			}
			RefreshCurrentTab();
		}

		private void menuFourierProp_Click(object sender, System.EventArgs e) {
			pDialog.Text = "フーリエ回折による伝搬計算";
			
			if (pDialog.ShowDialog() == DialogResult.OK) {
				RefreshCurrentTab();
				if (pDialog.Distance <= 0.0) {
					MessageBox.Show(this, "フーリエ回折計算では負の距離の伝播は実行できません．",
									"実行不能", MessageBoxButtons.OK, MessageBoxIcon.Error, 
									MessageBoxDefaultButton.Button1);
					pDialog.Distance = 0.0;
					return;
				}
				
				if (UndoStackDuplicate() == true) {
					InvokePropCalc(new CalcPropFunc(tip.LightWave.FourierProp), 
									pDialog.Distance, 
									pDialog.Text, 
									"FourierProp");
				}
			}
			RefreshCurrentTab();
		}

		private void calcFFT() {
			// The argument selects the transform direction: -1 for the forward transform and 1 for
			// the inverse in calcInvFFT.
			tip.LightWave.FFT(-1);
		}

		private void calcInvFFT() {
			// The inverse is scaled by 1/N afterwards; with N of 65536 each sample is multiplied
			// by about 1.53e-5.
			tip.LightWave.FFT(1);

			// 逆 FFT の後にサンプリング数で割って規格化する
			tip.LightWave.MultiplyBy((float)(1.0 / tip.LightWave.N));
		}

		private void menuFFT_Click(object sender, System.EventArgs e) {
			RefreshCurrentTab();
			// FFT runs on a worker thread through InvokeCalculation, which also handles the cancel
			// case and the display refresh.
			if (UndoStackDuplicate() == true) {
				InvokeCalculation(new ThreadStart(calcFFT), 
									"高速フーリエ変換計算中", 
									"FFT");
			}
			RefreshCurrentTab();
		}

		private void menuInvFFT_Click(object sender, System.EventArgs e) {
			RefreshCurrentTab();
			if (UndoStackDuplicate() == true) {
				InvokeCalculation(new ThreadStart(calcInvFFT), 
									"高速逆フーリエ変換計算中", 
									"Inverse FFT");
			}
			RefreshCurrentTab();
		}

		private void menuVersion_Click(object sender, System.EventArgs e) {
			// The product version is split into parts for display, for example "Rel 1.2.3" with
			// "Revision 4".
			Version ver = new Version(Application.ProductVersion);
			
			MessageBox.Show(this, "LightWaveブラウザ　-　" + AppName
							+ "     \n\n    by  R. Sample\n\n"
							+ "    Rel " + ver.Major + "." + ver.Minor + "." + ver.Build
							+ "\n\n    Revision " + ver.Revision, 
							"バージョン情報", MessageBoxButtons.OK, 
							MessageBoxIcon.Asterisk);
		}

		private void menuPhysAspect_Click(object sender, System.EventArgs e) {
			BeginWait();
			
			// The menu check and tip's flag are toggled together; the scroll range must follow
			// because the aspect changes the image size.
			menuPhysAspect.Checked = tip.PhysicalAspect = !menuPhysAspect.Checked;
			SetScrollSize();
			
			DrawCurrentTab();	// 画像のタブを生成する
			
			EndWait();
		}
		
		private void menuNormalizeWhole_Click(object sender, System.EventArgs e) {
			BeginWait();
			
			// The undo copy is made before the data changes; images and the cached maximum are
			// then discarded because every value may have changed.
			if (UndoStackDuplicate() == true) {
				tip.LightWave.Normalize();
				tip.DisposeAllImage();	// 全タブの画像を無効化する
				tip.LightWavePlus.InvalidateMax();
				tip.LightWavePlus.Text = "Normalize(1)";
				RefreshGUI();			// 画像のタブを生成し，表示を更新する
			}
			
			EndWait();
		}
		
		private bool SetConst(SetConstFunc wholeFunc, SetConstFunc winFunc, string text, 
							  string caption) {
			// The dialog offers "selection only" as preset when a selection exists, and the user's
			// choice picks which of the two functions runs.
			formSetConstValue.OnlySelected = tip.LightWavePlus.Selected;
			formSetConstValue.Text = caption + "定数値設定";
		
			if (formSetConstValue.ShowDialog(this) == DialogResult.OK) {
				BeginWait();
				
				// For text "Amplitude" and value 0.5 the step reads "SetConstWinAmplitude(0.5)"
				// for the selection or "SetConstAmplitude(0.5)" for the whole field.
				if (formSetConstValue.OnlySelected == true) {
					winFunc((float)formSetConstValue.Value);
					tip.LightWavePlus.Text = String.Format("SetConstWin{0}({1})",
															text, formSetConstValue.Value);
				} else {
					wholeFunc((float)formSetConstValue.Value);
					tip.LightWavePlus.Text = String.Format("SetConst{0}({1})", 
															text, formSetConstValue.Value);
				}
				
				tip.DisposeAllImage();	// 全タブの画像を無効化する
				tip.LightWavePlus.InvalidateMax();
				
				RefreshGUI();			// 画像のタブを生成し，表示を更新する
				
				EndWait();
				
				return true;
			}
			
			// False means the dialog was cancelled; callers then take back the undo copy they made
			// before calling.
			return false;
		}
		
		private void menuConstAmp_Click(object sender, System.EventArgs e) {
			// The undo copy is made before the dialog here, so a cancelled dialog must be undone
			// with CancelDuplicate.
			if (UndoStackDuplicate() == true) {
				if (!SetConst(new SetConstFunc(tip.LightWave.SetConstAmplitude),
							  new SetConstFunc(tip.LightWave.SetConstWinAmplitude),
							  "Amplitude", "振幅")) {
					tip.UndoStack.CancelDuplicate();
				}
			}
		}

		private void menuConstPhase_Click(object sender, System.EventArgs e) {
			if (UndoStackDuplicate() == true) {
				if (!SetConst(new SetConstFunc(tip.LightWave.SetConstPhase),
							  new SetConstFunc(tip.LightWave.SetConstWinPhase),
							  "Phase", "位相")) {
					tip.UndoStack.CancelDuplicate();
				}
			}
		}

		private void menuConstReal_Click(object sender, System.EventArgs e) {
			if (UndoStackDuplicate() == true) {
				if (!SetConst(new SetConstFunc(tip.LightWave.SetConstReal),
							  new SetConstFunc(tip.LightWave.SetConstWinReal),
							  "Real", "実部")) {
					tip.UndoStack.CancelDuplicate();
				}
			}
		}
		
		private void menuConstImag_Click(object sender, System.EventArgs e) {
			if (UndoStackDuplicate() == true) {
				if (!SetConst(new SetConstFunc(tip.LightWave.SetConstImag),
							  new SetConstFunc(tip.LightWave.SetConstWinImag),
							  "Imag", "虚部")) {
					tip.UndoStack.CancelDuplicate();
				}
			}
		}
		
		private void menuNormalizeWin_Click(object sender, System.EventArgs e) {
			// Normalizing to the selection's maximum needs a selection; without one the command
			// does nothing.
			if (tip.LightWavePlus.Selected == false) {
				return;
			}
			BeginWait();
			
			if (UndoStackDuplicate() == true) {
				tip.LightWave.NormalizeWin();
				tip.DisposeAllImage();	// 全タブの画像を無効化する
				tip.LightWavePlus.InvalidateMax();
				tip.LightWavePlus.Text = "NormalizeWin(1)";
				RefreshGUI();			// 画像のタブを生成し，表示を更新する
			}
			
			EndWait();
		}

		private void menuImportImage_Click(object sender, System.EventArgs e) {
			if (importFileDialog.ShowDialog() == DialogResult.OK) {
				// As with Open, an empty window loads the file itself and a window already showing
				// a wave starts a new process.
				if (State == State.Ready) {
					LoadFile(importFileDialog.FileName);
				} else {
					creatNewWindow(importFileDialog.FileName);
				}
			}
		}

		private void menuExportImage_Click(object sender, System.EventArgs e) {
			SelectModeDialog dlgSelectMode = new SelectModeDialog();
			exportFileDialog.FileName = Path.GetFileNameWithoutExtension(fileName);
			
			if (exportFileDialog.ShowDialog() == DialogResult.OK) {
				// The quantity to write starts at the current tab and can be changed in the
				// dialog.
				dlgSelectMode.Mode = (TabMode)mainTabControl.SelectedIndex;
				// 各タブにおいて処理を行いたいモードを選択する
				dlgSelectMode.ShowDialog(this);
			
				try {
					BeginWait();
					
					string ext = Path.GetExtension(exportFileDialog.FileName).ToLower();
					
					// Only ".hbi" and ".bmp" are written; any other extension leaves the command
					// without writing a file.
					if (ext == ".hbi") {
						tip.LightWave.SaveAsHBI(exportFileDialog.FileName, LWMode[(int)dlgSelectMode.Mode]);
					} else if (ext == ".bmp") {
						tip.LightWave.SaveAsBMP(exportFileDialog.FileName, LWMode[(int)dlgSelectMode.Mode]);
					}
				} catch (Exception except) {
					MessageBox.Show(this, except.Message, "書き込みエラー", 
									MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				} finally {
					EndWait();
				}
			}
		}
		
		private void menuSaveImage_Click(object sender, System.EventArgs e) {
			saveFileImage.FileName = Path.GetFileNameWithoutExtension(fileName);

			if (saveFileImage.ShowDialog(this) == DialogResult.OK) {
				System.Drawing.Imaging.ImageFormat format = null;
				// FilterIndex is 1-based and follows the filter list order: 1 is BMP and 5 is
				// TIFF.
				switch (saveFileImage.FilterIndex) {
					case 1: format = System.Drawing.Imaging.ImageFormat.Bmp; break;
					case 2: format = System.Drawing.Imaging.ImageFormat.Gif; break;
					case 3: format = System.Drawing.Imaging.ImageFormat.Jpeg; break;
					case 4: format = System.Drawing.Imaging.ImageFormat.Png; break;
					case 5: format = System.Drawing.Imaging.ImageFormat.Tiff; break;
				}
				
				// The saved picture is the displayed image of the current tab, at the current zoom
				// and normalization, not the raw data.
				tabPictures[mainTabControl.SelectedIndex].Image.Save(saveFileImage.FileName, format);
			}
		}
		
		private void menuSaveAsCSV_Click(object sender, System.EventArgs e) {
			// X軸方向とY軸方向のどちらを保存するか
			formSelectAxis.ButtonY.Enabled = formSelectAxis.ButtonY.Checked = false;
			// The X choice is offered only when the X graph is shown; the dialog's result is not
			// read afterwards.
			formSelectAxis.ButtonX.Enabled = formSelectAxis.ButtonX.Checked = menuOneDimX.Checked;
			
			formSelectAxis.ShowDialog(this);
			
			// CSVファイルの名前を指定
			saveFileCSV.FileName = Path.GetFileNameWithoutExtension(fileName);

			if (saveFileCSV.ShowDialog(this) == DialogResult.OK) {
				Rectangle rect = tip.LightWave.Window;
				try {
					BeginWait();
					
					// The window is widened to the whole field only for the export and then
					// restored, even when the export fails, so that a full line is written
					// without changing the user's selection.
					tip.LightWave.SetWindowMax();
					// The row written is the X graph's position.
					tip.LightWave.SaveAsCSV(saveFileCSV.FileName, formOneDimX.Position);
				} catch (Exception except) {
					MessageBox.Show(this, except.Message, "書き込みエラー", 
									MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				} finally {
					tip.LightWave.Window = rect;
					EndWait();
				}
			}
		}

		private void menuUndoProc_Click(object sender, System.EventArgs e) {
			// Undo and redo swap the wave held by the stack, so the images for the old wave are
			// discarded before rebuilding.
			tip.UndoStack.Undo();
			tip.InvalidateImage();
			RefreshGUI();					// 画像のタブを生成し，表示を更新する
		}

		private void menuRedoProc_Click(object sender, System.EventArgs e) {
			tip.UndoStack.Redo();
			tip.InvalidateImage();
			RefreshGUI();					// 画像のタブを生成し，表示を更新する
		}

		private void menuDispNormalize_Click(object sender, System.EventArgs e) {
			// The two normalizing views exclude each other: turning this on turns the selection
			// mode off, and the toolbar buttons follow the menu checks.
			menuDispNormalize.Checked = !menuDispNormalize.Checked;
			if (menuDispNormalize.Checked == true) {
				menuDispNormalizeWin.Checked = false;
			}
			toolBarNormalize.Pushed = menuDispNormalize.Checked;
			toolBarNormalizeWin.Pushed = menuDispNormalizeWin.Checked;
			// tip uses these flags when it builds the next image, which DrawCurrentTab does right
			// away.
			tip.Normalize = menuDispNormalize.Checked;
			tip.NormalizeWin = menuDispNormalizeWin.Checked;
			DrawCurrentTab();
		}

		private void menuDispNormalizeWin_Click(object sender, System.EventArgs e) {
			menuDispNormalizeWin.Checked = !menuDispNormalizeWin.Checked;
			if (menuDispNormalizeWin.Checked == true) {
				menuDispNormalize.Checked = false;
			}
			toolBarNormalize.Pushed = menuDispNormalize.Checked;
			toolBarNormalizeWin.Pushed = menuDispNormalizeWin.Checked;
			tip.NormalizeWin = menuDispNormalizeWin.Checked;
			tip.Normalize = menuDispNormalize.Checked;
			DrawCurrentTab();
		}

		private void Main_DragEnter(object sender, DragEventArgs e) {
			// Only file drops show the copy cursor; other data shows the no-drop cursor.
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
			}
			else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void Main_DragDrop(object sender, DragEventArgs e) {
			// Activate brings the window to the front, since a drop from another application
			// leaves it inactive.
			this.Activate();
			
			// Only the first dropped file is used; the others are ignored.
			String[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
			if (filenames.Length < 1) {
				MessageBox.Show(this, "ファイルドロップエラー\n",
								"ドラッグ＆ドロップ不可", MessageBoxButtons.OK, 
								MessageBoxIcon.Error);
				return;
			}
			
			// As with Open, a window with a wave hands the file to a new process.
			if (State == State.Ready) {
				LoadFile(filenames[0]);
			} else {
				creatNewWindow(filenames[0]);
			}
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// The save question comes first, before the undo stack and files are removed, so a
			// save-as still has the data.
			TempFileSave();
			
			// Undo Stack 内のすべてのファイルを削除
			tip.UndoStack.Clear();
			
			// クリップボード用の一時ファイル削除
			File.Delete(Path.GetTempPath() + ClipTempFileHeader + WinId.ToString());
			
			RegistryKey regWaveFront = Registry.CurrentUser;
			regWaveFront = regWaveFront.CreateSubKey(@"SoftWare\Sample\WaveFront");
			
			// Example: with a count of 1 the value becomes 0 and the maximum id is removed, so the
			// next start numbers from 0 again.
			int cnt = (int)regWaveFront.GetValue("Count", 0);

			regWaveFront.SetValue("Count", cnt - 1);
			
			// With other windows still registered, the maximum id is kept so new windows keep
			// getting fresh numbers, unless no other process by this name is running.
			if (cnt <= 1) {
				regWaveFront.DeleteValue("WinMaxId", false);
			} else {
				// もしも，自分しか開いていなければ
				Process[] myProcesses = Process.GetProcessesByName("WaveFrontApp");
				if (myProcesses.Length <= 1) {
					regWaveFront.DeleteValue("WinMaxId", false);
				}
			}
			
			// false suppresses the exception when the key is already gone.
			regWaveFront.DeleteSubKey(String.Format("Window\\[{0}]", WinId), false);
			
			regWaveFront.Close();
			

		}

		
		private void pictureBox_MouseDown(object sender, MouseEventArgs e) {
			PictureBox pb = (PictureBox)sender;
			// The cursor shape tells which drag begins: the default cursor starts a selection, the
			// split cursors start moving a cut line.
			if(Cursor == Cursors.Default) {
				if(tip.Selected) {
					tip.Selected = false;
					
					Rectangle rect = tip.GetSelectRect(pb);
					// The rectangle is grown by one pixel so the invalidated area covers the whole
					// outline drawn by the pen.
					rect.Inflate(1, 1);
					// 既に描かれている四角形を削除する
					pb.Invalidate(rect);
				}
				
				Point p = new Point(e.X, e.Y);
				// Starting a new selection replaces the old one.
				tip.StartSelecting(pb, p);
			}
			else if(Cursor == Cursors.HSplit) {
				oneDimSelectingX = true;
			}
			else if(Cursor == Cursors.VSplit) {
				oneDimSelectingY = true;
			}
		}

		private void pictureBox_MouseMove(object sender, MouseEventArgs e) {
			Point p = new Point(e.X, e.Y);
			// Selection tracking is updated on every move; tip ignores it while no selection is in
			// progress.
			tip.ContinueSelecting((PictureBox)sender, p);
			
			if(tip.Selecting == false) {
				if(oneDimSelectingX) {
					// The mouse point is turned into a sample index, and positions outside
					// 0..PositionMax are ignored, so the line stops at the edge of the data.
					Point pos = tip.GetLWPoint((PictureBox)sender, p);
					if(pos.Y >= 0 && pos.Y <= formOneDimX.PositionMax) {
						// The same position goes to tip and to the graph window so the painted
						// line and the plotted data agree.
						tip.PosY = formOneDimX.Position = pos.Y;
						formOneDimX.Data = tip.GetDataX((TabMode)mainTabControl.SelectedIndex);
						this.Refresh();
					}
				}
				else if(oneDimSelectingY) {
					Point pos = tip.GetLWPoint((PictureBox)sender, p);
					if(pos.X >= 0 && pos.X <= formOneDimY.PositionMax) {
						tip.PosX = formOneDimY.Position = pos.X;
						formOneDimY.Data = tip.GetDataY((TabMode)mainTabControl.SelectedIndex);
						this.Refresh();
					}
				}
				
				
				// Hover detection decides the next cursor and so the next drag: near the X line
				// the cursor becomes HSplit, near the Y line VSplit.
				bool overlappingCursorX = false;
				bool overlappingCursorY = false;
				
				if (menuOneDimX.Checked) {
					Rectangle rectX = oneDimCursorX;
					// The X line's rectangle is 2 px high; growing it by 2 above and below gives a
					// 6 px band, which is easier to hit.
					rectX.Inflate(0, 2);
					overlappingCursorX = rectX.Contains(p);
				}
				
				if(menuOneDimY.Checked) {
					Rectangle rectY = oneDimCursorY;
					rectY.Inflate(2, 0);
					overlappingCursorY = rectY.Contains(p);
				}
				
				// When both bands contain the point, the X line wins.
				if(overlappingCursorX) {
					Cursor = Cursors.HSplit;
				}
				else if(overlappingCursorY) {
					Cursor = Cursors.VSplit;
				}
				else {
					Cursor = Cursors.Default;
				}
			}
		}

		private void pictureBox_MouseUp(object sender, MouseEventArgs e) {
			Point p = new Point(e.X, e.Y);
			if(tip.Selecting) {
				tip.EndSelecting((PictureBox)sender, p);
				// A new selection changes the window maximum, so its cached value is dropped.
				tip.LightWavePlus.InvalidateMaxWin();
				
				// Only the selection-normalized view depends on the selection, so only then is the
				// image rebuilt.
				if(menuDispNormalizeWin.Checked == true) {
					tip.InvalidateImage();
					DrawCurrentTab();
				}
			}
			
			if(oneDimSelectingX) {
				oneDimSelectingX = false;
			}
			if(oneDimSelectingY) {
				oneDimSelectingY = false;
			}
			
			// The cursor is reset and the picture repainted so the final selection or line
			// position is drawn.
			Cursor = Cursors.Default;
			((PictureBox)sender).Refresh();
		}
		
		private void pictureBox_Click(object sender, EventArgs e) {
		}

		private void pictureBox_Paint(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics;
			// The selection outline is drawn on top of the image at paint time rather than into
			// the image, so removing it needs only an invalidate.
			if (tip.Selected == true) {
				g.DrawRectangle(Pens.Red, tip.GetSelectRect((PictureBox)sender));
			}

			if(menuOneDimX.Checked) {
				int yps = formOneDimX.Position;
				Rectangle rect = tip.GetImageRect((PictureBox)sender);
				
				// The line runs from sample column 0 to Nx at row yps, converted to picture box
				// coordinates and then shifted by the image offset inside the centred picture.
				Point pl = new Point(0, yps);
				pl = tip.GetClientPoint((PictureBox)sender, pl);
				
				Point pr = new Point(tip.LightWave.Nx, yps);
				pr = tip.GetClientPoint((PictureBox)sender, pr);
				
				Size size = new Size(pr.X - pl.X, 2);
				oneDimCursorX = new Rectangle(pl, size);
				// The stored rectangle is the one MouseMove tests for hovering.
				oneDimCursorX.Offset(rect.Location);
				
				Pen pen = new Pen(Brushes.Green, 1);
				pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
				pen.StartCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				
				Pen headPen = new Pen(Brushes.Green, 1);
				
				// The dashed shaft ends one pixel short on each side so it lies within the stored
				// rectangle.
				g.DrawLine(pen, oneDimCursorX.Left+1, oneDimCursorX.Top, 
						   oneDimCursorX.Right-1, oneDimCursorX.Top);
				// Two short strokes, 5 px back and 3 px off the line, form the arrow head at the
				// right end.
				g.DrawLine(headPen, oneDimCursorX.Right-1, oneDimCursorX.Top, 
						   oneDimCursorX.Right-1-5, oneDimCursorX.Top-3);
				g.DrawLine(headPen, oneDimCursorX.Right-1, oneDimCursorX.Top, 
						   oneDimCursorX.Right-1-5, oneDimCursorX.Top+3);
				pen.Dispose();
				headPen.Dispose();
			}
			
			if(menuOneDimY.Checked) {
				int xps = formOneDimY.Position;
				Rectangle rect = tip.GetImageRect((PictureBox)sender);
				// Ends of the column line: pt at sample row 0 and pb at row Ny.
				Point pt = new Point(xps, 0);
				pt = tip.GetClientPoint((PictureBox)sender, pt);
				Point pb = new Point(xps, tip.LightWave.Ny);
				pb = tip.GetClientPoint((PictureBox)sender, pb);
				
				// The height is pt.Y - pb.Y and the rectangle starts at pb, which gives a positive
				// height when row Ny lies above row 0 on screen.
				Size size = new Size(2, pt.Y - pb.Y);
				oneDimCursorY = new Rectangle(pb, size);
				oneDimCursorY.Offset(rect.Location);
				
				Pen pen = new Pen(Brushes.Blue, 1);
				pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
				pen.StartCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				
				Pen headPen = new Pen(Brushes.Blue, 1);

				// The shaft runs up to the top end, where two 5 px strokes 3 px to each side form
				// the arrow head.
				g.DrawLine(pen, oneDimCursorY.Left, oneDimCursorY.Bottom-2, 
						   oneDimCursorY.Left, oneDimCursorY.Top+1);		
				g.DrawLine(headPen, oneDimCursorY.Left, oneDimCursorY.Top+1, 
						   oneDimCursorY.Left-3, oneDimCursorY.Top+1+5);
				g.DrawLine(headPen, oneDimCursorY.Left, oneDimCursorY.Top+1, 
						   oneDimCursorY.Left+3, oneDimCursorY.Top+1+5);
				pen.Dispose();
				headPen.Dispose();
			}
		}

		private void toolBarDisp_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
			// Each button's Tag holds its menu item, set in the constructor, so buttons run
			// exactly the menu handlers.
			MenuItem mItem = (MenuItem)e.Button.Tag;
			mItem.PerformClick();
		}

		/// <summary>
		/// The size functions take the factor and return a LightWave; ModifySizeHelper ignores the
		/// returned object.
		/// </summary>
		private delegate LightWave ModifySizeFunc(int times);
		private delegate LightWave SetConstFunc(float val);
		
		private void ModifySizeHelper(ModifySizeFunc modifySizeFunc, string caption) {
			// The caller must already have made the undo copy; this helper takes it back with
			// CancelDuplicate when the dialog is cancelled.
			bool succeeded = true;
			
			FormSizeModify szForm = new FormSizeModify();
			if (szForm.ShowDialog() == DialogResult.OK) {
				BeginWait();
				
				try {
					// Any exception from the size change is reported as a memory shortage.
					modifySizeFunc(szForm.Times);
				} catch {
					MessageBoxes.MemoryOverOK(this);
					succeeded = false;
				}
				
				if (succeeded) {
					tip.LightWavePlus.Text = String.Format("{0}( {1} )", caption, szForm.Times);
				}
				
				// Images are discarded on failure as well as success, because the wave may have
				// changed partly.
				tip.DisposeAllImage();
				RefreshGUI();
				
				EndWait();
			} else {
				tip.UndoStack.CancelDuplicate();
			}
			
			RefreshCurrentTab();
		}

		private void menuEmbed_Click(object sender, System.EventArgs e) {
			if (UndoStackDuplicate() == false) {
				return;
			}
			// Modify Size ... の Embed 関係の計算を行う
			ModifySizeHelper(new ModifySizeFunc(tip.LightWave.Embed), "Embed");
		}

		private void menuSubdivide_Click(object sender, System.EventArgs e) {
			if (UndoStackDuplicate() == false) {
				return;
			}
			ModifySizeHelper(new ModifySizeFunc(tip.LightWave.Subdivide), "Subdivide");
		}

		private void menuReplicate_Click(object sender, System.EventArgs e) {
			if (UndoStackDuplicate() == false) {
				return;
			}
			ModifySizeHelper(new ModifySizeFunc(tip.LightWave.Replicate), "Replicate");
		}

		private void menuEnlargeZeroFill_Click(object sender, System.EventArgs e) {
			if (UndoStackDuplicate() == false) {
				return;
			}
			ModifySizeHelper(new ModifySizeFunc(tip.LightWave.EnlargeZeroFill), "EnlargeZeroFill");
		}

		private void menuExtract_Click(object sender, System.EventArgs e) {
			if (UndoStackDuplicate() == false) {
				return;
			}
			ModifySizeHelper(new ModifySizeFunc(tip.LightWave.Extract), "Extract");
		}

		private void menuSimpleQuantize_Click(object sender, System.EventArgs e)
		{
			formQuantize.Text = "単純量子化";
			formQuantize.RangeEnable = false;
			
			if (formQuantize.ShowDialog() == DialogResult.OK) {
				// The undo copy is made only after the dialog is confirmed, so cancelling leaves
				// the stack unchanged.
				if (UndoStackDuplicate() == true) {
					if (formQuantize.Mode == QuantizeMode.Amplitude) {
						tip.LightWave.HardClipAmplitude(formQuantize.Level);
						tip.LightWavePlus.Text = String.Format("HardClipAmplitude( {0} )", formQuantize.Level);
					} else {
						tip.LightWave.HardClipPhase(formQuantize.Level);
						tip.LightWavePlus.Text = String.Format("HardClipPhase( {0} )", formQuantize.Level);
					}
					
					tip.DisposeAllImage();
					RefreshGUI();
				}
			}
		}

		private void menuPartialQuantize_Click(object sender, System.EventArgs e)
		{
			formQuantize.Text = "部分的量子化";
			formQuantize.RangeEnable = true;
			
			if (formQuantize.ShowDialog() == DialogResult.OK) {
				if (UndoStackDuplicate() == true) {
					if (formQuantize.Mode == QuantizeMode.Amplitude) {
						tip.LightWave.PartialClipAmplitude(formQuantize.Level, formQuantize.Range);
						tip.LightWavePlus.Text = String.Format("PartialClipAmplitude( {0}, {1} )", 
																formQuantize.Level, formQuantize.Range);
					} else {
						tip.LightWave.PartialClipPhase(formQuantize.Level, formQuantize.Range);
						tip.LightWavePlus.Text = String.Format("PartialClipPhase( {0}, {1} )", 
																formQuantize.Level, formQuantize.Range);
					}
					tip.DisposeAllImage();
					RefreshGUI();
				}
			}
		}

		private void menuPhaseRandomize_Click(object sender, System.EventArgs e)
		{
			if (UndoStackDuplicate() == true) {
				tip.LightWave.ModRandomPhase();
				tip.DisposeAllImage();
				tip.LightWavePlus.Text = "ModRandomPhase()";
				RefreshGUI();
			}
		}

		private void menuPhaseLenz_Click(object sender, System.EventArgs e)
		{
			pDialog.Text = "レンズ位相";
			
			if (pDialog.ShowDialog(this) == DialogResult.OK) {
				if (UndoStackDuplicate() == true) {
					LightWave lw;
				    try {
						// The lens phase is built in a full copy of the wave, which needs memory
						// equal to the wave itself.
						lw = new LightWave(tip.LightWave);
					} catch {
						MessageBoxes.MemoryOverOK(this);
						return;
					}
					
					// The copy's values are replaced by a quadratic phase for the entered
					// distance, and the product applies that phase to the current wave.
					lw.SetQuadraticPhase(pDialog.Distance);
					tip.LightWave.MultiplyBy(lw);
					lw.Dispose();
					
					tip.DisposeAllImage();
					tip.LightWavePlus.Text = String.Format("ModQuadraticPhase( {0} )", 
															pDialog.Distance);
					RefreshGUI();
				}
			}
		}

		private void menuStepEnlarge_Click(object sender, System.EventArgs e) {
			// StepEnlarge and StepReduce move one ZoomStep; RefreshGUI then updates whether a
			// further step is possible.
			magnification.StepEnlarge();
			ChangeZoom(magnification.Value);
			RefreshGUI();
		}

		private void menuStepReduce_Click(object sender, System.EventArgs e) {
			magnification.StepReduce();
			ChangeZoom(magnification.Value);
			RefreshGUI();
		}

		private void statusBar1_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent) {
			Graphics g = sbdevent.Graphics;
			Font  ft = new Font(sbdevent.Font.FontFamily, 10.0f, FontStyle.Bold);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			string displayText;
			// Only the id panel is owner-drawn, so only index 0 is handled.
			switch (sbdevent.Index) {
			case 0:  // stsBarPnlId
				// The id is drawn, as for example "<3>" in bold blue, only when the undo stack has
				// entries and the id is not negative.
				if (tip.UndoStack.Count > 0 && tip.LightWavePlus.Id >= 0) {
					displayText = String.Format("<{0}>", tip.LightWavePlus.Id);
					g.DrawString(displayText, ft, Brushes.Blue, sbdevent.Bounds, sf);
				}
				break;
			}
			ft.Dispose();
			sf.Dispose();
		}

		private void menuOneDimX_Click(object sender, System.EventArgs e)
		{
			menuOneDimX.Checked = !menuOneDimX.Checked;
			if (menuOneDimX.Checked == true) {
				// A negative position means the graph was never placed; it starts at the row of
				// coordinate y = 0.
				if (formOneDimX.Position < 0) {
					formOneDimX.Position = tip.LightWave.ytoj(0.0);
				}
				formOneDimX.Data = tip.GetDataX((TabMode)mainTabControl.SelectedIndex);
				RefreshGUI();
				
				formOneDimX.Show();
			} else {
				// Hiding the graph needs a repaint of the main window to erase its cut line.
				formOneDimX.Hide();
				this.Refresh();
			}
			
			// CSV export needs a shown graph, so the item is enabled while either graph is on.
			menuSaveAsCSV.Enabled = (menuOneDimX.Checked == true || menuOneDimY.Checked == true);
		}

		private void menuOneDimY_Click(object sender, System.EventArgs e)
		{
			menuOneDimY.Checked = !menuOneDimY.Checked;
			if (menuOneDimY.Checked == true) {
				if (formOneDimY.Position < 0) {
					formOneDimY.Position = tip.LightWave.xtoi(0.0);
				}
				formOneDimY.Data = tip.GetDataY((TabMode)mainTabControl.SelectedIndex);
				RefreshGUI();
				
				formOneDimY.Show();
			} else {
				formOneDimY.Hide();
				this.Refresh();
			}
			
			menuSaveAsCSV.Enabled = (menuOneDimX.Checked == true || menuOneDimY.Checked == true);
		}
		
		private void eventOneDimX(object sender, EventArgs e) {
			// The graph's position control drives tip's cut row, and the plotted data is reloaded
			// to match.
			tip.PosY = formOneDimX.Position;
			formOneDimX.Data = this.tip.GetDataX((TabMode)mainTabControl.SelectedIndex);
			this.Refresh();
		}
		
		private void eventOneDimY(object sender, EventArgs e) {
			tip.PosX = formOneDimY.Position;
			formOneDimY.Data = this.tip.GetDataY((TabMode)mainTabControl.SelectedIndex);
			this.Refresh();
		}
		
		private void setDataLightWave(DataObject data) {
			// クリップボード用の作業ファイル
			string file = SaveAsTempFile(ClipTempFileHeader + WinId.ToString());
			if (file == null) {
				return;
			}
			
			// If saving fails nothing is added, and the copy carries only the bitmap.
			data.SetData(LightWaveFormat.Name, file);
		}
		
		private LightWave getDataLightWave(IDataObject data) {
			// Mono returns no data object at all for an empty clipboard.
			if (data == null || data.GetDataPresent(LightWaveFormat.Name) == false) {
				return null;
			}
			
			// The loaded file sets the wave's size and contents.
			LightWave lw = new LightWave();
			// The stored path points to a file written by some window's copy command, possibly
			// replaced since then.
			string file = (string)data.GetData(LightWaveFormat.Name);
			
			try {
				lw.LoadLW(file);
			} catch {
				lw.Dispose();
				return null;
			}
			
			return lw;
		}

		private void menuCopy_Click(object sender, System.EventArgs e)
		{
			// One data object carries both the wave and a bitmap of the displayed image, so other
			// programs can paste the picture.
			DataObject data = new DataObject();
			
			setDataLightWave(data);		
			// A new Bitmap is made from the displayed image, so later redraws of the picture box
			// leave the clipboard picture unchanged.
			data.SetData(new Bitmap(tabPictures[mainTabControl.SelectedIndex].Image));
			Clipboard.SetDataObject(data);
		}
		
		private LightWave ArithematicOperationHelper() {
			IDataObject data = Clipboard.GetDataObject();
			LightWave other;
			
			// The clipboard must hold a wave in the registered format; otherwise the user is told
			// the operation cannot run.
			if ((other = getDataLightWave(data)) == null) {
				MessageBoxes.CantExecuteArithematicsOK(this);
				return null;
			}
			
			LightWave lw = tip.LightWave;
			
			// Both waves must have the same Nx and Ny; pitch and wavelength are not compared.
			if (lw.Nx != other.Nx || lw.Ny != other.Ny) {
				MessageBoxes.ArithematicsSizeErrorOK(this);
				other.Dispose();
				return null;
			}
			
			// The caller owns the returned wave and must dispose of it.
			return other;
		}

		private void menuAdd_Click(object sender, System.EventArgs e)
		{
			// The clipboard wave is fetched before the undo copy, so a missing or mismatched
			// operand leaves the undo stack untouched.
			BeginWait();
			
			LightWave other = ArithematicOperationHelper();
			if (other == null) {
				EndWait();
				return;
			}
			
			if (UndoStackDuplicate() == true) {
				tip.LightWave.Add(other);
				tip.DisposeAllImage();
				tip.LightWavePlus.Text = "Add()";
				RefreshGUI();
			}
			// The operand is disposed of whether or not the operation ran.
			other.Dispose();
			
			EndWait();
		}

		private void menuSubtract_Click(object sender, System.EventArgs e)
		{
			BeginWait();
			
			LightWave other = ArithematicOperationHelper();
			if (other == null) {
				EndWait();
				return;
			}
			
			if (UndoStackDuplicate() == true) {
				tip.LightWave.Subtract(other);
				tip.DisposeAllImage();
				tip.LightWavePlus.Text = "Subtract()";
				RefreshGUI();
			}
			other.Dispose();
			
			EndWait();
		}

		private void menuMultiply_Click(object sender, System.EventArgs e)
		{
			BeginWait();
			
			LightWave other = ArithematicOperationHelper();
			if (other == null) {
				EndWait();
				return;
			}
			
			if (UndoStackDuplicate() == true) {
				tip.LightWave.MultiplyBy(other);
				tip.DisposeAllImage();
				tip.LightWavePlus.Text = "MultiplyBy()";
				RefreshGUI();
			}
			other.Dispose();
			
			EndWait();
		}

		private void menuDivide_Click(object sender, System.EventArgs e)
		{
			BeginWait();
			
			LightWave other = ArithematicOperationHelper();
			if (other == null) {
				EndWait();
				return;
			}
			
			if (UndoStackDuplicate() == true) {
				tip.LightWave.DivideBy(other);
				tip.DisposeAllImage();
				tip.LightWavePlus.Text = "DivideBy()";
				RefreshGUI();
			}
			other.Dispose();
			
			EndWait();
		}

		private void menuChangeParam_Click(object sender, System.EventArgs e) {
			// The dialog starts with the current wavelength and pitch.
			changeParam.Wavelength = tip.LightWave.Lambda;
			changeParam.Px = tip.LightWave.Px;
			changeParam.Py = tip.LightWave.Py;
			if (changeParam.ShowDialog() == DialogResult.OK) {
				// Only the parameters change, not the samples, and the change is recorded as one
				// undo step with its values in the caption.
				if (UndoStackDuplicate() == true) {
					tip.LightWave.Lambda = changeParam.Wavelength;
					tip.LightWave.Px = changeParam.Px;
					tip.LightWave.Py = changeParam.Py;
					tip.LightWavePlus.Text = String.Format("ChangeParam( {0}, {1}, {2} )", 
															changeParam.Wavelength,
															changeParam.Px, changeParam.Py);
					RefreshGUI();
				}
			}
		}
	}
}
