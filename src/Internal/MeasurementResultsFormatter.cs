/*
 * Supplies the grid layout for LTE SEM offset results as two lookup tables. One table expands a
 * repeated group identifier into its sub group names. The other maps each sub group name to
 * ordered pairs of attribute identifier and column header label. The only group it knows is
 * "Offset", which expands to "Lower" and "Upper", and each of those names keys a twelve-entry list
 * covering the same result quantities for its side. A caller can walk from "Offset" to its two sub
 * groups, and from each sub group to its columns. Any identifier missing from a table yields an
 * empty sequence rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Lte.Sem.Internal
{
    using Resources = NationalInstruments.InstrumentFramework.RFSigAn.Resources;

    /// <summary>
    /// The MeasurementResultsFormatter class provides the measurement results layout
    /// used to display the measurement results in a grid.
    /// </summary>
    class MeasurementResultsFormatter : RFmx.RFSigAn.BaseMeasurementResultsFormatter
    {
        /// <summary>
        /// Sub group names for the "Offset" group. These strings must match the keys of
        /// SubGroupDictionary exactly, because the default Dictionary comparer is ordinal and case
        /// sensitive; a mismatch would make that sub group resolve to no columns.
        /// </summary>
        private static readonly string[] OffsetSubGroups = new string[] { "Lower", "Upper" };
        /// <summary>
        /// Declared after OffsetSubGroups because static initializers run in textual order. If this
        /// line moved above that field, the "Offset" entry would hold a null array.
        /// </summary>
        private static readonly Dictionary<string, string[]> GroupDictionary = new Dictionary<string, string[]>() { { "Offset", OffsetSubGroups } };

        /// <summary>
        /// Ordered columns for the lower side. Item1 is the attribute tag name used to find the
        /// result value, Item2 is the header label shown, and list order is column order.
        /// </summary>
        private static readonly List<Tuple<string, string>> LowerOffsetAttributeList = new List<Tuple<string, string>>() { new Tuple<string, string>(AttributeTag.LowerOffsetMeasurementStatus.ToString(), Resources.Strings.OffsetMeasurementStatusColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetStartFrequency.ToString(), Resources.Strings.OffsetStartFrequencyColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetStopFrequency.ToString(), Resources.Strings.OffsetStopFrequencyColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetMargin.ToString(), Resources.Strings.OffsetMarginColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetMarginAbsolutePower.ToString(), Resources.Strings.OffsetMarginAbsolutePowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetMarginRelativePower.ToString(), Resources.Strings.OffsetMarginRelativePowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetMarginFrequency.ToString(), Resources.Strings.OffsetMarginFrequencyColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetAbsoluteIntegratedPower.ToString(), Resources.Strings.OffsetAbsoluteIntegratedPowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetRelativeIntegratedPower.ToString(), Resources.Strings.OffsetRelativeIntegratedPowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetAbsolutePeakPower.ToString(), Resources.Strings.OffsetAbsolutePeakPowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetRelativePeakPower.ToString(), Resources.Strings.OffsetRelativePeakPowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.LowerOffsetPeakFrequency.ToString(), Resources.Strings.OffsetPeakFrequencyColumnHeaderLabel)
                                                                                                                        };

        /// <summary>
        /// Mirrors the lower list but uses Upper tags. The Item2 labels come from the same
        /// resources, so both sub groups show identical headers and differ only in which attribute
        /// fills each column. When adding a quantity, keep both lists the same length and order.
        /// </summary>
        private static readonly List<Tuple<string, string>> UpperOffsetAttributeList = new List<Tuple<string, string>>() { new Tuple<string, string>(AttributeTag.UpperOffsetMeasurementStatus.ToString(), Resources.Strings.OffsetMeasurementStatusColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetStartFrequency.ToString(), Resources.Strings.OffsetStartFrequencyColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetStopFrequency.ToString(), Resources.Strings.OffsetStopFrequencyColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetMargin.ToString(), Resources.Strings.OffsetMarginColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetMarginAbsolutePower.ToString(), Resources.Strings.OffsetMarginAbsolutePowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetMarginRelativePower.ToString(), Resources.Strings.OffsetMarginRelativePowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetMarginFrequency.ToString(), Resources.Strings.OffsetMarginFrequencyColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetAbsoluteIntegratedPower.ToString(), Resources.Strings.OffsetAbsoluteIntegratedPowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetRelativeIntegratedPower.ToString(), Resources.Strings.OffsetRelativeIntegratedPowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetAbsolutePeakPower.ToString(), Resources.Strings.OffsetAbsolutePeakPowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetRelativePeakPower.ToString(), Resources.Strings.OffsetRelativePeakPowerColumnHeaderLabel),
                                                                                                                           new Tuple<string, string>(AttributeTag.UpperOffsetPeakFrequency.ToString(), Resources.Strings.OffsetPeakFrequencyColumnHeaderLabel)
                                                                                                                         };

        /// <summary>
        /// Must stay below both attribute lists. Static initialization runs in textual order, so
        /// placing this earlier would bind "Lower" and "Upper" to null.
        /// </summary>
        private static readonly Dictionary<string, List<Tuple<string, string>>> SubGroupDictionary = new Dictionary<string, List<Tuple<string, string>>>()
        {
            {"Lower", LowerOffsetAttributeList},
            {"Upper", UpperOffsetAttributeList}
        };

        /// <summary>
        /// Returns the list of repeated attributes for given sub group identifier.
        /// </summary>
        /// <param name="groupIdentifier">Specifies the group identifier</param>
        /// <returns>Repeated attributes list</returns>
        public override IEnumerable<string> GetRepeatedAttributesSubgrouping(string groupIdentifier)
        {
            // For "Offset" this returns the two-element array { "Lower", "Upper" }. Any other
            // identifier falls through to the empty result, including one that differs only in
            // case. A null identifier makes ContainsKey throw ArgumentNullException.
            if (GroupDictionary.ContainsKey(groupIdentifier))
            {
                // Returns the shared static array itself, not a copy of it.
                return GroupDictionary[groupIdentifier];
            }
            // An empty sequence, not null, tells the caller the group has no sub groups.
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Returns the list of attributes based on the subgroup.
        /// </summary>
        public override IEnumerable<Tuple<string, string>> GetAttributeIdentifierAndDisplayNamePairListForSubGroup(string subGroupIdentifier)
        {
            // Example: "Lower" yields the twelve lower-side pairs, starting with the measurement
            // status column and ending with peak frequency. "Offset" itself is not a key in this
            // table, so it yields nothing here.
            if (SubGroupDictionary.ContainsKey(subGroupIdentifier))
            {
                return SubGroupDictionary[subGroupIdentifier];
            }

            // Unknown sub groups produce an empty sequence, so callers can enumerate the result
            // without a null check.
            return Enumerable.Empty<Tuple<string, string>>();
        }

    }
}
