using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace EASCORING
{
	internal class About : Form
	{
        /// <summary>
        /// Nothing in this class assigns it, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Unlike the properties below, the title is taken from Program.Title rather than from an
		/// assembly attribute.
		/// </summary>
		public string AssemblyTitle
        {
            get { return Program.Title; }
        }

        public string AssemblyDescription
        {
            get
            {
                // Get all Description attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Description attribute, return its value
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                // Get all Product attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // If there aren't any Product attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Product attribute, return its value
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Copyright attribute, return its value
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                // Get all Company attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // If there aren't any Company attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Company attribute, return its value
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }

        public About()
        {
            this.InitializeComponent();

            // This must follow InitializeComponent, which sets the placeholder text. The looked-up
            // text is the format pattern and Program.Version its single argument, so a brace in
            // that text that is not a valid slot makes String.Format throw FormatException.
            this.lblVersion.Text = String.Format(ObnoMex.DialogContext.CheckQueue(2936), Program.Version);
            this.lblCopyright.Text = this.AssemblyCopyright;
        }

        /// <summary>
        /// Runs from the OK click and, because btnOK is the AcceptButton, also on Enter.
        /// </summary>
        private void DoOK(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are set up and resumed once at the end.
        /// Font-based autoscaling from a 7 by 12 base rescales these pixel sizes under other system
        /// fonts.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(13, 11);
            this.lblVersion.Margin = new System.Windows.Forms.Padding(3);
            this.lblVersion.Name = ObnoMex.DialogContext.CheckQueue(2835);
            this.lblVersion.Size = new System.Drawing.Size(324, 17);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = ObnoMex.DialogContext.CheckQueue(2856);
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(13, 34);
            this.lblCopyright.Margin = new System.Windows.Forms.Padding(3);
            this.lblCopyright.Name = ObnoMex.DialogContext.CheckQueue(2869);
            this.lblCopyright.Size = new System.Drawing.Size(324, 21);
            this.lblCopyright.TabIndex = 1;
            this.lblCopyright.Text = ObnoMex.DialogContext.CheckQueue(2856);
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(272, 61);
            this.btnOK.Name = ObnoMex.DialogContext.CheckQueue(2894);
            this.btnOK.Size = new System.Drawing.Size(65, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = ObnoMex.DialogContext.CheckQueue(2905);
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.DoOK);
            // 
            // About
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 94);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ObnoMex.DialogContext.CheckQueue(2910);
            this.Padding = new System.Windows.Forms.Padding(10, 8, 10, 8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = ObnoMex.DialogContext.CheckQueue(2921);
            this.ResumeLayout(false);
        }
    }
}
