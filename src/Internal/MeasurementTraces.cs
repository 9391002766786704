/*
 * Builds the single SEM trace description for the LTE SEM mode. It combines two read-only spectrum
 * attributes, the measured spectrum and the absolute mask, with the offset start and stop
 * frequency attributes and two enable attributes taken from the mode's attribute list. Both
 * spectrum attributes share one selector map and one state checker keyed on the same two enable
 * tags, so a trace's availability and its fetch depend on the same pair of settings.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Sem.Internal
{
    using Resources = NationalInstruments.InstrumentFramework.RFSigAn.Resources;

    internal sealed class MeasurementTraces
    {
        private const string SignalSpecifier = "LTESignal";
        private const string ResultSpecifier = "LTEResult";

        /// <summary>
        /// The described trace is of type ComplianceSpectrumTrace.
        /// </summary>
        /// <param name="modeAttributes">The list of attributes in the Sem Mode.</param>
        /// <returns>A list of TraceDescriptions.</returns>
        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes,
            IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection modeMarkerCollection)
        {
            // Always a one-element list. The SEM trace pairs the measured spectrum with the
            // absolute mask and uses the offset start and stop frequency attributes, looked up by
            // tag in modeAttributes.
            return new List<ITrace>
            {
                TraceFactory.CreateSemTrace(CreateSemSpectrumAttribute(),
                    CreateAbsoluteMaskSpectrumAttribute(),
                    AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.EmissionsMaskOffsetStartFrequency.ToString()),
                    AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.EmissionsMaskOffsetStopFrequency.ToString()),
                    CreateAttributesDeterminingTraceAvailability(modeAttributes),
                    false,
                    modeMarkerCollection,
                    -1L,
                    TraceLabel,
                    ConfigurationLexicon.SEMTrace)
            };
        }

        /// <summary>
        /// Create a description of the Sem spectrum attribute.
        /// </summary>
        private static IDriverAttribute CreateSemSpectrumAttribute()
        {
            // Refreshed after each measure and fetched through
            // StaticModeOperations.FetchSemSpectrum. The state checker is built from the same two
            // tags that CreateAttributesDeterminingTraceAvailability looks up, which keeps the two
            // in step.
            return AttributeFactory.CreateFloatSpectrumAttribute(AttributeAccess.ReadOnly,
                UpdateBehavior.AfterMeasure,
                0,
                SelectorString,
                true,
                "SEM Trace",
                AttributeTag.EmissionsMaskTraceTrace.ToString(),
                string.Empty,
                new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                StaticModeOperations.FetchSemSpectrum,
                new DefaultMetricUnitsChecker(Units.Decibel));
        }

        /// <summary>
        /// Creates a description of the absolute mask spectrum attribute.
        /// </summary>
        private static IDriverAttribute CreateAbsoluteMaskSpectrumAttribute()
        {
            // Same shape as the SEM spectrum attribute except for its display name, tag and fetch
            // delegate, so both curves share one selector, unit checker and enable check.
            return AttributeFactory.CreateFloatSpectrumAttribute(AttributeAccess.ReadOnly,
                UpdateBehavior.AfterMeasure,
                0,
                SelectorString,
                true,
                RFmx.Lte.Resources.Strings.SEMCompositeMask,
                AttributeTag.EmissionsMaskTraceAbsoluteMask.ToString(),
                string.Empty,
                new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                StaticModeOperations.FetchSemAbsoluteMaskTrace,
                new DefaultMetricUnitsChecker(Units.Decibel));
        }

        /// <summary>
        /// Creates the list of IDriverAttributes which determine whether a trace will be available
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingTraceAvailability(IEnumerable<IDriverAttribute> modeAttributes)
        {
            // Order is the measurement enable tag, then the trace enable tag, matching the
            // argument order passed to MeasurementTraceStateChecker above.
            return new List<IDriverAttribute>()
            {
                AttributeUtility.GetAttributeFromTag(modeAttributes, MeasurementEnabledTag),
                AttributeUtility.GetAttributeFromTag(modeAttributes, MeasurementTraceEnabledTag)
            };
        }

        private static readonly string MeasurementTraceEnabledTag = AttributeTag.EmissionsMaskMeasurementEnabled.ToString();
        private static readonly string MeasurementEnabledTag = AttributeTag.EmissionsMeasurementEnabled.ToString();
        private static readonly string TraceLabel = Resources.Strings.TraceLabel;
        /// <summary>
        /// Maps both the LTESignal and LTEResult specifiers to 0. These static initializers run
        /// before any static method reads them, even though they appear below the methods.
        /// </summary>
        private static readonly Dictionary<string, int> SelectorString = new Dictionary<string, int> { { SignalSpecifier, 0 }, { ResultSpecifier, 0 } };
    }
}
