// Part of the stand-in for the maker's native PLC compiler PLCCompile.dll: turns one ladder
// network (the editor's ladder memory, rows of 5-byte cells) into its instruction lines.
using System;
using System.Collections.Generic;

namespace PLCCompile
{
    internal class ILLine
    {
        public int Row, Col, Length;
        public string Text;
    }

    /// <summary>
    /// Cells are 5 bytes: byte 0 row state (first cell: 0x20 table row) and the V7/Z7 mark of an
    /// operand, byte 1 element kind (high nibble) and corner or Kn (low nibble), byte 2 device kind
    /// (low nibble) and a vertical line down from the cell's left edge or an operand's index
    /// register (high nibble), bytes 3-4 the device number, a command code or a compare index.
    /// The network is read as wires joining the points between cells, contacts from point to
    /// point and outputs at the right end; series and parallel parts give LD/AND/OR/ANB/ORB, and
    /// branches to several outputs MPS/MRD/MPP.
    /// </summary>
    internal class LadderToIL
    {
        private const int OpenRy = 0x10, CloseRy = 0x20, OutRy = 0x30, SpecFun = 0x40, Hline = 0x50, Vline = 0x60,
            Spectoken = 0x80, Token32bs = 0x90, LdtuRy = 0xB0, LdtdRy = 0xC0, InvRy = 0xD0, CmpRy = 0xE0, TBL = 0xF0;
        private static readonly string[] CmpOps = { "=", ">", "<", "<>", "<=", ">=" };
        private const string DevLetters = " CDFKMATVXYZPNI";

        private class Edge
        {
            public int U, V, Row, Col, Kind;
            public string Dev;      // operand text; a compare keeps its name and operands here
        }

        private class Output
        {
            public int T, Row, Col, Index;
            public string Text;
        }

        // Expression tree: a leaf holds an edge, Ser/Par hold parts.
        private class Expr
        {
            public Edge Leaf;
            public bool Par;
            public List<Expr> Parts = new List<Expr>();
            public int Row;
        }

        private class Failure : Exception { }

        private byte[] m_Mem;
        private int m_Width, m_Cells, m_Rows, m_StartRow;
        private int[] m_Parent;
        private int[] m_Order;
        private List<ILLine> m_Lines = new List<ILLine>();
        private List<Edge> m_Edges = new List<Edge>();
        private List<Output> m_Outputs = new List<Output>();

        /// <summary>
        /// The lines of the network in mem (rows of width bytes) that starts on ladder row
        /// startRow; plabel/ilabel are the P and I label numbers on that row or -1. Returns null
        /// when the network can't be compiled.
        /// </summary>
        public static List<ILLine> Convert(byte[] mem, int width, int rows, int startRow, int plabel, int ilabel)
        {
            LadderToIL c = new LadderToIL();
            c.m_Mem = mem;
            c.m_Width = width;
            c.m_Cells = width / 5;
            c.m_Rows = rows;
            c.m_StartRow = startRow;
            try
            {
                if (width < 10 || width % 5 != 0 || rows <= 0 || mem == null || mem.Length < width * rows) return null;
                if (plabel >= 0) c.Add(0, -1, "P" + plabel);
                if (ilabel >= 0) c.Add(0, -1, Devices.ILabelText(ilabel));
                if ((c.B(0, 0, 0) & 0xF0) == 0x20)
                    c.Table();
                else
                    c.Network();
                return c.m_Lines;
            }
            catch (Failure)
            {
                return null;
            }
        }

        private byte B(int r, int c, int k)
        {
            return m_Mem[r * m_Width + c * 5 + k];
        }

        private int Kind(int r, int c)
        {
            return B(r, c, 1) & 0xF0;
        }

        private static void Fail()
        {
            throw new Failure();
        }

        private void Add(int r, int c, string text)
        {
            int index;
            bool vz;
            byte[] code = Assembler.Encode(text, null, out index, out vz);
            if (code == null) Fail();
            m_Lines.Add(new ILLine { Row = m_StartRow + r, Col = c * 5, Text = text, Length = code.Length });
        }

        private void Add(string text)
        {
            ILLine last = m_Lines.Count > 0 ? m_Lines[m_Lines.Count - 1] : null;
            m_Lines.Add(new ILLine { Row = last == null ? m_StartRow : last.Row, Col = last == null ? 0 : last.Col, Text = text, Length = 2 });
        }

