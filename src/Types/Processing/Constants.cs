/*
 * Physical constants in SI units, used by the conversion code for electron wavelength and for
 * charge and energy factors.
 */
namespace Rendario.Common.Types.Processing
{
	public class Constants
	{
		public static readonly double ElementaryCharge = 1.60217646e-19;
		public static readonly double ElectronMass = 9.10938188e-31;
		public static readonly double PlanckConstant = 6.626068e-34;
		public static readonly double SpeedOfLight = 2.99792458e+08;
		public static readonly double AtomicMassConstant = 1.66053886e-27;
	}
}
