/*
 * Builds a tree of read-only LTE SEM result attributes and returns its root.
 * CreateResultsCollections makes one repeated collection of subblocks, and
 * RepeatedAttributesCollectionFactory receives the CreateXxxResultsInstance methods as callbacks
 * that take a parent collection and an index. Each subblock group holds three subblock values and
 * two nested repeated collections, one for component carriers and one for offsets, and their
 * callbacks build the leaf attributes. Position travels down through selector dictionaries:
 * subblock methods get the subblock index directly, while carrier and offset methods read it from
 * the parent collection's IndexAttribute. The only shared state is the folder names and the cached
 * MeasurementEnabledTag string.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Sem.Internal
{
    /// <summary>
    /// A static class with no instance state, so its methods can be called in any order and more
    /// than once. Each call builds new lists and passes new checker and formatter objects to the
    /// factories.
    /// </summary>
    internal static class MeasurementResultsCollections
    {
        #region Measurement Results Collections

        /// <summary>
        /// Folder name for the offset count attribute, the offset index attribute and all 24
        /// per-offset values. It is public while the subblock and carrier folder names are private,
        /// so code outside this class can refer to this one folder.
        /// </summary>
        public const string OffsetMeasurementFolder = "Offset";
        /// <summary>
        /// Folder for the subblock count and index attributes and the three per-subblock values
        /// built in CreateSubblockResults.
        /// </summary>
        private const string SubblockFolder = "Subblock";
        /// <summary>
        /// Folder for the component-carrier count and index attributes and the six per-carrier
        /// values built in CreateComponentCarrierResults.
        /// </summary>
        private const string CarrierFolder = "Carrier";

        /// <summary>
        /// The enum name is converted to a string once, when the class is initialized. Every
        /// MeasurementResultStateChecker in this class receives this same string instead of calling
        /// ToString at each use, so renaming the enum member changes the tag for all of them
        /// together.
        /// </summary>
        private static readonly string MeasurementEnabledTag = AttributeTag.MeasurementEnabled.ToString();

        /// <summary>
        /// Entry point. It returns a sequence with one element, the subblock collection. Carrier
        /// and offset attributes are created only inside CreateSubblockResultsInstance and the
        /// callbacks it leads to, never directly here, so this method is where the whole tree
        /// starts.
        /// </summary>
        public static IEnumerable<IRepeatedAttributesCollection> CreateResultsCollections()
        {
            // Built as a List but returned as IEnumerable, so callers can only enumerate the
            // single collection.
            List<IRepeatedAttributesCollection> result = new List<IRepeatedAttributesCollection>();

            // Count attribute that sizes the subblock collection. Its selector holds only Signal
            // set to 0, with no Result key, unlike the index attribute below, which adds Result 0.
            // The default is 1 and Range(1, int.MaxValue) sets the lower limit at 1, so a count of
            // zero subblocks falls outside the range. The offset count later in this class accepts
            // 0.
            IRFmxAttribute numberOfSubblocksAttribute = AttributeFactory.CreateIntegerCoercibleAttribute(
                AttributeAccess.Read,
                UpdateBehavior.None,
                AttributeId.NumberOfSubblocks,
                new Dictionary<string, int> { { SelectorString.Signal, 0 } },
                true,
                true,
                ResultNames.NumberofSubblocks,
                AttributeTag.NumberOfSubblocks.ToString(),
                SubblockFolder,
                new MeasurementResultStateChecker(MeasurementEnabledTag),
                1,
                new DefaultMetricUnitsChecker(Units.Unitless),
                new Range(1, int.MaxValue),
                true);

            // Joins three parts into one repeated collection: the count attribute, a SubblockIndex
            // enum attribute, and CreateSubblockResultsInstance as the per-index callback. The
            // index enum starts with one entry, 0 mapped to "0", and a default of 0. Its
            // UpdateBehavior is None, while the ComponentCarrierIndex and OffsetIndex attributes
            // use Always. Changing either behavior affects only its own collection.
            result.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                              numberOfSubblocksAttribute,
                              AttributeFactory.CreateEnumAttribute<long>(
                                                  AttributeAccess.Read,
                                                  UpdateBehavior.None,
                                                  AttributeId.SubblockIndex,
                                                  new Dictionary<string, int>
                                                      { { SelectorString.Signal, 0 }, { SelectorString.Result, 0 } },
                                                  false,
                                                  true,
                                                  ResultNames.SubblockIndex,
                                                  AttributeTag.SubblockIndex.ToString(),
                                                  SubblockFolder,
                                                  new MeasurementResultStateChecker(MeasurementEnabledTag),
                                                  new Dictionary<long, string> { { 0, "0" } },
                                                  0,
                                                  true,
                                                  false),
                              CreateSubblockResultsInstance));

            // The list always holds exactly one collection, because there is one Add call and no
            // condition.
            return result;
        }

        /// <summary>
        /// Per-subblock callback. For index 2 it creates the subblock frequency, bandwidth and
        /// power, each with a selector keyed by 2. It then creates the carrier and offset
        /// collections for subblock 2 and wraps both lists into one group. The subblock position
        /// comes from the index parameter, not from parent.IndexAttribute as in the carrier and
        /// offset callbacks.
        /// </summary>
        public static IRepeatedAttributeGroup CreateSubblockResultsInstance(IRepeatedAttributesCollection parent, int index)
        {
            // Leaf values for this subblock, addressed by index through the Subblock and
            // SubblockResult specifiers.
            List<IDriverAttribute> subblockResultAttributes = CreateSubblockResults(index);
            // Nested collections for this subblock. Carriers come first and offsets second, as
            // fixed by CreateSubblockResultsCollections.
            List<IRepeatedAttributesCollection> subblockResultsCollections = CreateSubblockResultsCollections(parent, index);

            // The attribute list is passed first and the collections list second, matching the
            // factory's parameter order. Swapping them would not compile, because the element
            // types differ.
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(subblockResultAttributes, subblockResultsCollections);
        }

        /// <summary>
        /// Per-carrier callback, passed to the collection created in
        /// CreateComponentCarrierResultsGroup. It is given no subblock number: the subblock
        /// position reaches the carrier attributes only through parent.IndexAttribute, whose
        /// selector was built there with Signal 0, Result 0 and the subblock index.
        /// </summary>
        public static IRepeatedAttributeGroup CreateComponentCarrierResultsInstance(IRepeatedAttributesCollection parent, int index)
        {
            // Here index is the carrier position inside its subblock. It is combined with
            // parent.IndexAttribute by AttributeUtility.AppendSelectorString in each carrier
            // attribute.
            List<IDriverAttribute> componentCarrierResultAttributes = CreateComponentCarrierResults(parent.IndexAttribute, index);

            // An empty child list with capacity 0 makes each carrier group a leaf. No collection
            // is nested below a carrier.
            List<IRepeatedAttributesCollection> componentCarrierResultsCollections = new List<IRepeatedAttributesCollection>(0);
            // Carrier groups hold attributes only. Adding a nested collection would mean filling
            // the list above.
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(componentCarrierResultAttributes, componentCarrierResultsCollections);
        }

        /// <summary>
        /// Per-offset callback for the collection created in CreateOffsetResultsGroup. Like the
        /// carrier callback, it gets the subblock position from parent.IndexAttribute and adds only
        /// the offset index passed to it.
        /// </summary>
        public static IRepeatedAttributeGroup CreateOffsetResultsInstance(
            IRepeatedAttributesCollection parent,
            int index)
        {
            // Returns the 24 offset attributes in the order of the Add calls in
            // CreateOffsetResults.
            List<IDriverAttribute> offsetResultAttributes = CreateOffsetResults(parent.IndexAttribute, index);

            // Offsets are leaves too: an empty child list, so the tree has no level below offsets.
            List<IRepeatedAttributesCollection> offsetResultsCollections = new List<IRepeatedAttributesCollection>(0);
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(offsetResultAttributes, offsetResultsCollections);
        }

        /// <summary>
        /// Builds the three values for one subblock: frequency, integration bandwidth and power.
        /// The frequency selector uses the Subblock specifier and has no Result key. Bandwidth and
        /// power add Result 0 and use the SubblockResult specifier. The two specifiers are separate
        /// keys, so a selector copied from one of these attributes to another must keep its own
        /// specifier and Result entry.
        /// </summary>
        private static List<IDriverAttribute> CreateSubblockResults(int index)
        {
            List<IDriverAttribute> subblockResults = new List<IDriverAttribute>();

            // Example for subblock 1: the selector is {Signal: 0, Subblock: 1}. The default is
            // NaN, the range checker accepts any double from negative to positive infinity, and
            // FrequencyFormatter controls display instead of a digit count and mode.
            subblockResults.Add(AttributeFactory.CreateDoubleAttribute(
                                    AttributeAccess.Read,
                                    UpdateBehavior.None,
                                    AttributeId.Frequency,
                                    new Dictionary<string, int> { { SelectorString.Signal, 0 }, { AttributeIdLTESpecifier.Subblock, index } },
                                    true,
                                    true,
                                    ResultNames.SubblockFrequency,
                                    AttributeTag.SubblockFrequency.ToString(),
                                    SubblockFolder,
                                    new MeasurementResultStateChecker(MeasurementEnabledTag),
                                    double.NaN,
                                    new DefaultMetricUnitsChecker(Units.Hertz),
                                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                    new FrequencyFormatter(),
                                    true));

            // Example for subblock 1: the selector is {Signal: 0, Result: 0, SubblockResult: 1}.
            // The value is in hertz, shown with 6 digits in AutoPrecision mode, unlike the power
            // values, which use 2 digits in FixedPrecision mode.
            subblockResults.Add(AttributeFactory.CreateDoubleAttribute(
                                    AttributeAccess.Read,
                                    UpdateBehavior.None,
                                    AttributeId.IntegrationBandwidth,
                                    new Dictionary<string, int>
                                        { { SelectorString.Signal, 0 }, { SelectorString.Result, 0 }, { AttributeIdLTESpecifier.SubblockResult, index } },
                                    true,
                                    true,
                                    ResultNames.SubblockIntegrationBandwitdh,
                                    AttributeTag.SubblockIntegrationBandwidth.ToString(),
                                    SubblockFolder,
                                    new MeasurementResultStateChecker(MeasurementEnabledTag),
                                    double.NaN,
                                    new DefaultMetricUnitsChecker(Units.Hertz),
                                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                    6,
                                    DoubleFormattingMode.AutoPrecision,
                                    true));

            // Uses the same selector as the bandwidth above. The value is in dBm with 2 digits in
            // FixedPrecision mode and NaN as the default, the format used for all power values in
            // this class.
            subblockResults.Add(AttributeFactory.CreateDoubleAttribute(
                                    AttributeAccess.Read,
                                    UpdateBehavior.None,
                                    AttributeId.Power,
                                    new Dictionary<string, int>
                                        { { SelectorString.Signal, 0 }, { SelectorString.Result, 0 }, { AttributeIdLTESpecifier.SubblockResult, index } },
                                    true,
                                    true,
                                    ResultNames.SubblockPower,
                                    AttributeTag.SubblockPower.ToString(),
                                    SubblockFolder,
                                    new MeasurementResultStateChecker(MeasurementEnabledTag),
                                    double.NaN,
                                    new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                    2,
                                    DoubleFormattingMode.FixedPrecision,
                                    true));

            // Three attributes in the order frequency, bandwidth, power. This order is the order
            // the group receives them.
            return subblockResults;
        }

        /// <summary>
        /// Builds six values for one component carrier. Every selector comes from
        /// AttributeUtility.AppendSelectorString with parentIndexAttribute and this carrier index.
        /// Frequency uses the Carrier specifier and the other five use CarrierResult. Frequency and
        /// integration bandwidth use DefaultStateChecker. The remaining four use
        /// MeasurementResultStateChecker with the shared tag, as every other result attribute in
        /// this class does.
        /// </summary>
        private static List<IDriverAttribute> CreateComponentCarrierResults(IDriverAttribute parentIndexAttribute, int index)
        {
            List<IDriverAttribute> carrierResults = new List<IDriverAttribute>();

            // The selector built with the Carrier specifier then goes through
            // RemoveSpecifierFromSelectorStringDictionary with SelectorString.Result. That removes
            // the Result key, which the parent index attribute's selector holds as Result 0. The
            // five CarrierResult attributes below skip this step and keep it. Frequency is
            // formatted by FrequencyFormatter in hertz.
            carrierResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.Frequency,
                                   SelectorStringUtility.RemoveSpecifierFromSelectorStringDictionary(
                                                             AttributeUtility.AppendSelectorString(parentIndexAttribute, AttributeIdLTESpecifier.Carrier, index),
                                                             SelectorString.Result),
                                   true,
                                   true,
                                   ResultNames.CarrierFrequency,
                                   AttributeTag.CarrierFrequency.ToString(),
                                   CarrierFolder,
                                   new DefaultStateChecker(),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   new FrequencyFormatter(),
                                   true));

            // CarrierResult selector built from the same parent attribute and index. Like the
            // subblock bandwidth, it uses 6 digits in AutoPrecision mode. It takes
            // DefaultStateChecker instead of the measurement-enabled checker used by the power
            // values that follow.
            carrierResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.IntegrationBandwidth,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.CarrierResult, index),
                                   true,
                                   true,
                                   ResultNames.CarrierIntegrationBandwitdh,
                                   AttributeTag.CarrierIntegrationBandwidth.ToString(),
                                   CarrierFolder,
                                   new DefaultStateChecker(),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   6,
                                   DoubleFormattingMode.AutoPrecision,
                                   true));

            // First of the four carrier values checked by MeasurementResultStateChecker. Absolute
            // integrated power is in dBm with 2 digits in FixedPrecision mode and a NaN default.
            carrierResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.AbsoluteIntegratedPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.CarrierResult, index),
                                   true,
                                   true,
                                   ResultNames.CarrierAbsoluteIntegratedPower,
                                   AttributeTag.CarrierAbsoluteIntegratedPower.ToString(),
                                   CarrierFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Relative counterpart of the value above. The unit is dB instead of dBm; the
            // selector, checker, default and format are the same.
            carrierResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.RelativeIntegratedPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.CarrierResult, index),
                                   true,
                                   true,
                                   ResultNames.CarrierRelativeIntegratedPower,
                                   AttributeTag.CarrierRelativeIntegratedPower.ToString(),
                                   CarrierFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Decibel),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Absolute peak power in dBm. It shares the CarrierResult selector and the 2-digit
            // fixed format with the integrated-power values.
            carrierResults.Add(AttributeFactory.CreateDoubleAttribute(
                                    AttributeAccess.Read,
                                    UpdateBehavior.None,
                                    AttributeId.AbsolutePeakPower,
                                    AttributeUtility.AppendSelectorString(
                                                         parentIndexAttribute, AttributeIdLTESpecifier.CarrierResult, index),
                                    true,
                                    true,
                                    ResultNames.CarrierAbsolutePeakPower,
                                    AttributeTag.CarrierAbsolutePeakPower.ToString(),
                                    CarrierFolder,
                                    new MeasurementResultStateChecker(MeasurementEnabledTag),
                                    double.NaN,
                                    new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                    2,
                                    DoubleFormattingMode.FixedPrecision,
                                    true));

            // The display name comes from ResultNames.CarrierPeakFrequency and the tag from
            // AttributeTag.CarrierPeakPowerFrequency. These two identifiers differ, so a search by
            // one of them will not find the other. The value is in hertz and uses
            // FrequencyFormatter, like the carrier frequency.
            carrierResults.Add(AttributeFactory.CreateDoubleAttribute(
                                    AttributeAccess.Read,
                                    UpdateBehavior.None,
                                    AttributeId.PeakFrequency,
                                    AttributeUtility.AppendSelectorString(
                                                         parentIndexAttribute, AttributeIdLTESpecifier.CarrierResult, index),
                                    true,
                                    true,
                                    ResultNames.CarrierPeakFrequency,
                                    AttributeTag.CarrierPeakPowerFrequency.ToString(),
                                    CarrierFolder,
                                    new MeasurementResultStateChecker(MeasurementEnabledTag),
                                    double.NaN,
                                    new DefaultMetricUnitsChecker(Units.Hertz),
                                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                    new FrequencyFormatter(),
                                    true));

            // Six attributes: frequency, bandwidth, two integrated powers, peak power and peak
            // frequency, in that order.
            return carrierResults;
        }

        /// <summary>
        /// Builds 24 values for one offset in four runs of Add calls: seven lower-offset margin,
        /// start and stop values; the same seven for the upper offset; five lower-offset integrated
        /// and peak values; and the matching five upper ones. List order is Add order, so inserting
        /// an attribute shifts every later position. Start and stop frequencies use the Offset
        /// specifier, and the other 20 use OffsetResult.
        /// </summary>
        private static List<IDriverAttribute> CreateOffsetResults(
            IDriverAttribute parentIndexAttribute,
            int index)
        {
            // Filled by the Add calls below and returned unchanged.
            List<IDriverAttribute> offsetResults = new List<IDriverAttribute>();

            // Pass/fail status as an enum of long: 0 maps to ResultNames.Fail and 1 to
            // ResultNames.Pass. The default is 0, which is the Fail entry. The selector joins the
            // parent index attribute with OffsetResult and this offset index.
            offsetResults.Add(AttributeFactory.CreateEnumAttribute<long>(
                                  AttributeAccess.Read,
                                  UpdateBehavior.None,
                                  AttributeId.LowerOffsetMeasurementStatus,
                                  AttributeUtility.AppendSelectorString(
                                                       parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                  true,
                                  true,
                                  ResultNames.LowerOffsetMeasurementStatus,
                                  AttributeTag.LowerOffsetMeasurementStatus.ToString(),
                                  OffsetMeasurementFolder,
                                  new MeasurementResultStateChecker(MeasurementEnabledTag),
                                  new Dictionary<long, string> { { 0, ResultNames.Fail }, { 1, ResultNames.Pass } },
                                  0,
                                  true,
                                  false));

            // Lower margin in dB. It uses the OffsetResult selector, 2 digits in FixedPrecision
            // mode and a NaN default, as does every double attribute in this class.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetMargin,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetMargin,
                                   AttributeTag.LowerOffsetMargin.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Decibel),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Lower MarginAbsolutePower in dBm. Same selector and format as the margin above; only
            // the id, name, tag and unit checker differ.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetMarginAbsolutePower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetMarginAbsolutePower,
                                   AttributeTag.LowerOffsetMarginAbsolutePower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Lower MarginRelativePower in dB. Only the unit checker and identifiers differ from
            // the absolute value above.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetMarginRelativePower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetMarginRelativePower,
                                   AttributeTag.LowerOffsetMarginRelativePower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Decibel),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Lower MarginFrequency in hertz. FrequencyFormatter takes the place of the precision
            // and mode arguments, so this overload takes one argument fewer than the power
            // attributes.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetMarginFrequency,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetMarginFrequency,
                                   AttributeTag.LowerOffsetMarginFrequency.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   new FrequencyFormatter(),
                                   true));

            // The start frequency uses the Offset specifier instead of OffsetResult, as do the
            // lower stop, upper start and upper stop attributes. For offset 3 the selector comes
            // from AppendSelectorString(parentIndexAttribute, AttributeIdLTESpecifier.Offset, 3).
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetStartFrequency,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.Offset, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetStartFrequency,
                                   AttributeTag.LowerOffsetStartFrequency.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   new FrequencyFormatter(),
                                   true));

            // Pairs with the start frequency above and uses the same Offset specifier, hertz unit
            // checker and FrequencyFormatter.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetStopFrequency,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.Offset, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetStopFrequency,
                                   AttributeTag.LowerOffsetStopFrequency.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   new FrequencyFormatter(),
                                   true));

            // Start of the upper-offset run, which mirrors the seven lower attributes in the same
            // order. Status again maps 0 to Fail and 1 to Pass, with default 0.
            offsetResults.Add(AttributeFactory.CreateEnumAttribute<long>(
                                  AttributeAccess.Read,
                                  UpdateBehavior.None,
                                  AttributeId.UpperOffsetMeasurementStatus,
                                  AttributeUtility.AppendSelectorString(
                                                       parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                  true,
                                  true,
                                  ResultNames.UpperOffsetMeasurementStatus,
                                  AttributeTag.UpperOffsetMeasurementStatus.ToString(),
                                  OffsetMeasurementFolder,
                                  new MeasurementResultStateChecker(MeasurementEnabledTag),
                                  new Dictionary<long, string> { { 0, ResultNames.Fail }, { 1, ResultNames.Pass } },
                                  0,
                                  true,
                                  false));

            // Upper margin in dB. Every argument matches LowerOffsetMargin except the id, name and
            // tag, so a change to one side usually needs the same change on the other.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetMargin,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetMargin,
                                   AttributeTag.UpperOffsetMargin.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Decibel),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Upper MarginAbsolutePower in dBm with the OffsetResult selector and 2 fixed digits.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetMarginAbsolutePower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetMarginAbsolutePower,
                                   AttributeTag.UpperOffsetMarginAbsolutePower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Upper MarginRelativePower in dB, the relative partner of the value above.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetMarginRelativePower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetMarginRelativePower,
                                   AttributeTag.UpperOffsetMarginRelativePower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Decibel),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Upper MarginFrequency in hertz, shown through FrequencyFormatter.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetMarginFrequency,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetMarginFrequency,
                                   AttributeTag.UpperOffsetMarginFrequency.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   new FrequencyFormatter(),
                                   true));

            // Upper start frequency, addressed with the Offset specifier like the lower start and
            // stop values.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetStartFrequency,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.Offset, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetStartFrequency,
                                   AttributeTag.UpperOffsetStartFrequency.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   new FrequencyFormatter(),
                                   true));

            // Ends the upper seven. The stop frequency uses the Offset specifier, and the power
            // run that follows returns to OffsetResult.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetStopFrequency,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.Offset, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetStopFrequency,
                                   AttributeTag.UpperOffsetStopFrequency.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   new FrequencyFormatter(),
                                   true));

            // Start of the power run: five lower-offset integrated and peak values, all with
            // OffsetResult selectors. Absolute values are in dBm and relative values in dB, all
            // with 2 digits in FixedPrecision mode.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetAbsoluteIntegratedPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetAbsoluteIntegratedPower,
                                   AttributeTag.LowerOffsetAbsoluteIntegratedPower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Lower relative integrated power in dB, the partner of the absolute value above.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetRelativeIntegratedPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetRelativeIntegratedPower,
                                   AttributeTag.LowerOffsetRelativeIntegratedPower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Decibel),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Lower absolute peak power in dBm.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetAbsolutePeakPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetAbsolutePeakPower,
                                   AttributeTag.LowerOffsetAbsolutePeakPower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Lower relative peak power in dB.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetRelativePeakPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetRelativePeakPower,
                                   AttributeTag.LowerOffsetRelativePeakPower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Decibel),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Lower peak frequency in hertz with FrequencyFormatter. It closes the lower
            // five-value run.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.LowerOffsetPeakFrequency,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.LowerOffsetPeakFrequency,
                                   AttributeTag.LowerOffsetPeakFrequency.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   new FrequencyFormatter(),
                                   true));

            // Upper five-value run, in the same order as the lower one: absolute and relative
            // integrated power, absolute and relative peak power, peak frequency.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetAbsoluteIntegratedPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetAbsoluteIntegratedPower,
                                   AttributeTag.UpperOffsetAbsoluteIntegratedPower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Upper relative integrated power in dB.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetRelativeIntegratedPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetRelativeIntegratedPower,
                                   AttributeTag.UpperOffsetRelativeIntegratedPower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Decibel),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Upper absolute peak power in dBm.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetAbsolutePeakPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetAbsolutePeakPower,
                                   AttributeTag.UpperOffsetAbsolutePeakPower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Upper relative peak power in dB.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetRelativePeakPower,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetRelativePeakPower,
                                   AttributeTag.UpperOffsetRelativePeakPower.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Decibel),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   2,
                                   DoubleFormattingMode.FixedPrecision,
                                   true));

            // Upper peak frequency in hertz with FrequencyFormatter. This is the last attribute
            // added, position 23 in the list.
            offsetResults.Add(AttributeFactory.CreateDoubleAttribute(
                                   AttributeAccess.Read,
                                   UpdateBehavior.None,
                                   AttributeId.UpperOffsetPeakFrequency,
                                   AttributeUtility.AppendSelectorString(
                                                        parentIndexAttribute, AttributeIdLTESpecifier.OffsetResult, index),
                                   true,
                                   true,
                                   ResultNames.UpperOffsetPeakFrequency,
                                   AttributeTag.UpperOffsetPeakFrequency.ToString(),
                                   OffsetMeasurementFolder,
                                   new MeasurementResultStateChecker(MeasurementEnabledTag),
                                   double.NaN,
                                   new DefaultMetricUnitsChecker(Units.Hertz),
                                   new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                   new FrequencyFormatter(),
                                   true));

            // Holds 24 attributes: 7 + 7 + 5 + 5.
            return offsetResults;
        }

        /// <summary>
        /// Creates the two child collections of one subblock from its index. Carriers are added
        /// before offsets, so the carrier collection is at position 0 of the returned list and the
        /// offset collection at position 1.
        /// </summary>
        private static List<IRepeatedAttributesCollection> CreateSubblockResultsCollections(IRepeatedAttributesCollection parent, int index)
        {
            // Receives the single-element lists returned by the two group methods.
            List<IRepeatedAttributesCollection> subblockResultsCollections = new List<IRepeatedAttributesCollection>();

            // AddRange is used because each group method returns a list, not one collection. The
            // list here contains one carrier collection.
            subblockResultsCollections.AddRange(CreateComponentCarrierResultsGroup(index));

            // The offset collection is appended after the carriers. Reversing these two calls
            // would reverse their positions in the subblock group.
            subblockResultsCollections.AddRange(CreateOffsetResultsGroup(index));

            // Two collections for every subblock index.
            return subblockResultsCollections;
        }

        /// <summary>
        /// Creates the offset collection for one subblock from three parts: a count attribute read
        /// for this subblock, an OffsetIndex enum attribute, and CreateOffsetResultsInstance as the
        /// per-offset callback. Returns a list with exactly one element.
        /// </summary>
        private static List<IRepeatedAttributesCollection> CreateOffsetResultsGroup(int index)
        {
            // Gets one Add call, so it always holds a single collection.
            List<IRepeatedAttributesCollection> offsetResultsGroup = new List<IRepeatedAttributesCollection>();

            // Number of offsets for this subblock. The selector is Signal 0 plus Subblock index,
            // with no Result key. Range(0, int.MaxValue) accepts zero offsets, while the subblock
            // and carrier counts have a minimum of 1. The default is still 1.
            IRFmxAttribute numberOfOffsetsAttribute = AttributeFactory.CreateIntegerCoercibleAttribute(
                AttributeAccess.Read,
                UpdateBehavior.None,
                AttributeId.NumberOfOffsets,
                new Dictionary<string, int> { { SelectorString.Signal, 0 }, { AttributeIdLTESpecifier.Subblock, index } },
                true,
                true,
                ResultNames.NumberOfOffsets,
                AttributeTag.NumberOfOffsets.ToString(),
                OffsetMeasurementFolder,
                new MeasurementResultStateChecker(MeasurementEnabledTag),
                1,
                new DefaultMetricUnitsChecker(Units.Unitless),
                new Range(0, int.MaxValue),
                true);

            // The offset index attribute has the selector {Signal: 0, Result: 0, Subblock: index}.
            // CreateOffsetResultsInstance later reads parent.IndexAttribute from this collection
            // and passes it to CreateOffsetResults as parentIndexAttribute. UpdateBehavior is
            // Always here and None for SubblockIndex. The enum map starts with only 0 mapped to
            // "0".
            offsetResultsGroup.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                              numberOfOffsetsAttribute,
                              AttributeFactory.CreateEnumAttribute<long>(
                                                  AttributeAccess.Read,
                                                  UpdateBehavior.Always,
                                                  AttributeId.OffsetIndex,
                                                  new Dictionary<string, int>
                                                      { { SelectorString.Signal, 0 }, { SelectorString.Result, 0 }, { AttributeIdLTESpecifier.Subblock, index } },
                                                  false,
                                                  true,
                                                  ResultNames.OffsetIndex,
                                                  AttributeTag.OffsetIndex.ToString(),
                                                  OffsetMeasurementFolder,
                                                  new MeasurementResultStateChecker(MeasurementEnabledTag),
                                                  new Dictionary<long, string> { { 0, "0" } },
                                                  0,
                                                  true,
                                                  false),
                              CreateOffsetResultsInstance));

            // Returned to CreateSubblockResultsCollections, which appends it after the carriers.
            return offsetResultsGroup;
        }

        /// <summary>
        /// Same structure as the offset group, for component carriers: a count, a
        /// ComponentCarrierIndex enum, and CreateComponentCarrierResultsInstance as the per-carrier
        /// callback. Returns a list with one element.
        /// </summary>
        private static List<IRepeatedAttributesCollection> CreateComponentCarrierResultsGroup(int index)
        {
            // Gets one Add call, so it holds a single collection.
            List<IRepeatedAttributesCollection> componentCarrierResultsGroup = new List<IRepeatedAttributesCollection>();

            // Number of component carriers in this subblock. The selector is Signal 0 plus
            // Subblock index, and the attribute is filed in CarrierFolder. Range(1, int.MaxValue)
            // sets the minimum at 1 carrier, and the default is 1.
            IRFmxAttribute numberOfComponentCarriersAttribute = AttributeFactory.CreateIntegerCoercibleAttribute(
                AttributeAccess.Read,
                UpdateBehavior.None,
                AttributeId.NumberOfComponentCarriers,
                new Dictionary<string, int> { { SelectorString.Signal, 0 }, { AttributeIdLTESpecifier.Subblock, index } },
                true,
                true,
                ResultNames.NumberOfComponentCarriers,
                AttributeTag.NumberOfComponentCarriers.ToString(),
                CarrierFolder,
                new MeasurementResultStateChecker(MeasurementEnabledTag),
                1,
                new DefaultMetricUnitsChecker(Units.Unitless),
                new Range(1, int.MaxValue),
                true);

            // The carrier index attribute's selector adds Result 0 to the count's selector. This
            // selector is the parentIndexAttribute that every carrier attribute is built from. It
            // uses UpdateBehavior Always and the same 0-to-"0" seed as the offset index.
            componentCarrierResultsGroup.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                              numberOfComponentCarriersAttribute,
                              AttributeFactory.CreateEnumAttribute<long>(
                                                  AttributeAccess.Read,
                                                  UpdateBehavior.Always,
                                                  AttributeId.ComponentCarrierIndex,
                                                  new Dictionary<string, int>
                                                      { { SelectorString.Signal, 0 }, { SelectorString.Result, 0 }, { AttributeIdLTESpecifier.Subblock, index } },
                                                  false,
                                                  true,
                                                  ResultNames.ComponentCarrierIndex,
                                                  AttributeTag.ComponentCarrierIndex.ToString(),
                                                  CarrierFolder,
                                                  new MeasurementResultStateChecker(MeasurementEnabledTag),
                                                  new Dictionary<long, string> { { 0, "0" } },
                                                  0,
                                                  true,
                                                  false),
                              CreateComponentCarrierResultsInstance));

            // A single carrier collection, placed first among the subblock's children.
            return componentCarrierResultsGroup;
        }

        #endregion Measurement Results Collections
    }
}
