/*
 * Defines the read-only result attributes of the LTE SEM measurement: total aggregated power in
 * dBm and a pass/fail measurement status. Both sit under the same folder and use a result-state
 * checker keyed on the measurement-enabled tag, so the checker can tie each result to that
 * setting.
 */
#pragma warning disable 1591
namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Sem.Internal
{
	internal sealed class MeasurementResults
	{
		private static readonly string MeasurementFolder = "SEM";
		/// <summary>
		/// Computed once and shared by both result checkers.
		/// </summary>
		private static readonly string MeasurementEnabledTag = AttributeTag.MeasurementEnabled.ToString();
		public static System.Collections.Generic.IEnumerable<NationalInstruments.InstrumentFramework.RFSigAn.IDriverAttribute> CreateMeasurementResults()
		{
			System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IDriverAttribute> attributes = new System.Collections.Generic.List<NationalInstruments.InstrumentFramework.RFSigAn.IDriverAttribute>();
			// Until a value is read, the power reports NaN. Its range has no bounds, and it is
			// formatted to 2 significant digits.
			attributes.Add(NationalInstruments.InstrumentFramework.RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute(NationalInstruments.InstrumentFramework.AttributeAccess.ReadOnly, NationalInstruments.InstrumentFramework.UpdateBehavior.Manual, 3178536, new System.Collections.Generic.Dictionary<string, int>(){{"LTESignal", 0}, {"LTEResult", 0}}, true, true, "Total Aggregated Power", AttributeTag.LteSemTotalAggregatedPower.ToString(), MeasurementFolder, new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.MeasurementResultStateChecker(MeasurementEnabledTag), System.Double.NaN, new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultMetricUnitsChecker(NationalInstruments.InstrumentFramework.Units.DecibelMilliWatts), new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.DefaultDoubleRangeChecker(System.Double.NegativeInfinity, System.Double.PositiveInfinity), 2, NationalInstruments.InstrumentFramework.DoubleFormattingMode.SignificantDigits, true));
			// Status values map 0 to "Fail" and 1 to "Pass". The default is 0, so an unread status
			// shows as Fail.
			attributes.Add(NationalInstruments.InstrumentFramework.RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<System.Int64>(NationalInstruments.InstrumentFramework.AttributeAccess.ReadOnly, NationalInstruments.InstrumentFramework.UpdateBehavior.Manual, 3178537, new System.Collections.Generic.Dictionary<string, int>(){{"LTESignal", 0}, {"LTEResult", 0}}, true, true, "Measurement Status", AttributeTag.LteSemSummaryMeasurementStatus.ToString(), MeasurementFolder, new NationalInstruments.InstrumentFramework.RFmx.RFSigAn.MeasurementResultStateChecker(MeasurementEnabledTag), new System.Collections.Generic.Dictionary<System.Int64, System.String>(){{0,"Fail"}, {1,"Pass"}}, 0, true, false));

			// Each call builds a new list.
			return attributes;
		}
	}
}
#pragma warning restore 1591
