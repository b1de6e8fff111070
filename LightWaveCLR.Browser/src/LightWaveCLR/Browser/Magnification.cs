/*
 * Holds the current zoom step and its scale factor, and keeps exactly one zoom menu item checked.
 * Setting Step updates the menus, Value maps the step to a factor, and StepEnlarge and StepReduce
 * move one step at a time within the enum's ends.
 */
namespace LightWaveCLR.Browser
{
	using System.Windows.Forms;

	/// <summary>
	/// The zoom step of the view, with its menu item checked alone.
	/// </summary>
	public class Magnification
	{
		/// <summary>
		/// Indexed by (int)ZoomStep, like the menus array, so the enum order and the menu order
		/// must both match these eight factors.
		/// </summary>
		private static readonly double[] values = { 1.0 / 16, 1.0 / 8, 1.0 / 4, 1.0 / 3, 1.0 / 2, 1, 2, 3 };
		private MenuItem[] menus;
		private MainForm.ZoomStep step;

		public Magnification(MenuItem[] zoomMenus)
		{
			menus = zoomMenus;
			// Goes through the property so the matching menu item is checked from the start.
			Step = MainForm.ZoomStep.Zoom1;
		}

		public MainForm.ZoomStep Step
		{
			get
			{
				return step;
			}
			set
			{
				step = value;
				// Checks the item at the step's index and clears every other item.
				for (int i = 0; i < menus.Length; i++)
					menus[i].Checked = (i == (int)value);
			}
		}

		public double Value
		{
			get
			{
				return values[(int)step];
			}
		}

		public bool CanStepEnlarge
		{
			get
			{
				// Zoom3 is the upper end and Zoom_16 the lower end; at either end, StepEnlarge or
				// StepReduce does nothing.
				return step < MainForm.ZoomStep.Zoom3;
			}
		}

		public bool CanStepReduce
		{
			get
			{
				return step > MainForm.ZoomStep.Zoom_16;
			}
		}

		public void StepEnlarge()
		{
			if (CanStepEnlarge)
				Step = step + 1;
		}

		public void StepReduce()
		{
			if (CanStepReduce)
				Step = step - 1;
		}
	}
}
