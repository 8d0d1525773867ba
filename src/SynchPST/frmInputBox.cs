/*
 * A modal prompt that shows a caption, a question label and a text box holding a default value.
 * The static ShowDialog overloads fill in a missing caption and question, then create and dispose
 * one dialog per call. They write the typed text back through the ref argument only when the user
 * confirms with OK; on any other result the caller's string is left as it was. The properties
 * expose the caption, question and text on an instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SynchPST
{
    /// <summary>
    /// Summary description for frmInputBox.
    /// </summary>
    public partial class frmInputBox : System.Windows.Forms.Form
    {
        private DevExpress.XtraEditors.LabelControl lblQuestion;
        private DevExpress.XtraEditors.TextEdit txtInput;
        private DevExpress.XtraEditors.SimpleButton cmdOK;
        private DevExpress.XtraEditors.SimpleButton cmdCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Prompt the user for input
        /// </summary>
        /// <param name="strCaption">WindowCaption</param>
        /// <param name="strQuestion">What to print</param>
        /// <param name="strDefaultValue">Default input</param>
        public frmInputBox(string strCaption, string strQuestion, string strDefaultValue)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.Text = strCaption;
            lblQuestion.Text = strQuestion;
            txtInput.Text = strDefaultValue;
        }

        /// <summary>
        /// Uses a fixed English question and, through the next overload, the application's product
        /// name as the caption.
        /// </summary>
        public static DialogResult ShowDialog(ref string inputValue)
        {
            return ShowDialog("Please enter the question:", ref inputValue);
        }

        public static DialogResult ShowDialog(string strQuestion, ref string strDefaultValue)
        {
            return ShowDialog(System.Windows.Forms.Application.ProductName, strQuestion, ref strDefaultValue);
        }

        public static DialogResult ShowDialog(string strCaption, string strQuestion, ref string strDefaultValue)
        {
            DialogResult dlgResult;
            // The using block disposes the form once the modal loop ends; the text is read before
            // the block closes, while the control still exists.
            using (frmInputBox dlg = new frmInputBox(strCaption, strQuestion, strDefaultValue))
            {
                // Both buttons carry DialogResult values, so clicking either one ends the modal
                // loop; Enter and Escape reach them through AcceptButton and CancelButton.
                dlgResult = dlg.ShowDialog();
                if (dlgResult == DialogResult.OK)
                    strDefaultValue = dlg.txtInput.Text;
            }
            return dlgResult;
        }

        /// <summary>
        /// Caption
        /// </summary>
        public string WindowTitle
        {
            set { this.Text = value; }
            get { return this.Text; }
        }

        /// <summary>
        /// Question text
        /// </summary>
        public string Question
        {
            set { lblQuestion.Text = value; }
            get { return lblQuestion.Text; }
        }

        /// <summary>
        /// Expected initial input
        /// </summary>
        public string Default
        {
            set { txtInput.Text = value; }
            get { return txtInput.Text; }
        }

        /// <summary>
        /// The static helpers already skip the copy-back on Cancel, so the caller's string is
        /// unchanged; only the Default property reads empty afterwards.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            txtInput.Text = string.Empty;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );

        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInputBox));
            this.lblQuestion = new DevExpress.XtraEditors.LabelControl();
            this.txtInput = new DevExpress.XtraEditors.TextEdit();
            this.cmdOK = new DevExpress.XtraEditors.SimpleButton();
            this.cmdCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtInput.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblQuestion
            // 
            this.lblQuestion.Appearance.Options.UseTextOptions = true;
            this.lblQuestion.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lblQuestion, "lblQuestion");
            this.lblQuestion.Name = "lblQuestion";
            // 
            // txtInput
            // 
            resources.ApplyResources(this.txtInput, "txtInput");
            this.txtInput.Name = "txtInput";
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // frmInputBox
            // 
            this.AcceptButton = this.cmdOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.lblQuestion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInputBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.txtInput.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
