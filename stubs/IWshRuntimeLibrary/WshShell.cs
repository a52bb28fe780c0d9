// Stand-in for Windows Script Host's COM class WshShell (there is no COM here): CreateShortcut
// reads the target of a .lnk file from the file itself, as the Shell Link (.LNK) binary format
// lays it out.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        class WshShortcut : IWshShortcut
        {
            public string TargetPath { get; set; }
        }

        /// <summary>
        /// The target is the link info's local base path followed by its common path suffix.
        /// </summary>
        public object CreateShortcut( string path )
        {
            byte[] data = File.ReadAllBytes( path );
            int linkFlags = BitConverter.ToInt32( data , 0x14 );
            int offset = BitConverter.ToInt32( data , 0 );      // ShellLinkHeader 的大小
            if ( ( linkFlags & 0x1 ) != 0 )                     // HasLinkTargetIDList
                offset += 2 + BitConverter.ToUInt16( data , offset );
            WshShortcut shortcut = new WshShortcut();
            shortcut.TargetPath = "";
            if ( ( linkFlags & 0x2 ) != 0 )                     // HasLinkInfo
            {
                int localBasePath = BitConverter.ToInt32( data , offset + 16 );
                int commonPathSuffix = BitConverter.ToInt32( data , offset + 24 );
                if ( ( BitConverter.ToInt32( data , offset + 8 ) & 0x1 ) != 0 ) // VolumeIDAndLocalBasePath
                    shortcut.TargetPath = ReadString( data , offset + localBasePath );
                shortcut.TargetPath += ReadString( data , offset + commonPathSuffix );
            }
            return shortcut;
        }

        static string ReadString( byte[] data , int start )
        {
            int end = Array.IndexOf( data , (byte)0 , start );
            return Encoding.Default.GetString( data , start , end - start );
        }
    }
}
