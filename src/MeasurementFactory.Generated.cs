/*
 * Exported to the framework for the Lte mode under the name Spectral Emission Mask; it creates the
 * Measurement and passes through the mode's attributes and marker collection. Its name and
 * identifier properties forward Measurement's static values, so each is defined in one place.
 */
using NationalInstruments.InstrumentFramework.RFmx.Lte.Sem.Internal;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Sem
{
	/// <summary>
	/// MeasurementFactory
	/// </summary>
	[ExportMeasurementFactory("Spectral Emission Mask", "Lte")]
	public sealed class MeasurementFactory : IMeasurementFactory
	{
		/// <summary>
		/// Gets CreateMeasurement
		/// </summary>
		public IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection)
		{
			// Each call builds a new Measurement instance.
			return new Measurement(modeAttributes, modeMarkerCollection);
		}

		/// <summary>
		/// Gets MeasurementName
		/// </summary>
		public string MeasurementName
		{
			get
			{
				return Measurement.MeasurementName;
			}
		}

		/// <summary>
		/// Gets MeasurementEnabledAttributeIdentifier
		/// </summary>
		public int MeasurementEnabledAttributeIdentifier
		{
			get
			{
				return Measurement.MeasurementEnabledAttributeIdentifier;
			}
		}
	}
}