        // Operand text of the cell; wide cells give 32-bit constants their upper word.
        private string Operand(int r, int c, bool wide)
        {
            int kind = B(r, c, 2) & 0x0F;
            if (kind == 0 || kind >= DevLetters.Length) Fail();
            Operand op = new Operand();
            op.Dev = DevLetters[kind];
            int num = B(r, c, 3) | (B(r, c, 4) << 8);
            if (op.Dev == 'K' || op.Dev == 'F')
                op.Num = wide ? num | ((B(r, c + 1, 3) | (B(r, c + 1, 4) << 8)) << 16) : (short)num;
            else
                op.Num = num;
            if (Kind(r, c) == Spectoken)
            {
                int vz = B(r, c, 2) >> 4, v7 = B(r, c, 0) >> 4;
                if ("XYMA".IndexOf(op.Dev) >= 0) op.Kn = B(r, c, 1) & 0x0F;
                if (vz >= 2) op.VZ = vz - 2;
                else if (v7 == 4 || v7 == 8) op.VZ = v7 == 4 ? 14 : 15;
            }
            string s = op.ToString();
            if (s == null) Fail();
            return s;
        }

        // A function head: its command and width in cells.
        private int Function(int r, int c, out string text)
        {
            int index = Assembler.IndexOf((ushort)(B(r, c, 3) | (B(r, c, 4) << 8)),
                c + 1 < m_Cells ? (ushort)(B(r, c + 1, 3) | (B(r, c + 1, 4) << 8)) : (ushort)0);
            bool bits32;
            int count = Assembler.OperandCount(index, out bits32);
            // Contacts, coils, labels and block commands are no functions.
            if (index <= 6 || (index >= 8 && index <= 16) || (index >= 78 && index <= 121) || (index >= 134 && index <= 140)
                || index == Assembler.ErrorIndex) Fail();
            string name = Assembler.Names[index];
            text = name.EndsWith("_a") ? name.Substring(0, name.Length - 2) : name;
            int cell = c + 1;
            for (int i = 0; i < count; i++)
            {
                if (cell >= m_Cells || Kind(r, cell) != Spectoken) Fail();
                text += " " + Operand(r, cell, bits32);
                cell += bits32 ? 2 : 1;
            }
            return cell - c;
        }

        // A VRT/DVRT network: one table row per row, its first device in the head row's first
        // cell, the command and its register in the head row's last two cells.
        private void Table()
        {
            string head;
            if (Kind(0, 0) != OpenRy || Kind(0, m_Cells - 2) != SpecFun) Fail();
            int index = Assembler.IndexOf((ushort)(B(0, m_Cells - 2, 3) | (B(0, m_Cells - 2, 4) << 8)), 0);
            if (index != 120 && index != 121 || Kind(0, m_Cells - 1) != Spectoken) Fail();
            for (int r = 1; r < m_Rows; r++)
            {
                if ((B(r, 0, 0) & 0xF0) != 0x20 || Kind(r, m_Cells - 2) != TBL) Fail();
            }
            head = Assembler.Names[index] + " " + Operand(0, 0, false) + " K" + m_Rows + " " + Operand(0, m_Cells - 1, false);
            Add(0, m_Cells - 2, head);
        }

        private int Point(int r, int b)
        {
            return Find(r * (m_Cells + 1) + b);
        }

        private int Find(int p)
        {
            while (m_Parent[p] != p) p = m_Parent[p] = m_Parent[m_Parent[p]];
            return p;
        }

        private void Join(int a, int b)
        {
            m_Parent[Find(a)] = Find(b);
        }

