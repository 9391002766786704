/*
 * Builds the configuration attributes of the LTE spectral emission mask measurement, each with its
 * access, identifiers, display name, tag, folder, state checker and value checks. Each call
 * returns a new list of fourteen attributes. Three state checkers watch the base measurement's
 * link direction, so the uplink, downlink and sidelink mask types each follow their own direction.
 * Measurement.CreateAttributes calls this method and finds the measurement-enabled attribute in
 * the result by its tag. Measurement also names four of these tags as data-capture settings.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Sem.Internal
{
	/// <summary>
	/// Holds no state and caches nothing, so every call yields new attribute objects and new
	/// checker instances.
	/// </summary>
	internal static class MeasurementAttributes
	{
		/// <summary>
		/// Folder name given to every attribute in the list; it is the same text as the name in the
		/// MeasurementFactory export attribute.
		/// </summary>
		private const string MeasurementFolder = "Spectral Emission Mask";

		/// <summary>
		/// Gets CreateMeasurementAttributes
		/// </summary>
		public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
		{
			// All three checkers read the same tag, BaseMeasurementLinkDirection, and differ only
			// in the direction they compare against. The downlink checker is also reused for Delta
			// F_Max and Aggregated Maximum Power, tying both to the downlink setting as well.
			var ulTypeDependsOnLinkDirStateChecker = new LinkDirectionStateChecker(AttributeTag.BaseMeasurementLinkDirection.ToString(), RFmxLinkDirection.Uplink);
			var dlTypeDependsOnLinkDirStateChecker = new LinkDirectionStateChecker(AttributeTag.BaseMeasurementLinkDirection.ToString(), RFmxLinkDirection.Downlink);
			var slTypeDependsOnLinkDirStateChecker = new LinkDirectionStateChecker(AttributeTag.BaseMeasurementLinkDirection.ToString(), RFmxLinkDirection.Sidelink);
			// Delta F_Max is in hertz and must be at least 9.5 MHz with no upper bound; it is
			// given as 15000000 Hz (15 MHz). Aggregated Maximum Power is in dBm, unbounded below
			// and at most 20. Sweep Time must be above zero, since Double.Epsilon is the smallest
			// positive double; it is given as 0.001 s (1 ms), and its checker is keyed on the auto
			// sweep time tag. Averaging Count spans 1 to int.MaxValue, with 10 given. Analysis
			// threads span 1 to 10, with 1 given. Mask-type keys are not contiguous: downlink and
			// sidelink offer 0, 1 and 5, and Custom is 5 in all three.
			List<IDriverAttribute> attributes = new List<IDriverAttribute>
			{
				AttributeFactory.CreateMeasurementEnabledAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, Measurement.MeasurementEnabledAttributeIdentifier, 3178535, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, Measurement.MeasurementName, AttributeTag.MeasurementEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), false),
				AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178572, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "UL Mask Type", AttributeTag.Ulmask.ToString(), MeasurementFolder, ulTypeDependsOnLinkDirStateChecker, new Dictionary<long, string>() { { 0L, "General (NS_01)" }, { 1L, "NS_03 or NS_11 or NS_20 or NS_21" }, { 2L, "NS_04" }, { 3L, "NS_06 or NS_07" }, { 4L, "CA_NS_04" }, { 5L, "Custom" }, { 6L, "General CA Class B" }, { 7L, "CA_NC_NS_01" }, { 8L, "NS_27" }, { 9L, "NS_35" } }, 0, true, false),
				AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178579, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "DL Mask Type", AttributeTag.Dlmask.ToString(), MeasurementFolder, dlTypeDependsOnLinkDirStateChecker, new Dictionary<long, string>() { { 0L, "eNodeB Category Based" }, { 1L, "Band 46" }, { 5L, "Custom" } }, 0, true, false),
				AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178584, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "SL Mask Type", AttributeTag.Slmask.ToString(), MeasurementFolder, slTypeDependsOnLinkDirStateChecker, new Dictionary<long, string>() { { 0L, "General (NS_01)" }, { 1L, "NS_33 or NS_34" }, { 5L, "Custom" } }, 0, true, false),
				AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178580, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "Delta F_Max", AttributeTag.CustomDeltaFMax.ToString(), MeasurementFolder, dlTypeDependsOnLinkDirStateChecker, 15000000.000000, new DefaultMetricUnitsChecker(Units.Hertz), new DefaultDoubleRangeChecker(9500000.0, Double.PositiveInfinity), new FrequencyFormatter(), true),
				AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178581, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "Aggregated Maximum Power", AttributeTag.AggregatedMaximumPower.ToString(), MeasurementFolder, dlTypeDependsOnLinkDirStateChecker, 0.000000, new DefaultMetricUnitsChecker(Units.DecibelMilliWatts), new DefaultDoubleRangeChecker(Double.NegativeInfinity, 20.0), 2, DoubleFormattingMode.FixedWidthPrecision, true),
				AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178533, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "Auto Sweep Time", AttributeTag.SpectrumAutoSweepTimeEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), true, true),
				AttributeFactory.CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178534, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "Sweep Time", AttributeTag.SpectrumSweepTime.ToString(), MeasurementFolder, new SweepTimeStateChecker(AttributeTag.SpectrumAutoSweepTimeEnabled.ToString()), 0.001000, new DefaultMetricUnitsChecker(Units.Seconds), new DefaultDoubleRangeChecker(Double.Epsilon, Double.PositiveInfinity), new SecondsFormatter(), true),
				AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178527, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "Averaging Enabled", AttributeTag.SpectrumAveragingEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), false, true),
				AttributeFactory.CreateIntegerAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178526, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "Averaging Count", AttributeTag.SpectrumAveragingCount.ToString(), MeasurementFolder, new DefaultStateChecker(), 10, new DefaultMetricUnitsChecker(Units.Unitless), new DefaultIntegerRangeChecker(1, int.MaxValue), true),
				AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178529, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "Averaging Type", AttributeTag.SpectrumAveragingType.ToString(), MeasurementFolder, new DefaultStateChecker(), new Dictionary<long, string>() { { 0L, "RMS" }, { 1L, "Log" }, { 2L, "Scalar" }, { 3L, "Max" }, { 4L, "Min" } }, 0, true, false),
				AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178583, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "Amplitude Correction Type", AttributeTag.SpectrumAmplitudeCorrectionType.ToString(), MeasurementFolder, new DefaultStateChecker(), new Dictionary<long, string>() { { 0L, "RF Center Frequency" }, { 1L, "Spectrum Frequency Bin" } }, 0, true, false),
				AttributeFactory.CreateBooleanAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178535, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "All Traces Enabled", AttributeTag.SpectrumAllTracesEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), true, true),
				AttributeFactory.CreateIntegerAttribute(AttributeAccess.ReadWrite, UpdateBehavior.ConfigurationSetting, 3178525, new Dictionary<string, int> { { "LTESignal", 0 } }, true, false, "Number of Analysis Threads", AttributeTag.NumberOfAnalysisThreads.ToString(), MeasurementFolder, new DefaultStateChecker(), 1, new DefaultMetricUnitsChecker(Units.Unitless), new DefaultIntegerRangeChecker(1, 10), true)
			};

			// Callers receive the list as IEnumerable; Measurement.CreateAttributes finds entries
			// in it by tag, not by index.
			return attributes;
		}
	}
}
