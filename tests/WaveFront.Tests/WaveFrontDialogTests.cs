/*
 * Shows each dialog of the WaveFront namespace modally through UI.Answering, whose steps set named
 * controls and press OK, then checks the dialog's properties and the values it hands back. The
 * class is unsafe because several dialogs take or return pointers to the native Vector,
 * ComplexDouble and FieldParam structs, which the tests point at locals.
 */
using System;
using System.Windows.Forms;
using WaveFieldLib;
using Xunit;
using static WaveFront.Tests.UI;

namespace WaveFront.Tests;

/// <summary>
/// The dialogs of the WaveFront namespace: each shown and answered as a caller would.
/// </summary>
public unsafe class WaveFrontDialogTests
{
	[Fact]
	public void SphericalWaveGivesItsCentreInMetresAndItsAmplitude()
	{
		using FormSphericalWave form = new FormSphericalWave();
		// As asserted below, X of 1.5 in its default unit becomes 1.5e-3 m, Y of -2 in the third
		// unit becomes -2e-6 m, and Z keeps its default -0.1.
		Answering(() => form.ShowDialog(), Ok<FormSphericalWave>(f =>
		{
			Find<NumericUpDown>(f, "nudOrigX").Value = 1.5m;
			Find<NumericUpDown>(f, "nudOrigY").Value = -2m;
			Find<ComboBox>(f, "listUnitOrigY").SelectedIndex = 2;
			Find<NumericUpDown>(f, "nudAmp").Value = 0.5m;
		}));
		Vector v;
		// The indexer fills the local Vector at that address and returns a pointer through which
		// the centre is read.
		Vector* center = form[&v];
		Assert.Equal((1.5e-3, -2e-6, -0.1, 0.5), (center->get_X(), center->get_Y(), center->get_Z(), form.Amplitude));
		// Disposed again and again (the using too), the form frees its centre only once.
		form.Dispose();
		form.Dispose();
	}

	[Fact]
	public void SetComplexAmpGivesTheValueInEachForm()
	{
		using FormSetComplexAmp form = new FormSetComplexAmp();
		// Left unset; each indexer call below fills it and must return its own address.
		ComplexDouble c;
		Answering(() => form.ShowDialog(), Ok<FormSetComplexAmp>(f =>
		{
			Find<RadioButton>(f, "radioAmpPhase").Checked = true;
			Find<CheckBox>(f, "checkAmp").Checked = Find<CheckBox>(f, "checkPhase").Checked = true;
			Find<NumericUpDown>(f, "nudAmp").Value = 2m;
			Find<NumericUpDown>(f, "nudPhase").Value = 90m;
		}));
		Assert.True(form[&c] == &c);
		// Amplitude 2 at phase 90° is 2(cos 90° + i sin 90°) = 0 + 2i; rounding to 9 places hides
		// the residue of cos 90°.
		Assert.Equal((FormSetComplexAmp.ModeType.Complex, 0, 2), (form.Mode, Math.Round(c.re, 9), Math.Round(c.im, 9)));

		Answering(() => form.ShowDialog(), Ok<FormSetComplexAmp>(f =>
		{
			Find<RadioButton>(f, "radioIntenPhase").Checked = true;
			Find<CheckBox>(f, "checkPhase").Checked = false;
			Find<CheckBox>(f, "checkInten").Checked = true;
			Find<NumericUpDown>(f, "nudInten").Value = 9m;
		}));
		Assert.True(form[&c] == &c);
		// Intensity 9 gives amplitude √9 = 3; with only intensity ticked the mode is Amp and |c|
		// is 3.
		Assert.Equal((FormSetComplexAmp.ModeType.Amp, 3.0, 3.0), (form.Mode, form.Amp, Math.Round(Math.Sqrt(c.re * c.re + c.im * c.im), 9)));

		// The intensity tick left from that mode is no amplitude here; a negative intensity typed
		// is taken as none.
		Answering(() => form.ShowDialog(), Ok<FormSetComplexAmp>(f =>
		{
			Find<RadioButton>(f, "radioAmpPhase").Checked = true;
			Find<CheckBox>(f, "checkAmp").Checked = false;
			Find<CheckBox>(f, "checkPhase").Checked = true;
		}));
		Assert.Equal(FormSetComplexAmp.ModeType.Phase, form.Mode);
		Answering(() => form.ShowDialog(), Ok<FormSetComplexAmp>(f =>
		{
			Find<RadioButton>(f, "radioIntenPhase").Checked = true;
			// Text is set rather than Value, so the negative string reaches the form as a typed
			// entry.
			Find<NumericUpDown>(f, "nudInten").Text = "-4";
		}));
		Assert.True(form[&c] == &c);
		Assert.Equal((0.0, 0.0), (c.re, c.im));

		Answering(() => form.ShowDialog(), Ok<FormSetComplexAmp>(f =>
		{
			Find<RadioButton>(f, "radioRealImag").Checked = true;
			Find<CheckBox>(f, "checkReal").Checked = true;
			Find<CheckBox>(f, "checkImag").Checked = false;
			Find<NumericUpDown>(f, "nudReal").Value = -1.5m;
		}));
		Assert.True(form[&c] == &c);
		// With only the real part ticked the mode is Real and c.re is the typed -1.5.
		Assert.Equal((FormSetComplexAmp.ModeType.Real, -1.5), (form.Mode, c.re));
	}

