/*
 * Shows a modal options dialog for the worker thread count, chosen on a slider capped at Module1's
 * processor count, and a preset wavelength given as a number and a unit from m to nm. Callers set
 * NumThreads and Preset, show the dialog, and read both back after OK.
 */
namespace WaveFront
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormOption : Form
    {
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPresetWavelength;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelThreadsNum;
        private Label labelProcsNum;
        private Label label2;
        private Label label1;
        private TrackBar trackBarThreads;
        private ComboBox listUnitLambda;
        private NumericUpDown nudLambda;
        private Label label3;
        private ToolTip toolTip1;

        public FormOption()
        {
            try
            {
                this.InitializeComponent();
                this.labelProcsNum.Text = $"{Module1.GetProcessorCount()}";
                // Maximum is set before Value because a TrackBar throws
                // ArgumentOutOfRangeException for a Value outside its range; the catch below then
                // releases the half-built form and rethrows.
                this.trackBarThreads.Maximum = Module1.GetProcessorCount();
                this.trackBarThreads.Value = Module1.GetThreadCount();
                // Index 3 is "nm" in the unit list, so the designer default of 633 shows as 633
                // nm.
                this.listUnitLambda.SelectedIndex = 3;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        private void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    // Placed in finally so the base form is still released even if disposing the
                    // container that owns the tooltip throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void FormOption_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, after the form is shown, so the slider ends up on
            // GetThreadCount's value rather than on one assigned through NumThreads beforehand.
            this.trackBarThreads.Value = Module1.GetThreadCount();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.trackBarThreads = new TrackBar();
            this.labelThreadsNum = new Label();
            this.labelProcsNum = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.tabPresetWavelength = new TabPage();
            this.listUnitLambda = new ComboBox();
            this.nudLambda = new NumericUpDown();
            this.label3 = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.trackBarThreads.BeginInit();
            this.tabPresetWavelength.SuspendLayout();
            this.nudLambda.BeginInit();
            base.SuspendLayout();
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPresetWavelength);
            this.tabControl1.Location = new Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(195, 149);
            this.tabControl1.TabIndex = 0;
            this.tabPage1.BackColor = SystemColors.Control;
            this.tabPage1.BorderStyle = BorderStyle.Fixed3D;
            this.tabPage1.Controls.Add(this.trackBarThreads);
            this.tabPage1.Controls.Add(this.labelThreadsNum);
            this.tabPage1.Controls.Add(this.labelProcsNum);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(187, 123);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "マルチスレッディング";
            this.trackBarThreads.LargeChange = 2;
            this.trackBarThreads.Location = new Point(6, 63);
            this.trackBarThreads.Maximum = 8;
            this.trackBarThreads.Minimum = 1;
            this.trackBarThreads.Name = "trackBarThreads";
            this.trackBarThreads.Size = new Size(175, 45);
            this.trackBarThreads.TabIndex = 4;
            this.trackBarThreads.Value = 1;
            this.trackBarThreads.ValueChanged += new EventHandler(this.trackBarThreads_ValueChanged);
            this.labelThreadsNum.BorderStyle = BorderStyle.Fixed3D;
            this.labelThreadsNum.Location = new Point(116, 38);
            this.labelThreadsNum.Name = "labelThreadsNum";
            this.labelThreadsNum.Size = new Size(58, 12);
            this.labelThreadsNum.TabIndex = 3;
            this.labelThreadsNum.Text = "0";
            this.labelThreadsNum.TextAlign = ContentAlignment.TopRight;
            this.labelProcsNum.BorderStyle = BorderStyle.Fixed3D;
            this.labelProcsNum.Location = new Point(116, 16);
            this.labelProcsNum.Name = "labelProcsNum";
            this.labelProcsNum.Size = new Size(58, 12);
            this.labelProcsNum.TabIndex = 2;
            this.labelProcsNum.Text = "0";
            this.labelProcsNum.TextAlign = ContentAlignment.TopRight;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Size = new Size(75, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "使用スレッド数";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(58, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "検出コア数";
            this.tabPresetWavelength.Controls.Add(this.listUnitLambda);
            this.tabPresetWavelength.Controls.Add(this.nudLambda);
            this.tabPresetWavelength.Controls.Add(this.label3);
            this.tabPresetWavelength.Location = new Point(4, 22);
            this.tabPresetWavelength.Name = "tabPresetWavelength";
            this.tabPresetWavelength.Padding = new Padding(3);
            this.tabPresetWavelength.Size = new Size(187, 123);
            this.tabPresetWavelength.TabIndex = 1;
            this.tabPresetWavelength.Text = "波長プリセット";
            this.toolTip1.SetToolTip(this.tabPresetWavelength, "このタブではフィールドパラメータ設定パネルのPreset波長を設定します");
            this.tabPresetWavelength.UseVisualStyleBackColor = true;
            this.listUnitLambda.DisplayMember = "3";
            this.listUnitLambda.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.listUnitLambda.FormattingEnabled = true;
            this.listUnitLambda.Items.AddRange(new object[] { "m", "mm", "μm", "nm" });
            this.listUnitLambda.Location = new Point(114, 46);
            this.listUnitLambda.MaxDropDownItems = 4;
            this.listUnitLambda.Name = "listUnitLambda";
            this.listUnitLambda.Size = new Size(53, 21);
            this.listUnitLambda.TabIndex = 15;
            this.nudLambda.AutoSize = true;
            this.nudLambda.DecimalPlaces = 3;
            this.nudLambda.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.nudLambda.Location = new Point(22, 46);
            this.nudLambda.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudLambda.Name = "nudLambda";
            this.nudLambda.Size = new Size(86, 21);
            this.nudLambda.TabIndex = 14;
            this.nudLambda.TextAlign = HorizontalAlignment.Right;
            this.nudLambda.ThousandsSeparator = true;
            this.nudLambda.Value = new decimal(new int[] { 633, 0, 0, 0 });
            this.label3.AutoSize = true;
            this.label3.Location = new Point(20, 19);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = "波長";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(116, 167);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(91, 26);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(12, 167);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(92, 26);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.buttonOK;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(220, 205);
            base.ControlBox = false;
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.tabControl1);
            base.Name = "FormOption";
            base.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "オプション設定";
            base.Activated += new EventHandler(this.FormOption_Activated);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.trackBarThreads.EndInit();
            this.tabPresetWavelength.ResumeLayout(false);
            this.tabPresetWavelength.PerformLayout();
            this.nudLambda.EndInit();
            base.ResumeLayout(false);
        }

        public double Preset
        {
            get
            {
                return Length.GetValue(this.nudLambda, this.listUnitLambda);
            }
            set
            {
                // Zero, as for a preset never saved, resets the controls to 0 nm instead of going
                // through Length.SetControl.
                if (value == 0.0)
                {
                    this.nudLambda.Value = 0;
                    this.listUnitLambda.SelectedIndex = 3;
                }
                else
                {
                    Length.SetControl(value, this.nudLambda, this.listUnitLambda);
                }
            }
        }

        public int NumThreads
        {
            get
            {
                return this.trackBarThreads.Value;
            }
            set
            {
                this.trackBarThreads.Value = value;
                // The label is set directly because ValueChanged, which also updates it, fires
                // only when the slider value actually changes.
                this.labelThreadsNum.Text = value.ToString();
            }
        }

        private void trackBarThreads_ValueChanged(object sender, EventArgs e)
        {
            this.labelThreadsNum.Text = $"{this.trackBarThreads.Value}";
        }
    }
}