        private void Network()
        {
            int n = m_Rows * (m_Cells + 1);
            m_Parent = new int[n];
            for (int i = 0; i < n; i++) m_Parent[i] = i;
            // The left rail joins every row's first point; wires join points.
            for (int r = 0; r < m_Rows; r++)
            {
                if ((B(r, 0, 0) & 0xF0) != 0) Fail();
                Join(r * (m_Cells + 1), 0);
                for (int c = 0; c < m_Cells; c++)
                {
                    int kind = Kind(r, c);
                    if (kind == Hline) Join(r * (m_Cells + 1) + c, r * (m_Cells + 1) + c + 1);
                    if (kind != Spectoken && kind != Token32bs && r + 1 < m_Rows && ((B(r, c, 2) & 0xF0) == 0x10 || kind == Vline))
                        Join(r * (m_Cells + 1) + c, (r + 1) * (m_Cells + 1) + c);
                }
            }
            for (int r = 0; r < m_Rows; r++)
            {
                for (int c = 0; c < m_Cells; c++)
                {
                    int kind = Kind(r, c), width = 1;
                    Edge e = new Edge { Row = r, Col = c, Kind = kind };
                    switch (kind)
                    {
                        case 0:
                        case Hline:
                        case Vline:
                        case Spectoken:
                        case Token32bs:
                            continue;
                        case OpenRy:
                        case CloseRy:
                        case LdtuRy:
                        case LdtdRy:
                            e.Dev = Operand(r, c, false);
                            break;
                        case InvRy:
                            break;
                        case CmpRy:
                            {
                                int cmp = B(r, c, 3) | (B(r, c, 4) << 8);
                                if (cmp > 11) Fail();
                                width = (cmp & 1) == 0 ? 3 : 5;
                                if (c + width > m_Cells || Kind(r, c + 1) != Spectoken || Kind(r, c + width / 2 + 1) != Spectoken) Fail();
                                e.Dev = ((cmp & 1) == 1 ? "D" : "") + "|" + CmpOps[cmp >> 1] + " " +
                                        Operand(r, c + 1, width == 5) + " " + Operand(r, c + width / 2 + 1, width == 5);
                            }
                            break;
                        case OutRy:
                        case SpecFun:
                            {
                                Output o = new Output { Row = r, Col = c, T = Point(r, c) };
                                if (kind == OutRy)
                                {
                                    o.Text = "OUT " + Operand(r, c, false);
                                    o.Index = 6;
                                }
                                else
                                {
                                    width = Function(r, c, out o.Text);
                                    o.Index = Assembler.IndexOfName(o.Text.Split(' ')[0]);
                                }
                                if (c + width != m_Cells) Fail();
                                m_Outputs.Add(o);
                                c += width - 1;
                            }
                            continue;
                        default:
                            Fail();
                            break;
                    }
                    e.U = Point(r, c);
                    e.V = Point(r, c + width);
                    if (e.U == e.V) Fail();
                    m_Edges.Add(e);
                    c += width - 1;
                }
            }
            int rail = Point(0, 0);
            if (m_Outputs.Count == 0) Fail();
            foreach (Output o in m_Outputs)
            {
                // END, FEND, MCR and the like stand alone; every other output needs a contact.
                if (Assembler.IsUnconditional(o.Index) != (o.T == rail)) Fail();
                if (Assembler.IsUnconditional(o.Index) && (m_Outputs.Count > 1 || m_Edges.Count > 0)) Fail();
            }
            if (m_Outputs[0].T == rail)
            {
                Add(m_Outputs[0].Row, m_Outputs[0].Col, m_Outputs[0].Text);
                return;
            }
            TopologicalOrder(n);
            // Every contact must lie on a path from the rail to an output.
            List<int> sinks = Sinks(m_Outputs);
            HashSet<int> fromRail = Reach(rail, m_Edges, -1, true);
            HashSet<int> toOut = new HashSet<int>();
            foreach (int t in sinks) toOut.UnionWith(Reach(t, m_Edges, -1, false));
            foreach (int t in sinks) if (!fromRail.Contains(t)) Fail();
            foreach (Edge e in m_Edges) if (!fromRail.Contains(e.U) || !toOut.Contains(e.V)) Fail();
            Build(rail, m_Outputs, m_Edges, true);
        }

        private void TopologicalOrder(int n)
        {
            m_Order = new int[n];
            int[] indeg = new int[n];
            List<int>[] next = new List<int>[n];
            foreach (Edge e in m_Edges)
            {
                indeg[e.V]++;
                (next[e.U] = next[e.U] ?? new List<int>()).Add(e.V);
            }
            Queue<int> q = new Queue<int>();
            for (int i = 0; i < n; i++) if (indeg[i] == 0) q.Enqueue(i);
            int k = 0;
            while (q.Count > 0)
            {
                int u = q.Dequeue();
                m_Order[u] = k++;
                if (next[u] != null) foreach (int v in next[u]) if (--indeg[v] == 0) q.Enqueue(v);
            }
            if (k != n) Fail();
        }

        private static List<int> Sinks(List<Output> outs)
        {
            List<int> s = new List<int>();
            foreach (Output o in outs) if (!s.Contains(o.T)) s.Add(o.T);
            return s;
        }

