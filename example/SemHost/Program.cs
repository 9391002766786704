// The host application's part: finds the plug-in's factory for the LTE mode, creates the
// measurement and all it describes, applies a settings file, measures on an analyzer file and
// prints the result.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NationalInstruments.InstrumentFramework.RFmx.Lte;
using NationalInstruments.InstrumentFramework.RFmx.Lte.Sem;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

// Finds the plug-in's single factory exported for the LTE mode and builds a host from it with the
// mode's own attributes and offsets collection. It then applies the settings file (first argument)
// and measures on the analyzer file (second argument), and only after that prints the measurement,
// configuration, settings panel tiers, results, results grid, traces and data-capture attributes.
// Because printing comes after measuring, the printed values reflect both files. A wrong argument
// count exits with 2 and a full run with 0.
if (args.Length != 2)
{
    Console.Error.WriteLine("usage: SemHost SETTINGS ANALYZER");
    return 2;
}

// FindFactory uses Single, so the assembly must export exactly one factory type whose mode name is
// "Lte"; finding none or several throws.
IMeasurementFactory factory = MeasurementHost.FindFactory(typeof(MeasurementFactory).Assembly, "Lte");
MeasurementHost host = new MeasurementHost(factory, LteMode.CreateAttributes(), LteMode.CreateCollections());
IMeasurement measurement = host.Measurement;
// A refused line does not stop later lines, so every accepted setting still takes effect, in file
// order.
foreach (string refused in host.ApplySettings(File.ReadLines(args[0])))
{
    Console.WriteLine("Refused: " + refused);
}
// Measure reads only results that are enabled and traces that are shown; anything else keeps the
// value it had before.
host.Measure(new Analyzer(File.ReadLines(args[1])));

// The enabled state comes from the attribute's state checker, evaluated against the host's mode
// and measurement attributes by tag.
string Describe(IDriverAttribute attribute)
{
    return $"{attribute.DisplayName} [{SelectorStringUtility.ToText(attribute.Selector)}] = {attribute.Text} ({(host.IsEnabled(attribute) ? "enabled" : "disabled")})";
}

Console.WriteLine("== Measurement ==");
string mode = factory.GetType().GetCustomAttribute<ExportMeasurementFactoryAttribute>().ModeName;
Console.WriteLine($"Factory: {factory.MeasurementName} for mode {mode}, enabled attribute {factory.MeasurementEnabledAttributeIdentifier}");
Console.WriteLine($"Measurement: {measurement.Name} ({measurement.ShortName})");

Console.WriteLine("== Configuration ==");
// Walk yields each collection's count and index before its groups, so group contents follow the
// count that decides them.
foreach (IDriverAttribute attribute in host.Attributes.Concat(MeasurementHost.Walk(host.AttributeCollections)))
{
    Console.WriteLine("  " + Describe(attribute));
}

Console.WriteLine("== Settings panel ==");
SettingsPanelBuilder builder = new SettingsPanelBuilder();
void PrintRows(IEnumerable<IViewModelAttribute> rows)
{
    foreach (IViewModelAttribute row in rows)
    {
        Console.WriteLine($"  {row.GroupLabel}{(row.GroupLabel.Length > 0 ? " / " : string.Empty)}{row.Label}: {string.Join(", ", row.Attributes.Select(Describe))}");
    }
}
Console.WriteLine("Tier 1");
PrintRows(measurement.SettingsPanel.CreateTier1ViewModelAttributes(builder, host.AttributeDictionary, host.CollectionDictionary));
// This cast throws if the panel does not also support multiple measurements.
var panel = (IMeasurementSettingsPanelMultipleMeasurements)measurement.SettingsPanel;
foreach (IInstrumentPanelsTierTwoListItem item in panel.CreateTierTwoListItems(builder, host.AttributeDictionary, host.CollectionDictionary))
{
    Console.WriteLine($"Tier 2: {item.Label} ({item.MeasurementName})");
    PrintRows(item.ViewModelAttributeListCreator());
}

Console.WriteLine("== Results ==");
foreach (IDriverAttribute result in host.Results.Concat(MeasurementHost.Walk(host.ResultCollections)))
{
    // A star marks a result the measurement lists among its primary results.
    Console.WriteLine((measurement.PrimaryResultsAttributes.Contains(result) ? "* " : "  ") + Describe(result));
}

Console.WriteLine("== Results grid ==");
foreach (ResultsTable table in host.ResultsGrid())
{
    Console.WriteLine($"{table.Folder} {table.Subgroup}: {string.Join(" | ", table.Headers)}");
    foreach (IDriverAttribute[] row in table.Rows)
    {
        Console.WriteLine("  " + string.Join(" | ", row.Select(cell => cell.Text)));
    }
}

Console.WriteLine("== Trace ==");
foreach (ITrace trace in host.Traces)
{
    Console.WriteLine($"{trace.Label}: offsets from {trace.OffsetStartFrequency.Text} to {trace.OffsetStopFrequency.Text}");
    // A trace that is not shown was never fetched by Measure, so casting its spectrum or mask
    // values below would fail.
    if (!MeasurementHost.IsShown(trace))
    {
        Console.WriteLine("  not shown");
        continue;
    }
    Spectrum spectrum = (Spectrum)trace.Spectrum.Value;
    Spectrum mask = (Spectrum)trace.Mask.Value;
    Console.WriteLine($"  frequency | {trace.Spectrum.DisplayName} ({trace.Spectrum.Units}) | {trace.Mask.DisplayName} ({trace.Mask.Units})");
    for (int point = 0; point < spectrum.Values.Count; point++)
    {
        // Point i lies at start plus i times step: start 1e9 Hz and step 1000 Hz put point 2 at
        // 1000002000 Hz. ElementAtOrDefault gives the default value where the mask has fewer
        // points than the spectrum.
        Console.WriteLine($"  {spectrum.StartFrequency + point * spectrum.FrequencyStep} Hz | {spectrum.Values[point]} | {mask.Values.ElementAtOrDefault(point)}");
    }
}

Console.WriteLine("== Data capture ==");
foreach (string tag in measurement.GetDataCaptureConfigurationAttributesTag())
{
    // The indexer throws if a data-capture tag is not among the mode's or measurement's
    // attributes.
    Console.WriteLine($"  {tag}: {Describe(host.AttributeDictionary[tag])}");
}
return 0;
