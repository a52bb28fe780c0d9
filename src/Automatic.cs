using Microsoft.Win32;

namespace WpfDemo1
{
    /// <summary>
    /// 开机启动：当前用户的 Run 键
    /// </summary>
    public class Automatic
    {
        const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public bool IsExistKey( string name )
        {
            // OpenSubKey opens the key read-only and yields null when the Run key is absent, which
            // reads as no entry.
            using ( RegistryKey key = Registry.CurrentUser.OpenSubKey( RunKey ) )
            {
                return key != null && key.GetValue( name ) != null;
            }
        }

        /// <summary>
        /// Returns false when the registry refuses the write.
        /// </summary>
        public bool WriteKey( string name , string value )
        {
            try
            {
                // CreateSubKey opens the key for writing and creates it first if missing.
                using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( RunKey ) )
                {
                    key.SetValue( name , value );
                }
                return true;
            }
            catch ( System.Exception )
            {
                // Any failure, such as denied access, reports false instead of throwing.
                return false;
            }
        }
    }
}
