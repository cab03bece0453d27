/*
 * Builds a lookup of the specific cultures the runtime reports, keyed by LCID, once per process in
 * the static constructor. Each entry holds a label made from the LCID and English name, the
 * culture name, and a "Flag-" key taken from the part after the first dash. Enumerate and Find
 * only read this table.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Norrovio.OntologyDesigner.Common.Common
{
    public class CultureDescription
    {
        public CultureDescription(int lcid, string name, string code, string flag)
        {
            LCID = lcid;
            Name = name;
            Code = code;
            Flag = flag;
        }

        public int LCID { get; private set; }
        public string Name { get; private set; }
        public string Code { get; private set; }
        public string Flag { get; private set; }
    }

    public static class CultureDescriptions
    {
        private static readonly Dictionary<int, CultureDescription> List;

        private static string ExtractCountryCode(string code)
        {
            Regex regexObj = new Regex(@"[a-zA-Z]+-([a-zA-Z]+).*");
            Match matchResult = regexObj.Match(code);
            // The pattern has one capture group, so the group count check passes even without a
            // match, and then group 1 is empty: "en-US" gives "us", while "en" gives "".
            return matchResult.Groups.Count > 1 ? matchResult.Groups[1].Value.ToLowerInvariant() : "";
        }

        static CultureDescriptions()
        {
            List = new Dictionary<int, CultureDescription>();
            foreach (CultureInfo info in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                // Several cultures can report the same LCID, and Dictionary.Add throws on a
                // duplicate key, so the first culture seen keeps the slot.
                if (List.ContainsKey(info.LCID))
                    continue;
                // For "en-US" the flag key is "Flag-us"; a name without a dash yields just
                // "Flag-".
                List.Add(info.LCID, new CultureDescription(info.LCID, info.LCID.ToString() + " - " + info.EnglishName, info.Name, "Flag-" + ExtractCountryCode(info.Name).ToLower()));
            }
        }

        public static IEnumerable<CultureDescription> Enumerate()
        {
            // Hands out the dictionary's live value collection rather than a copy.
            return List.Values;
        }

        public static CultureDescription Find(int lcid)
        {
            if (List.ContainsKey(lcid))
                return List[lcid];
            // An unknown LCID yields null instead of throwing, so callers must check the result.
            return null;
        }
    }
}
