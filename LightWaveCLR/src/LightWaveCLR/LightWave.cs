/*
 * Defines the option sets used by the managed wrapper. Mode selects what image load and save work
 * on. ComplexForm is cast to and from the native integer form field, so its member order fixes the
 * stored numbers.
 */
using LightWaveLib;

namespace LightWaveCLR;

public enum WindowFunc
{
	NONE,
	RECTANGLE,
	BARTLETT,
	HAMMING,
	HANNING
}

public enum Interpol
{
	POLYNOMIAL,
	CUBIC,
	SINC
}

public enum Mode
{
	INTENSITY,
	REAL,
	IMAGINARY,
	PHASE,
	AMPLITUDE,
	LOG_INTENSITY,
	CLIPPED_PHASE
}

public enum ComplexForm
{
	POLAR,
	COMPLEX,
	SPECTRUM,
	LINE_Y_COMPLEX
}

public enum ErrorCode
{
	MEMORY,
	FILEOPEN,
	PARAMETER,
	FILEWRITE,
	FILEREAD,
	SOMETHINGWRONG,
	COMPLEX_FORM,
	INVALID_TYPE
}
