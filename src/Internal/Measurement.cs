/*
 * Describes the LTE spectral emission mask measurement to the framework through BaseMeasurement
 * overrides, mostly by handing work to static builder classes for attributes, results,
 * collections, traces and the results formatter. Three create methods also keep part of what they
 * build. CreateAttributes keeps the measurement-enabled attribute, CreateResults keeps the primary
 * result attributes and CreateTraces keeps the traces. So MeasurementEnabledAttribute,
 * PrimaryResultsAttributes and DefaultVisibleTraces stay null until the matching create method has
 * run, and each later call replaces the stored value.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Sem.Internal
{
	internal class Measurement : BaseMeasurement
	{
		/// <summary>
		/// Tags returned by GetDataCaptureConfigurationAttributesTag. All four are among the
		/// attributes MeasurementAttributes builds: auto sweep time, sweep time, averaging enabled
		/// and averaging count.
		/// </summary>
		private static readonly AttributeTag[] AttributesForDataCaptureConfiguration = { AttributeTag.SpectrumAutoSweepTimeEnabled, AttributeTag.SpectrumSweepTime, AttributeTag.SpectrumAveragingEnabled, AttributeTag.SpectrumAveragingCount };
		private readonly IMeasurementSettingsPanel settingsPanel;
		private IDriverAttribute measurementEnabledAttribute;
		private IEnumerable<ITrace> defaultVisibleTraces;
		private IEnumerable<IDriverAttribute> primaryResultsAttributes;
		private readonly string measurementEnabledTag = AttributeTag.MeasurementEnabled.ToString();
		private readonly IEnumerable<string> primaryResultsTags = new List<string> { AttributeTag.LteSemSummaryMeasurementStatus.ToString() };

		public Measurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection)
			: base(modeAttributes, modeMarkerCollection)
		{
			settingsPanel = new SettingsPanel();
		}

		public static string MeasurementName
		{
			get
			{
				return Strings.SpectralEmissionMask;
			}
		}

		public static int MeasurementEnabledAttributeIdentifier
		{
			get
			{
				// The same identifier is passed to AttributeFactory when MeasurementAttributes
				// builds the measurement-enabled attribute, and MeasurementFactory exposes it
				// unchanged.
				return 3178496;
			}
		}

		public override string Name
		{
			get
			{
				return MeasurementName;
			}
		}

		public override string ShortName
		{
			get
			{
				return Strings.SEM;
			}
		}

		public override bool SupportsCompositeMeasurement
		{
			get
			{
				return true;
			}
		}

		public override IDriverAttribute MeasurementEnabledAttribute
		{
			get
			{
				return measurementEnabledAttribute;
			}
		}

		public override IMeasurementSettingsPanel SettingsPanel
		{
			get
			{
				return settingsPanel;
			}
		}

		public override IEnumerable<ITrace> DefaultVisibleTraces
		{
			get
			{
				return defaultVisibleTraces;
			}
		}

		public override IEnumerable<IDriverAttribute> PrimaryResultsAttributes
		{
			get
			{
				return primaryResultsAttributes;
			}
		}

		public override IEnumerable<IDriverAttribute> CreateAttributes()
		{
			IEnumerable<IDriverAttribute> attributes = MeasurementAttributes.CreateMeasurementAttributes();
			// The lookup goes by tag rather than by position, so the order of the list in
			// MeasurementAttributes does not matter here; the tag matches the one given to the
			// measurement-enabled attribute there.
			measurementEnabledAttribute = AttributeUtility.GetAttributeFromTag(attributes, measurementEnabledTag);
			return attributes;
		}

		public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
		{
			// Select is deferred, so each enumeration maps the static tag array afresh into its
			// four strings.
			return AttributesForDataCaptureConfiguration.Select(tag => tag.ToString());
		}

		public override IEnumerable<IDriverAttribute> CreateResults()
		{
			IEnumerable<IDriverAttribute> results = MeasurementResults.CreateMeasurementResults();
			// ToArray runs the tag lookups once, now, instead of repeating the search on every
			// enumeration of PrimaryResultsAttributes. With the single tag in primaryResultsTags,
			// the array has one element.
			primaryResultsAttributes = primaryResultsTags.Select(resultsTag => AttributeUtility.GetAttributeFromTag(results, resultsTag)).ToArray();
			return results;
		}

		public override IMeasurementResultsFormatter CreateResultsFormatter()
		{
			return new MeasurementResultsFormatter();
		}

		public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections()
		{
			return MeasurementRepeatedAttributesCollections.CreateRepeatedAttributesCollections();
		}

		public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
		{
			return MeasurementResultsCollections.CreateResultsCollections();
		}

		public override IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
		{
			IEnumerable<ITrace> traces = MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);
			// The default visible set is the whole set MeasurementTraces returned, held as the
			// same enumerable that is handed back to the caller.
			defaultVisibleTraces = traces;
			return traces;
		}
	}
}
