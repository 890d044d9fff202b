/*
 * Edits one stored text value in a dialog. Load reads a row through DataAccess.GetRow and shows
 * one field in the multiline box. Save writes the trimmed text back, asks MainForm to reload, then
 * closes, while Cancel closes without writing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Resources2;


namespace synetec
{
	public  class FormSuiJi : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormSuiJi()
		{
			this.components = null;
			this.InitializeComponent();
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ButtonSave_Click(object sender, EventArgs e)
		{
			synetec.Com.DataAccess dataAccess = new synetec.Com.DataAccess();
			// dr is written between BuilderEdit and BuilderEditClose; keep that order, using the
			// same keys as FormSuiJi_Load.
			dataAccess.BuilderEdit(StringTable.Get(14448));
			// Only the saved copy is trimmed; loading shows the stored text as is.
			dataAccess.dr[StringTable.Get(23352)] = this.textBoxContent.Text.Trim();
			dataAccess.BuilderEditClose();
			// MainForm must be assigned before the dialog is shown, or this throws after the text
			// is already saved.
			this.MainForm.LoadSuiJi();
			this.Close();
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FormSuiJi_Load(object sender, EventArgs e)
		{
			synetec.Com.DataAccess dataAccess = new synetec.Com.DataAccess();
			// Uses the same row and field keys that ButtonSave_Click writes, so a saved edit
			// appears the next time the dialog opens.
			this.textBoxContent.Text = dataAccess.GetRow(StringTable.Get(14448))[StringTable.Get(23352)].ToString();
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			// Nothing is written, so any edits in the box are dropped.
			this.Close();
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		/// <summary>
		/// MaxLength 0 lifts the TextBox length limit, so long stored text is not cut off on load.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.panelBottom = new Panel();
			this.buttonCancel = new Button();
			this.buttonSave = new Button();
			this.labelHint = new Label();
			this.textBoxContent = new TextBox();
			this.panelBottom.SuspendLayout();
			base.SuspendLayout();
			this.panelBottom.Controls.Add(this.buttonCancel);
			this.panelBottom.Controls.Add(this.buttonSave);
			this.panelBottom.Controls.Add(this.labelHint);
			this.panelBottom.Dock = DockStyle.Bottom;
			this.panelBottom.Location = new Point(0, 419);
			this.panelBottom.Name = StringTable.Get(6034);
			this.panelBottom.Size = new Size(714, 39);
			this.panelBottom.TabIndex = 0;
			this.buttonCancel.Location = new Point(377, 8);
			this.buttonCancel.Name = StringTable.Get(6122);
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = StringTable.Get(33760);
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += this.ButtonCancel_Click;
			this.buttonSave.Location = new Point(262, 8);
			this.buttonSave.Name = StringTable.Get(6166);
			this.buttonSave.Size = new Size(75, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = StringTable.Get(33768);
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += this.ButtonSave_Click;
			this.labelHint.AutoSize = true;
			this.labelHint.Location = new Point(29, 13);
			this.labelHint.Name = StringTable.Get(6202);
			this.labelHint.Size = new Size(137, 12);
			this.labelHint.TabIndex = 0;
			this.labelHint.Text = StringTable.Get(33780);
			this.textBoxContent.Dock = DockStyle.Fill;
			this.textBoxContent.Location = new Point(0, 0);
			this.textBoxContent.MaxLength = 0;
			this.textBoxContent.Multiline = true;
			this.textBoxContent.Name = StringTable.Get(33276);
			this.textBoxContent.ScrollBars = ScrollBars.Both;
			this.textBoxContent.Size = new Size(714, 419);
			this.textBoxContent.TabIndex = 1;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(714, 458);
			base.Controls.Add(this.textBoxContent);
			base.Controls.Add(this.panelBottom);
			this.Font = new Font(StringTable.Get(4914), 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Name = StringTable.Get(33806);
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = StringTable.Get(33828);
			base.Load += this.FormSuiJi_Load;
			this.panelBottom.ResumeLayout(false);
			this.panelBottom.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		
		/// <summary>
		/// Read only by ButtonSave_Click, to refresh the main window after a save.
		/// </summary>
		public FormMain MainForm;

		
		private IContainer components;

		
		private Panel panelBottom;

		
		private Label labelHint;

		
		private TextBox textBoxContent;

		
		private Button buttonCancel;

		
		private Button buttonSave;
	}
}
