/*
 * Form that holds image lists: InitializeComponent loads imlTasks, imlTasks32 and imlPriority from
 * the form's resources, and they are exposed as fields so other code can take icons from them by
 * index or key. The form itself shows only a red label and runs the shared UI customisation when
 * it loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Shared;
using WorkBreakdown.Properties;
namespace WorkBreakdown
{
	/// <summary>
	/// Summary description for frmWBSImages.
	/// </summary>
	public class frmWBSImages : System.Windows.Forms.Form
	{
        /// <summary>
        /// Internal, so only code in this assembly can reach the priority icons.
        /// </summary>
        internal System.Windows.Forms.ImageList imlPriority;
        private System.Windows.Forms.Label label1;
		public System.Windows.Forms.ImageList imlTasks;
        public System.Windows.Forms.ImageList imlTasks32;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmWBSImages()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// CustomiseUI receives the assembly name and this form; a -1 result and any exception are
		/// both ignored.
		/// </summary>
		private void Localise()
		{
			CGuiApi oGuiApi = new CGuiApi();
			System.Windows.Forms.Form oForm = null;
			string sMsg=string.Empty;
			try
			{
				oForm = this;

				if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,ref oForm,ref sMsg) == -1 ) 
					return;
			}
			catch
			{
			}
		}
		
		private void frmWBSImages_Load(object sender, System.EventArgs e)
		{
			Localise();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmWBSImages));
            this.imlTasks = new System.Windows.Forms.ImageList(this.components);
            this.imlPriority = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.imlTasks32 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imlTasks
            // 
            this.imlTasks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTasks.ImageStream")));
            this.imlTasks.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTasks.Images.SetKeyName(0, "");
            this.imlTasks.Images.SetKeyName(1, "");
            this.imlTasks.Images.SetKeyName(2, "");
            this.imlTasks.Images.SetKeyName(3, "");
            this.imlTasks.Images.SetKeyName(4, "");
            this.imlTasks.Images.SetKeyName(5, "");
            this.imlTasks.Images.SetKeyName(6, "warning.ico");
            this.imlTasks.Images.SetKeyName(7, "milestone3.ico");
            this.imlTasks.Images.SetKeyName(8, "");
            this.imlTasks.Images.SetKeyName(9, "");
            this.imlTasks.Images.SetKeyName(10, "");
            this.imlTasks.Images.SetKeyName(11, "user.ico");
            this.imlTasks.Images.SetKeyName(12, "");
            this.imlTasks.Images.SetKeyName(13, "");
            this.imlTasks.Images.SetKeyName(14, "user.ico");
            this.imlTasks.Images.SetKeyName(15, "delay.ico");
            this.imlTasks.Images.SetKeyName(16, "");
            this.imlTasks.Images.SetKeyName(17, "ConstraintViolation.png");
            this.imlTasks.Images.SetKeyName(18, "view.png");
            this.imlTasks.Images.SetKeyName(19, "constarin violation-32x32.png");
            this.imlTasks.Images.SetKeyName(20, "cmnuCheckOut2.Image.png");
            this.imlTasks.Images.SetKeyName(21, "alert-black.png");
            // 
            // imlPriority
            // 
            this.imlPriority.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPriority.ImageStream")));
            this.imlPriority.TransparentColor = System.Drawing.Color.Transparent;
            this.imlPriority.Images.SetKeyName(0, "");
            this.imlPriority.Images.SetKeyName(1, "");
            this.imlPriority.Images.SetKeyName(2, "");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // imlTasks32
            // 
            this.imlTasks32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTasks32.ImageStream")));
            this.imlTasks32.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTasks32.Images.SetKeyName(0, "cdr.ico");
            this.imlTasks32.Images.SetKeyName(1, "lock.ico");
            this.imlTasks32.Images.SetKeyName(2, "exec.ico");
            this.imlTasks32.Images.SetKeyName(3, "forward.ico");
            this.imlTasks32.Images.SetKeyName(4, "button_ok.ico");
            this.imlTasks32.Images.SetKeyName(5, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(6, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(7, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(8, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(9, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(10, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(11, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(12, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(13, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(14, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(15, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(16, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(17, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(18, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(19, "Dummy.ico");
            this.imlTasks32.Images.SetKeyName(20, "Dummy.ico");
            // 
            // frmWBSImages
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWBSImages";
            this.Load += new System.EventHandler(this.frmWBSImages_Load);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
