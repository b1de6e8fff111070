using System;
using LightWaveCLR;

/// <summary>
/// How another program calls the library: a Gaussian beam made with the LightWave API, propagated
/// by the plane-wave expansion, its largest amplitude printed, and the wave shown in the browser
/// window until its OK button is pressed.
/// </summary>
static class Program
{
	[STAThread]
	static void Main()
	{
		LightWave lw = new LightWave(256, 256, 1E-06, 6.328E-07);
		lw.SetGaussian(20E-06);
		lw.SPWProp(2E-03);
		Console.WriteLine("Largest amplitude after 2 mm: {0:F4}", lw.GetAmplitudeMaxWhole());
		new LightWaveCLR.Browser.WaveFront(lw).ShowModalDialog("Gaussian beam after 2 mm");
	}
}
