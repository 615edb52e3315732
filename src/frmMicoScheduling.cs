/*
 * Asks which schedule dates to calculate and hands the choices back to the caller through three
 * boolean properties. Planned and Forecast can be ticked together, while checking Forecast or the
 * forecast-equals-planned option unticks and disables the other. Pressing OK copies the boxes into
 * the flags and sets DialogResult.OK. If neither Planned nor Forecast is ticked, it shows a
 * message and sets Cancel instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBreakdown
{
    public class frmMicoscheduling : System.Windows.Forms.Form
    {
        #region Variables
        /// <summary>
        /// Used only for the message box caption.
        /// </summary>
        private Shared.Tools oTools = null;
        /// <summary>
        /// Results of the dialog, written by btnOK_Click only on a valid OK or through the property
        /// setters; they stay false until then.
        /// </summary>
        private bool bIsPlannedChecked = false;
        private bool bIsForecastChecked = false;
        private bool bIsForecastEqlsPlanned = false;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructors
        public frmMicoscheduling()
        {
            InitializeComponent();
        }
        public frmMicoscheduling(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
        #endregion
         #region Properties
        /// <summary>
        /// Setters change only the stored flags, not the checkboxes, and btnOK_Click overwrites all
        /// three from the boxes.
        /// </summary>
        public bool bPlannedChecked { get { return bIsPlannedChecked; } set { bIsPlannedChecked = value; } }
        public bool bForecastChecked { get { return bIsForecastChecked; } set { bIsForecastChecked = value; } }
        public bool bForecastEqlsPlanned { get { return bIsForecastEqlsPlanned; } set { bIsForecastEqlsPlanned = value; } } 
         
        #endregion
        #region Methods
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // PlanEquals alone does not pass; at least Planned or Forecast must be ticked.
            if ((!chkPlanned.Checked)&&(!chkForecast.Checked ))
            {
                System.Windows.Forms.MessageBox.Show("Please select either planned or forecast option to calculate date.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                 // The button's designer DialogResult of OK is applied before Click runs, so this
                 // line replaces it with Cancel; under ShowDialog the dialog still closes, and the
                 // caller should read the flags only when the result is OK.
                 this.DialogResult=System.Windows.Forms.DialogResult.Cancel;
            }
            else 
            {
                // Example: with Planned and PlanEquals ticked, bPlannedChecked is true,
                // bForecastChecked is false and bForecastEqlsPlanned is true.
                if (chkPlanEquals.Checked)
                {
                    bIsForecastEqlsPlanned = true;
                }
                else
                {
                    bIsForecastEqlsPlanned = false;
                }
                  if (chkPlanned.Checked)
                    { bIsPlannedChecked = true; }
                    else {bIsPlannedChecked = false; }
                    if (chkForecast.Checked)
                    { bIsForecastChecked = true; }
                    else { bIsForecastChecked = false; }
                    this.DialogResult=System.Windows.Forms.DialogResult.OK;
                    this.Close();
            }
           
            
        }

        /// <summary>
        /// Checking Forecast clears and disables PlanEquals; unchecking it only re-enables
        /// PlanEquals and leaves it unticked.
        /// </summary>
        private void chkForecast_CheckedChanged(object sender, EventArgs e)
        {
            if (chkForecast.Checked)
            {
                chkPlanEquals.Checked = false;
                chkPlanEquals.Enabled = false;
            }
            if (!chkForecast.Checked)
            {
                chkPlanEquals.Enabled = true;
            }
        }

        private void frmMicoscheduling_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Mirror of the Forecast handler; because each box disables the other when checked,
        /// Forecast and PlanEquals are never ticked at once.
        /// </summary>
        private void chkPlanEquals_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPlanEquals.Checked)
            {
                chkForecast.Checked = false;
                chkForecast.Enabled = false;
            }
            if (!chkPlanEquals.Checked)
            {
                chkForecast.Enabled = true;
            }
        }
        #endregion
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMicoscheduling));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkForecast = new System.Windows.Forms.CheckBox();
            this.chkPlanned = new System.Windows.Forms.CheckBox();
            this.chkPlanEquals = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkForecast);
            this.groupBox1.Controls.Add(this.chkPlanned);
            this.groupBox1.Controls.Add(this.chkPlanEquals);
            this.groupBox1.Location = new System.Drawing.Point(3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(356, 60);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // chkForecast
            // 
            this.chkForecast.AutoSize = true;
            this.chkForecast.Location = new System.Drawing.Point(105, 16);
            this.chkForecast.Name = "chkForecast";
            this.chkForecast.Size = new System.Drawing.Size(93, 17);
            this.chkForecast.TabIndex = 6;
            this.chkForecast.Text = "Forecast Date";
            this.chkForecast.UseVisualStyleBackColor = true;
            this.chkForecast.CheckedChanged += new System.EventHandler(this.chkForecast_CheckedChanged);
            // 
            // chkPlanned
            // 
            this.chkPlanned.AutoSize = true;
            this.chkPlanned.Location = new System.Drawing.Point(8, 16);
            this.chkPlanned.Name = "chkPlanned";
            this.chkPlanned.Size = new System.Drawing.Size(91, 17);
            this.chkPlanned.TabIndex = 5;
            this.chkPlanned.Text = "Planned Date";
            this.chkPlanned.UseVisualStyleBackColor = true;
            // 
            // chkPlanEquals
            // 
            this.chkPlanEquals.AutoSize = true;
            this.chkPlanEquals.Location = new System.Drawing.Point(8, 40);
            this.chkPlanEquals.Name = "chkPlanEquals";
            this.chkPlanEquals.Size = new System.Drawing.Size(235, 17);
            this.chkPlanEquals.TabIndex = 4;
            this.chkPlanEquals.Text = "Set Forecast Date as equal to Planned Date";
            this.chkPlanEquals.UseVisualStyleBackColor = true;
            this.chkPlanEquals.CheckedChanged += new System.EventHandler(this.chkPlanEquals_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(285, 67);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmMicoscheduling
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 91);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMicoscheduling";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Micro-scheduling";
            this.Load += new System.EventHandler(this.frmMicoscheduling_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox chkForecast;
        private System.Windows.Forms.CheckBox chkPlanned;
        private System.Windows.Forms.CheckBox chkPlanEquals;

   }
}
