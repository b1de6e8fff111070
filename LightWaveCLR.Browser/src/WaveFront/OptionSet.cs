/*
 * Keeps the thread count and preset wavelength under a per-user registry subkey and edits them
 * through a FormOption dialog. The constructor loads the stored values at once. ShowDialog pushes
 * them into the dialog and, only on OK, copies the results back and writes them to the registry.
 */
namespace WaveFront
{
    using Microsoft.Win32;
    using System;
    using System.Windows.Forms;

    public class OptionSet
    {
        public int NumThreads;
        public double WavelengthPreset1;
        private string keyName;
        private FormOption dialog;

        public OptionSet(string kn, FormOption optionDialog)
        {
            this.keyName = kn + @"\OptionSet";
            this.dialog = optionDialog;
            this.Recall();
        }

        protected RegistryKey OpenKey()
        {
            return Registry.CurrentUser.CreateSubKey(this.keyName);
        }

        public void Recall()
        {
            // CreateSubKey opens the key, or creates it on first run.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(this.keyName);
            if (key.GetValue("NumThreads") != null)
            {
                this.NumThreads = (int)key.GetValue("NumThreads");
                // The stored count is clamped because the dialog's slider cannot go above the
                // processor count.
                if (this.NumThreads > Module1.GetProcessorCount())
                {
                    this.NumThreads = Module1.GetProcessorCount();
                }
            }
            else
            {
                // With no stored value, two cores are left free on machines with four or more: 8
                // cores gives 6 threads, while 2 cores gives 1.
                int processorCount = Module1.GetProcessorCount();
                if (processorCount >= 4)
                {
                    this.NumThreads = processorCount - 2;
                }
                else
                {
                    this.NumThreads = 1;
                }
            }
            if (key.GetValue("WavelengthPreset1") != null)
            {
                // SetValue writes a double as a string, so it is read back as text and parsed. If
                // the value is absent, the field stays 0.0, which the dialog shows as 0 nm.
                this.WavelengthPreset1 = Convert.ToDouble(key.GetValue("WavelengthPreset1").ToString());
            }
            key.Close();
        }

        public void SaveRegistry()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(this.keyName);
            key.SetValue("NumThreads", this.NumThreads);
            key.SetValue("WavelengthPreset1", this.WavelengthPreset1);
            key.Close();
        }

        public DialogResult ShowDialog()
        {
            this.dialog.NumThreads = this.NumThreads;
            this.dialog.Preset = this.WavelengthPreset1;
            DialogResult result = this.dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.NumThreads = this.dialog.NumThreads;
                this.WavelengthPreset1 = this.dialog.Preset;
                this.SaveRegistry();
            }
            return result;
        }
    }
}
