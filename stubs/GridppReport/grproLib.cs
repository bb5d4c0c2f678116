// Stand-in for Grid++Report's report object (COM library grproLib), written from DLCOST's callers
// (NorlaLin/src/frmCost_ReprotRead.cs, frmCost_DisplayViewer.cs); only the members they call.
// It renders nothing: it keeps the template's bytes as loaded, the parameters, and what is set on
// controls, detail grid and printer, and hands the template back on save.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace grproLib
{
    public enum GRTextAlign { grtaMiddleLeft, grtaMiddleCenter, grtaMiddleRight }
    public enum GRParameterDataType { grptString }
    public enum GRPaperOrientation { grpoPortrait, grpoLandscape }
    public enum GRDuplexKind { grdkVertical }

    public class GridppReport
    {
        internal byte[] Template = new byte[0];
        Dictionary<string, IGRParameter> parameters = new Dictionary<string, IGRParameter>();
        Dictionary<string, IGRControl> controls = new Dictionary<string, IGRControl>();
        public IGRDetailGrid DetailGrid { get; private set; } = new IGRDetailGrid();
        public IGRPrinter Printer { get; private set; } = new IGRPrinter();

        // A new template replaces everything the previous one carried.
        bool Load(byte[] template)
        {
            Template = template;
            parameters.Clear(); controls.Clear();
            DetailGrid = new IGRDetailGrid(); Printer = new IGRPrinter();
            // The detail grid's query, as the text template writes it: QuerySQL='...' ('' for a quote).
            var m = System.Text.RegularExpressions.Regex.Match(SaveToStr(), "QuerySQL='((?:[^']|'')*)'");
            if (m.Success) DetailGrid.Recordset.QuerySQL = m.Groups[1].Value.Replace("''", "'");
            return true;
        }
        public bool LoadFromFile(string path)
        {
            try { return Load(File.ReadAllBytes(path)); } catch (Exception) { return false; }
        }
        // A byte array is taken as the template's bytes, anything else as its text.
        public bool LoadFromVariant(object data)
        {
            if (data == null) return false;
            byte[] b = data as byte[];
            return Load(b != null ? (byte[])b.Clone() : Encoding.UTF8.GetBytes(data.ToString()));
        }
        public bool SaveToFile(string path)
        {
            try { File.WriteAllBytes(path, Template); return true; } catch (Exception) { return false; }
        }
        public string SaveToStr()
        {
            using (var r = new StreamReader(new MemoryStream(Template), Encoding.UTF8, true)) return r.ReadToEnd();
        }
        public IGRParameter AddParameter(string name, GRParameterDataType type)
        {
            IGRParameter p;
            if (!parameters.TryGetValue(name, out p)) parameters[name] = p = new IGRParameter();
            return p;
        }
        public IGRParameter ParameterByName(string name)
        {
            IGRParameter p;
            parameters.TryGetValue(name, out p);
            return p;
        }
        // Null when the template has no such control: the template is not parsed, so a control
        // counts as present when its name occurs in the template's text.
        public IGRControl ControlByName(string name)
        {
            IGRControl c;
            if (!controls.TryGetValue(name, out c) && !string.IsNullOrEmpty(name) && SaveToStr().Contains(name))
                controls[name] = c = new IGRControl();
            return c;
        }
    }
    public class GridppReportClass : GridppReport { }

    public class IGRParameter { public string AsString { get; set; } }
    public class IGRControl
    {
        public IGRMemoBox AsMemoBox { get; } = new IGRMemoBox();
        public IGRPictureBox AsPictureBox { get; } = new IGRPictureBox();
    }
    public class IGRMemoBox
    {
        public string Text { get; set; }
        public GRTextAlign TextAlign { get; set; }
    }
    public class IGRPictureBox
    {
        internal byte[] Image;
        // Takes the first byte by reference and copies length bytes from there.
        public unsafe void LoadFromMemory(ref byte data, int length)
        {
            var b = new byte[Math.Max(length, 0)];
            fixed (byte* p = &data) if (length > 0) Marshal.Copy((IntPtr)p, b, 0, length);
            Image = b;
        }
    }
    public class IGRDetailGrid
    {
        public int BorderWidth { get; set; }
        public bool AppendBlankRow { get; set; }
        public IGRRecordset Recordset { get; } = new IGRRecordset();
    }
    public class IGRRecordset
    {
        public string QuerySQL { get; set; } = "";
        // What the report was filled with (GridppReportDemo.Utility.FillRecordToReport).
        public DataTable Records;
    }
    public class IGRPrinter
    {
        public GRPaperOrientation PaperOrientation { get; set; }
        public GRDuplexKind Duplex { get; set; }
    }
}
