/*
 * Extracts the icons from a fixed executable with the shell32 ExtractIconEx call, draws each onto
 * the window in a grid three icons tall, and keeps them so the second button can write them to
 * .ico files. The first button must run before the second, since the second saves only the slots
 * the first filled, as counted by currentIndex.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace WpfDemo1
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        Window1 window1;
        [DllImport("shell32.dll")]
        static extern int ExtractIconEx(string lpszFile, int niconIndex, ref IntPtr phiconLarge, ref IntPtr phiconSmall, int nIcons);

        /// <summary>
        /// Holds at most 1000 icons; each click of the first button starts again at slot 0.
        /// </summary>
        public System.Drawing.Icon[] myicon = new System.Drawing.Icon[1000];
        public int currentIndex = 0;
        
        public Window1()
        {
            InitializeComponent();
            this.Hide();
        }

    
        public Window1(Window1 window1)
        {
            this.window1 = window1;
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            string Filename = @"C:\Program Files\Windows Live\Messenger\msnmsgr.exe";
         
            IntPtr small = IntPtr.Zero, large = IntPtr.Zero;
            currentIndex = 0;

            // An index of -1 makes ExtractIconEx return the number of icons in the file instead of
            // extracting any.
            int count = ExtractIconEx(Filename, -1, ref large, ref small, 1);

            System.Drawing.Graphics   gr = System.Drawing.Graphics.FromHwnd(new WindowInteropHelper(this).Handle);

            for (int i = 0; i < count; i++)
            {
                ExtractIconEx(Filename, i, ref large, ref small, 1);

                myicon[currentIndex] = System.Drawing.Icon.FromHandle(large);
                // Icons fill columns of three, 40 pixels apart: icon 4 lands at x=40, y=40.
                gr.DrawIcon(myicon[currentIndex], i/3*40, (i%3)*40);
                currentIndex++;
            }
            gr.Dispose();
            
        }

    

        private void button2_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < currentIndex; i++)
            {
                // Files are named by slot, so icon 0 becomes 0.ico in the C: root, replacing any
                // file of that name.
                System.IO.FileStream fileStream = new System.IO.FileStream("c:\\"+i.ToString()+".ico", System.IO.FileMode.Create,
                                             System.IO.FileAccess.ReadWrite);
                myicon[i].Save(fileStream);
                fileStream.Close();
            }
            MessageBox.Show("保存成功！");
        }
    }
}