        // Nodes reached from s along (forward) or against the edges, never passing avoid.
        private static HashSet<int> Reach(int s, List<Edge> edges, int avoid, bool forward)
        {
            Dictionary<int, List<int>> next = new Dictionary<int, List<int>>();
            foreach (Edge e in edges)
            {
                int from = forward ? e.U : e.V;
                if (!next.ContainsKey(from)) next[from] = new List<int>();
                next[from].Add(forward ? e.V : e.U);
            }
            HashSet<int> seen = new HashSet<int> { s };
            Stack<int> todo = new Stack<int>();
            todo.Push(s);
            while (todo.Count > 0)
            {
                List<int> to;
                if (!next.TryGetValue(todo.Pop(), out to)) continue;
                foreach (int v in to)
                {
                    if (v != avoid && seen.Add(v)) todo.Push(v);
                }
            }
            return seen;
        }

        /// <summary>
        /// The nearest point after s that every path from s to the sinks passes, or -1.
        /// </summary>
        private int Dominator(int s, List<int> sinks, List<Edge> edges)
        {
            if (sinks.Contains(s)) return -1;
            List<int> nodes = new List<int>(Reach(s, edges, -1, true));
            nodes.Remove(s);
            nodes.Sort((a, b) => m_Order[a].CompareTo(m_Order[b]));
            foreach (int w in nodes)
            {
                HashSet<int> r = Reach(s, edges, w, true);
                if (!sinks.Exists(t => t != w && r.Contains(t))) return w;
            }
            return -1;
        }

        // The edges on paths from s to m.
        private static List<Edge> Between(int s, int m, List<Edge> edges)
        {
            HashSet<int> from = Reach(s, edges, m, true), to = Reach(m, edges, s, false);
            return edges.FindAll(e => from.Contains(e.U) && (e.V == m || to.Contains(e.V)) && e.U != m);
        }

        private static int TopRow(List<Edge> edges, List<Output> outs)
        {
            int row = int.MaxValue;
            foreach (Edge e in edges) row = Math.Min(row, e.Row);
            foreach (Output o in outs) row = Math.Min(row, o.Row);
            return row;
        }

        /// <summary>
        /// The lines from point s to the outputs: the part every path shares, then the branches.
        /// first: nothing is loaded yet.
        /// </summary>
        private void Build(int s, List<Output> outs, List<Edge> edges, bool first)
        {
            if (outs.Count == 1 && outs[0].T == s)
            {
                Add(outs[0].Row, outs[0].Col, outs[0].Text);
                return;
            }
            int m = Dominator(s, Sinks(outs), edges);
            if (m >= 0)
            {
                List<Edge> part = Between(s, m, edges);
                Expr x = Series(s, m, part);
                if (first) Load(x); else And(x);
                Build(m, outs, edges.FindAll(e => !part.Contains(e)), false);
                return;
            }
            if (first) Fail();
            // Branches at s: each output right at s, and each group of contacts joined after s.
            Dictionary<int, int> group = new Dictionary<int, int>();
            int[] parent = new int[m_Parent.Length];
            for (int i = 0; i < parent.Length; i++) parent[i] = i;
            Func<int, int> find = null;
            find = p => parent[p] == p ? p : (parent[p] = find(parent[p]));
            foreach (Edge e in edges) if (e.U != s) parent[find(e.U)] = find(e.V);
            List<List<Edge>> gEdges = new List<List<Edge>>();
            List<List<Output>> gOuts = new List<List<Output>>();
            foreach (Output o in outs)
            {
                if (o.T == s || !group.ContainsKey(find(o.T)))
                {
                    if (o.T != s) group[find(o.T)] = gOuts.Count;
                    gOuts.Add(new List<Output>());
                    gEdges.Add(new List<Edge>());
                }
                gOuts[o.T == s ? gOuts.Count - 1 : group[find(o.T)]].Add(o);
            }
            foreach (Edge e in edges)
            {
                int key = find(e.U == s ? e.V : e.U);
                if (!group.ContainsKey(key)) Fail();
                gEdges[group[key]].Add(e);
            }
            List<int> order = new List<int>();
            for (int i = 0; i < gOuts.Count; i++) order.Add(i);
            order.Sort((a, b) => TopRow(gEdges[a], gOuts[a]).CompareTo(TopRow(gEdges[b], gOuts[b])));
            // A branch with contacts changes the result, so the next one needs it back: MPS
            // first, MRD in between, MPP before the last that needs it.
            int last = -1;
            for (int i = 1; i < order.Count; i++) if (gEdges[order[i - 1]].Count > 0) last = i;
            if (last > 0) Add("MPS");
            for (int i = 0; i < order.Count; i++)
            {
                int g = order[i];
                if (i > 0 && gEdges[order[i - 1]].Count > 0) Add(i == last ? "MPP" : "MRD");
                if (gEdges[g].Count == 0)
                {
                    Add(gOuts[g][0].Row, gOuts[g][0].Col, gOuts[g][0].Text);
                    continue;
                }
                int gm = Dominator(s, Sinks(gOuts[g]), gEdges[g]);
                if (gm < 0) Fail();
                List<Edge> part = Between(s, gm, gEdges[g]);
                And(Series(s, gm, part));
                Build(gm, gOuts[g], gEdges[g].FindAll(e => !part.Contains(e)), false);
            }
        }

