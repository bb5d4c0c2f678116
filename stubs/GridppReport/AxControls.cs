// Stand-in for Grid++Report's ActiveX controls as DLCOST's forms use them: the print viewer
// (AxgrproLib.AxGRPrintViewer, frmCost_ReprotRead.cs) and the report designer (AxgrdesLib.AxGRDesigner,
// frmCost_DisplayViewer.cs). Plain controls that show nothing and keep the report handed to them;
// Enabled and UseWaitCursor come from Control, OcxState is only kept.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using grproLib;

namespace AxgrproLib
{
    public class AxGRPrintViewer : Control, ISupportInitialize
    {
        public AxHost.State OcxState { get; set; }
        public GridppReport Report { get; set; }
        public void Start() { }
        public void Stop() { }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace AxgrdesLib
{
    public class AxGRDesigner : Control, ISupportInitialize
    {
        public AxHost.State OcxState { get; set; }
        public GridppReport Report { get; set; }
        // Nothing is edited here, so there are no pending edits to post and nothing to reload.
        public bool Dirty { get; set; }
        public bool DefaultAction { get; set; } = true;
        public event EventHandler OpenReport, SaveReport;
        public void Post() { }
        public void Reload() { }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
