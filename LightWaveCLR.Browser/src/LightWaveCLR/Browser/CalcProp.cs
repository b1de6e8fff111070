/*
 * Holds a propagation callback and a distance; Propagate calls the callback with that distance.
 */
namespace LightWaveCLR.Browser
{
	/// <summary>
	/// CalcProp の概要の説明です。
	/// </summary>
	internal class CalcProp
	{
		double				distance;
		CalcPropFunc		cFunc;

		public CalcProp(CalcPropFunc cfunc, double d)
		{
			cFunc = cfunc;
			distance = d;
		}

		public void Propagate()
		{
			cFunc(distance);
		}
	}
}
