using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Evtavo.Platform.Model.Data.ScreenContrl;
using Evtavo.Public.Net.Common;
using Xunit;

namespace Evtavo.Tests.P008
{
    // The six language files the program ships (its language menu lists the Language folder) are
    // resource dictionaries of strings with one key set, and that set holds every key the part folders' code
    // and XAML ask for. WPF does not load here, so the files are read as XML.
    public class LanguageFilesTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly Regex[] CodeKeys =
        {
            new Regex(@"(?:GetResource(?:<string>)?|FindResource|TryFindResource|ShowResource)\s*\(\s*[@$]?""([^""{}]+)""\s*[,)]"),
            new Regex(@"(?:GetResource|ShowResource)\(\s*[^;()""]*\?\s*""([^""]+)""\s*:\s*""([^""]+)"""),
            new Regex(@"(?:new (?:DialogTipWindow|ShowTipsAndNeverTip)|SetTips)\(\s*""([^""]+)"""),
            new Regex(@"showSource\([\s\S]*?\},\s*""([^""]+)""\)"),
        };

        private static readonly Regex XamlKeys = new Regex(@"\{(?:DynamicResource|StaticResource)\s+(?:ResourceKey=)?([^}\s,]+)\s*\}");

        [Fact]
        public void EachLanguageHoldsEveryKeyTheProgramAsksFor()
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
            Assert.Equal(new[] { "EN", "ES", "FR", "JP", "KR", "ZH" },
                Directory.GetFiles(shipped, "*.xaml").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x));

            HashSet<string> used = UsedKeys();
            string[] first = null;
            foreach (string file in Directory.GetFiles(shipped, "*.xaml"))
            {
                XElement dictionary = XDocument.Load(file).Root;
                Assert.Equal("ResourceDictionary", dictionary.Name.LocalName);
                Assert.All(dictionary.Elements(), e => Assert.Equal("{clr-namespace:System;assembly=mscorlib}String", e.Name.ToString()));
                string[] keys = dictionary.Elements().Select(e => (string)e.Attribute(Xaml + "Key")).OrderBy(k => k, StringComparer.Ordinal).ToArray();
                Assert.Equal(keys.Distinct().Count(), keys.Length);
                Assert.Equal(first = first ?? keys, keys);
                Assert.Equal("", string.Join(" ", used.Except(keys).OrderBy(k => k)));
            }
        }

        /// <summary>The keys the part folders name, with those built from numbers and enum names.</summary>
        private static HashSet<string> UsedKeys()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Evtavo.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            var files = Directory.GetDirectories(root, "0??_*")
                .SelectMany(d => Directory.GetFiles(d, "*.*", SearchOption.AllDirectories))
                .Where(f => !Regex.IsMatch(f, @"[\\/](bin|obj|Language)[\\/]") && (f.EndsWith(".cs") || f.EndsWith(".xaml")))
                .ToDictionary(f => f, File.ReadAllText);
            // Keys of styles, brushes, converters and templates that the XAML itself defines are no texts.
            var defined = new HashSet<string>(files.Where(f => f.Key.EndsWith(".xaml"))
                .SelectMany(f => Regex.Matches(f.Value, @"x:Key=""([^""]+)""").Cast<Match>().Select(m => m.Groups[1].Value)));
            var used = new HashSet<string>(files.SelectMany(f => (f.Key.EndsWith(".cs") ? CodeKeys : new[] { XamlKeys })
                .SelectMany(r => r.Matches(f.Value).Cast<Match>())
                .SelectMany(m => m.Groups.Cast<Group>().Skip(1).Where(g => g.Success).Select(g => g.Value))));
            used.ExceptWith(defined);
            // ErrorCodeConvertToInfo.GetInfo: "ErrorCodeInfo" + a status code; SensorItem: its enums' names.
            used.UnionWith(typeof(StatusCode).GetFields().Where(f => f.IsLiteral).Select(f => "ErrorCodeInfo" + f.GetValue(null)).Where(k => k != "ErrorCodeInfo0"));
            used.UnionWith(Enum.GetNames(typeof(FunctionType)).Concat(Enum.GetNames(typeof(VendorType))));
            return used;
        }
    }
}
