/*
 * The main window of a launcher that keeps a list of Statis entries, each with an image path and a
 * program path. The list is shown in listBox1 and stored in step.txt as one comma-separated line
 * per entry. On load the list is read back and the window hides itself, leaving a
 * notification-area icon whose menu can run every entry, show the window, pass this program to
 * Automatic, or exit. Files dropped on the text box become new entries, and the first icon of each
 * program is saved as an .ico file next to the running executable. Closing only hides the window
 * unless shouldClose has been set by the exit item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace WpfDemo1
{
 /// <summary>
 /// MainWindow.xaml 的交互逻辑
 /// </summary>
 public partial class MainWindow : Window
 {
  WindowState lastWindowState;
  /// <summary>
  /// Only the exit menu item sets this to true. While it is false, OnClosing turns every close into
  /// a hide.
  /// </summary>
  bool shouldClose = false;
  System.Windows.Forms.NotifyIcon notifyIcon = new System.Windows.Forms.NotifyIcon();

  [System.Runtime.InteropServices.DllImport("shell32.dll")]
  private static extern int ExtractIconEx(
   string lpszFile,
   int niconIndex,
   ref IntPtr phiconLarge,
   ref IntPtr phiconSmall,
   int nIcons);

  /// <summary>
  /// 图片路径
  /// </summary>
  Dictionary<string, string> dic = new Dictionary<string, string>();

  public MainWindow()
  {
   InitializeComponent();
   this.Loaded += new RoutedEventHandler( MainWindow_Loaded );
   // The menu is a WinForms ContextMenu stored as the resource NotifyMenu. FindResource throws if
   // no such resource exists, and the cast fails if the resource is of another type.
   notifyIcon.ContextMenu = (System.Windows.Forms.ContextMenu)this.FindResource( "NotifyMenu" );
   notifyIcon.Icon = System.Drawing.SystemIcons.Application;
   notifyIcon.DoubleClick += OnNotificationAreaIconDoubleClick;
   notifyIcon.Visible = true;

   dic.Add( "TM" , "/Images/qq.png");
   dic.Add( "RTX" , "/Images/rtx.png");
   dic.Add( "Messenger" , "/Images/msg.png");
   dic.Add( "oper" , "/Images/oper.png");
  }

  void MainWindow_Loaded( object sender , RoutedEventArgs e )
  {
   // step.txt is resolved against the current working directory. Each line has the form
   // ImagePath,ApplicationPath, so ",x.exe" gives an empty image path, which is replaced by the
   // logo, and the program path x.exe.
   StreamReader sr = new StreamReader( "step.txt" );
   while ( sr.Peek() > 0 )
   {
    Statis statis = new Statis();
    string str = sr.ReadLine();
    // A line with no comma yields one element, and strs[1] then throws IndexOutOfRangeException.
    string[] strs = str.Split( ',' );
    statis.ImagePath = strs[0];
    if ( statis.ImagePath == "" )
     statis.ImagePath = "/Images/logo.jpg";
    statis.ApplicationPath = strs[1];

    listBox1.Items.Add( statis );
   }
   sr.Dispose();
   sr.Close();

   // Hiding the window here means that after start-up only the notification-area icon is visible.
   this.Hide();

  }

  private void button1_Click( object sender , RoutedEventArgs e )
  {
   OnRun();
  }

  private void OnRun()
  {
   var queue = listBox1.Items;
   if ( queue.Count != 0 )
   {
    for ( int i = 0 ; i < queue.Count ; i++ )
    {
     // Each entry is tried on its own, so a launch that fails shows a message and the loop goes on
     // to the next entry.
     try
     {
      Statis s = queue[i] as Statis;
      // Entries with an empty program path are skipped.
      if ( s.ApplicationPath != "" )
      {
       System.Diagnostics.Process p = new System.Diagnostics.Process();
       p.StartInfo.FileName = s.ApplicationPath;
       p.Start();
      }
     }
     catch ( Exception )
     {
      MessageBox.Show( "<" + queue[i] + ">程序启动失败!" );
     }
    }
   }
  }

  private void button2_Click( object sender , RoutedEventArgs e )
  {
   Save();
   MessageBox.Show( "保存成功!" );
  }

  private void Save()
  {
   // This overwrites step.txt with one line per item, in list order and in the same
   // ImagePath,ApplicationPath form that MainWindow_Loaded reads back.
   StreamWriter sw = new StreamWriter( "step.txt" );
   var queue = listBox1.Items;
   for ( int i = 0 ; i < queue.Count ; i++ )
   {
    Statis statis = queue[i] as Statis;
    sw.WriteLine( statis.ImagePath + "," + statis.ApplicationPath );
   }
   sw.Dispose();
   sw.Close();
  }

  protected override void OnStateChanged( EventArgs e )
  {
   lastWindowState = WindowState;
  }

  protected override void OnClosing( CancelEventArgs e )
  {
   // Unless the exit item ran first, the close is cancelled and the window hidden, so the process
   // keeps running behind the notification icon.
   if ( !shouldClose )
   {
    e.Cancel = true;
    this.Hide();
   }
  }

  private void OnMenuItemExitClick( object sender , EventArgs e )
  {
   // Setting this first stops OnClosing from turning the shutdown's close into a hide.
   shouldClose = true;
   notifyIcon.Visible = false;
   System.Windows.Application.Current.Shutdown( -1 );
  }

  private void OnMenuItemOptionClick( object sender , EventArgs e )
  {
   this.Show();
   this.Activate();
   // Show and Activate bring the hidden window forward, and setting Normal also restores it if it
   // was minimized.
   this.WindowState = WindowState.Normal;
  }

  private void OnNotificationAreaIconDoubleClick( object sender , EventArgs e )
  {
   this.Show();
  }

  private void MenuItem_Click( object sender , EventArgs e )
  {
   OnRun();
  }

  /// <summary>
  /// 设置开机自动启动
  /// </summary>
  private void OnMenuItemAutomaticClick( object sender , EventArgs e )
  {
   string AppPath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;

   string AppName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".exe";
   Automatic am = new Automatic();
   // Nothing is written when IsExistKey already reports the name, and in that case no message
   // appears.
   if ( !am.IsExistKey( AppName ) )
   {
    if ( am.WriteKey( AppName , AppPath ) )
     MessageBox.Show( "设置成功!" );
   }
   
  }

  /// <summary>
  /// 拖入DEMO
  /// </summary>
  private void textBox1_DragEnter( object sender , System.Windows.DragEventArgs e )
  {
   e.Effects = DragDropEffects.All;
  }
  /// <summary>
            /// 拖入DEMO
  /// </summary>
  private void textBox1_DragOver( object sender , System.Windows.DragEventArgs e )
  {
   e.Effects = DragDropEffects.All;
  }

  private void TextBox_PreviewDragOver( object sender , System.Windows.DragEventArgs e )
  {
   // Marking the preview event handled keeps the text box's own drag handling from overriding the
   // Copy effect, so file drops can reach textBox1_Drop.
   e.Effects = DragDropEffects.Copy;
   e.Handled = true;
  }

  private void textBox1_Drop( object sender , System.Windows.DragEventArgs e )
  {
   if ( e.Data.GetDataPresent( System.Windows.DataFormats.FileDrop , false ) == true )
   {
    System.Drawing.Icon[] myicon = new System.Drawing.Icon[1000];
    int currentIndex = 0;
    string[] filelist = (string[])e.Data.GetData( System.Windows.DataFormats.FileDrop );
    foreach ( string file in filelist )
    {
     // Dropped paths that are not existing files, such as folders, are skipped.
     if ( File.Exists( file ) )
     {
      string exeName = "";
      Statis statis = null;
     // For a shortcut, the target path is read through the Windows Script Host. exeName is the
     // program, and it is what the icon steps below use.
     if (file.EndsWith(".lnk"))
     {
      IWshRuntimeLibrary.WshShell shell =new IWshRuntimeLibrary.WshShell();
      IWshRuntimeLibrary.IWshShortcut shortcut=shell.CreateShortcut(file) as  IWshRuntimeLibrary.IWshShortcut;
      exeName = shortcut.TargetPath;
      statis = new Statis();
      statis.ApplicationPath = exeName;
     }
     else
     {
      exeName = file;
      statis = new Statis();
      statis.ApplicationPath = file;
     }
      IntPtr large = IntPtr.Zero;
      IntPtr small = IntPtr.Zero;
      int count = ExtractIconEx( exeName , -1 , ref large , ref small , 1 );
      // Window1 only supplies a handle for Graphics.FromHwnd and is closed again after the loop.
      // Drawing at -40,-40 falls outside the visible area.
      Window1 window1 = new Window1();
      System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(new System.Windows.Interop.WindowInteropHelper( window1 ).Handle);
      

      for ( int j = 0 ; j < count ; j++ )
      {
       ExtractIconEx( exeName , j , ref large , ref small , 1 );
       myicon[currentIndex] = System.Drawing.Icon.FromHandle( large );
       g.DrawIcon( myicon[currentIndex] , -40 , -40 );
       currentIndex++;
       // The break ends the loop after the first icon, so each file adds at most one icon (icon 0)
       // and currentIndex stays at 0 or 1.
       break;
      }
      g.Dispose();
      window1.Close();

      // filename is everything after the last backslash, so C:\Apps\tool.exe gives tool.exe.
      string filename = exeName.Substring( exeName.LastIndexOf( @"\" ) + 1 );

      string imagePath = "";
      var exeFolder = System.IO.Path.GetDirectoryName(
       System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName );

      // When the program has no icon (count 0), this loop does not run and ImagePath stays empty.
      // On the next load the empty-path rule then shows the logo.
      for ( int i = 0 ; i < currentIndex ; i++ )
      {
       // tool.exe becomes <exe folder>/Images/tool.ico. A name with no dot makes LastIndexOf
       // return -1, and Remove then throws.
       imagePath = exeFolder + "/Images/" + filename.Remove( filename.LastIndexOf( "." ) ) + ".ico";
       // An existing file with this name is left as it is, so two programs with the same file name
       // share one icon file.
       if ( !File.Exists( imagePath ) )
       {
        FileStream fileStream = new FileStream( imagePath , FileMode.Create , FileAccess.ReadWrite );
        myicon[i].Save( fileStream );
        fileStream.Close();
        fileStream.Dispose();
       }
      }
     statis.ImagePath = imagePath;
     
     listBox1.Items.Add( statis );
     listBox1.Items.Refresh();
     // Resetting the index means each dropped file starts again at slot 0 of myicon.
     currentIndex = 0;
    }
   }
  }
 }

  private void listBox1_MouseDoubleClick( object sender , System.Windows.Input.MouseButtonEventArgs e )
  {
  

   // Starts only the selected entry; a double-click with no selection does nothing. If it fails to
   // start, a message is shown, as in OnRun.
   Statis s = listBox1.SelectedItem as Statis;
   if ( s == null )
    return;
   try
   {
    Process p = new Process();
    p.StartInfo.FileName = s.ApplicationPath;
    p.Start();
   }
   catch ( Exception )
   {
    MessageBox.Show( "<" + s.ApplicationPath + ">程序启动失败!" );
   }
  }

  private void MenuItem_Click( object sender , RoutedEventArgs e )
  {
   // Removing an item changes only the list; step.txt keeps the entry until Save runs.
   MessageBoxResult result = System.Windows.MessageBox.Show( "你确定要删除该项?" , "提示" , MessageBoxButton.OKCancel );
   if ( result == MessageBoxResult.OK )
   {
    Statis s = listBox1.SelectedItem as Statis;
    listBox1.Items.Remove( s );
   }
  }

  /// <summary>
  /// about按钮
  /// </summary>
  private void MenuItem_Click_1( object sender , EventArgs e )
  {
   About about = new About();//打开About窗口

   //return pointer to current window 
   System.Windows.Interop.HwndSource wpfWindow = PresentationSource.FromDependencyObject( this ) as System.Windows.Interop.HwndSource;

   //test pointer to current window was returned
   if ( wpfWindow != null )
   {
    // Setting the Win32 owner to the main window's handle keeps About above that window and ties
    // its lifetime to it.
    System.Windows.Interop.WindowInteropHelper interop = new System.Windows.Interop.WindowInteropHelper( about );

    // set current form owner to wrapped window 
    interop.Owner = wpfWindow.Handle;

   }
   about.Show();
  }

 }
}
