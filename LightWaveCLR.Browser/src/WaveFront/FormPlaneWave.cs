/*
 * Holds a dialog with OK and Cancel buttons that collects a plane wave's settings and turns them
 * into the wave vector parts Kx and Ky, plus an initial phase in radians. Nx, Ny, Px, Py and
 * Lambda read and write a native FieldParam through the wf pointer, and the parameter button hands
 * that same pointer to FormChangeParam for editing. The selected tab (Mode) decides how WaveNumber
 * reads the direction: from incidence angles, from the native vector in norm, or from spatial
 * frequencies. Each unit list remembers its previous unit, so a unit change converts the shown
 * number instead of reinterpreting it.
 */
namespace WaveFront
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WaveFieldLib;

    public class FormPlaneWave : Form
    {
        /// <summary>
        /// Points at the constructor's own allocation until the FieldParam setter replaces it.
        /// </summary>
        public unsafe FieldParam* wf;
        public double angleX = 0.0;
        public double angleY = 0.0;

        private FormChangeParam formChangeParam;
        /// <summary>
        /// Native direction vector owned by this form; the X and Y boxes edit it, Kx and Ky read it
        /// in vector mode, and DisposeComponents frees it.
        /// </summary>
        private unsafe Vector* norm;

        private Label label7;
        private Label label8;

        private NumericUpDown nudNormY;
        private Label label9;
        private NumericUpDown nudNormZ;
        private NumericUpDown nudNormX;
        private ComboBox listFreqUnitX;
        private NumericUpDown nudFreqX;
        private Label label3;
        private ComboBox listFreqUnitY;
        private NumericUpDown nudFreqY;
        private Label label4;
        private NumericUpDown nudPhase;
        private ComboBox listPhaseUnit;
        private Label label5;
        /// <summary>
        /// SelectedIndexChanged only reports the new index, so these hold the unit each list showed
        /// before, as the source unit for Util.convertAngle.
        /// </summary>
        private AngleUnits prevX;
        private AngleUnits prevY;
        private AngleUnits prevPhase;
        private TabControl tabDirection;
        private TabPage tabAngle;
        private TabPage tabVector;
        private TabPage tabFrequency;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonParam;
        private Label label1;
        private NumericUpDown nudAngleX;
        private Label label2;
        private ComboBox listAngleUnitX;
        private NumericUpDown nudAngleY;
        private ComboBox listAngleUnitY;
        private Container components;

        public unsafe FormPlaneWave()
        {
            
            try
            {
                this.InitializeComponent();
                // Selecting index 0 below raises SelectedIndexChanged, so the previous units must
                // already be set; with deg on both sides the first conversion starts from matching
                // units.
                this.prevPhase = AngleUnits.deg;
                this.prevY = AngleUnits.deg;
                this.prevX = AngleUnits.deg;
                this.listAngleUnitX.SelectedIndex = 0;
                this.listAngleUnitY.SelectedIndex = 0;
                this.listPhaseUnit.SelectedIndex = 0;
                this.nudAngleX.Value = 0M;
                this.nudAngleY.Value = 0M;
                this.nudPhase.Value = 0M;
                this.formChangeParam = new FormChangeParam();
                this.formChangeParam.NormalVectorEnabled = false;
                // Until a caller gives one, the form uses a FieldParam of its own with the LightWave
                // defaults.
                this.wf = (FieldParam*) Module1.@new((ulong) sizeof(FieldParam));
                *this.wf = new WaveFieldLib.FieldParam(256, 256, 1E-06, 6.328E-07);

                // The native direction vector starts as (0, 0, 1), which points along Z.
                Vector* vectorPtr = (Vector*) Module1.@new((ulong) sizeof(Vector));
                bool constructed = false;
                // If InitVector throws, the raw block is released here; once it succeeds the form
                // owns it through norm.
                try
                {
                    this.norm = (vectorPtr != null) ? Module1.InitVector(vectorPtr, 0.0, 0.0, 1.0) : null;
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete(vectorPtr);
                    }
                }
                // The boxes mirror norm, so this must come after it is built; ValueChanged fires
                // only when a value actually differs from the current one.
                this.nudNormX.Value = (decimal) this.norm->get_X();
                this.nudNormY.Value = (decimal) this.norm->get_Y();
                this.nudNormZ.Value = (decimal) this.norm->get_Z();
                this.listFreqUnitX.SelectedIndex = 0;
                this.listFreqUnitY.SelectedIndex = 0;
                this.nudFreqX.Value = 0M;
                this.nudFreqY.Value = 0M;
            }
            catch
            {
                // Releases the controls created so far through the Form base, then rethrows the
                // original exception.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Runs from Dispose(true); norm is set to null after deletion so the field no longer
        /// points at freed memory.
        /// </summary>
        private unsafe void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
            // The form owns its direction vector and its parameter dialog.
            Module1.delete(this.norm);
            this.norm = null;
            if (this.formChangeParam != null)
                this.formChangeParam.Dispose();
        }

        /// <summary>
        /// In the decimal constructors, the fourth int holds the scale in bits 16 to 23 and the
        /// sign in the top bit, so {10,0,0,65536} is 1.0 and {180,0,0,-2147483648} is -180; the
        /// normal-vector X and Y boxes span -1 to 1, and Z spans 0 to 1 and stays disabled.
        /// </summary>
        private void InitializeComponent()
        {
            tabDirection = new TabControl();
            tabAngle = new TabPage();
            listAngleUnitY = new ComboBox();
            nudAngleY = new NumericUpDown();
            label2 = new Label();
            listAngleUnitX = new ComboBox();
            nudAngleX = new NumericUpDown();
            label1 = new Label();
            tabVector = new TabPage();
            label7 = new Label();
            label8 = new Label();
            nudNormY = new NumericUpDown();
            label9 = new Label();
            nudNormZ = new NumericUpDown();
            nudNormX = new NumericUpDown();
            tabFrequency = new TabPage();
            listFreqUnitY = new ComboBox();
            nudFreqY = new NumericUpDown();
            listFreqUnitX = new ComboBox();
            label4 = new Label();
            nudFreqX = new NumericUpDown();
            label3 = new Label();
            buttonOK = new Button();
            buttonCancel = new Button();
            buttonParam = new Button();
            nudPhase = new NumericUpDown();
            listPhaseUnit = new ComboBox();
            label5 = new Label();
            tabDirection.SuspendLayout();
            tabAngle.SuspendLayout();
            nudAngleY.BeginInit();
            nudAngleX.BeginInit();
            tabVector.SuspendLayout();
            nudNormY.BeginInit();
            nudNormZ.BeginInit();
            nudNormX.BeginInit();
            tabFrequency.SuspendLayout();
            nudFreqY.BeginInit();
            nudFreqX.BeginInit();
            nudPhase.BeginInit();
            base.SuspendLayout();
            tabDirection.Controls.Add(tabAngle);
            tabDirection.Controls.Add(tabVector);
            tabDirection.Controls.Add(tabFrequency);
            tabDirection.Location = new Point(20, 15);
            tabDirection.Name = "tabDirection";
            tabDirection.SelectedIndex = 0;
            tabDirection.ShowToolTips = true;
            tabDirection.Size = new Size(205, 126);
            tabDirection.TabIndex = 0;
            tabAngle.Controls.Add(listAngleUnitY);
            tabAngle.Controls.Add(nudAngleY);
            tabAngle.Controls.Add(label2);
            tabAngle.Controls.Add(listAngleUnitX);
            tabAngle.Controls.Add(nudAngleX);
            tabAngle.Controls.Add(label1);
            tabAngle.Location = new Point(4, 22);
            tabAngle.Name = "tabAngle";
            tabAngle.Padding = new Padding(3);
            tabAngle.Size = new Size(197, 100);
            tabAngle.TabIndex = 0;
            tabAngle.Text = "入射角";
            tabAngle.ToolTipText = "このフィールド(サンプリング窓)に入射する平面波の入射角を指定します";
            tabAngle.UseVisualStyleBackColor = true;
            listAngleUnitY.FormattingEnabled = true;
            listAngleUnitY.Items.AddRange(new object[] { "deg", "rad", "π (rad)" });
            listAngleUnitY.Location = new Point(118, 47);
            listAngleUnitY.MaxDropDownItems = 3;
            listAngleUnitY.Name = "listAngleUnitY";
            listAngleUnitY.Size = new Size(60, 20);
            listAngleUnitY.TabIndex = 6;
            listAngleUnitY.SelectedIndexChanged += new EventHandler(listAngleUnitY_SelectedIndexChanged);
            nudAngleY.DecimalPlaces = 1;
            nudAngleY.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            nudAngleY.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            nudAngleY.Location = new Point(52, 48);
            nudAngleY.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            nudAngleY.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
            nudAngleY.Name = "nudAngleY";
            nudAngleY.Size = new Size(60, 20);
            nudAngleY.TabIndex = 5;
            nudAngleY.TextAlign = HorizontalAlignment.Right;
            label2.AutoSize = true;
            label2.Location = new Point(10, 50);
            label2.Name = "label2";
            label2.Size = new Size(36, 12);
            label2.TabIndex = 4;
            label2.Text = "Y方向";
            listAngleUnitX.FormattingEnabled = true;
            listAngleUnitX.Items.AddRange(new object[] { "deg", "rad", "π (rad)" });
            listAngleUnitX.Location = new Point(118, 16);
            listAngleUnitX.MaxDropDownItems = 3;
            listAngleUnitX.Name = "listAngleUnitX";
            listAngleUnitX.Size = new Size(60, 20);
            listAngleUnitX.TabIndex = 3;
            listAngleUnitX.SelectedIndexChanged += new EventHandler(listAngleUnitX_SelectedIndexChanged);
            nudAngleX.DecimalPlaces = 1;
            nudAngleX.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            nudAngleX.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            nudAngleX.Location = new Point(52, 17);
            nudAngleX.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            nudAngleX.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
            nudAngleX.Name = "nudAngleX";
            nudAngleX.Size = new Size(60, 20);
            nudAngleX.TabIndex = 1;
            nudAngleX.TextAlign = HorizontalAlignment.Right;
            label1.AutoSize = true;
            label1.Location = new Point(10, 19);
            label1.Name = "label1";
            label1.Size = new Size(36, 12);
            label1.TabIndex = 0;
            label1.Text = "X方向";
            label1.Click += new EventHandler(label1_Click);
            tabVector.Controls.Add(label7);
            tabVector.Controls.Add(label8);
            tabVector.Controls.Add(nudNormY);
            tabVector.Controls.Add(label9);
            tabVector.Controls.Add(nudNormZ);
            tabVector.Controls.Add(nudNormX);
            tabVector.Location = new Point(4, 22);
            tabVector.Name = "tabVector";
            tabVector.Padding = new Padding(3);
            tabVector.Size = new Size(197, 100);
            tabVector.TabIndex = 1;
            tabVector.Text = "方向ベクトル";
            tabVector.UseVisualStyleBackColor = true;
            label7.AutoSize = true;
            label7.Location = new Point(15, 16);
            label7.Name = "label7";
            label7.Size = new Size(36, 12);
            label7.TabIndex = 0;
            label7.Text = "X方向";
            label8.AutoSize = true;
            label8.Location = new Point(15, 71);
            label8.Name = "label8";
            label8.Size = new Size(36, 12);
            label8.TabIndex = 0;
            label8.Text = "Z方向";
            nudNormY.AutoSize = true;
            nudNormY.DecimalPlaces = 3;
            nudNormY.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
            nudNormY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            nudNormY.Location = new Point(79, 41);
            nudNormY.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            nudNormY.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            nudNormY.Name = "nudNormY";
            nudNormY.Size = new Size(86, 21);
            nudNormY.TabIndex = 11;
            nudNormY.TextAlign = HorizontalAlignment.Right;
            nudNormY.ThousandsSeparator = true;
            nudNormY.ValueChanged += new EventHandler(nudNormY_ValueChanged);
            label9.AutoSize = true;
            label9.Location = new Point(15, 44);
            label9.Name = "label9";
            label9.Size = new Size(36, 12);
            label9.TabIndex = 0;
            label9.Text = "Y方向";
            nudNormZ.AutoSize = true;
            nudNormZ.DecimalPlaces = 3;
            nudNormZ.Enabled = false;
            nudNormZ.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
            nudNormZ.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            nudNormZ.Location = new Point(79, 68);
            nudNormZ.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            nudNormZ.Name = "nudNormZ";
            nudNormZ.Size = new Size(86, 21);
            nudNormZ.TabIndex = 11;
            nudNormZ.TextAlign = HorizontalAlignment.Right;
            nudNormZ.ThousandsSeparator = true;
            nudNormZ.ValueChanged += new EventHandler(nudNormZ_ValueChanged);
            nudNormX.AutoSize = true;
            nudNormX.DecimalPlaces = 3;
            nudNormX.Font = new Font("MS UI Gothic", 10f, FontStyle.Regular, GraphicsUnit.Point, 128);
            nudNormX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            nudNormX.Location = new Point(79, 13);
            nudNormX.Maximum = new decimal(new int[] { 10, 0, 0, 65536 });
            nudNormX.Minimum = new decimal(new int[] { 10, 0, 0, -2147418112 });
            nudNormX.Name = "nudNormX";
            nudNormX.Size = new Size(86, 21);
            nudNormX.TabIndex = 11;
            nudNormX.TextAlign = HorizontalAlignment.Right;
            nudNormX.ThousandsSeparator = true;
            nudNormX.ValueChanged += new EventHandler(nudNormX_ValueChanged);
            tabFrequency.Controls.Add(listFreqUnitY);
            tabFrequency.Controls.Add(nudFreqY);
            tabFrequency.Controls.Add(listFreqUnitX);
            tabFrequency.Controls.Add(label4);
            tabFrequency.Controls.Add(nudFreqX);
            tabFrequency.Controls.Add(label3);
            tabFrequency.Location = new Point(4, 22);
            tabFrequency.Name = "tabFrequency";
            tabFrequency.Padding = new Padding(3);
            tabFrequency.Size = new Size(197, 100);
            tabFrequency.TabIndex = 2;
            tabFrequency.Text = "空間周波数";
            tabFrequency.UseVisualStyleBackColor = true;
            listFreqUnitY.FormattingEnabled = true;
            listFreqUnitY.Items.AddRange(new object[] { "1/λ", "1/Δy", "1/μm" });
            listFreqUnitY.Location = new Point(128, 51);
            listFreqUnitY.Name = "listFreqUnitY";
            listFreqUnitY.Size = new Size(56, 20);
            listFreqUnitY.TabIndex = 2;
            nudFreqY.DecimalPlaces = 3;
            nudFreqY.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            nudFreqY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            nudFreqY.Location = new Point(48, 52);
            nudFreqY.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            nudFreqY.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            nudFreqY.Name = "nudFreqY";
            nudFreqY.Size = new Size(74, 20);
            nudFreqY.TabIndex = 1;
            nudFreqY.TextAlign = HorizontalAlignment.Right;
            listFreqUnitX.FormattingEnabled = true;
            listFreqUnitX.Items.AddRange(new object[] { "1/λ", "1/Δx", "1/μm" });
            listFreqUnitX.Location = new Point(128, 16);
            listFreqUnitX.Name = "listFreqUnitX";
            listFreqUnitX.Size = new Size(56, 20);
            listFreqUnitX.TabIndex = 2;
            label4.AutoSize = true;
            label4.Location = new Point(6, 54);
            label4.Name = "label4";
            label4.Size = new Size(36, 12);
            label4.TabIndex = 0;
            label4.Text = "Y方向";
            nudFreqX.DecimalPlaces = 3;
            nudFreqX.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            nudFreqX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            nudFreqX.Location = new Point(48, 17);
            nudFreqX.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            nudFreqX.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            nudFreqX.Name = "nudFreqX";
            nudFreqX.Size = new Size(74, 20);
            nudFreqX.TabIndex = 1;
            nudFreqX.TextAlign = HorizontalAlignment.Right;
            label3.AutoSize = true;
            label3.Location = new Point(6, 19);
            label3.Name = "label3";
            label3.Size = new Size(36, 12);
            label3.TabIndex = 0;
            label3.Text = "X方向";
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(135, 216);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(90, 26);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(20, 216);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(90, 26);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "キャンセル";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonParam.Location = new Point(20, 174);
            buttonParam.Name = "buttonParam";
            buttonParam.Size = new Size(205, 24);
            buttonParam.TabIndex = 3;
            buttonParam.Text = "フィールドパラメータの変更";
            buttonParam.UseVisualStyleBackColor = true;
            buttonParam.Click += new EventHandler(buttonParam_Click);
            nudPhase.DecimalPlaces = 1;
            nudPhase.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
            nudPhase.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            nudPhase.Location = new Point(76, 148);
            nudPhase.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            nudPhase.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
            nudPhase.Name = "nudPhase";
            nudPhase.Size = new Size(60, 20);
            nudPhase.TabIndex = 5;
            nudPhase.TextAlign = HorizontalAlignment.Right;
            listPhaseUnit.FormattingEnabled = true;
            listPhaseUnit.Items.AddRange(new object[] { "deg", "rad", "π (rad)" });
            listPhaseUnit.Location = new Point(142, 147);
            listPhaseUnit.MaxDropDownItems = 3;
            listPhaseUnit.Name = "listPhaseUnit";
            listPhaseUnit.Size = new Size(60, 20);
            listPhaseUnit.TabIndex = 6;
            listPhaseUnit.SelectedIndexChanged += new EventHandler(listPhaseUnit_SelectedIndexChanged);
            label5.AutoSize = true;
            label5.Location = new Point(22, 150);
            label5.Name = "label5";
            label5.Size = new Size(53, 12);
            label5.TabIndex = 7;
            label5.Text = "初期位相";
            base.AcceptButton = buttonOK;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = buttonCancel;
            base.ClientSize = new Size(243, 258);
            base.ControlBox = false;
            base.Controls.Add(label5);
            base.Controls.Add(listPhaseUnit);
            base.Controls.Add(nudPhase);
            base.Controls.Add(buttonParam);
            base.Controls.Add(buttonCancel);
            base.Controls.Add(buttonOK);
            base.Controls.Add(tabDirection);
            base.Name = "FormPlaneWave";
            base.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "平面波";
            tabDirection.ResumeLayout(false);
            tabAngle.ResumeLayout(false);
            tabAngle.PerformLayout();
            nudAngleY.EndInit();
            nudAngleX.EndInit();
            tabVector.ResumeLayout(false);
            tabVector.PerformLayout();
            nudNormY.EndInit();
            nudNormZ.EndInit();
            nudNormX.EndInit();
            tabFrequency.ResumeLayout(false);
            tabFrequency.PerformLayout();
            nudFreqY.EndInit();
            nudFreqX.EndInit();
            nudPhase.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public unsafe FieldParam* FieldParam
        {
            set
            {
                // The pointer itself is kept, not a copy, so all later reads and writes go to the
                // caller's FieldParam.
                this.wf = value;
                this.Refresh();
            }
        }

        private unsafe void buttonParam_Click(object sender, EventArgs e)
        {
            // The dialog edits the current parameters; wf changes only on OK, and Cancel leaves it
            // as it was.
            this.formChangeParam.FieldParam = this.wf;
            this.formChangeParam.SamplingNumEnabled = true;
            if (this.formChangeParam.ShowDialog() == DialogResult.OK)
            {
                this.FieldParam = this.formChangeParam.FieldParam;
            }
        }

        private void listAngleUnitX_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The old unit must be read before prevX is overwritten. convertAngle rescales the shown
            // value from that old unit to the newly selected one.
            Util.convertAngle(this.nudAngleX, this.listAngleUnitX, this.prevX);
            this.prevX = (AngleUnits) this.listAngleUnitX.SelectedIndex;
        }

        private void listAngleUnitY_SelectedIndexChanged(object sender, EventArgs e)
        {
            Util.convertAngle(this.nudAngleY, this.listAngleUnitY, this.prevY);
            this.prevY = (AngleUnits) this.listAngleUnitY.SelectedIndex;
        }

        private void listPhaseUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            Util.convertAngle(this.nudPhase, this.listPhaseUnit, this.prevPhase);
            this.prevPhase = (AngleUnits) this.listPhaseUnit.SelectedIndex;
        }

        public double AngleX
        {
            get
            {
                // The list position is cast straight to AngleUnits, so the items deg, rad and π
                // (rad) must keep the enum's order.
                Angle angle = new Angle((double) this.nudAngleX.Value, (AngleUnits) this.listAngleUnitX.SelectedIndex);
                return angle.Value(AngleUnits.rad);
            }
        }

        public double AngleY
        {
            get
            {
                Angle angle = new Angle((double) this.nudAngleY.Value, (AngleUnits) this.listAngleUnitY.SelectedIndex);
                return angle.Value(AngleUnits.rad);
            }
        }

        public double Phase
        {
            get
            {
                Angle angle = new Angle((double) this.nudPhase.Value, (AngleUnits) this.listPhaseUnit.SelectedIndex);
                return angle.Value(AngleUnits.rad);
            }
        }
        public int Mode
        {
            get
            {
                // 0 is the angle tab, 1 the vector tab and 2 the frequency tab; WaveNumber
                // switches on this value.
                return this.tabDirection.SelectedIndex;
            }
        }
        public unsafe Vector* get_NormVec(Vector* result)
        {
            // Copies norm into storage that the caller supplies and owns, so the form's own vector
            // is never handed out.
            Module1.InitVector(result, this.norm);
            return result;
        }

        public unsafe int Nx
        {
            get { return this.wf->Nx; }
            set { this.wf->Nx = value; }
        }

        public unsafe int Ny
        {
            get { return this.wf->Ny; }
            set { this.wf->Ny = value; }
        }

        public unsafe double Px
        {
            get { return this.wf->Px; }
            set { this.wf->Px = value; }
        }

        public unsafe double Py
        {
            get { return this.wf->Py; }
            set { this.wf->Py = value; }
        }

        public unsafe double Lambda
        {
            get { return this.wf->Lambda; }
            set { this.wf->Lambda = value; }
        }

        /// <summary>
        /// The wave vector's x component from the chosen tab: k·sin(AngleX), k times the direction
        /// vector's x, or 2π times the spatial frequency in the unit its list names.
        /// </summary>
        public unsafe double Kx
        {
            get { return this.WaveNumber(this.AngleX, this.norm->get_X(), this.nudFreqX, this.listFreqUnitX, this.Px); }
        }

        public unsafe double Ky
        {
            // Same as Kx, but with the Y angle, the vector's Y part, the Y frequency controls and
            // the pitch Py.
            get { return this.WaveNumber(this.AngleY, this.norm->get_Y(), this.nudFreqY, this.listFreqUnitY, this.Py); }
        }

        /// <summary>
        /// The dialog has no amplitude control, so the plane wave has amplitude 1.
        /// </summary>
        public double Amp
        {
            get { return 1.0; }
        }

        private double WaveNumber(double angle, double direction, NumericUpDown nudFreq, ComboBox listFreqUnit, double pitch)
        {
            // For example, with Lambda 0.5e-6 the value k is 4π×10^6, and in angle mode a 30°
            // angle gives k·0.5 = 2π×10^6.
            double k = Math.PI * 2.0 / this.Lambda;
            switch (this.Mode)
            {
                case 0:
                    return k * Math.Sin(angle);
                case 1:
                    return k * direction;
                default:
                    // The list items map to these lengths in order: 1/λ uses Lambda, 1/Δ uses the
                    // pitch, and 1/μm uses 1e-6. For example, 0.5 in 1/Δx with Px 1e-6 gives
                    // 2π·0.5/1e-6 = π×10^6, and Max guards a list with no selection (index -1).
                    double[] units = { this.Lambda, pitch, 1E-06 };
                    return Math.PI * 2.0 * (double) nudFreq.Value / units[Math.Max(0, listFreqUnit.SelectedIndex)];
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {
        }

        private unsafe void nudNormX_ValueChanged(object sender, EventArgs e)
        {
            // The typed component is written into norm and Module1.Normalize is applied; the other
            // two boxes are then refreshed from norm, while the edited box keeps its typed value.
            Module1.SetVectorX(this.norm, (double) this.nudNormX.Value);
            Module1.Normalize(this.norm);
            // Setting nudNormY.Value raises nudNormY_ValueChanged whenever the value differs, so
            // the X and Y handlers can set each other's boxes in turn.
            this.nudNormY.Value = (decimal) this.norm->get_Y();
            this.nudNormZ.Value = (decimal) this.norm->get_Z();
            this.Refresh();
        }

        private unsafe void nudNormY_ValueChanged(object sender, EventArgs e)
        {
            Module1.SetVectorY(this.norm, (double) this.nudNormY.Value);
            Module1.Normalize(this.norm);
            this.nudNormX.Value = (decimal) this.norm->get_X();
            this.nudNormZ.Value = (decimal) this.norm->get_Z();
            this.Refresh();
        }

        /// <summary>
        /// nudNormZ is disabled and only shows the Z part that the X and Y handlers write, so its
        /// change needs no work.
        /// </summary>
        private void nudNormZ_ValueChanged(object sender, EventArgs e)
        {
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
                    // The base Form is disposed even if releasing the native vector or the
                    // parameter dialog throws.
                    base.Dispose(true);
                }
            }
            else
            {
                // The finalizer path skips DisposeComponents, so norm is freed only through
                // Dispose(true).
                base.Dispose(false);
            }
        }
    }
}
