/*
 * A WinForms form that uses the shell32 ExtractIconEx call to pull icons out of one fixed
 * executable, draws them on the form, and can save them as .ico files. button1 fills myicon and
 * sets currentIndex. button2 reads those same fields, so it writes nothing until button1 has run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace WpfDemo1
{
	///////////////////////////////////////////////
	///
	/// Form1 ——用于显示应用程序中含有的图标资源
	///        
	/// 
	/// 
	/// 
	///////////////////////////////////////////////
    public class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// The code treats the return value of a call with index -1 as the icon count. It then
        /// calls again with index i and nIcons 1 to get the handles for icon i through the ref
        /// arguments.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        private static extern int ExtractIconEx(
            string lpszFile,
            int niconIndex,
            ref IntPtr phiconLarge,
            ref IntPtr phiconSmall,
            int nIcons);

        /// <summary>
        /// Icons collected by button1 and written out by button2. currentIndex counts the filled
        /// slots; each click of button1 starts again at slot 0.
        /// </summary>
        public Icon[] myicon = new Icon[1000]; // 图标资源
        public int currentIndex = 0;  // 图标资源计数索引


        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }


		private void button2_Click( object sender , EventArgs e )
		{
            FileStream fs;

            // 输出路径及文件名后缀可在此进行修改 
            // The output path
            // and the file name extentition can be modified here.
            for (int i = 0; i < currentIndex; i++)
            {
                // Icon i is saved as i.ico in the root of drive C, so the third icon goes to
                // 2.ico. FileMode.Create overwrites any file already there.
                fs = new FileStream("c:\\" + i.ToString() + ".ico",
                    FileMode.Create, FileAccess.ReadWrite);
                myicon[i].Save(fs);
                fs.Close();
            }
            MessageBox.Show("保存成功！");
		}

		private void button1_Click_1( object sender , EventArgs e )
		{
            String iconSource = @"C:\Program Files\Windows Live\Messenger\msnmsgr.exe";

			IntPtr large = IntPtr.Zero;
			IntPtr small = IntPtr.Zero;
			currentIndex = 0;

			int count = ExtractIconEx(iconSource, -1, ref large, ref small, 1);

			System.Drawing.Graphics g;

			// This draws straight onto the form's surface, so the icons are not kept when the form
			// repaints.
			g=this.CreateGraphics();

			int i;
			
			for(i=0; i<count; i++)
			{
				// Only the large handle is used. small is overwritten on every pass.
				ExtractIconEx(iconSource, i, ref large, ref small, 1);
				myicon[currentIndex] = Icon.FromHandle(large);
				// Icons are laid out in columns of three, 40 pixels apart: i = 4 gives x = 4/3*40
				// = 40 and y = 4%3*40 = 40.
				g.DrawIcon(myicon[currentIndex],i/3*40,i%3*40);
				currentIndex++;
			}
			g.Dispose();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(143, 86);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(143, 149);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
