/*
 * Converts values between unit pairs listed in a static table of linear converters, applying an
 * entry forwards or inverted depending on which direction matches the request. It also computes a
 * relativistic electron wavelength from an accelerating voltage. Convert returns equal units
 * unchanged and throws when no entry links the pair; CanConvert answers the same question without
 * converting.
 */
using System;
using System.Collections.Generic;

namespace Rendario.Common.Types.Processing
{
	class Converter
	{
		public double Factor { get; set; }
		public double Offset { get; set; }

		public Unit Source { get; set; }
		public Unit Target { get; set; }

		public double Convert(double value)
		{
			// Forward is value × Factor − Offset and ConvertBack undoes it: 300 K gives 300 −
			// 273.15 = 26.85 °C, and (26.85 + 273.15) / 1 gives 300 K back.
			return value * Factor - Offset;
		}
		public double ConvertBack(double value)
		{
			return (value + Offset) / Factor;
		}
	}

	public class Conversions
	{
		private const double CelciusOffset = 273.15;	

		public static double ElectronWavelength(double voltage)
		{
			voltage = Math.Abs(voltage);
			double energy = Constants.ElementaryCharge * voltage;
			double lightEnergy = Constants.ElectronMass * Constants.SpeedOfLight * Constants.SpeedOfLight;
			// Relativistic form λ = h / sqrt(2·m·E·(1 + E / (2·m·c²))) with E = e·|V|, so the sign
			// of the voltage is ignored and the result is in meters.
			return Constants.PlanckConstant / Math.Pow(2 * Constants.ElectronMass * energy * (1 + (energy / (2 * lightEnergy))), 0.5);
		}

		private static List<Converter> Converters = new List<Converter> 
		{ 
			new Converter { Source = Unit.Radian, Target = Unit.DegreeAngle, Factor = 180 / Math.PI },	
			new Converter { Source = Unit.Pascal, Target = Unit.MilliBar, Factor = 0.01 },
			new Converter { Source = Unit.Pascal, Target = Unit.Torr, Factor = 0.00750061683 },
			new Converter { Source = Unit.Kelvin, Target = Unit.DegreeCelsius, Factor = 1, Offset = CelciusOffset },
			new Converter { Source = Unit.None, Target = Unit.Percent, Factor = 100 },
			new Converter { Source = Unit.Meter, Target = Unit.Angstrom, Factor = 1e10 },
            new Converter { Source = Unit.CoulombPerSquareMeter, Target = Unit.ElectronsPerSquareNanometer, Factor = 1e-18 / Constants.ElementaryCharge },
			new Converter { Source = Unit.Joule, Target = Unit.ElectronVolt, Factor = 1 / Constants.ElementaryCharge }
		};

		public static double Convert(double value, Unit sourceUnit, Unit targetUnit)
		{
			if (sourceUnit == targetUnit)
			{
				return value;
			}

			// Entries are tried in list order and the first matching direction wins, so each pair
			// needs only one entry.
			foreach (var conv in Converters)
			{
				if (conv.Source == sourceUnit && conv.Target == targetUnit)
				{
					return conv.Convert(value);
				}
				else if (conv.Source == targetUnit && conv.Target == sourceUnit)
				{
					return conv.ConvertBack(value);
				}
			}

			throw new ArgumentException("No conversion between " + sourceUnit + " and " + targetUnit + " is available.");
		}

		/// <summary>
		/// Checks if conversion between the specified units is possible.
		/// </summary>
		public static bool CanConvert(Unit sourceUnit, Unit targetUnit)
		{
			if (sourceUnit == targetUnit)
			{
				return true;
			}

			foreach (var conv in Converters)
			{
				if (conv.Source == sourceUnit && conv.Target == targetUnit ||
					conv.Source == targetUnit && conv.Target == sourceUnit)
				{
					return true;
				}
			}

			return false;
		}
	}
}
