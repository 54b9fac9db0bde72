// Part of the stand-in for the maker's native PLC compiler PLCCompile.dll: operand text, the
// device ranges it checks them against (DeviceRange.txt beside the program) and the operand
// checks behind the Dll_para* entry points.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace PLCCompile
{
    /// <summary>
    /// One operand of an instruction line. Dev is the device letter ('X', 'Y', 'M', 'A', 'T', 'C',
    /// 'D', 'V', 'Z', 'P', 'N', 'I') or 'K'/'F' for a constant; Num is the device number, the K
    /// value or the bits of the F value. Kn is 1..8 for a bit group such as K2X0, else 0. VZ is the
    /// index register as number * 2 (+1 for Z), or -1.
    /// </summary>
    internal class Operand
    {
        public char Dev;
        public int Num;
        public int Kn;
        public int VZ = -1;

        public bool IsBit { get { return Kn == 0 && "XYMATC".IndexOf(Dev) >= 0; } }

        public override string ToString()
        {
            string s;
            switch (Dev)
            {
                case 'K':
                    s = "K" + Num.ToString(CultureInfo.InvariantCulture);
                    break;
                case 'F':
                    s = "F" + BitConverter.ToSingle(BitConverter.GetBytes(Num), 0).ToString("R", CultureInfo.InvariantCulture);
                    break;
                case 'I':
                    s = Devices.ILabelText(Num);
                    break;
                default:
                    s = (Kn > 0 ? "K" + Kn : "") + Dev + Num.ToString(CultureInfo.InvariantCulture);
                    break;
            }
            if (VZ >= 0)
            {
                s += ((VZ & 1) == 0 ? "V" : "Z") + (VZ >> 1);
            }
            return s;
        }
    }

    internal static class Devices
    {
        private class Group
        {
            public string Name = "";
            public int Start, End;
        }

        private static Dictionary<char, List<Group>> m_Ranges;
        private static readonly Regex DevPattern = new Regex(@"^([XYMATCDPN])(\d+)(?:([VZ])(\d+))?$");
        private static readonly Regex VZPattern = new Regex(@"^([VZ])(\d+)$");

        /// <summary>
        /// Ranges of the first machine section of DeviceRange.txt beside the program, else of a
        /// resource of that name in the program's assemblies.
        /// Without it every device is out of range.
        /// </summary>
        private static Dictionary<char, List<Group>> Ranges
        {
            get
            {
                if (m_Ranges == null)
                {
                    m_Ranges = new Dictionary<char, List<Group>>();
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceRange.txt");
                    if (File.Exists(path))
                        ReadRanges(File.ReadAllLines(path));
                    else
                        ReadRangeResource();
                }
                return m_Ranges;
            }
        }

        private static void ReadRangeResource()
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                foreach (string name in asm.GetManifestResourceNames())
                {
                    if (!name.EndsWith(".DeviceRange.txt")) continue;
                    using (StreamReader reader = new StreamReader(asm.GetManifestResourceStream(name)))
                        ReadRanges(reader.ReadToEnd().Split('\n'));
                    return;
                }
            }
        }

        // Format: "[model]", then per type "DevType=X", "Group=n", "GP1_Name=..", "GP1_Start=0",
        // "GP1_End=..". A second section header ends the first.
        private static void ReadRanges(string[] lines)
        {
            bool inSection = false;
            char dev = ' ';
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                {
                    if (inSection) break;
                    inSection = true;
                    continue;
                }
                int eq = line.IndexOf('=');
                if (!inSection || eq < 0) continue;
                string key = line.Substring(0, eq).Trim(), val = line.Substring(eq + 1).Trim();
                int under = key.IndexOf('_');
                int n;
                if (key == "DevType" && val.Length == 1)
                {
                    dev = val[0];
                }
                else if (key == "Group" && int.TryParse(val, out n))
                {
                    List<Group> list = new List<Group>();
                    for (int i = 0; i < n; i++) list.Add(new Group());
                    m_Ranges[dev] = list;
                }
                else if (under > 2 && m_Ranges.ContainsKey(dev) && int.TryParse(key.Substring(2, under - 2), out n)
                         && n >= 1 && n <= m_Ranges[dev].Count)
                {
                    Group g = m_Ranges[dev][n - 1];
                    string field = key.Substring(under + 1);
                    int v;
                    if (field == "Name") g.Name = val;
                    else if (field == "Start" && int.TryParse(val, out v)) g.Start = v;
                    else if (field == "End" && int.TryParse(val, out v)) g.End = v;
                }
            }
        }

        public static bool InRange(char dev, int num)
        {
            List<Group> list;
            if (Ranges.TryGetValue(dev, out list))
            {
                foreach (Group g in list)
                {
                    if (num >= g.Start && num <= g.End) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Interrupt labels are written as a group name of two characters and the number inside
        /// the group, e.g. "I0" + "01"; the label number is that number plus the group's start.
        /// Returns -1 when the text is no interrupt label.
        /// </summary>
        public static int ILabelNumber(string s)
        {
            List<Group> list;
            int n;
            if (s == null || s.Length < 3 || !Ranges.TryGetValue('I', out list)) return -1;
            foreach (Group g in list)
            {
                if (g.Name.Length == 2 && s.StartsWith(g.Name) && IsDigits(s.Substring(2))
                    && int.TryParse(s.Substring(2), out n) && n + g.Start <= g.End)
                    return n + g.Start;
            }
            return -1;
        }

        public static string ILabelText(int num)
        {
            List<Group> list;
            if (Ranges.TryGetValue('I', out list))
            {
                foreach (Group g in list)
                {
                    if (g.Name.Length == 2 && num >= g.Start && num <= g.End)
                        return g.Name + (num - g.Start).ToString("D2");
                }
            }
            return null;
        }

        private static bool IsDigits(string s)
        {
            if (s.Length == 0) return false;
            foreach (char c in s)
            {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }

        /// <summary>
        /// Reads one operand; the text must already be upper case. Returns null when it is no
        /// operand. Device numbers are checked against the ranges, constants against 32 bits.
        /// </summary>
        public static Operand Parse(string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            Operand op = new Operand();
            long k;
            float f;
            Match m;
            if (s.Length >= 3 && s[0] == 'K' && char.IsDigit(s[1]) && char.IsLetter(s[2]))
            {
                op = Parse(s.Substring(2));
                if (op == null || "XYMA".IndexOf(op.Dev) < 0 || op.Kn > 0 || s[1] < '1' || s[1] > '8') return null;
                op.Kn = s[1] - '0';
                return op;
            }
            if (s[0] == 'K')
            {
                if (!long.TryParse(s.Substring(1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out k)
                    || k < int.MinValue || k > int.MaxValue) return null;
                op.Dev = 'K';
                op.Num = (int)k;
                return op;
            }
            if (s[0] == 'F')
            {
                if (!float.TryParse(s.Substring(1), NumberStyles.Float, CultureInfo.InvariantCulture, out f)
                    || float.IsInfinity(f) || float.IsNaN(f)) return null;
                op.Dev = 'F';
                op.Num = BitConverter.ToInt32(BitConverter.GetBytes(f), 0);
                return op;
            }
            if ((m = VZPattern.Match(s)).Success)
            {
                op.Dev = s[0];
                if (!int.TryParse(m.Groups[2].Value, out op.Num) || !InRange(op.Dev, op.Num)) return null;
                return op;
            }
            if ((m = DevPattern.Match(s)).Success)
            {
                op.Dev = s[0];
                if (!int.TryParse(m.Groups[2].Value, out op.Num) || !InRange(op.Dev, op.Num)) return null;
                if (m.Groups[3].Success)
                {
                    int idx;
                    if (!int.TryParse(m.Groups[4].Value, out idx) || idx > 7 || !InRange(m.Groups[3].Value[0], idx)) return null;
                    op.VZ = idx * 2 + (m.Groups[3].Value == "Z" ? 1 : 0);
                }
                return op;
            }
            if ((op.Num = ILabelNumber(s)) >= 0)
            {
                op.Dev = 'I';
                return op;
            }
            return null;
        }

        /// <summary>
        /// The check behind the Dll_para* entry points: the text is an operand of the given kind
        /// ('X'..'D', 'P', 'N', 'V' for V or Z, 'K', 'F', 'I'), with a bit group when kn is set and
        /// with an index register only when vz allows it. bits32 widens K to 32 bits.
        /// </summary>
        public static bool Check(string s, char dev, bool kn, bool vz, bool bits32)
        {
            Operand op = Parse(s == null ? null : s.ToUpper());
            if (op == null || (op.Kn > 0) != kn || (!vz && op.VZ >= 0)) return false;
            if (dev == 'V') return op.Dev == 'V' || op.Dev == 'Z';
            if (dev == 'K') return op.Dev == 'K' && (bits32 || (op.Num >= short.MinValue && op.Num <= short.MaxValue));
            return op.Dev == dev;
        }
    }
}
