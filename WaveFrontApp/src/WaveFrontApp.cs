using System;
using System.Windows.Forms;
using System.Drawing;

using LightWaveCLR;
using LightWaveCLR.Browser;

namespace WaveFrontApp
{
  /// <summary>
  /// Summary description for WaveFrontApp.
  /// </summary>
  public class WaveFrontApp : MainForm
  {
    public WaveFrontApp() 
    {
      LightWaveCLR.LightWave light = new LightWaveCLR.LightWave();
    }

    [STAThread]
    static void Main(string[] args) 
    {
        WaveFrontApp form = new WaveFrontApp();
        form.appMode = AppMode.WaveFront;
      
      // LightWave 関連部品を隠す
        form.buttonOK.Visible = false;
      
      // ブラウザ用に変更
      // メニュー(File)
        form.menuFile.Enabled = true;
      
      // メニュー(Disp)
        form.menuDisp.Visible = false;
      
      // メニュー(Proc)
        form.menuProc.Visible = false;
      
      // メニュー(File/Open)
        form.menuOpen.Visible = true;
      
      // メニュー(File/Exit)
        form.menuExit.Visible = true;
      

      // メニュー(File/Save)
        form.menuSave.Visible = false;
      
      // メニュー(File/Save As...)
        form.menuSaveAs.Visible = false;
      
      // メニュー(File/Save Image...)
        form.menuSaveImage.Visible = false;
      
      // メニュー(File/Save As CSV)
        form.menuSaveAsCSV.Visible = false;
      
      // メニュー(File/Export Windows Image)
        form.menuExportImage.Visible = false;
      
      // メインタブ
        form.mainTabControl.Enabled = false;
      
      // 区切り線
        form.menuLine1.Visible = false;
        form.menuLine2.Visible = false;
        foreach ( TabPage tabPage in form.tabPages )
        {
            tabPage.AutoScroll = false;
        }
      
      // コマンドライン起動の場合
        for ( int i = 0; i < args.Length; )
        {
            // The title is reset on every pass, so it shows the window id as soon as any argument
            // is given.
            form.Text = string.Format("[{0}] WaveFront", form.WinId );
            // Arguments are read in order, and each one either takes a -t group of three or is
            // loaded as a single file path.
            if ( args[i] == "-t" )
            {
            // -t "tip title" "tip_path"
                if ( args.Length > i + 2 )
                {
                    // The tip file is loaded before its title is set, so the title passed on the
                    // command line replaces whatever the load put there.
                    form.LoadLW(args[i + 2] );
                    form.tip.LightWavePlus.Text = args[i + 1];
                    // The wave was handed on in a temporary file, which the window removes
                    // when it closes, asking first to save a changed wave.
                    form.TempMode = true;
                    form.State = State.Selected;
                    i+=3;
                }
                else
                {
                    break;
                }
            }
            else
            {
                form.LoadFile(args[i] );
                i++;
            }
        }
      
        // All menu changes and command-line loads are finished before the message loop starts.
        Application.Run(form);
    }
  }
}
