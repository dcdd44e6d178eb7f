/*
 * Provides physical constants as static read-only quantity values, each created once and shared by
 * every caller.
 */
using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    public class PhysicalConstants
    {
        public static readonly ElectricCharge ElementaryCharge = new ElectricCharge(1.602176565e-19);
        public static readonly Mass ElectronMass = new Mass(9.10938215e-31);
        /// <summary>
        /// A plain Quantity with an explicit m²·kg/s unit, which equals joule-seconds.
        /// </summary>
        public static readonly Quantity PlanckConstant = new Quantity(6.62606957e-34, new Unit("m²·kg/s"));
        public static readonly Velocity SpeedOfLight = new Velocity(2.99792458e8);
        public static readonly Mass AtomicMassConstant = new Mass(1.660538921e-27);
    }
}
