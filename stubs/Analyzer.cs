// Stand-in for the analyzer (a device): it holds measured values and traces read from a file and
// answers reads by attribute id and selector. Not a real instrument or driver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Lines are "attributeId selector value", "spectrum selector startHz stepHz v1 v2 ..." or
    /// "mask selector startHz stepHz v1 v2 ..."; '#' starts a comment.
    /// </summary>
    public sealed class Analyzer
    {
        private readonly Dictionary<(int, string), string> values = new Dictionary<(int, string), string>();
        private readonly Dictionary<(string, string), Spectrum> traces = new Dictionary<(string, string), Spectrum>();

        public Analyzer(IEnumerable<string> lines)
        {
            foreach (string line in lines)
            {
                string[] fields = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0)
                {
                    continue;
                }
                if (fields.Length < 3)
                {
                    throw new FormatException($"Analyzer line '{line}' needs at least three fields.");
                }
                if (fields[0] is "spectrum" or "mask")
                {
                    double[] numbers = fields.Skip(2).Select(field => double.Parse(field, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
                    traces[(fields[0], fields[1])] = new Spectrum(numbers[0], numbers.ElementAtOrDefault(1), numbers.Skip(2).ToArray());
                }
                else
                {
                    values[(int.Parse(fields[0], CultureInfo.InvariantCulture), fields[1])] = string.Join(" ", fields.Skip(2));
                }
            }
        }

        public bool TryRead(int attributeId, string selector, out string value)
        {
            return values.TryGetValue((attributeId, selector), out value);
        }

        public Spectrum Fetch(string kind, string selector)
        {
            return traces.TryGetValue((kind, selector), out Spectrum trace) ? trace : throw new KeyNotFoundException($"The analyzer holds no {kind} at {selector}.");
        }
    }
}
