using System;

namespace Rendario.Common.Types
{
    /// <summary>
    /// Represents units by symbol and optional SIPrefix exponent.
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(Rendario.Common.Types.UnitConverter))]
    public struct Unit : IComparable
    {
		/// <summary>
		/// Pieces for composed symbols, e.g. "Pa·s" and "m¯¹".
		/// </summary>
		public const string MiddleDot = "·";
		public const string SuperscriptMinus = "¯";
		public const string SuperscriptOne = "¹";
		public const string SuperscriptTwo = "²";
		public const string SuperscriptThree = "³";

        #region Construction
		/// <summary>
		/// The prefix exponent defaults to 1, so a prefix scales by its plain power of ten.
		/// </summary>
		public Unit(string symbol)
			: this(symbol, 1)
		{
		}

		/// <summary>
		/// prefixExponent is the power a metric prefix is raised to; for m² (exponent 2), kilo
		/// scales by 10^(3·2) = 10^6. Zero is rejected because FindSIPrefix divides by it.
		/// default(Unit) still has a null Symbol and a zero exponent, since default construction
		/// skips this check.
		/// </summary>
		public Unit(string symbol, int prefixExponent)
			: this()
		{
			if (prefixExponent == 0)
			{
				throw new ArgumentException("The prefix exponent cannot be zero");
			}

			Symbol = symbol;
			PrefixExponent = prefixExponent;
		}        
        #endregion

        #region Properties
        /// <summary>
        /// Gets the symbol of this unit.
        /// </summary>
        public string Symbol
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the prefix exponent of this unit.
        /// </summary>
        public int PrefixExponent
        {
            get;
            private set;
        }
        #endregion

        #region Comparison
        /// <summary>
        /// Orders by Symbol alone, so units that differ only in prefix exponent compare as 0 here
        /// even though Equals tells them apart.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is Unit))
            {
                throw new ArgumentException("Object to compare to must be of type \"Unit\".");
            }

            Unit otherUnit = (Unit)obj;

            //ascending by symbol
            return string.Compare(this.Symbol, otherUnit.Symbol);
        }

		/// <summary>
		/// Only a boxed Unit can be equal; any other type is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) 
			{ 
				return false; 
			}

			// 'is' returns false also if type matches and obj is NULL.
			return obj.GetType() == typeof(Unit) && this.Equals((Unit)obj);
		}
		/// <summary>
		/// object.Equals tolerates null symbols, so two default Units are equal.
		/// </summary>
		public bool Equals(Unit other)
		{
			return object.Equals(other.Symbol, this.Symbol) && other.PrefixExponent == this.PrefixExponent;
		}

		/// <summary>
		/// The hash uses the symbol only. This stays consistent with Equals because equal units
		/// always share a symbol; units that differ only in exponent simply collide.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = 0; 
			if (this.Symbol != null)
			{
				hash = this.Symbol.GetHashCode();
			}

			return hash;
		}

		/// <summary>
		/// object.Equals boxes both sides and calls the override, so == requires the same symbol
		/// and the same exponent.
		/// </summary>
		public static bool operator ==(Unit left, Unit right)
		{
			return object.Equals(left, right);
		}
		public static bool operator !=(Unit left, Unit right)
		{
			return !object.Equals(left, right);
		}
		#endregion

        #region Overrides
        public override string ToString()
        {
            return Symbol;
        }
        #endregion

        #region No unit
        /// <summary>
        /// No unit.
        /// </summary>
        public static readonly Unit None = new Unit("");

        /// <summary>
        /// The unit for the ratio 0.01.
        /// </summary>
        public static readonly Unit Percent = new Unit("%");

        /// <summary>
        /// A unit specifying a magnification factor.
        /// </summary>
        public static readonly Unit Magnification = new Unit("×");
        #endregion

        #region Base units
        /// <summary>
        /// A unit of length.
        /// </summary>
        public static readonly Unit Meter = new Unit("m");

        /// <summary>
        /// A unit of mass.
        /// </summary>
        public static readonly Unit Kilogram = new Unit("kg");

        /// <summary>
        /// A unit of time.
        /// </summary>
        public static readonly Unit Second = new Unit("s");

        /// <summary>
        /// A unit of current.
        /// </summary>
        public static readonly Unit Ampere = new Unit("A");

        /// <summary>
        /// A unit of temperature.
        /// </summary>
        public static readonly Unit Kelvin = new Unit("K");

        /// <summary>
        /// A unit of luminous intensity.
        /// </summary>
        public static readonly Unit Candela = new Unit("cd");

        /// <summary>
        /// A unit of amount of substance.
        /// </summary>
        public static readonly Unit Mole = new Unit("mol");
        #endregion

        #region Derived units
        /// <summary>
        /// A unit of frequency.
        /// </summary>
        public static readonly Unit Hertz = new Unit("Hz");

        /// <summary>
        /// A unit of angle.
        /// </summary>
        public static readonly Unit Radian = new Unit("rad");

        /// <summary>
        /// A unit of solid angle.
        /// </summary>
        public static readonly Unit Steradian = new Unit("sr");

        /// <summary>
        /// A unit of force.
        /// </summary>
        public static readonly Unit Newton = new Unit("N");

        /// <summary>
        /// A unit of pressure.
        /// </summary>
        public static readonly Unit Pascal = new Unit("Pa");

        /// <summary>
        /// A unit of energy.
        /// </summary>
        public static readonly Unit Joule = new Unit("J");

        /// <summary>
        /// A unit of power.
        /// </summary>
        public static readonly Unit Watt = new Unit("W");

        /// <summary>
        /// A unit of electric charge.
        /// </summary>
        public static readonly Unit Coulomb = new Unit("C");

        /// <summary>
        /// A unit of electric potential.
        /// </summary>
        public static readonly Unit Volt = new Unit("V");

        /// <summary>
        /// A unit of electric capacitance.
        /// </summary>
        public static readonly Unit Farad = new Unit("F");

        /// <summary>
        /// A unit of electric resistance.
        /// </summary>
        public static readonly Unit Ohm = new Unit("Ω");

        /// <summary>
        /// A unit of electric conductance.
        /// </summary>
        public static readonly Unit Siemens = new Unit("S");

        /// <summary>
        /// A unit of magnetic flux.
        /// </summary>
        public static readonly Unit Weber = new Unit("Wb");

        /// <summary>
        /// A unit of magnetic flux density.
        /// </summary>
        public static readonly Unit Tesla = new Unit("T");

        /// <summary>
        /// A unit of electric inductance.
        /// </summary>
        public static readonly Unit Henry = new Unit("H");

        /// <summary>
        /// A unit of relative temperature.
        /// </summary>
        public static readonly Unit DegreeCelsius = new Unit("°C");

        /// <summary>
        /// A unit of flux.
        /// </summary>
        public static readonly Unit Lumen = new Unit("lm");

        /// <summary>
        /// A unit of illuminance.
        /// </summary>
        public static readonly Unit Lux = new Unit("lx");

        /// <summary>
        /// A unit of radioactivity.
        /// </summary>
        public static readonly Unit Becquerel = new Unit("Bq");

        /// <summary>
        /// A unit of radiation dose.
        /// </summary>
        public static readonly Unit Gray = new Unit("Gy");

        /// <summary>
        /// A unit of dose equivalent.
        /// </summary>
        public static readonly Unit Sievert = new Unit("Sv");
        
        /// <summary>
        /// A unit of catalytic activity.
        /// </summary>
        public static readonly Unit Katal = new Unit("kat");
        #endregion

        #region Derived units with special symbols
        /// <summary>
        /// A unit of angle.
        /// </summary>
        public static readonly Unit DegreeAngle = new Unit("°");
        
        /// <summary>
        /// A unit of angle.
        /// </summary>
        public static readonly Unit MinuteAngle = new Unit("'");
        
        /// <summary>
        /// A unit of angle.
        /// </summary>
        public static readonly Unit SecondAngle = new Unit("\"");

        /// <summary>
        /// A unit of time.
        /// </summary>
        public static readonly Unit MinuteTime = new Unit("min");

        /// <summary>
        /// A unit of time.
        /// </summary>
        public static readonly Unit Hour = new Unit("h");

        /// <summary>
        /// A unit of time.
        /// </summary>
        public static readonly Unit Day = new Unit("d");

        /// <summary>
        /// A unit of energy.
        /// </summary>
        public static readonly Unit ElectronVolt = new Unit("eV");

        /// <summary>
        /// A unit for noise level.
        /// </summary>
        public static readonly Unit Decibel = new Unit("dB");

        /// <summary>
        /// A unit for pressure.
        /// </summary>
        public static readonly Unit Torr = new Unit("Torr");

        /// <summary>
        /// A unit of length.
        /// </summary>
        public static readonly Unit Angstrom = new Unit("Å");

        /// <summary>
        /// A unit of pressure. 
        /// </summary>
        public static readonly Unit Bar = new Unit("bar");

        /// <summary>
        /// A unit of pressure.
        /// </summary>
        public static readonly Unit MilliBar = new Unit("mbar");
        #endregion

		#region Units with area and volume
		/// <summary>
		/// A unit of length squared
		/// </summary>
		public static readonly Unit SquareMeter = new Unit("m²", 2);

		/// <summary>
		/// A unit of length cubed
		/// </summary>
		public static readonly Unit CubicMeter = new Unit("m³", 3);
		#endregion

        #region Derived SI units
        /// <summary>
        /// A prefix scales these units by 10^(3·exponent). m³/s and m³/kg use 3 like CubicMeter;
        /// the rest keep 1.
        /// </summary>
        public static readonly Unit MeterPerSecond     = new Unit("m/s");
        public static readonly Unit MeterPerSecondSquared = new Unit("m/s²");
        public static readonly Unit CubicMeterPerSecond  = new Unit("m³/s", 3);
		/// <summary>
		/// Exponent -1 makes prefixes divide: "2 km¯¹" parses to 2·10^-3 = 0.002.
		/// </summary>
		public static readonly Unit ReciprocalMeter = new Unit("m¯¹", -1);
        public static readonly Unit KilogramPerCubicMeter = new Unit("kg/m³");
        public static readonly Unit CubicMeterPerKilogram = new Unit("m³/kg", 3);
        public static readonly Unit AmperePerSquareMeter  = new Unit("A/m²");
        public static readonly Unit AmperePerMeter = new Unit("A/m");
        public static readonly Unit MolePerCubicMeter    = new Unit("mol/m³");
        public static readonly Unit CandelaPerSquareMeter = new Unit("cd/m²");
        public static readonly Unit PascalSecond = new Unit("Pa" + Unit.MiddleDot + "s");
        public static readonly Unit NewtonMeter          = new Unit("N" + Unit.MiddleDot + "m");
        public static readonly Unit NewtonPerMeter = new Unit("N/m");
        public static readonly Unit NewtonSecond = new Unit("N" + Unit.MiddleDot + "s");
        public static readonly Unit RadianPerSecond      = new Unit("rad/s");
        public static readonly Unit RadianPerSecondSquared = new Unit("rad/s²");
        public static readonly Unit WattPerSquareMeter   = new Unit("W/m²");
        public static readonly Unit JoulePerKelvin       = new Unit("J/K");
        public static readonly Unit JoulePerKilogramKelvin = new Unit("J/(kg" + Unit.MiddleDot + "K)");
        public static readonly Unit JoulePerKilogram = new Unit("J/kg");
        public static readonly Unit WattPerMeterKelvin = new Unit("W/(m" + Unit.MiddleDot + "K)");
        public static readonly Unit JoulePerCubicMeter = new Unit("J/m³");
        public static readonly Unit VoltPerMeter         = new Unit("V/m");
        public static readonly Unit CoulombPerCubicMeter = new Unit("C/m³");
        public static readonly Unit CoulombPerSquareMeter = new Unit("C/m²");
        public static readonly Unit FaradPerMeter = new Unit("F/m");
        public static readonly Unit HenryPerMeter = new Unit("H/m");
        public static readonly Unit JoulePerMole = new Unit("J/mol");
        public static readonly Unit JoulePerMoleKelvin = new Unit("J/(mol" + Unit.MiddleDot + "K)");
        public static readonly Unit CoulombPerKilogram   = new Unit("C/kg");
        public static readonly Unit GrayPerSecond        = new Unit("Gy/s");
        public static readonly Unit WattPerSteradian     = new Unit("W/sr");
        public static readonly Unit WattPerSquareMeterSteradian = new Unit("W/(m²" + Unit.MiddleDot + "sr)");
        public static readonly Unit KatalPerCubicMeter    = new Unit("kat/m³");
        #endregion

        #region Non SI Derived units symbols
        public static readonly Unit ElectronsPerSquareNanometer = new Unit("e/nm²");
        public static readonly Unit ElectronsPerSquareNanometerPerSecond = new Unit("e/nm²s");
        #endregion

		#region Static methods

		/// <summary>
		/// Looks through every public field of Unit by reflection on each call. It returns true
		/// when any static Unit has the same symbol; the exponent is not compared.
		/// </summary>
		public static bool ContainsSymbol(Unit unit)
		{
			foreach (System.Reflection.FieldInfo fieldInfo in unit.GetType().GetFields())
			{
				// Static fields ignore the instance argument. The const string fields are skipped
				// by the type test.
				object f = fieldInfo.GetValue(unit);
				if (f != null && f is Unit)
				{
					Unit u = (Unit)f;
					if (u.Symbol == unit.Symbol)
					{
						return true;
					}
				}
			}

			return false;
		}

		#endregion
    }
}
