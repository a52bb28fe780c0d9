using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WpfDemo1;
using Xunit;

public class Form1Tests
{
    /// <summary>
    /// The buttons are private fields, so reflection reaches them.
    /// </summary>
    static void Click( Form1 form , string button )
    {
        ( (Button)typeof( Form1 ).GetField( button , BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( form ) ).PerformClick();
    }

    [Fact]
    public void Button1ShowsTheIconsOfTheFileAndButton2SavesEach()
    {
        // On Linux the Windows paths that Form1 names are file names in the working directory.
        string dir = Path.Combine( Path.GetTempPath() , Path.GetRandomFileName() );
        string cwd = Environment.CurrentDirectory;
        Directory.CreateDirectory( dir );
        File.Copy( Path.Combine( AppDomain.CurrentDomain.BaseDirectory , "msnmsgr.exe" ) ,
            Path.Combine( dir , @"C:\Program Files\Windows Live\Messenger\msnmsgr.exe" ) );
        try
        {
            Environment.CurrentDirectory = dir;
            using ( Form1 form = new Form1() )
            {
                form.Show();
                Click( form , "button1" );
                // The test file is expected to hold 11 icons.
                Assert.Equal( 11 , form.currentIndex );

                // Closes the 保存成功 message box that button2 shows.
                Timer timer = new Timer { Interval = 200 };
                // The message box pumps messages, so this tick closes it and lets button2's click
                // return.
                timer.Tick += ( s , e ) =>
                {
                    // Closing a form changes OpenForms, so the loop walks a copy.
                    foreach ( Form open in new ArrayList( Application.OpenForms ) )
                        if ( open != form )
                            open.Close();
                };
                timer.Start();
                Click( form , "button2" );
                timer.Dispose();
            }
            // Icons 0 through 10 must be saved, and none numbered 11.
            for ( int i = 0 ; i < 11 ; i++ )
                using ( Icon icon = new Icon( Path.Combine( dir , "c:\\" + i + ".ico" ) ) )
                    Assert.True( icon.Width > 0 );
            Assert.False( File.Exists( Path.Combine( dir , "c:\\11.ico" ) ) );
        }
        finally
        {
            // Directory is restored before deletion so the deleted folder is not the working
            // directory.
            Environment.CurrentDirectory = cwd;
            Directory.Delete( dir , true );
        }
    }
}
