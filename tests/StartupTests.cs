using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using WpfDemo1;
using Xunit;

public class StartupTests
{
    // MainWindow_Loaded reads step.txt beside the exe, and an entry without an image shows /Images/logo.jpg.
    [Fact]
    public void TheBuildShipsStepTxtAndTheLogoResource()
    {
        string exe = typeof( Statis ).Assembly.Location;
        // step.txt must ship empty.
        Assert.Equal( "" , File.ReadAllText( Path.Combine( Path.GetDirectoryName( exe ) , "step.txt" ) ) );
        List<object> keys = new List<object>();
        using ( ResourceReader reader = new ResourceReader( typeof( Statis ).Assembly.GetManifestResourceStream( "WpfDemo1.g.resources" ) ) )
            foreach ( DictionaryEntry entry in reader )
                keys.Add( entry.Key );
        // WPF stores resource names lowercased in g.resources, so the key is images/logo.jpg.
        Assert.Contains( "images/logo.jpg" , keys );
    }
}