        /// <summary>
        /// The series/parallel expression of the contacts between s and m.
        /// </summary>
        private Expr Series(int s, int m, List<Edge> edges)
        {
            if (edges.Count == 0) Fail();
            if (edges.Count == 1 && edges[0].U == s && edges[0].V == m)
                return new Expr { Leaf = edges[0], Row = edges[0].Row };
            Expr x;
            int w = Dominator(s, new List<int> { m }, edges);
            if (w >= 0 && w != m)
            {
                List<Edge> left = Between(s, w, edges);
                x = new Expr();
                foreach (Expr part in new Expr[] { Series(s, w, left), Series(w, m, edges.FindAll(e => !left.Contains(e))) })
                {
                    if (part.Leaf == null && !part.Par) x.Parts.AddRange(part.Parts); else x.Parts.Add(part);
                }
            }
            else
            {
                // Parallel branches: the contacts joined to each other apart from s and m.
                Dictionary<int, List<Edge>> comps = new Dictionary<int, List<Edge>>();
                int[] parent = new int[m_Parent.Length];
                for (int i = 0; i < parent.Length; i++) parent[i] = i;
                Func<int, int> find = null;
                find = p => parent[p] == p ? p : (parent[p] = find(parent[p]));
                foreach (Edge e in edges) if (e.U != s && e.V != m) parent[find(e.U)] = find(e.V);
                for (int i = 0; i < edges.Count; i++)
                {
                    Edge e = edges[i];
                    int key = e.U != s ? find(e.U) : e.V != m ? find(e.V) : -1 - i;
                    if (!comps.ContainsKey(key)) comps[key] = new List<Edge>();
                    comps[key].Add(e);
                }
                if (comps.Count < 2) Fail();
                x = new Expr { Par = true };
                foreach (List<Edge> c in comps.Values) x.Parts.Add(Series(s, m, c));
                x.Parts.Sort((a, b) => a.Row.CompareTo(b.Row));
            }
            x.Row = x.Parts[0].Row;
            foreach (Expr p in x.Parts) x.Row = Math.Min(x.Row, p.Row);
            return x;
        }

        // The instruction of a contact as LD, AND or OR.
        private void Contact(Edge e, string prefix)
        {
            string name;
            switch (e.Kind)
            {
                case CloseRy: name = prefix == "LD" ? "LDI" : prefix == "AND" ? "ANI" : "ORI"; break;
                case LdtuRy: name = prefix + "P"; break;
                case LdtdRy: name = prefix + "F"; break;
                case InvRy:
                    if (prefix != "AND") Fail();
                    Add(e.Row, e.Col, "INV");
                    return;
                case CmpRy:
                    string[] part = e.Dev.Split('|');
                    Add(e.Row, e.Col, part[0] + prefix + part[1]);
                    return;
                default: name = prefix; break;
            }
            Add(e.Row, e.Col, name + " " + e.Dev);
        }

        private void Load(Expr x)
        {
            if (x.Leaf != null)
            {
                Contact(x.Leaf, "LD");
                return;
            }
            Load(x.Parts[0]);
            for (int i = 1; i < x.Parts.Count; i++)
            {
                if (!x.Par)
                    And(x.Parts[i]);
                else if (x.Parts[i].Leaf != null && x.Parts[i].Leaf.Kind != InvRy)
                    Contact(x.Parts[i].Leaf, "OR");
                else
                {
                    Load(x.Parts[i]);
                    Add("ORB");
                }
            }
        }

        private void And(Expr x)
        {
            if (x.Leaf != null)
                Contact(x.Leaf, "AND");
            else if (x.Par)
            {
                Load(x);
                Add("ANB");
            }
            else
            {
                foreach (Expr p in x.Parts) And(p);
            }
        }
    }
}
