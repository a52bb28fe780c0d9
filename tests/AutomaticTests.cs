using System;
using Microsoft.Win32;
using WpfDemo1;
using Xunit;

public class AutomaticTests
{
    const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

    [Fact]
    public void WriteKeyAddsTheRunValueThatIsExistKeyThenReports()
    {
        // A fresh GUID keeps the name apart from real Run entries and earlier runs.
        string name = "WpfDemo1Tests" + Guid.NewGuid().ToString( "N" ) + ".exe";
        string value = @"C:\Apps\WpfDemo1.exe";
        Automatic am = new Automatic();
        try
        {
            Assert.False( am.IsExistKey( name ) );
            Assert.True( am.WriteKey( name , value ) );
            Assert.True( am.IsExistKey( name ) );
            using ( RegistryKey key = Registry.CurrentUser.OpenSubKey( RunKey ) )
                Assert.Equal( value , key.GetValue( name ) );
        }
        finally
        {
            // Cleanup runs even when an assert fails; passing false means no throw if the value
            // was never written.
            using ( RegistryKey key = Registry.CurrentUser.OpenSubKey( RunKey , true ) )
                if ( key != null )
                    key.DeleteValue( name , false );
        }
    }
}