	[Fact]
	public void OptionSetKeepsThreadsAndPresetInTheRegistry()
	{
		// A new key per run keeps stored options from earlier runs out of the test; it is deleted
		// at the end.
		string key = @"Software\WaveFrontTests\" + Guid.NewGuid();
		OptionSet options = new OptionSet(key, new FormOption());
		Assert.Equal(0.0, options.WavelengthPreset1);
		Answering(() => options.ShowDialog(), Ok<FormOption>(f =>
		{
			Find<TrackBar>(f, "trackBarThreads").Value = 1;
			Find<NumericUpDown>(f, "nudLambda").Value = 532m;
		}));
		// A second OptionSet on the same key reads what the dialog saved: 532 nm comes back as
		// 5.32e-7 m.
		OptionSet again = new OptionSet(key, new FormOption());
		Assert.Equal((1, 5.32e-7), (again.NumThreads, Math.Round(again.WavelengthPreset1, 15)));
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key);
	}

	[Fact]
	public void PlaneWaveGivesKFromEachTabAndChangesItsFieldParam()
	{
		using FormPlaneWave form = new FormPlaneWave();
		Assert.Equal((256, 1e-6, 6.328e-7, 1.0), (form.Nx, form.Px, form.Lambda, form.Amp));
		Answering(() => form.ShowDialog(), Ok<FormPlaneWave>(f =>
		{
			// This opens FormChangeParam modally from inside the first dialog; Answering's second
			// step answers it, then this step goes on and OK is pressed.
			Press(f, "buttonParam");
			Find<NumericUpDown>(f, "nudAngleX").Value = 30m;
		}), Ok<FormChangeParam>(f =>
		{
			Assert.True(Find<NumericUpDown>(f, "nudNx").Enabled);
			Find<NumericUpDown>(f, "nudNx").Value = 128m;
			Find<NumericUpDown>(f, "nudLambda").Value = 500m;
		}));
		// k = 2π/λ for the 500 nm set in FormChangeParam.
		double k = 2 * Math.PI / 5e-7;
		Assert.Equal((128, 256, 5e-7), (form.Nx, form.Ny, Math.Round(form.Lambda, 15)));
		// At 30° on the angle tab, Kx = k·sin 30° = k·0.5, and Ky stays 0.
		Assert.Equal((Math.Round(k * 0.5, 3), 0.0), (Math.Round(form.Kx, 3), form.Ky));

		Find<TabControl>(form, "tabDirection").SelectedIndex = 1;
		Find<NumericUpDown>(form, "nudNormX").Value = 0.6m;
		// The normal is normalised: 0.6 becomes 0.6/√(0.6² + 1).
		Assert.Equal(k * 0.6 / Math.Sqrt(1.36), form.Kx, 3);
		Find<TabControl>(form, "tabDirection").SelectedIndex = 2;
		Find<ComboBox>(form, "listFreqUnitX").SelectedIndex = 2;
		Find<NumericUpDown>(form, "nudFreqX").Value = 0.5m;
		Find<ComboBox>(form, "listFreqUnitY").SelectedIndex = 1;
		Find<NumericUpDown>(form, "nudFreqY").Value = 0.25m;
		// On the frequency tab K = 2πf: 0.5 in X's third unit gives π·1e6, and 0.25 in Y's second
		// unit gives π/2·1e6.
		Assert.Equal(Math.PI * 1e6, form.Kx, 3);
		Assert.Equal(Math.PI / 2 / 1e-6, form.Ky, 3);
	}

	[Fact]
	public void ChangeParamWritesTheShownValuesIntoItsFieldParam()
	{
		using FormChangeParam form = new FormChangeParam();
		FieldParam param = new FieldParam(64, 32, 2e-6, 1.064e-6);
		// The form keeps this pointer and writes the dialog's values back into the local on OK.
		form.FieldParam = &param;
		Assert.Equal((2e-6, 1.064e-6), (form.Px, Math.Round(form.Wavelength, 15)));
		Answering(() => form.ShowDialog(), Ok<FormChangeParam>(f => Find<NumericUpDown>(f, "nudPy").Value = 4m));
		Assert.True(form.FieldParam == &param);
		// Only Py changes, 4 in its unit becoming 4e-6 m; the rest keep the constructor's values.
		Assert.Equal((64, 32, 2e-6, 4e-6, 1.064e-6, 1.0), (param.Nx, param.Ny, param.Px, param.Py, Math.Round(param.Lambda, 15), param.Normal.get_Z()));
		form.Wavelength = 6.328e-7;
		Assert.Equal(("632.800", "nm"), (Find<NumericUpDown>(form, "nudLambda").Text, Find<ComboBox>(form, "listUnitLambda").Text));
	}

	[Fact]
	public void AnglesAndLengthsConvertBetweenUnits()
	{
		Assert.Equal(1.0, new Angle(180, AngleUnits.deg).Value(AngleUnits.pi), 12);
		Assert.Equal(90.0, new Angle(Math.PI / 2, AngleUnits.rad).Value(AngleUnits.deg), 12);
		NumericUpDown nud = new NumericUpDown { DecimalPlaces = 3, Maximum = 1000 };
		ComboBox list = new ComboBox();
		list.Items.AddRange(new object[] { "m", "mm", "μm", "nm" });
		// 0.25 m is shown as 250 in the second unit, mm.
		Length.SetControl(0.25, nud, list);
		Assert.Equal((250m, 1), (nud.Value, list.SelectedIndex));
		list.SelectedIndex = 2;
		// Switching the unit without changing the number reads 250 μm, or 2.5e-4 m.
		Assert.Equal(2.5e-4, Length.GetValue(nud, list), 15);
		nud.Value = 0.5m;
		list.SelectedIndex = 0;
		// 0.5 with π as its old unit ends as 90, i.e. 0.5π rad in degrees.
		Util.convertAngle(nud, list, AngleUnits.pi);
		Assert.Equal(90.0, (double)nud.Value, 9);
	}

	[Fact]
	public void MeasureShowsTheFiguresItIsGiven()
	{
		using FormMeasure form = new FormMeasure { AmplitudeMax = 0.12345, IntensitySum = 123456.7, SelectedRectPhysText = "(1, 2)" };
		// The maximum shows three decimals; the sum is in exponent form, padded to twelve
		// characters.
		Assert.Equal(("0.123", "   1.235e+05", "(1, 2)"), (Find<Label>(form, "lblAmpMax").Text, Find<Label>(form, "lblIntSum").Text, Find<Label>(form, "lblSelectedRectPhys").Text));
	}
}
